using UnityEngine;

/// <summary>
/// The login scene's starting object: plays the loading bar with a random tip; the bar's end opens
/// the login menu. Keeps whether the account is logged in, and the login panel's name.
/// </summary>
public class UIMenuState : MonoBehaviour
{
    public static bool m_islogin = false;
    public static string m_panel_login = "Login_Menu";

    public UILoginLoadingControl loading;
    public UIRandomText tip;

    void Start()
    {
        loading.Open(-1);
        loading.PlayLoading(UILoginLoadingControl.LoadingState.LoadingRun);
        tip.Open();
    }
}
