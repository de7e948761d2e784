using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Sends an item-slot index to drop and, on reply, calls DropItem with that index on the
	/// sending character.
	/// </summary>
	public  class wsProtoclGameDropItem : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameDropItem pro = new proGameDropItem();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.Index = (int)args[0];
			
			return GetByteArray<proGameDropItem> (pro,(int)Command.Type.GameDropItem);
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
			proGameDropItem res = GetObject<proGameDropItem>(data);
			
			string uid=res.Uid;
			int Index=res.Index;

			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
				Character c = GameLogic.Instance.allPlayer[uid];
					c.DropItem(Index);
			}
			return true;
		}
		
	}
}
