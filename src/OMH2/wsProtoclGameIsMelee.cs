using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a character's held-melee flag, face-direction lock and direction. The arg order is
	/// bool, Vector3, lock flag. In Survival, the sent direction and the melee weapon are applied
	/// only while isMelee is true.
	/// </summary>
	public  class wsProtoclGameIsMelee : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsMelee pro = new proGameIsMelee();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isMelee = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			pro.isLockDir = (bool)args[2];
			
			return GetByteArray<proGameIsMelee> (pro,(int)Command.Type.GameIsMelee);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsMelee res = GetObject<proGameIsMelee>(data);
			
			string Uid = res.Uid;
			bool isMelee = res.isMelee;
			float dirX = res.dirX;
			float dirY = res.dirY;
			float dirZ = res.dirZ;
			bool isLockDir = res.isLockDir;

			if (GameLogic.Instance != null
			    && GameLogic.Instance.allPlayer != null
			    && GameLogic.Instance.allPlayer.ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer [Uid];
				if (!character.Alive ()) {
					return true;
				}
				character.isMelee = isMelee;
				character.isLockFaceDirection = isLockDir;
				// Outside Survival, or when isMelee is false, the direction and weapon stay
				// unchanged.
				if (DataCenter.State ().customConfig.gameMode == Defined.GameMode.Survival
				    && isMelee) {
					character.FaceDirection = new Vector3 (dirX, dirY, dirZ);
					character.m_weaponManager.CurrentUseWeapon = character.m_weaponManager.CurrentMeleeWeapon;
				}
				// Any melee message, even one with isMelee false, ends god state. That step casts
				// the character to Player.
				if (character.isGod) {
					Player p = (Player)character;
					p.SetStartGod (false);
				}
			}
			return true;
		}
		
	}
}
