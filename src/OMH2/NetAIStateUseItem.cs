/*
 * Plays a one-shot upper-body skill clip, Skill or SkillBack depending on facing. The state holds
 * until that clip stops, then clears the upper track and returns to the character's default state.
 * Until then the lower-body clip and motion follow isMove and back-facing each frame.
 */
using UnityEngine;

namespace OMH2
{
	class NetAIStateUseItem : AIState
	{
		private Character m_character;
		public NetAIStateUseItem(Character character, string name) : base(character, name)
		{
			m_character = character;
		}
		
		protected override void OnEnter()
		{
			// The lower body starts idle, and OnUpdate replaces that clip with a move clip while
			// the character moves.
			m_character.SkeletonAnimDown.AnimationPlay("Idle", true, false);
			bool isbackLoop = m_character.isAnimBack();
			if (isbackLoop)
			{
				animName = "SkillBack";
				m_character.SkeletonAnimUp.AnimationPlay("SkillBack", false, true);
			}
			else
			{
				animName = "Skill";
				m_character.SkeletonAnimUp.AnimationPlay("Skill", false, true);
			}
		}

		protected override void OnExit()
		{

		}
		protected override void OnUpdate(float deltaTime)
		{
			if(!m_character.SkeletonAnimUp.AnimationPlaying(animName) )
			{
				m_character.SkeletonAnimUp.SetEmptyAnimation();
				m_character.ChangeToDefaultAIState();
			}else{

				bool isbackLoop = m_character.isAnimBack();

				if ( m_character.isMove )
				{

                    if (isbackLoop)
                    {
                      	m_character.SkeletonAnimDown.AnimationPlay("MoveBack", true, false);
                    }
                    else
                    {
                        m_character.SkeletonAnimDown.AnimationPlay("Move", true, false);
                    }
                    // Unlike the move states, this one scales the normalized direction by
                    // MoveSpeed before passing it to Motion.Move.
                    m_character.Motion.Move(m_character.MoveDirection.normalized * m_character.MoveSpeed, deltaTime);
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
                }
				
			}
		}

	}
}
