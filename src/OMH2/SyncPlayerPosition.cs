using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Marks the player object whose position is synchronized; CharacterInput looks it up.
    /// </summary>
    public class SyncPlayerPosition : MonoBehaviour
    {
    }
}
