/*
 * Developer settings panel whose Back button closes it and reopens the Config_Menu panel, which is
 * found by name through UIEventManger.
 */
using UnityEngine;

public class UIConfigDeveloperMenuControl : UIPanelControl 
{
	
	public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_Back"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
        UIPanelControl panel = UIEventManger.Instance["Config_Menu"].GetComponent<UIPanelControl>();
        panel.Open(-1);
        Debug.Log("CloseMenu");

    }
}
