/*
 * Help panel whose back button, looked up through UIEventManger by panel name and
 * "Button_BackMainMenu", closes this panel and reopens "Config_Menu".
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfigHelpMenuControl : UIPanelControl {
    public GameObject m_toggle;
    public GameObject m_toggle_default;

    public override void SetEvent() {
        UIEventButton back = UIEventManger.Instance[panelName]["Button_BackMainMenu"].GetComponent<UIEventButton>();
        back.onButtonClick += CloseMenu;
    }

    private void CloseMenu(GameObject obj) {
        Close(-1);
        UIPanelControl config = UIEventManger.Instance["Config_Menu"].GetComponent<UIPanelControl>();
        config.Open(-1);
        // All toggles are cleared before the default is set, so that the default ends up the one
        // shown as on.
        m_toggle.GetComponent<ToggleGroup>().SetAllTogglesOff();
        m_toggle_default.GetComponent<Toggle>().isOn = true;
        Debug.Log(" UIRankMenClose");
    }
}
