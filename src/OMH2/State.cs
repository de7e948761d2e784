/*
 * Defines character states for a state machine driven by flags on Character such as isFire,
 * isMove, isAiming and isShootOnce. Each state prepares animations in OnEnter and polls those
 * flags and the world in OnUpdate. Several states leave by calling ChangeAIState with another
 * state's name; for example, Idle moves to Attack, Move, Aiming or Chase. Animation is split:
 * SkeletonAnimDown carries leg, idle and move poses, and SkeletonAnimUp carries aim and attack
 * poses. The attack state runs a weapon-based path in Survival mode and a locked-target path
 * otherwise.
 */
using UnityEngine;

namespace OMH2
{
	internal class NetAIStateFallDown : AIState
	{
		private Character m_character;

		private float m_velocityY;

		private float m_fallDistance;

		private float m_gravity = 9.8f;

		public NetAIStateFallDown(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		protected override void OnEnter()
		{
			if (m_character.objectType == Character.ObjectType.Player)
			{
				m_character.AnimationPlay("Idle", true, -1f);
			}
		}

		protected override void OnExit()
		{
		}

		/// <summary>
		/// Each frame moves along MoveDirection and re-tests the ground; the first grounded frame
		/// hands control to the character's default state.
		/// </summary>
		protected override void OnUpdate(float deltaTime)
		{
			m_character.Motion.Move(m_character.MoveDirection, deltaTime);
			m_character.Motion.CheckGroundStatus();
			if (m_character.Motion.isGrounded)
			{
				m_character.ChangeToDefaultAIState();
			}
		}
	}

	internal class NetAIStateLanding : AIState
	{
		private Character m_character;

		public NetAIStateLanding(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		protected override void OnEnter()
		{
			if (m_character.objectType == Character.ObjectType.Player)
			{
				m_character.AnimationPlay("Idle", true, -1f);
			}
			// Gravity is switched on both on entry and on exit, so the rigidbody leaves this state
			// with gravity enabled whatever state came before.
			m_character.GetRigidbody().useGravity = true;
		}

		protected override void OnExit()
		{
			m_character.GetRigidbody().useGravity = true;
		}

		protected override void OnUpdate(float deltaTime)
		{
		}
	}

	public class NetAIStateIdle : AIState
	{
		private Character m_character;

		private float m_timer;

		private float m_animPlayTime;

		public Vector3 direction { get; set; }

		public float speed { get; set; }

		public NetAIStateIdle(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		public void SetMove(Vector3 direction, float speed)
		{
			this.direction = direction;
			this.speed = m_character.MoveSpeed;
		}

		protected override void OnEnter()
		{
			m_timer = 0f;
			// Vector3.Angle gives 0-180 degrees from +X. Angles of 90 or more face left and flip
			// the sprite. The back clip is used only between 30 and 150 degrees with positive z:
			// FaceDirection (0,0,1) gives 90 degrees, flipped, with IdleBack, while (1,0,0.2)
			// gives about 11 degrees and plain Idle.
			float angle = Vector3.Angle(Vector3.right, m_character.FaceDirection);
			m_character.FlipX = (angle >= 90f);
			if (angle <= 30f || angle >= 150f || m_character.FaceDirection.z <= 0f)
			{
				animName = "Idle";
			}
			else
			{
				animName = "IdleBack";
			}
			m_character.SkeletonAnimDown.AnimationPlay(animName, true, false, -1f);
			// The upper layer is cleared so no aim or attack pose stays over the idle legs.
			m_character.SkeletonAnimUp.SetEmptyAnimation();
		}

		protected override void OnExit()
		{
		}

		protected override void OnUpdate(float deltaTime)
		{
			// The pose is re-picked only when neither the hit reaction nor the current idle clip
			// is playing, so Under_fire is not cut short.
			if (!m_character.SkeletonAnimDown.AnimationPlaying("Under_fire") && !m_character.SkeletonAnimDown.AnimationPlaying(animName))
			{
				float angle = Vector3.Angle(Vector3.right, m_character.FaceDirection);
				m_character.FlipX = (angle >= 90f);
				if (angle <= 30f || angle >= 150f || m_character.FaceDirection.z <= 0f)
				{
					animName = "Idle";
				}
				else
				{
					animName = "IdleBack";
				}
				m_character.SkeletonAnimDown.AnimationPlay(animName, true, false, -1f);
			}
			// Player flags are checked in priority order fire, move, aim, and each transition
			// returns at once, so at most one state change is requested per frame.
			if (m_character.objectType == Character.ObjectType.Player)
			{
				if (m_character.isFire)
				{
					m_character.ChangeAIState("Attack", true);
					return;
				}
				if (m_character.isMove)
				{
					m_character.ChangeAIState("Move", true);
					return;
				}
				if (m_character.isAiming)
				{
					m_character.ChangeAIState("Aiming", true);
					return;
				}
				// With aiControl, any collider on the opposing layer within lockTargetRange starts
				// an attack. isFire is set too because the Attack state's non-Survival exit test
				// waits for isFire to be false.
				if (m_character.aiControl)
				{
					// A character not on the Player layer searches the Player bit; a player
					// searches the Enemy bit.
					int layerMask = (m_character.Layer != GameLayer.Player) ? GameLayer.BitPlayer : GameLayer.BitEnemy;
					Collider[] colliders = Physics.OverlapSphere(m_character.GetTransform().position, m_character.lockTargetRange, layerMask);
					if (colliders.Length > 0)
					{
						m_character.ChangeAIState("Attack", true);
						m_character.isFire = true;
						return;
					}
				}
			}
			else if (m_character.objectType == Character.ObjectType.Enemy)
			{
				// A living hatred target overrides everything else and becomes the locked target.
				if (m_character.hatredTarget != null && m_character.hatredTarget.Alive())
				{
					m_character.lockedTarget = m_character.hatredTarget;
					m_character.ChangeAIState("Chase", true);
					return;
				}
				if (m_character.lockedTarget == null || !m_character.lockedTarget.Alive())
				{
					m_character.lockedTarget = GameBattle.Instance.GetTargetByLockType(m_character);
				}
				// Distance is compared squared, which avoids a square root: with guardRange 5, a
				// target 4 units away gives 16 < 25 and starts a chase.
				if (m_character.lockedTarget != null && (m_character.lockedTarget.GetTransform().position - m_character.GetTransform().position).sqrMagnitude < m_character.guardRange * m_character.guardRange)
				{
					m_character.ChangeAIState("Chase", true);
					return;
				}
			}
		}
	}

	public class NetAIStateAiming : AIState
	{
		private Character m_character;

		private float m_timer;

		private Weapon m_currentRangedWeapon;

		public NetAIStateAiming(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		/// <summary>
		/// The ranged weapon is cached once per entry and read each update for its operation type;
		/// without one, the state goes straight back to Idle.
		/// </summary>
		protected override void OnEnter()
		{
			m_timer = 0f;
			m_currentRangedWeapon = m_character.m_weaponManager.CurrentRangedWeapon;
			if (m_currentRangedWeapon == null)
			{
				m_character.ChangeAIState("Idle", true);
			}
		}

		protected override void OnUpdate(float deltaTime)
		{
			m_timer += deltaTime;
			// Unless facing is locked, the character faces where it moves, and GetAnimDir then
			// picks one of five aim clips for the upper body.
			if (!m_character.isLockFaceDirection)
			{
				m_character.FaceDirection = m_character.MoveDirection;
			}
			Defined.ANIM_DIR animDir = m_character.GetAnimDir();
			bool isBack = m_character.isAnimBack();
			switch (animDir)
			{
			case Defined.ANIM_DIR.RIGHT:
				m_character.SkeletonAnimUp.AnimationPlay("Aim", false, false, -1f);
				break;
			case Defined.ANIM_DIR.BACK:
				m_character.SkeletonAnimUp.AnimationPlay("AimBack", false, false, -1f);
				break;
			case Defined.ANIM_DIR.BACK45:
				m_character.SkeletonAnimUp.AnimationPlay("AimBack45", false, false, -1f);
				break;
			case Defined.ANIM_DIR.FRONT:
				m_character.SkeletonAnimUp.AnimationPlay("AimFront", false, false, -1f);
				break;
			case Defined.ANIM_DIR.FRONT45:
				m_character.SkeletonAnimUp.AnimationPlay("AimFront45", false, false, -1f);
				break;
			}
			// A single-shot request takes priority over releasing aim, going to MovingAttack when
			// moving and to Attack otherwise.
			if (m_character.isShootOnce)
			{
				if (m_character.isMove)
				{
					m_character.ChangeAIState("MovingAttack", true);
				}
				else
				{
					m_character.ChangeAIState("Attack", true);
				}
				return;
			}
			if (!m_character.isAiming)
			{
				m_character.ChangeAIState("Idle", true);
				return;
			}
			// Walking while aiming is allowed only for AreaFiring weapons, or for Snipe weapons
			// whose facing is not locked. Movement then runs at half speed: MoveSpeed 6 passes a
			// vector of length 3 to Motion.Move. Otherwise the legs stand in an idle pose.
			if (m_character.isMove && (m_currentRangedWeapon.m_operationType == Defined.WeaponOperationType.AreaFiring || (m_currentRangedWeapon.m_operationType == Defined.WeaponOperationType.Snipe && !m_character.isLockFaceDirection)))
			{
				if (isBack)
				{
					m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false, -1f);
				}
				else
				{
					m_character.SkeletonAnimDown.AnimationPlay("Move", true, false, -1f);
				}
				m_character.Motion.Move(m_character.MoveDirection.normalized * m_character.MoveSpeed / 2f, deltaTime);
			}
			else if (isBack)
			{
				m_character.SkeletonAnimDown.AnimationPlay("IdleBack", true, false, -1f);
			}
			else
			{
				m_character.SkeletonAnimDown.AnimationPlay("Idle", true, false, -1f);
			}
		}
	}

	public class NetAIStateAttack : AIState
	{
		private Character m_character;

		private float m_timer;

		private float m_animTimeScale;

		private bool m_fire;

		private float m_fireTimer;

		private bool m_bAttack;

		private float m_fireTimeInAnimation = 0.2f;

		private bool m_thisIsAValidShootOnceAttack;

		/// <summary>
		/// Set on entry in Survival mode and read on every update, so an attack classified as melee
		/// stays on the melee path even if shoot flags appear later.
		/// </summary>
		private bool m_thisIsAMeleeAttack;

		/// <summary>
		/// Direction of the last ranged pose swapped in while the weapon was not ready; comparing
		/// against it refreshes the pose only when facing changes.
		/// </summary>
		private Defined.ANIM_DIR lastAnimDir;

		public NetAIStateAttack(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		protected override void OnEnter()
		{
			m_bAttack = false;
			// Position lerping is turned off for the whole attack and restored in OnExit.
			m_character.needLerpingPos = false;
			// Starts at 0.3 seconds and is counted down on each update while positive.
			m_character.attackInMoveTime = 0.3f;
			m_timer = 0f;
			float angle = Vector3.Angle(Vector3.right, m_character.FaceDirection);
			m_character.FlipX = (angle >= 90f);
			if (angle > 30f && angle < 150f && m_character.FaceDirection.z > 0f)
			{
				m_character.SkeletonAnimDown.AnimationPlay("IdleBack", true, true, -1f);
			}
			else
			{
				m_character.SkeletonAnimDown.AnimationPlay("Idle", true, true, -1f);
			}
			// In Survival mode, entry only classifies the attack as melee or ranged; the actual
			// swing or shot happens in OnUpdate.
			if (DataCenter.State().customConfig.gameMode == Defined.GameMode.Survival)
			{
				m_thisIsAValidShootOnceAttack = false;
				if (m_character.isMelee || m_character.isMeleeOnce)
				{
					m_thisIsAMeleeAttack = true;
				}
				else
				{
					m_thisIsAMeleeAttack = false;
				}
			}
			else if (m_character.attackPermit())
			{
				bool attackAble = true;
				int layerMask = (m_character.Layer != GameLayer.Player) ? GameLayer.BitPlayer : GameLayer.BitEnemy;
				Collider[] colliders = Physics.OverlapSphere(m_character.GetTransform().position, m_character.lockTargetRange, layerMask);
				if (colliders.Length > 0)
				{
					OMH2BindObject bindObject = colliders[0].gameObject.GetComponent<OMH2BindObject>();
					if (bindObject != null)
					{
						OMH2ActiveObject activeObject = bindObject.GetObject();
						if (activeObject.Alive())
						{
							attackAble = false;
						}
					}
				}
				if (attackAble)
				{
					m_bAttack = true;
					m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
					m_character.doAttack();
				}
			}
		}

		protected override void OnExit()
		{
			// Clearing lockedTarget makes the next entry reacquire a target, and releasing the
			// facing lock lets other states follow MoveDirection again. isFire is reset only in
			// offline mode.
			m_character.lockedTarget = null;
			m_character.needLerpingPos = true;
			if (Util.s_offlineMode)
			{
				m_character.isFire = false;
			}
			m_character.isLockFaceDirection = false;
		}

		protected override void OnUpdate(float deltaTime)
		{
			m_timer += deltaTime;
			// Moving switches to MovingAttack for melee and for every ranged weapon except Snipe,
			// which keeps firing in place.
			if (m_character.isMove)
			{
				if (m_character.isMelee || m_character.isMeleeOnce)
				{
					m_character.ChangeAIState("MovingAttack", true);
					return;
				}
				if (m_character.isShoot || m_character.isShootOnce)
				{
					Weapon currentRangedWeapon = m_character.m_weaponManager.CurrentRangedWeapon;
					if (currentRangedWeapon != null && currentRangedWeapon.m_operationType != Defined.WeaponOperationType.Snipe)
					{
						m_character.ChangeAIState("MovingAttack", true);
						return;
					}
				}
			}
			if (m_character.attackInMoveTime > 0f)
			{
				m_character.attackInMoveTime -= deltaTime;
			}
			if (!m_character.isLockFaceDirection)
			{
				m_character.FaceDirection = m_character.MoveDirection;
			}
			Defined.ANIM_DIR animDir = m_character.GetAnimDir();
			bool isBack = m_character.isAnimBack();
			if (DataCenter.State().customConfig.gameMode == Defined.GameMode.Survival)
			{
				// Melee uses the current melee weapon's own AttackPermit and falls back to the
				// character's attackPermit when no melee weapon is equipped. On both paths
				// isMeleeOnce is cleared, so one press gives one swing.
				if (m_character.isMelee || (m_character.isMeleeOnce && m_thisIsAMeleeAttack))
				{
					if (m_character.m_weaponManager.CurrentMeleeWeapon != null)
					{
						Weapon currentMeleeWeapon = m_character.m_weaponManager.CurrentMeleeWeapon;
						if (currentMeleeWeapon.AttackPermit())
						{
							if (isBack)
							{
								animName = "AttackBack";
								m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false, -1f);
							}
							else
							{
								animName = "Attack";
								m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
							}
							currentMeleeWeapon.StartAttack();
						}
						else if (!m_character.SkeletonAnimUp.AnimationPlaying("Attack") && !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack"))
						{
							if (isBack)
							{
								animName = "IdleBack";
								m_character.SkeletonAnimUp.AnimationPlay("IdleBack", false, false, -1f);
							}
							else
							{
								animName = "Idle";
								m_character.SkeletonAnimUp.AnimationPlay("Idle", false, false, -1f);
							}
						}
						if (m_character.isMeleeOnce)
						{
							m_character.isMeleeOnce = false;
						}
					}
					else if (m_character.attackPermit())
					{
						m_character.doAttack();
						if (isBack)
						{
							animName = "AttackBack";
							m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false, -1f);
						}
						else
						{
							animName = "Attack";
							m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
						}
						if (m_character.isMeleeOnce)
						{
							m_character.isMeleeOnce = false;
						}
					}
					else if (!m_character.SkeletonAnimUp.AnimationPlaying("Attack") && !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack"))
					{
						if (isBack)
						{
							animName = "IdleBack";
							m_character.SkeletonAnimUp.AnimationPlay("IdleBack", false, false, -1f);
						}
						else
						{
							animName = "Idle";
							m_character.SkeletonAnimUp.AnimationPlay("Idle", false, false, -1f);
						}
					}
					if (m_character.isMeleeOnce)
					{
						m_character.isMeleeOnce = false;
					}
				}
				// Ranged fire is skipped for an attack classified as melee on entry.
				if ((m_character.isShoot || m_character.isShootOnce) && !m_thisIsAMeleeAttack && m_character.m_weaponManager.CurrentRangedWeapon != null)
				{
					Weapon currentRangedWeapon = m_character.m_weaponManager.CurrentRangedWeapon;
					if (currentRangedWeapon.AttackPermit())
					{
						// Each clip starts only if it is not already playing, so repeated shots do
						// not restart the animation on every permitted frame.
						switch (animDir)
						{
						case Defined.ANIM_DIR.RIGHT:
							animName = "Attack";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("Attack"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.BACK:
							animName = "AttackBack";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackBack"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.BACK45:
							animName = "AttackBack45";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackBack45"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackBack45", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.FRONT:
							animName = "AttackFront";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackFront"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackFront", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.FRONT45:
							animName = "AttackFront45";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackFront45"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackFront45", false, false, -1f);
							}
							break;
						}
						currentRangedWeapon.StartAttack();
						currentRangedWeapon.Fire();
					}
					else if (lastAnimDir != animDir)
					{
						lastAnimDir = animDir;
						switch (animDir)
						{
						case Defined.ANIM_DIR.RIGHT:
							animName = "Attack";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("Attack"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.BACK:
							animName = "AttackBack";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackBack"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.BACK45:
							animName = "AttackBack45";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackBack45"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackBack45", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.FRONT:
							animName = "AttackFront";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackFront"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackFront", false, false, -1f);
							}
							break;
						case Defined.ANIM_DIR.FRONT45:
							animName = "AttackFront45";
							if (!m_character.SkeletonAnimUp.AnimationPlaying("AttackFront45"))
							{
								m_character.SkeletonAnimUp.AnimationPlay("AttackFront45", false, false, -1f);
							}
							break;
						}
					}
					if (m_character.isShootOnce)
					{
						m_thisIsAValidShootOnceAttack = true;
					}
				}
				// isShootOnce is consumed on every Survival update, whether or not the weapon
				// could fire.
				if (m_character.isShootOnce)
				{
					m_character.isShootOnce = false;
				}
				if (isBack)
				{
					m_character.SkeletonAnimDown.AnimationPlay("IdleBack", true, false, -1f);
				}
				else
				{
					m_character.SkeletonAnimDown.AnimationPlay("Idle", true, false, -1f);
				}
			}
			else
			{
				// Outside Survival, a target is taken from the nearest enemy in lockTargetRange
				// whenever none is locked. A server player that has not joined the battle never
				// keeps a target and falls to the untargeted branch.
				if (m_character.lockedTarget == null)
				{
					m_character.lockedTarget = m_character.GetNeareastEnemy(m_character.GetTransform().position, m_character.lockTargetRange);
				}
				if (m_character.isServerPlayer && !Util.s_serverJoinBattle)
				{
					m_character.lockedTarget = null;
				}
				if (m_character.lockedTarget != null && m_character.lockedTarget.Alive())
				{
					Vector3 meleePoint = m_character.lockedTarget.GetMeleePoint(m_character);
					Vector3 toTarget = meleePoint - m_character.GetTransform().position;
					float sqrMagnitude = toTarget.sqrMagnitude;
					float offset = (!m_character.shootAble) ? 0.5f : 0.5f;
					// Range is compared squared, with 0.5 taken off attackRange: attackRange 2
					// gives 1.5, so a melee point 1.2 away (1.44 < 2.25) attacks, and one 1.6 away
					// (2.56) closes in.
					if (sqrMagnitude < (m_character.attackRange - offset) * (m_character.attackRange - offset))
					{
						m_character.FaceTo(m_character.lockedTarget);
						if (m_character.attackPermit())
						{
							m_bAttack = true;
							m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1f);
							m_character.doAttack();
						}
					}
					else
					{
						m_bAttack = false;
						if (!m_character.SkeletonAnimUp.AnimationPlaying("Attack"))
						{
							m_character.MoveDirection = toTarget;
							// Closing in moves the transform directly in world space at MoveSpeed
							// per second. It pauses while an Attack clip plays.
							m_character.GetTransform().Translate(toTarget.normalized * m_character.MoveSpeed * deltaTime, Space.World);
							if (isBack)
							{
								m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false, -1f);
							}
							else
							{
								m_character.SkeletonAnimDown.AnimationPlay("Move", true, false, -1f);
							}
						}
					}
				}
				else
				{
					m_bAttack = false;
					// With no target, an attack fires when permitted and either fire is held or
					// animInterruptTime has passed since the last one; resetting m_timer restarts
					// that interval.
					if (m_character.attackPermit() && (m_character.isFire || m_timer >= m_character.animInterruptTime))
					{
						m_timer = 0f;
						m_character.SkeletonAnimUp.AnimationPlay("Attack", false, true, -1f);
						m_character.doAttack();
					}
				}
			}
			// Leaving for Idle needs the input flags released and the current upper clip finished,
			// and a ranged exit also ends the weapon's fire effect. Outside Survival, m_timer must
			// also reach animInterruptTime.
			if (DataCenter.State().customConfig.gameMode == Defined.GameMode.Survival)
			{
				if (m_thisIsAMeleeAttack)
				{
					if (!m_character.isMelee && !m_character.isMeleeOnce && !m_character.SkeletonAnimUp.AnimationPlaying(animName))
					{
						m_character.SkeletonAnimUp.SetEmptyAnimation();
						m_character.ChangeAIState("Idle", true);
					}
				}
				else if (!m_character.isShoot && !m_character.isShootOnce && !m_character.SkeletonAnimUp.AnimationPlaying(animName))
				{
					m_character.SkeletonAnimUp.SetEmptyAnimation();
					m_character.ChangeAIState("Idle", true);
					if (m_character.m_weaponManager.CurrentUseWeapon != null)
					{
						m_character.m_weaponManager.CurrentUseWeapon.FinishFireEffect();
					}
				}
			}
			else if (!m_character.isFire && !m_character.SkeletonAnimUp.AnimationPlaying("Attack") && m_timer >= m_character.animInterruptTime)
			{
				m_character.SkeletonAnimUp.SetEmptyAnimation();
				m_character.ChangeAIState("Idle", true);
			}
		}
	}

	internal class NetAIStateDeath : AIState
	{
		private Character m_character;

		private float m_timer;

		private float m_resTime;

		private bool m_bWaitingRes;

		private bool m_bHasRes;

		public NetAIStateDeath(Character character, string name) : base(character, name)
		{
			m_character = character;
		}

		protected override void OnEnter()
		{
			// Fire and aim are cleared on entry so nothing keeps shooting; the Death clip plays
			// once on the legs and the upper layer is emptied.
			m_character.isFire = false;
			m_character.isAiming = false;
			m_character.SetFire(false);
			m_bHasRes = false;
			m_timer = 0f;
			m_bWaitingRes = false;
			m_character.SkeletonAnimUp.SetEmptyAnimation();
			m_character.SkeletonAnimDown.AnimationPlay("Death", false, false, -1f);
		}

		protected override void OnExit()
		{
		}

		protected override void OnUpdate(float deltaTime)
		{
			// Once Death stops playing, every update calls OnDeathOver, and in offline mode it
			// also calls Reset.
			if (!m_character.SkeletonAnimDown.AnimationPlaying("Death"))
			{
				m_bWaitingRes = true;
				m_character.OnDeathOver();
				if (Util.s_offlineMode)
				{
					m_character.Reset();
				}
			}
		}
	}
}
