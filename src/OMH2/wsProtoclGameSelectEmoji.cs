using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Sends a chosen emoji number and, on reply, shows it on the sending player through
	/// SelectEmoji. Unknown senders are ignored.
	/// </summary>
	public  class wsProtoclGameSelectEmoji : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameSelectEmoji pro = new proGameSelectEmoji();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.Emoji = (int)args[0];
			
			return GetByteArray<proGameSelectEmoji> (pro,(int)Command.Type.GameSelectEmoji);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameSelectEmoji res = GetObject<proGameSelectEmoji>(data);
			
			string uid=res.Uid;
			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
				int Emoji = res.Emoji;
					Player member = GameLogic.Instance.allPlayer[uid] as Player;
					member.SelectEmoji(Emoji);
			}
			return true;
		}
		
	}
}
