using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a single ranged shot: a flag and a vector. In Survival, a shot sets how long the shot
	/// state is kept and switches to the ranged weapon. The vector is read as a target point or as
	/// a facing, depending on the weapon.
	/// </summary>
	public  class wsProtoclGameIsShootOnce : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsShootOnce pro = new proGameIsShootOnce();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isShootOnce = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			
			return GetByteArray<proGameIsShootOnce> (pro,(int)Command.Type.GameIsShootOnce);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsShootOnce res = GetObject<proGameIsShootOnce>(data);
			
			string Uid = res.Uid;
			bool isShootOnce = res.isShootOnce;
			float dirX = res.dirX;
			float dirY = res.dirY;
			float dirZ = res.dirZ;

			if (GameLogic.Instance != null
			    && GameLogic.Instance.allPlayer != null
			    && GameLogic.Instance.allPlayer.ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer [Uid];
				if (!character.Alive ()) {
					return true;
				}
				character.isShootOnce = isShootOnce;
				if (DataCenter.State ().customConfig.gameMode == Defined.GameMode.Survival && isShootOnce) {
					if (character.m_weaponManager.CurrentRangedWeapon != null) {
						// The hold time is half the weapon's cooldown, so a 0.8 cooldown keeps the
						// shot state for 0.4.
						character.keepShootOnceTime = character.m_weaponManager.CurrentRangedWeapon.m_firingCoolDown/2;
						// AreaFiring weapons treat the sent vector as the skill position; every
						// other type treats it as the face direction.
						if (character.m_weaponManager.CurrentRangedWeapon.m_operationType == Defined.WeaponOperationType.AreaFiring) {
							character.skillPosition = new Vector3 (dirX, dirY, dirZ);
						}else {
							character.FaceDirection = new Vector3 (dirX, dirY, dirZ);
						}
					}
					// This runs even when the ranged weapon is null, so CurrentUseWeapon then
					// takes that null value.
					character.m_weaponManager.CurrentUseWeapon = character.m_weaponManager.CurrentRangedWeapon;
				}
				// Any such message ends god state by casting to Player.
				if (character.isGod) {
					Player p = (Player)character;
					p.SetStartGod (false);
				}
			}
			return true;
		}
		
	}
}
