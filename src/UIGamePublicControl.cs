using UnityEngine;

/// <summary>
/// The waiting overlay shown while a request is out; it lives beside the ConnectControl it shows.
/// </summary>
public class UIGamePublicControl : MonoBehaviour
{
    private static UIGamePublicControl s_instance = null;

    public static UIGamePublicControl Instance
    {
        get { return s_instance; }
    }

    void Awake()
    {
        // The overlay of the scene loaded last is the one in use.
        s_instance = this;
    }

    public void ConcentOpen()
    {
        GetComponent<ConnectControl>().Show();
    }

    public void ConcentClose()
    {
        GetComponent<ConnectControl>().Hide();
    }
}
