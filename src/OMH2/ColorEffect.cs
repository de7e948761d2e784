using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Marks a player's colour effect; a dummy copied from the player drops it.
    /// </summary>
    public class ColorEffect : MonoBehaviour
    {
    }
}
