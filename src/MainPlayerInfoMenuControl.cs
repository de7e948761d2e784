/*
 * Shows the player's gold and kill totals in a panel that its Button_Back closes; the button is
 * found by panel name through UIEventManger. SetData writes both strings as given, with no prefix
 * or formatting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPlayerInfoMenuControl : UIPanelControl
{
    public GameObject m_goldText;
    public GameObject m_killText;

    public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_Back"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
    }

    public void SetData(string gold,string kill)
    {
        m_goldText.GetComponent<Text>().text = gold;
        m_killText.GetComponent<Text>().text = kill;
    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
    }
}
