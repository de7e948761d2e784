using UnityEngine;

public partial class UIToggleWeapon
{
    /// <summary>
    /// The raised position, taken when the tab starts.
    /// </summary>
    Vector3 m_pos;
}
