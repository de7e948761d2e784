using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The aiming marks under a character, children of its "SkillIndicate" object: Range (a ring
    /// on the character), Cover (the reach around it), Cursor (an area target), Direction (a
    /// line of length x and width y), Sctor and Sctor90 (sectors). Each is placed, sized and shown
    /// on demand, and hidden again.
    /// </summary>
    public class SkillIndicateManager
    {
        GameObject m_range;
        GameObject m_cover;
        GameObject m_cursor;
        GameObject m_direction;
        GameObject m_sctor;
        GameObject m_sctor90;

        public SkillIndicateManager(Transform root)
        {
            m_range = Child(root, "Range");
            m_cover = Child(root, "Cover");
            m_cursor = Child(root, "Cursor");
            m_direction = Child(root, "Direction");
            m_sctor = Child(root, "Sctor");
            m_sctor90 = Child(root, "Sctor90");
            HideSkillIndicateRange();
            HideSkillIndicateCover();
            HideSkillIndicateCursor();
            HideSkillIndicateDirection();
            HideSkillIndicateSctor();
            HideSkillIndicateSctor90();
        }

        static GameObject Child(Transform root, string name)
        {
            Transform child = root != null ? root.Find(name) : null;
            return child != null ? child.gameObject : null;
        }

        /// <summary>
        /// Shows a mark at a point, scaled to a circle of the radius, turned along a direction
        /// (none when zero).
        /// </summary>
        static void Show(GameObject mark, Vector3 position, Vector3 scale, Vector3 direction)
        {
            if (mark == null)
                return;
            mark.transform.position = position;
            mark.transform.localScale = scale;
            direction.y = 0;
            if (direction != Vector3.zero)
            {
                mark.transform.rotation = Quaternion.LookRotation(direction);
            }
            mark.SetActive(true);
        }

        static void Hide(GameObject mark)
        {
            if (mark != null)
            {
                mark.SetActive(false);
            }
        }

        static Vector3 Circle(float radius)
        {
            return new Vector3(radius * 2, 1, radius * 2);
        }

        public void ShowSkillIndicateRange(Character character, float range)
        {
            Show(m_range, character.GetTransform().position, Circle(range), Vector3.zero);
        }

        public void ShowSkillIndicateCover(Character character, float range)
        {
            Show(m_cover, character.GetTransform().position, Circle(range), Vector3.zero);
        }

        public void ShowSkillIndicateCursor(Vector3 position, float range)
        {
            Show(m_cursor, position, Circle(range), Vector3.zero);
        }

        /// <summary>
        /// size.x is the line's length, size.y its width.
        /// </summary>
        public void ShowSkillIndicateDirection(Vector3 origin, Vector2 size, Vector3 direction)
        {
            Show(m_direction, origin, new Vector3(size.y, 1, size.x), direction);
        }

        public void ShowSkillIndicateDirection(Character character, Vector2 size, Vector3 direction)
        {
            Vector3 firePoint = character.GetFirePoint();
            ShowSkillIndicateDirection(new Vector3(firePoint.x, 0, firePoint.z), size, direction);
        }

        public void ShowSkillIndicateSctor(Character character, float distance, Vector3 direction)
        {
            Show(m_sctor, character.GetTransform().position, Circle(distance), direction);
        }

        public void ShowSkillIndicateSctor90(Character character, float distance, Vector3 direction)
        {
            Show(m_sctor90, character.GetTransform().position, Circle(distance), direction);
        }

        public void HideSkillIndicateRange()
        {
            Hide(m_range);
        }

        public void HideSkillIndicateCover()
        {
            Hide(m_cover);
        }

        public void HideSkillIndicateCursor()
        {
            Hide(m_cursor);
        }

        public void HideSkillIndicateDirection()
        {
            Hide(m_direction);
        }

        public void HideSkillIndicateSctor()
        {
            Hide(m_sctor);
        }

        public void HideSkillIndicateSctor90()
        {
            Hide(m_sctor90);
        }
    }

    /// <summary>
    /// The hero's skill: its data is the role's row (DataCenter.Conf().GetConfHeroData(roleIndex)).
    /// </summary>
    public class HeroSkillManager
    {
        Character m_character;

        public HeroSkillManager(Character character)
        {
            m_character = character;
        }

        public DataConf.Conf_RoleData GetCurrentSkillData()
        {
            return DataCenter.Conf().GetConfHeroData(m_character.roleIndex);
        }
    }
}
