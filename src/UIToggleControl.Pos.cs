using UnityEngine;

public partial class UIToggleControl
{
    /// <summary>
    /// The raised position, taken when the toggle starts.
    /// </summary>
    Vector3 m_pos;
}
