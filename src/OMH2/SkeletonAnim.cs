using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// One half (upper or lower body) of a character's Spine skeleton. Actions (Idle, Move,
    /// Attack...) are played by the clip the Animation table names for the weapon in use ("fist"
    /// bare-handed); an action with several clips plays one of them at random.
    /// </summary>
    public class SkeletonAnim
    {
        Character m_character;
        Spine.Unity.SkeletonAnimation m_skeleton;
        string m_action;
        Spine.TrackEntry m_entry;

        public SkeletonAnim(Character character, Spine.Unity.SkeletonAnimation skeleton)
        {
            m_character = character;
            m_skeleton = skeleton;
        }

        public Spine.Unity.SkeletonAnimation Skeleton
        {
            get { return m_skeleton; }
        }

        /// <summary>
        /// Plays an action unless it is still playing; restart plays it again from the start.
        /// A positive speed scales the clip's time.
        /// </summary>
        public void AnimationPlay(string action, bool loop, bool restart, float speed = -1f)
        {
            if (!restart && AnimationPlaying(action) && m_entry.loop == loop)
                return;
            m_action = action;
            m_entry = m_skeleton.state.SetAnimation(0, ClipName(action), loop);
            if (speed > 0)
            {
                m_entry.timeScale = speed;
            }
        }

        /// <summary>
        /// True while the action is on the track: looping, or not yet at its end.
        /// </summary>
        public bool AnimationPlaying(string action)
        {
            if (m_entry == null || m_action != action || m_skeleton.state.current != m_entry)
                return false;
            return m_entry.loop || !m_entry.IsComplete;
        }

        public void SetEmptyAnimation()
        {
            m_skeleton.state.SetEmptyAnimation(0, 0f);
            m_action = null;
            m_entry = null;
        }

        string ClipName(string action)
        {
            Weapon weapon = m_character.m_weaponManager != null ? m_character.m_weaponManager.CurrentUseWeapon : null;
            DataConf.AnimationData data = null;
            if (weapon != null)
            {
                data = DataCenter.Conf().GetAnimationData(weapon.name, action);
            }
            if (data == null)
            {
                data = DataCenter.Conf().GetAnimationData("fist", action);
            }
            if (data == null)
                return action;
            if (data.count > 1)
                return data.animName + Random.Range(1, data.count + 1).ToString("00");
            return data.animName;
        }
    }
}
