using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// An item's marker on the minimap, made by Minimap.CreateItemIndicate.
    /// </summary>
    public class MinimapIndicate : MonoBehaviour
    {
        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
