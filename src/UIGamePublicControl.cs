using UnityEngine;

/// <summary>
/// The waiting overlay shown while a request is out; it lives beside the ConnectControl it shows.
/// </summary>
public class UIGamePublicControl : MonoBehaviour
{
    public static UIGamePublicControl Instance { get; private set; }

    void Awake()
    {
        // The overlay of the scene loaded last is the one in use.
        Instance = this;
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
