using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Marks a player's facing indicator; a dummy copied from the player drops it.
    /// </summary>
    public class FaceIndicate : MonoBehaviour
    {
    }
}
