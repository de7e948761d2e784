/*
 * Builds the outgoing hit-point change message and applies incoming ones to the matching
 * character. GetRequest reads its positional args in a fixed order: target id, signed amount, then
 * hurt type, then killer id and item type. SetRespone adds the received amount to that character's
 * hp. For damage it also records how the character was hurt in its deadInfo.
 */
using UnityEngine;

namespace OMH2
{
	public  class wsProtoclGameAddHp :wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameAddHp pro = new proGameAddHp();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.targetId = args[0].ToString();
			pro.Value = (int)args[1];
			// A zero or positive amount sends only target and value; args[2] onward are read only
			// for negative amounts.
			if (pro.Value < 0)
			{
				Defined.HurtType type= (Defined.HurtType)args[2];
				pro.hurtType=(int)type;
				if (type == Defined.HurtType.Killed)
				{
					pro.killerId=args[3].ToString();
					pro.itemType=(int)args[4];
				}
			}
			return GetByteArray<proGameAddHp> (pro,(int)Command.Type.GameAddHp);
		}
		
		public override bool SetRespone (byte[] data)
		{
			// With no GameLogic, false is returned only once the game counts as started; before
			// that the message is dropped and reported as handled.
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
			
			proGameAddHp res = GetObject<proGameAddHp>(data);
			
			string targetId=res.targetId;
			int Value=res.Value;

			if (GameLogic.Instance.allPlayer.ContainsKey(targetId))
			{
				GameLogic.Instance.allPlayer[targetId].hp+=Value;
				// Flag mode with interruptPickUp set: any negative amount sets castingInterrupt.
				if (DataCenter.State().customConfig.gameMode == Defined.GameMode.Flag
				    && DataCenter.State().customConfig.interruptPickUp && Value < 0)
				{
					GameLogic.Instance.allPlayer[targetId].castingInterrupt = true;
				}
				if (Value < 0)
				{
					Defined.HurtType type= (Defined.HurtType)res.hurtType;
					Character player = GameLogic.Instance.allPlayer[targetId];
					player.deadInfo.deadType = type;
					//--玩家死亡原因
					if(type==Defined.HurtType.Killed){
						player.deadInfo.killerID = res.killerId;
						player.deadInfo.itemType =(Defined.ItemType)res.itemType;
					}else
					{
						// A non-kill hurt clears the killer id but leaves itemType as it was.
						player.deadInfo.killerID = string.Empty;
					}

				}
			}

            return true;
		}
		
	}
}
