/*
 * Turns keyboard axis input into movement of the local player. Start finds the player and the
 * position-sync component on the same object, and Update then starts or stops the player's
 * movement each frame. Movement is only applied in offline mode, and only when the platform is not
 * Android and no joystick move is active.
 */
using LitJson;
using UnityEngine;
using Defined;

namespace OMH2
{
    public class CharacterInput : MonoBehaviour
    {
        Player m_localPlayer;

        float m_currSkillIndicateRange;
        bool m_bUpdateSkillCursor;
        TargetType m_currSkillTargetType;
        Vector2 m_startMoveAxis;
        bool skillHasMove = false;

        bool m_skillStart;

        // JoyStick
        bool m_joyMoveStart;

        bool m_skillCancel;

        SyncPlayerPosition m_syncPlayerPostion;

        bool m_bShowSkillCancleCursor;

        void Start()
        {
            OMH2BindObject bindObject = this.gameObject.GetComponent<OMH2BindObject>();
            if (bindObject != null)
            {
                // The player comes from the bind object on the same GameObject and stays null if
                // that component is missing.
                m_localPlayer = bindObject.GetObject() as Player;
            }

            m_syncPlayerPostion = this.gameObject.GetComponent<SyncPlayerPosition>();

            m_bShowSkillCancleCursor = false;
        }
        void OnEnable()
        {

        }

        void OnDisable()
        {

        }

        void Update()
        {
			if (Application.platform != RuntimePlatform.Android && !m_joyMoveStart)
			{
				Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
				// A nonzero axis starts movement if the player can move. A zero axis stops
				// movement only while the player is moving, so SetMove(false) is not sent every
				// idle frame.
				if (direction.x != 0 || direction.z != 0)
				{
					if (m_localPlayer.MoveAble && Util.s_offlineMode)
					{
						m_localPlayer.SetMove(true, direction);
					}
				}
				else
				{
					if (m_localPlayer.isMove && Util.s_offlineMode)
					{
						m_localPlayer.SetMove(false, direction);
					}
				}
			}
        }

        void OnDestroy()
        {

        }

    }
}
