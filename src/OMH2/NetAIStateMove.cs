/*
 * Runs a networked character's walking state each frame. Firing, aiming and moving are checked in
 * that order, so firing wins over aiming and aiming over moving. When the character moves it is
 * pushed along MoveDirection and plays a lower-body Move or MoveBack loop. It switches to FallDown
 * when off the ground and to Idle when no flag is set. curWeaponType carries the last seen weapon
 * type from OnEnter into OnUpdate.
 */
using UnityEngine;

namespace OMH2
{
	class NetAIStateMove:AIState
	{
		Character m_character;
		/// <summary>
		/// Holds the weapon type cast to int, or -1 when no weapon is in use. In Survival mode
		/// OnEnter does not touch it, so it keeps its previous value.
		/// </summary>
		int curWeaponType;
		public NetAIStateMove(Character character, string name):base(character , name)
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
		protected override void OnEnter()
		{
			// The start animation and the weapon type are set only outside Survival mode; in
			// Survival the state starts without setting either.
			if (DataCenter.State().customConfig.gameMode!=Defined.GameMode.Survival)
			{
				if (m_character.objectType == Character.ObjectType.Player)
				{
					
					m_character.SkeletonAnimDown.AnimationPlay("Move" , true, false);
				}
				if (m_character.m_weaponManager.CurrentUseWeapon != null)
				{
					curWeaponType = (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType;
				}
				else
				{
					curWeaponType = -1;
				}
			}
			
		}
		protected override void OnExit()
		{
			
		}
		protected override void OnUpdate(float deltaTime)
		{
			{
				if (m_character.isFire)
				{
					m_character.ChangeAIState("MovingAttack");
				}
				else if (m_character.isAiming)
				{
					m_character.SkeletonAnimDown.AnimationPlay("Idle", true, false);
					m_character.ChangeAIState("Aiming");
				}
				else if (m_character.isMove)
				{
					m_character.FaceDirection = m_character.MoveDirection;
					m_character.Motion.Move(m_character.MoveDirection.normalized , deltaTime);
					// Vector3.Angle ignores sign, so this runs from 0 to 180. MoveDirection
					// (0,0,1) gives 90, which sets FlipX and, with z > 0, plays MoveBack. (-1,0,0)
					// gives 180, which sets FlipX and plays plain Move.
					float angle = Vector3.Angle(Vector3.right, m_character.MoveDirection);
					if(m_character.Motion.isGrounded)
					{

						m_character.FlipX = angle >= 90;
						// Only mostly vertical motion, between 30 and 150 degrees and heading
						// toward +Z, can pick MoveBack; every other grounded case plays Move.
						if (angle > 30.0f && angle < 150.0f)
						{
							if (m_character.MoveDirection.z > 0)
							{
								// In each branch the third AnimationPlay argument is true only on
								// the frame the weapon differs from curWeaponType, including a
								// drop to no weapon. curWeaponType is then updated, so later
								// frames pass false.
								if (m_character.m_weaponManager.CurrentUseWeapon == null)
								{
									if (curWeaponType != -1)
									{
										curWeaponType = -1;
										m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, true);
									}
									else
									{
										m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false);
									}
								}
								else if(curWeaponType == (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType){
									m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false);
								}else{
									curWeaponType = (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType;
									m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, true);
								}
								
							}
							else
							{

								if (m_character.m_weaponManager.CurrentUseWeapon == null)
								{
									if (curWeaponType != -1)
									{
										curWeaponType = -1;
										m_character.SkeletonAnimDown.AnimationPlay("Move", true, true);
									}
									else
									{
										m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
									}
								}
								else if (curWeaponType == (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType)
								{
									m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
								}
								else
								{
									curWeaponType = (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType;
									m_character.SkeletonAnimDown.AnimationPlay("Move", true, true);
								}

							}
						}
						else
						{
							if (m_character.m_weaponManager.CurrentUseWeapon == null)
							{
								if (curWeaponType != -1)
								{
									curWeaponType = -1;
									m_character.SkeletonAnimDown.AnimationPlay("Move", true, true);
								}
								else
								{
									m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
								}
							}
							else if (curWeaponType == (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType)
							{
								m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
							}
							else
							{
								curWeaponType = (int)m_character.m_weaponManager.CurrentUseWeapon.m_weaponType;
								m_character.SkeletonAnimDown.AnimationPlay("Move", true, true);
							}
						}
					}
					else
					{
						// The movement for this frame has already been applied before the state
						// switches.
						m_character.ChangeAIState("FallDown");
					}
				}
				//Idle
				else
				{
					m_character.ChangeAIState("Idle");
				}
			}
		}
	}
}
