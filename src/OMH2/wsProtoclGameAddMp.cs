/*
 * Sends and applies a change to a character's mp. The request carries a target id and a float
 * amount. The response adds that amount to the character whose Uid matches.
 */
using UnityEngine;

namespace OMH2
{
	public  class wsProtoclGameAddMp :wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameAddMp pro = new proGameAddMp();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.targetId = args[0].ToString();
			pro.Value = (float)args[1];
			
			return GetByteArray<proGameAddMp> (pro,(int)Command.Type.GameAddMp);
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
			
			proGameAddMp res = GetObject<proGameAddMp>(data);
			
			string uid=res.Uid;
			// The float is truncated toward zero, so 2.7 adds 2 and -2.7 adds -2.
			int Value=(int)res.Value;

			// The lookup uses the sender's Uid, not the targetId the request filled in.
			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
					GameLogic.Instance.allPlayer[uid].mp+=Value;
			}
			return true;
		}
		
	}
}
