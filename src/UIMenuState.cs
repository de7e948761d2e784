using UnityEngine;

/// <summary>
/// The login scene's starting object: plays the loading bar with a random tip; the bar's end opens
/// the login menu. Back from a match the account is still logged in, and the login menu logs in
/// to the main menu by itself. Keeps whether the account is logged in, and the login panel's name.
/// </summary>
public class UIMenuState : MonoBehaviour
{
    public static bool m_islogin = false;
    public static string m_panel_login = "Login_Menu";

    public UILoginLoadingControl loading;
    public UIRandomText tip;

    void Start()
    {
        if (m_islogin)
        {
            return;
        }
        loading.Open(-1);
        loading.PlayLoading(UILoginLoadingControl.LoadingState.LoadingRun);
        tip.Open();
    }
}
