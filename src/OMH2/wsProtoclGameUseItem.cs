using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Sends an item-slot index to use and, on reply, calls UseItem with that index on the sending
	/// character.
	/// </summary>
	public  class wsProtoclGameUseItem : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameUseItem pro = new proGameUseItem();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.Index = (int)args[0];
			
			return GetByteArray<proGameUseItem> (pro,(int)Command.Type.GameUseItem);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
				if(wsProtocalManager.Instance.isGameStart)
				{
					return false;
				}else
				{  
					return true;
				}
			}
			
			// Unknown senders are ignored, but the message still counts as handled.
			proGameUseItem res = GetObject<proGameUseItem>(data);
			
			string uid=res.Uid;
			int Index=res.Index;

			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
					Character c = GameLogic.Instance.allPlayer[uid];
						c.UseItem(Index);
			}
			return true;
		}
		
	}
}
