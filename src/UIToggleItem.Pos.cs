using UnityEngine;

public partial class UIToggleItem
{
    /// <summary>
    /// The raised position, taken when the tab starts.
    /// </summary>
    Vector3 m_pos;
}
