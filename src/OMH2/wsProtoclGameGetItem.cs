using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Sends an item id to pick up and, on reply, calls GetItem with that id on the sending
	/// character.
	/// </summary>
	public  class wsProtoclGameGetItem : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameGetItem pro = new proGameGetItem();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.itemId = (int)args[0];
			
			return GetByteArray<proGameGetItem> (pro,(int)Command.Type.GameGetItem);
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
			proGameGetItem res = GetObject<proGameGetItem>(data);
			
			string uid=res.Uid;
			int itemId=res.itemId;
			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
					Character c = GameLogic.Instance.allPlayer[uid];
					c.GetItem(itemId);
			}
			return true;
		}
		
	}
}
