using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward popup for coins or kills; OK only closes the panel.
/// </summary>
public class IapGetGoldMenuControl : UIPanelControl
{
    public GameObject m_ButtonOk;
    public GameObject m_goldText;
    public GameObject m_goldImage;
    public GameObject m_killImage;

    public override void SetEvent()
    {
        UIEventButton eventButton = m_ButtonOk.GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
    }

    /// <summary>
    /// showGold true shows the gold icon, false shows the kill icon; the amount is prefixed with
    /// "X".
    /// </summary>
    public void SetData(string gold,bool showGold = true)
    {
        m_goldText.GetComponent<Text>().text = "X" + gold;
        if (showGold)
        {
            m_goldImage.SetActive(true);
            m_killImage.SetActive(false);
        }
        else
        {
            m_goldImage.SetActive(false);
            m_killImage.SetActive(true);
        }
    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
        Debug.Log("CloseMenu");
    }
}
