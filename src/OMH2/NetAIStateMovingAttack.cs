/*
 * Drives a networked character that attacks while moving, through two separate paths. In Survival
 * mode it reads the melee and shoot flags and the weapon manager's melee or ranged weapon, and
 * picks an upper-body attack clip by facing. In other modes it locks onto the nearest enemy and
 * attacks through the character's own attackPermit and doAttack. Both paths return to Move once
 * the matching flags are off and the upper clip named by animName has ended. Meanwhile the lower
 * body walks, falls or idles, and standing still hands over to Attack. OnExit undoes the target
 * lock, lerp and facing changes.
 */
using UnityEngine;

namespace OMH2
{
	class NetAIStateMovingAttack:AIState
	{
		private Character m_character;
		/// <summary>
		/// Counts seconds since entry or since the last timed attack in the non-Survival path; it
		/// is compared against animInterruptTime.
		/// </summary>
		private float m_timer;
		private float m_animTimeScale;
		private bool m_fire;
		private float m_fireTimeInAnimation = 0.2f;
		private float m_fireTimer;
		private bool m_bAttack = false;
		public NetAIStateMovingAttack(Character character, string name):base(character , name)
		{
			m_character = character;
		}
		public Vector3 direction{get;set;}
		public float speed{get;set;}
		public void SetMove(Vector3 direction , float speed)
		{
			this.direction = direction;
			this.speed = m_character.MoveSpeed;
		}

		/// <summary>
		/// Both flags are set in OnEnter only in Survival mode and held for the whole visit, so a
		/// mid-state flag change does not move the character between the melee and ranged paths.
		/// </summary>
		private	bool thisIsAValidShootOnceAttack = false;
		private bool thisIsAMeleeAttack = false;
		protected override void OnEnter()
		{
			if (DataCenter.State().customConfig.gameMode != Defined.GameMode.Survival)
			{
				if (m_character.objectType == Character.ObjectType.Player)
				{
					m_character.SkeletonAnimUp.AnimationPlay("Move", true, false);
				}
			}

			m_bAttack = false;
			// Position lerping is off for the whole visit and is turned back on in OnExit.
			m_character.needLerpingPos = false;
			// Opens a 0.3 second window that OnUpdate counts down by deltaTime while it is
			// positive.
			m_character.attackInMoveTime = 0.3f;
			m_timer = 0.0f;
			if (DataCenter.State().customConfig.gameMode != Defined.GameMode.Survival)
			{
				if (m_character.attackPermit())
				{
					bool _isAttackAble = true;
					// Searches the opposing side's layer: player-layer characters look for
					// enemies, and all others look for players.
					int layerMask = m_character.Layer == GameLayer.Player ? GameLayer.BitEnemy : GameLayer.BitPlayer;
					Collider[] _collider = Physics.OverlapSphere(m_character.GetTransform().position, m_character.lockTargetRange, layerMask);
					// Only the first collider returned is examined. If it belongs to a living
					// object, the entry attack is skipped; with an empty result or no live hit,
					// the character attacks at once.
					if (_collider.Length > 0)
					{
						OMH2BindObject _bindObject = _collider[0].gameObject.GetComponent<OMH2BindObject>();
						if (_bindObject != null)
						{
							OMH2ActiveObject _activeObject = _bindObject.GetObject();
							if (_activeObject.Alive())
							{
								_isAttackAble = false;
							}
						}
					}
					if (_isAttackAble)
					{
							m_bAttack = true;

						m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false);

							m_character.doAttack();
					}
				}
			}
			else
			{
				thisIsAValidShootOnceAttack = false;
				if( m_character.isMelee  || m_character.isMeleeOnce )
				{
					thisIsAMeleeAttack = true;
				}
				else
				{
					thisIsAMeleeAttack = false;
				}
			}
			
		}
		protected override void OnExit()
		{
			m_character.lockedTarget = null;
			m_character.needLerpingPos = true;
			m_character.isLockFaceDirection = false;
		}



		/// <summary>
		/// Stores the facing bucket of the last clip switch made while the ranged weapon could not
		/// fire, so the clip is restarted only when that bucket changes.
		/// </summary>
		Defined.ANIM_DIR	lastAnimDir;
		protected override void OnUpdate(float deltaTime)
		{
			
			m_timer += deltaTime;
			if (m_character.attackInMoveTime > 0)
			{
				m_character.attackInMoveTime -= deltaTime;
			}
			// While isLockFaceDirection is set, a facing chosen elsewhere is not overwritten by
			// the movement direction.
			if (!m_character.isLockFaceDirection)
			{
				m_character.FaceDirection = m_character.MoveDirection;
			}

			// Clip direction and back-facing are read once, after the facing update, and both the
			// upper and lower body use them below.
			Defined.ANIM_DIR	animDir = m_character.GetAnimDir();
			bool isbackLoop = m_character.isAnimBack();
			Vector3 vFaceDir = m_character.FaceDirection;
			if( DataCenter.State().customConfig.gameMode == Defined.GameMode.Survival )
			{
				if( m_character.isMelee || m_character.isMeleeOnce )
				{
					if( thisIsAMeleeAttack )
					{
						if (m_character.m_weaponManager.CurrentMeleeWeapon == null)
						{
							// 普通攻击
							if (m_character.attackPermit())
							{
								m_character.doAttack();
								if (isbackLoop)
								{
									animName = "AttackBack";
									m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false);
								}
								else
								{
									animName = "Attack";
									m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false);
								}

							}else if( !m_character.SkeletonAnimUp.AnimationPlaying("Attack") && !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack") )
							{
								m_character.SkeletonAnimUp.SetEmptyAnimation();
							}
							// isMeleeOnce lasts one frame: it is cleared after a single attack
							// attempt, whether or not attackPermit allowed it.
							if( m_character.isMeleeOnce )
							{
								m_character.isMeleeOnce = false;
							}
						}
						else
						{
							// 近战武器攻击
							Weapon meleeWeapon = m_character.m_weaponManager.CurrentMeleeWeapon;
							if( meleeWeapon.AttackPermit() )
							{
								if (isbackLoop)
								{
									animName = "AttackBack";
									// The melee-weapon clips pass -1 as a fourth argument, unlike
									// the bare-hand clips above.
									m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false,-1);
								}
								else
								{
									animName = "Attack";
									m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false,-1);
								}
								meleeWeapon.StartAttack();
							}else if( !m_character.SkeletonAnimUp.AnimationPlaying("Attack") && !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack") )
							{
								m_character.SkeletonAnimUp.SetEmptyAnimation();
							}
							if( m_character.isMeleeOnce )
							{
								m_character.isMeleeOnce = false;
							}
						}
					}
				}
				if( m_character.isShoot || m_character.isShootOnce )
				{
					if(!thisIsAMeleeAttack)
					{
						if( m_character.m_weaponManager.CurrentRangedWeapon != null )
						{
							Weapon	weapon = m_character.m_weaponManager.CurrentRangedWeapon;
							if (weapon.AttackPermit())
							{

								// Picks the attack clip for the current facing bucket and restarts
								// it only if it is not already playing, so continuous fire does
								// not reset it on every shot. animName records the clip for the
								// exit check below.
								switch (animDir)
								{
								case Defined.ANIM_DIR.RIGHT:
									{
										
										animName = "Attack";
										if( !m_character.SkeletonAnimUp.AnimationPlaying("Attack") )
										{
											m_character.SkeletonAnimUp.AnimationPlay("Attack" , false , false);
										}
										break;
									}
								case Defined.ANIM_DIR.BACK:
									{
										animName = "AttackBack";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.BACK45:
									{
										animName = "AttackBack45";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack45") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackBack45", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.FRONT:
									{
										animName = "AttackFront";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackFront") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackFront", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.FRONT45:
									{
										animName = "AttackFront45";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackFront45") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackFront45", false, false);
											}
											break;
									}
								}
								
								
								
								// StartAttack and then Fire run only on frames when the ranged
								// weapon's AttackPermit allows it.
								weapon.StartAttack();
								weapon.Fire();
								if( m_character.isShootOnce )
								{
									thisIsAValidShootOnceAttack = true;
								}
							}else if( lastAnimDir != animDir )
							{
								
								// While the weapon cannot fire, the clip changes only when the
								// facing bucket changes, so turning still updates the pose.
								lastAnimDir = animDir;
								switch (animDir)
								{
								case Defined.ANIM_DIR.RIGHT:
									{
										
										animName = "Attack";
										if( !m_character.SkeletonAnimUp.AnimationPlaying("Attack") )
										{
											m_character.SkeletonAnimUp.AnimationPlay("Attack" , false , false);
										}
										break;
									}
								case Defined.ANIM_DIR.BACK:
									{
										animName = "AttackBack";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackBack", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.BACK45:
									{
										animName = "AttackBack45";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackBack45") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackBack45", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.FRONT:
									{
										animName = "AttackFront";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackFront") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackFront", false, false);
											}
											break;
									}
								case Defined.ANIM_DIR.FRONT45:
									{
										animName = "AttackFront45";
											if( !m_character.SkeletonAnimUp.AnimationPlaying("AttackFront45") )
											{
											m_character.SkeletonAnimUp.AnimationPlay("AttackFront45", false, false);
											}
											break;
									}
								}
							}
							// isShootOnce is consumed on every frame a ranged weapon exists,
							// whether or not it fired.
							if( m_character.isShootOnce )
							{
								thisIsAValidShootOnceAttack = true;
								m_character.isShootOnce = false;
							}
						}
					}
				}
			}
			else
			{

				// 自动锁定攻击
				if (m_character.lockedTarget == null)
				{
					// Looks for the nearest enemy within lockTargetRange again on every frame that
					// no target is held.
					m_character.lockedTarget = m_character.GetNeareastEnemy(m_character.GetTransform().position, m_character.lockTargetRange);
				}
				// Clearing the target sends a server-side player down the untargeted attack path
				// until s_serverJoinBattle is set.
				if(m_character.isServerPlayer)
				{
					//服务器玩家需要看到战役开始自己可以开火
					if(!Util.s_serverJoinBattle)
					{
						m_character.lockedTarget = null;
					}
					
				}
				if (m_character.isMove)
				{
					vFaceDir = m_character.MoveDirection;
				}
				if (m_character.lockedTarget != null && m_character.lockedTarget.Alive())
				{
					Vector3 vAttackPoint = m_character.lockedTarget.GetMeleePoint(m_character);
					vFaceDir = vAttackPoint - m_character.GetTransform().position;
					m_character.FaceDirection = vFaceDir.normalized;
					float sqrMagnitude = vFaceDir.sqrMagnitude;
					float offset = m_character.shootAble ? 0.5f : 0.5f;
					// Both shootAble cases use an offset of 0.5, so the test is squared distance
					// under (attackRange - 0.5) squared. With attackRange 3 the limit is 6.25: a
					// melee point 2 away gives 4 and attacks, while 2.6 away gives 6.76 and falls
					// to the else.
					if (sqrMagnitude < (m_character.attackRange - offset) * (m_character.attackRange - offset))
					{
						m_character.FaceTo(m_character.lockedTarget);
					if (m_character.attackPermit() )
					{
						m_bAttack = true;
						m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false,-1);

						m_character.doAttack();

					}

					}
					else
					{
						// Out of reach, the lock is dropped so the next frame searches again. An
						// attack is still allowed if fire is held or m_timer has reached
						// animInterruptTime.
						m_bAttack = false;
						m_character.lockedTarget = null;
						if (m_character.attackPermit())
						{
							if (m_character.isFire || (m_timer >= m_character.animInterruptTime))
							{
								m_timer = 0;
								m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1);
								m_character.doAttack();
							}
						}
					}
				}
				else
				{
					m_bAttack = false;
					if (m_character.attackPermit())
					{
						// m_timer resets on each attack, so without isFire, attacks repeat at most
						// once per animInterruptTime.
						if (m_character.isFire || (m_timer >= m_character.animInterruptTime))
						{
							m_timer = 0;
							m_character.SkeletonAnimUp.AnimationPlay("Attack", false, false, -1);
							m_character.doAttack();
						}
					}
				}
			}
			// Leaving for Move requires the flags off and the animName clip finished. Outside
			// Survival, thisIsAMeleeAttack keeps its field value, which is false unless an earlier
			// Survival entry set it, so the shoot flags are checked.
			if( thisIsAMeleeAttack )
			{
				if( !m_character.isMelee  && !m_character.isMeleeOnce && !m_character.SkeletonAnimUp.AnimationPlaying(animName) )
				{
					m_character.SkeletonAnimUp.SetEmptyAnimation();
					m_character.ChangeAIState("Move");
				}
			}
			else
			{
				if( !m_character.isShoot  && !m_character.isShootOnce && !m_character.SkeletonAnimUp.AnimationPlaying(animName) )
				{
					m_character.SkeletonAnimUp.SetEmptyAnimation();
					m_character.ChangeAIState("Move");
					// On leaving the ranged path, the fire effect of the weapon in use is ended,
					// if there is one.
					if (m_character.m_weaponManager.CurrentUseWeapon != null)
					{
						m_character.m_weaponManager.CurrentUseWeapon.FinishFireEffect();
					}
				}
			}

			// This movement block still runs in a frame where ChangeAIState was already called
			// above.
			if (m_character.isMove)
			{
				m_character.Motion.Move(m_character.MoveDirection.normalized , deltaTime );
				if (m_character.Motion.isGrounded)
				{
					if (isbackLoop)
					{
						m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false);
					}
					else
					{
						m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
					}
				}
				else
				{
					m_character.ChangeAIState("FallDown");
				}
			}
			else
			{
				if (isbackLoop)
				{
					m_character.SkeletonAnimDown.AnimationPlay("IdleBack", true, false);
				}
				else
				{
					m_character.SkeletonAnimDown.AnimationPlay("Idle", true, false);
				}

				// Standing still sets the lower-body idle clip for the current facing, then hands
				// over to the Attack state.
				m_character.ChangeAIState("Attack");
			}
		}
	}
}
