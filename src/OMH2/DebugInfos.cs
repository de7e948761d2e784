using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Marks a player's debug information; a dummy copied from the player drops it.
    /// </summary>
    public class DebugInfos : MonoBehaviour
    {
    }
}
