using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Robot players; while one lives, the game socket's frames are not read.
    /// </summary>
    public class RobotManager : MonoBehaviour
    {
        public static RobotManager Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
