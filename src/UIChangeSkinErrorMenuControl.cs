/*
 * Error panel for the skin menu. SetData picks one of two pairs of localization keys set in the
 * inspector; the skin menu passes 0 when gold is short and 1 when Crystal is short. Back and OK
 * both just close the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeSkinErrorMenuControl : UIPanelControl
{
    private int m_type;
    public GameObject m_text;
    public GameObject m_buttonText;

    public string error0_text;
    public string error0_ButtonText;
    public string error1_text;
    public string error1_ButtonText;

    public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_Back"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
        eventButton = UIEventManger.Instance[panelName]["Button_Ok"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += ClickButtonOk;
    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
        Debug.Log("UIChangeSkinErrorMenuControlClose");
    }

    void ClickButtonOk(GameObject obj)
    {
        Close(-1);
        Debug.Log("ClickButtonOk");
    }

    /// <summary>
    /// Any type other than 0 selects the error1 keys. m_type is stored here but not read anywhere
    /// else in this class.
    /// </summary>
    public void SetData(int type)
    {
        m_type = type;
        if (m_type == 0)
        {
            m_text.GetComponent<LocalizationControl>().SetText(error0_text);
            m_buttonText.GetComponent<LocalizationControl>().SetText(error0_ButtonText);
        }
        else
        {
            m_text.GetComponent<LocalizationControl>().SetText(error1_text);
            m_buttonText.GetComponent<LocalizationControl>().SetText(error1_ButtonText);
        }
    }
}
