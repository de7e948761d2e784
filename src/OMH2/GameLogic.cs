using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The battle scene's logic; Instance is set while it lives.
    /// </summary>
    public class GameLogic : MonoBehaviour
    {
        public static GameLogic Instance { get; private set; }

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
