using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Sends and applies a character's firing flag through SetFire. Messages for unknown or dead
	/// characters are ignored.
	/// </summary>
	public  class wsProtoclGameIsFire : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsFire pro = new proGameIsFire();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isFire = (bool)args[0];
			
			return GetByteArray<proGameIsFire> (pro,(int)Command.Type.GameIsFire);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsFire res = GetObject<proGameIsFire>(data);
			
			string Uid=res.Uid;
			bool isFire=res.isFire;
			
			if (GameLogic.Instance != null 
			    && GameLogic.Instance.allPlayer != null 
			    && GameLogic.Instance.allPlayer.ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer[Uid];
				// Dead characters keep their current firing state.
				if (!character.Alive()) {
					return true;
				}
				character.SetFire (isFire);

			}
			return true;
		}
		
	}
}
