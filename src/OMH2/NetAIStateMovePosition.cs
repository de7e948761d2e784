/*
 * Follows a network-supplied target position. While isMove holds, each frame eases the transform
 * toward MoveTargetPosition and faces and flips the sprite from the remaining offset. It plays
 * Move or MoveBack, or Idle when airborne. Firing switches to Attack, and stopping switches to
 * Idle.
 */
using UnityEngine;

namespace OMH2
{
	class NetAIStateMovePosition:AIState
	{
		Character m_character;
		public NetAIStateMovePosition(Character character, string name):base(character , name)
		{
			m_character = character;
		}
		public float speed{get;set;}
		float m_moveRate = 8.0f;
		protected override void OnEnter()
		{
			if (m_character.objectType == Character.ObjectType.Player)
			{
				m_character.AnimationPlay("Move");
			}
		}
		protected override void OnExit()
		{
		}
		protected override void OnUpdate(float deltaTime)
		{
			if(m_character.isFire)
			{
				m_character.ChangeAIState("Attack");
			}else if (m_character.isMove)
			{
				// FaceDirection takes MoveDirection before it is recomputed on the next line, so
				// facing uses the previous frame's offset.
				m_character.FaceDirection = m_character.MoveDirection;
				m_character.MoveDirection = m_character.MoveTargetPosition - m_character.GetTransform().position;
				// The lerp factor is syncPositionRate times Time.deltaTime rather than the
				// deltaTime argument. A rate of 10 at 0.02 s closes 20% of the remaining gap each
				// frame.
				m_character.GetTransform().position = Vector3.Lerp(m_character.GetTransform().position, m_character.MoveTargetPosition , m_character.syncPositionRate*Time.deltaTime);
				float angle = Vector3.Angle(Vector3.right, m_character.MoveDirection);
				m_character.Motion.CheckGroundStatus();
				if(m_character.Motion.isGrounded)
				{
					// Flipping needs strictly more than 90 degrees, so straight +Z or -Z motion is
					// not flipped.
					m_character.FlipX = angle > 90;
					if (angle > 30.0f && angle < 150.0f)
					{
						if (m_character.MoveDirection.z > 0)
						{
							m_character.AnimationPlay("MoveBack");
						}
						else
						{
							m_character.AnimationPlay("Move");
						}
					}
					else
					{
						m_character.AnimationPlay("Move");
					}
				}
				else
				{
					m_character.AnimationPlay("Idle");
				}
			}
			else
			{
				m_character.ChangeAIState("Idle");
			}
		}
	}
}
