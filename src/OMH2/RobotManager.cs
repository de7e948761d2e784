using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Robot players; while one lives, the game socket's frames are not read.
    /// </summary>
    public class RobotManager : MonoBehaviour
    {
        private static RobotManager s_instance = null;

        public static RobotManager Instance
        {
            get { return s_instance; }
        }

        void Awake()
        {
            s_instance = this;
        }

        void OnDestroy()
        {
            s_instance = null;
        }
    }
}
