/*
 * Drives a login loading bar that fills over time in LoadingRun and then hands off to the login
 * panel. Loading clamps to m_loadingMax, and every setter mirrors it into the slider. Update adds
 * 50 units per second, so with the default max of 100 the bar fills in two seconds. PlayLoading
 * arms isPlay, and PlayEnd closes this panel and opens the login panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoginLoadingControl : UIPanelControl
{
    public Slider loadingSlider;
    public Text loadingText;

    private float m_loading;
    private bool isPlay = false;

    private float m_loadingMax = 100;

    public LoadingState m_loadingState { get; set; }

    /// <summary>
    /// Clamps only at the top; values below zero are kept as they are.
    /// </summary>
    float Loading
    {
        get { return m_loading; }
        set
        {
            m_loading = value;
            if (m_loading > m_loadingMax)
            {
                m_loading = m_loadingMax;
            }
        }
    }

    private float m_RunTime = 50;

    public enum LoadingState
    {
        LoadingRun,
        LoadingWait,
    }

    public override void SetEvent()
    {

    }

    void Update()
    {
        if (m_loadingState == LoadingState.LoadingRun)
        {
            Loading = Loading + Time.deltaTime * m_RunTime;
            loadingSlider.value = Loading;

            // isPlay makes PlayEnd run once per PlayLoading call, although Loading stays at the
            // max on later frames.
            if (Loading >= m_loadingMax && isPlay == true)
            {
                isPlay = false;
                PlayEnd();
            }
        }
    }

    public void PlayLoading(LoadingState state, bool init = true)
    {
        m_loadingState = state;
        isPlay = true;
        if (init)
        {
            SetLoading(0);
        }
    }

    public void AddLoading(float amount)
    {
        Loading = Loading + amount;
        loadingSlider.value = Loading;
    }

    public void SetLoading(float value)
    {
        Loading = value;
        loadingSlider.value = Loading;
    }

    /// <summary>
    /// Changes the clamp bound without re-clamping the current value.
    /// </summary>
    public void SetLoadingMax(float max)
    {
        m_loadingMax = max;
        loadingSlider.maxValue = m_loadingMax;
    }

    public void PlayEnd()
    {
        Close(-1);

        UILoginMenuControl loginMenu = UIEventManger.Instance[UIMenuState.m_panel_login].GetComponent<UILoginMenuControl>();
        loginMenu.Open(-1);
    }

    public void SetTextId(string id)
    {
        this.loadingText.GetComponent<LocalizationControl>().SetText(id);
    }

    public void SetText(string text)
    {
        this.loadingText.text = text;
    }
}
