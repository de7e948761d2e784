using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a character's held-shoot flag, face-direction lock and direction. The arg order is
	/// bool, Vector3, lock flag. In Survival, the direction and the ranged weapon are applied only
	/// while isShoot is true.
	/// </summary>
	public  class wsProtoclGameIsShoot : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameIsShoot pro = new proGameIsShoot();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isShoot = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			pro.isLockDir = (bool)args[2];
			
			return GetByteArray<proGameIsShoot> (pro,(int)Command.Type.GameIsShoot);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameIsShoot res = GetObject<proGameIsShoot>(data);
			
			string Uid = res.Uid;
			bool isShoot = res.isShoot;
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
				character.isShoot = isShoot;
				character.isLockFaceDirection = isLockDir;
				// Outside Survival, or when isShoot is false, the direction and weapon stay
				// unchanged.
				if (DataCenter.State ().customConfig.gameMode == Defined.GameMode.Survival
				    && isShoot) {
					character.FaceDirection = new Vector3 (dirX, dirY, dirZ);
					character.m_weaponManager.CurrentUseWeapon = character.m_weaponManager.CurrentRangedWeapon;
				}
				// Any shoot message, even one with isShoot false, ends god state. That step casts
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
