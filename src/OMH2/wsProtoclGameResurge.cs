using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Asks for a respawn and, on reply, restores the sending character with the server's values
	/// before calling Resurgence.
	/// </summary>
	public  class wsProtoclGameResurge : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameResurge pro = new proGameResurge();
			
			pro.Uid = DataCenter.Save().GetUUID();
			
			return GetByteArray<proGameResurge> (pro,(int)Command.Type.GameResurge);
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
			
			proGameResurge res = GetObject<proGameResurge>(data);
			
			string uid=res.Uid;
            int Hp= res.Hp;
			int Mp=res.Mp;

			if (GameLogic.Instance.allPlayer.ContainsKey(uid))
			{
					// The reply's Mp becomes the shield value, not mp. The character is cast to
					// Player, so only player characters are expected here.
					Character c = GameLogic.Instance.allPlayer[uid];
                    c.hp=Hp;
					c.shieldValue=Mp;
					Player p = (Player)c;
					p.Resurgence();
			}
			return true;
		}
		
	}
}
