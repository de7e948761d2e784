using UnityEngine;

/// <summary>
/// The login scene's state: whether the account is logged in, and the login panel's name.
/// </summary>
public class UIMenuState : MonoBehaviour
{
    public static bool m_islogin = false;
    public static string m_panel_login = "Login_Menu";
}
