/*
 * Asks for an item change and, on reply, calls ChangeItem on the sending character. It reuses
 * proGameUseItem with only Uid set; the command type tells it apart from item use.
 */
using UnityEngine;

namespace OMH2
{
	public  class wsProtoclGameChangeItem : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameUseItem pro = new proGameUseItem();
			
			pro.Uid = DataCenter.Save().GetUUID();
			
			return GetByteArray<proGameUseItem> (pro,(int)Command.Type.GameChangeItem);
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
			
			proGameUseItem res = GetObject<proGameUseItem>(data);
			
			string uid=res.Uid;

			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
					Character c = GameLogic.Instance.allPlayer[uid];
					c.ChangeItem();
			}
			return true;
		}
		
	}
}
