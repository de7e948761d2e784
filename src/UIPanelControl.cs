using UnityEngine;

/// <summary>
/// Base of every menu panel: the panel is named by its UIEventPanel and shown or hidden through
/// its CanvasFade. SetEvent wires the panel's buttons once, when the panel starts.
/// </summary>
[RequireComponent(typeof(CanvasFade))]
public class UIPanelControl : MonoBehaviour
{
    public string panelName
    {
        get { return GetComponent<UIEventPanel>().panelName; }
    }

    public CanvasFade fade
    {
        get { return GetComponent<CanvasFade>(); }
    }

    void Start()
    {
        SetEvent();
    }

    public virtual void SetEvent()
    {
    }

    /// <summary>
    /// A length of zero or less shows the panel at once.
    /// </summary>
    public void Open(float length = -1)
    {
        fade.FadeIn(length);
    }

    public void Close(float length = -1)
    {
        fade.FadeOut(length);
    }
}
