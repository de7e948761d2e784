using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a character's aiming flag, face-direction lock and aim direction. The request packs a
	/// bool, a Vector3 split into three floats, and a lock flag. The response applies them to the
	/// sending character if it is alive.
	/// </summary>
	public  class wsProtoclGameIsAiming : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsAiming pro = new proGameIsAiming();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isAiming = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			pro.isLockDir = (bool)args[2];
			
			return GetByteArray<proGameIsAiming> (pro,(int)Command.Type.GameIsAiming);
		}
		
		public override bool SetRespone (byte[] data)
		{
			// Unlike the hp and item messages, this returns true whether or not the game has
			// started.
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsAiming res = GetObject<proGameIsAiming>(data);
			
			string Uid = res.Uid;
			bool isAiming = res.isAiming;
			float dirX = res.dirX;
			float dirY = res.dirY;
			float dirZ = res.dirZ;
			bool isLockDir = res.isLockDir;

			if (GameLogic.Instance != null
			    && GameLogic.Instance.allPlayer != null
			    && GameLogic.Instance.allPlayer.ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer [Uid];
				// Messages for dead characters are dropped.
				if (!character.Alive ()) {
					return true;
				}
				character.isAiming = isAiming;
				character.isLockFaceDirection = isLockDir;
				// In Survival mode, aiming needs a ranged weapon, which becomes the weapon in use
				// and takes the sent direction. Without one, isAiming is set back to false even
				// though the message said true. Outside Survival, the direction is not applied.
				if (DataCenter.State ().customConfig.gameMode == Defined.GameMode.Survival) {
					Weapon weapon = character.m_weaponManager.CurrentRangedWeapon;
					if (weapon != null) {
						character.m_weaponManager.CurrentUseWeapon = character.m_weaponManager.CurrentRangedWeapon;
						character.FaceDirection = new Vector3 (dirX, dirY, dirZ);
					} else {
						character.isAiming = false;
					}
				}
			}
			return true;
		}
	}
}
