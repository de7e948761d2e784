using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Turns a 2D model (an item's sprite) to face the battle camera each frame.
    /// </summary>
    public class GameObject2DLookAtCamera : MonoBehaviour
    {
        void LateUpdate()
        {
            if (GameLogic.Instance != null)
            {
                transform.rotation = GameLogic.Instance.GetCamera().transform.rotation;
            }
        }
    }
}
