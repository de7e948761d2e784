using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Target choice for the characters the battle's AI drives.
    /// </summary>
    public class GameBattle
    {
        public static readonly GameBattle Instance = new GameBattle();

        /// <summary>
        /// The nearest living character of another object type than the given one (an enemy
        /// locks onto players), or null when there is none or no battle runs.
        /// </summary>
        public Character GetTargetByLockType(Character character)
        {
            if (GameLogic.Instance == null)
            {
                return null;
            }
            Character target = null;
            float nearest = float.MaxValue;
            Vector3 position = character.GetTransform().position;
            foreach (Character other in GameLogic.Instance.allPlayer.Values)
            {
                if (other == character || other.objectType == character.objectType || !other.Alive())
                {
                    continue;
                }
                float distance = (other.GetTransform().position - position).sqrMagnitude;
                if (distance < nearest)
                {
                    nearest = distance;
                    target = other;
                }
            }
            return target;
        }
    }
}
