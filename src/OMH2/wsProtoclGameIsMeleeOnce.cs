using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a single melee strike: a flag and a direction, with no lock flag. In Survival, a
	/// strike sets how long the strike state is kept and switches to the melee weapon.
	/// </summary>
	public  class wsProtoclGameIsMeleeOnce : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsMeleeOnce pro = new proGameIsMeleeOnce();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isMeleeOnce = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			
			return GetByteArray<proGameIsMeleeOnce> (pro,(int)Command.Type.GameIsMeleeOnce);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsMeleeOnce res = GetObject<proGameIsMeleeOnce>(data);
			
			string Uid=res.Uid;
			bool isMeleeOnce=res.isMeleeOnce;
			float dirX=res.dirX;
			float dirY=res.dirY;
			float dirZ=res.dirZ;

			if (GameLogic.Instance != null
			    && GameLogic.Instance.allPlayer != null
			    && GameLogic.Instance.allPlayer.ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer [Uid];
				if (!character.Alive ()) {
					return true;
				}
				character.isMeleeOnce = isMeleeOnce;
				if (DataCenter.State ().customConfig.gameMode == Defined.GameMode.Survival) {
					if (isMeleeOnce) {
						if (character.m_weaponManager.CurrentMeleeWeapon != null) {
							// The hold time is the melee weapon's firing cooldown. With no melee
							// weapon, it falls back to hitInfo.frequency.
							character.keepMeleeOnceTime = character.m_weaponManager.CurrentMeleeWeapon.m_firingCoolDown;
						} else {
							character.keepMeleeOnceTime = character.hitInfo.frequency;
						}
						character.m_weaponManager.CurrentUseWeapon = character.m_weaponManager.CurrentMeleeWeapon;
					}
					// In Survival, the direction is applied even when isMeleeOnce is false.
					character.FaceDirection = new Vector3(dirX,dirY,dirZ);
				}
				// Any such message ends god state by casting to Player.
				if (character.isGod)
				{
					Player p = (Player)character;
					p.SetStartGod (false);
				}
			}
			return true;
		}
		
	}
}
