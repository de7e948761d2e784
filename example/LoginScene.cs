/*
 * Builds the UIGameLogin scene's object tree in code, and Program.Setup registers it as that
 * scene's loader. Load makes a root Canvas carrying ShareSDK and has LoginMenus add the login
 * menus. It then adds the options menu with its help, developer and account panels, the popups and
 * dialog frames, and last a separate UIMenuState object that keeps the loading control and the
 * tip. Buttons reach panels through Build.Switch pairs, so a panel's variable must exist before
 * any button that switches to it, and this sets the order of the calls in Load. Help tabs find
 * their shared Toggles node by name.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UIGameLogin scene.
/// </summary>
public static class LoginScene
{
    public static void Load()
    {
        // Every panel, menu and popup below is given this Canvas as its parent.
        Transform canvas = Build.Node("Canvas", null, typeof(ShareSDK)).transform;
        Build.Label("Version", canvas).gameObject.AddComponent<VersionSet>().verKey = "login_version_0001";
        // The camera from Icons is passed to Skins, so it is made before the skin menu.
        Camera icons = LoginMenus.Icons();
        UILoginLoadingControl loading = LoginMenus.Loading(canvas);
        // The tip is parented under the loading control, so Loading must come first; UIMenuState
        // keeps both at the end of Load.
        UIRandomText tip = LoginMenus.Tip(loading.transform);
        LoginMenus.Login(canvas);
        LoginMenus.InputName(canvas);
        // main is kept because the options menu's back button switches back to it.
        GameObject main = LoginMenus.Main(canvas);
        LoginMenus.Skins(canvas, icons);
        LoginMenus.Rewards(canvas);

        // Config menu and the panels it opens.
        GameObject config = Build.Panel<UIPanelControl>("Config_Menu", canvas).gameObject;
        Build.Label("Title", config.transform, "options_0001");
        GameObject developer = Developer(canvas);
        GameObject help = Help(canvas);
        // Both account panels get a back button that switches to config, so config is built before
        // them; the type argument picks the control component each panel carries.
        GameObject account = Account<UIConfigAccountControl>("Config_AccountMenu", "options_boundaccount_0001", canvas, config);
        GameObject guest = Account<UIConfigAccountGuestControl>("Config_AccountGuestMenu", "options_guestaccount_0001", canvas, config);
        // Each Build.Switch pair goes from the options menu to a panel built above, so these
        // buttons come after all four panels and main.
        Build.SceneButton("Button_Help", config.transform, "options_0002", Build.Switch(config, help));
        Build.SceneButton("Button_Developer", config.transform, "options_0003", Build.Switch(config, developer));
        Build.SceneButton("Button_Account", config.transform, "options_0004", Build.Switch(config, account));
        Build.SceneButton("Button_Guest", config.transform, "options_0005", Build.Switch(config, guest));
        Build.SceneButton("Button_Back", config.transform, "common_back_0001", Build.Switch(config, main));

        // Popups.
        MainPlayerInfoMenuControl info = Build.Panel<MainPlayerInfoMenuControl>("Main_PlayerInfoMenu", canvas);
        Build.Label("Title", info.transform, "mainpage_playerinfo_0001");
        Build.Node("Icon", info.transform, typeof(Image), typeof(PlayerIconSet));
        Build.Label("GoldTitle", info.transform, "mainpage_playerinfo_0002");
        // The gold and kill labels are built with no key and handed to the control as fields,
        // unlike the title labels beside them.
        info.m_goldText = Build.Label("GoldText", info.transform).gameObject;
        Build.Label("CrystalTitle", info.transform, "mainpage_playerinfo_0003");
        info.m_killText = Build.Label("KillText", info.transform).gameObject;
        Build.EventButton("Button_Back", info.transform, "common_back_0001");

        UIChangeSkinErrorMenuControl error = Build.Panel<UIChangeSkinErrorMenuControl>("ChangeSkin_ErrorMenu", canvas);
        // The error panel has two labels named Text: this one sits under the panel and the other
        // under Button_Ok. Both start empty and are handed to the control.
        error.m_text = Build.Label("Text", error.transform, "").gameObject;
        Build.EventButton("Button_Back", error.transform, "common_back_0001");
        error.m_buttonText = Build.Label("Text", Build.EventButton("Button_Ok", error.transform).transform, "").gameObject;
        // There are two error cases, each with a message key and a button key, and both use the
        // same button key.
        error.error0_text = "skin_error_0001";
        error.error0_ButtonText = "common_ok_0001";
        error.error1_text = "skin_error_0002";
        error.error1_ButtonText = "common_ok_0001";

        Frame<UIOneButtonFrame>("UIOneButtonFrame", canvas);
        // UITwoButtonFrame meets the UIOneButtonFrame constraint of Frame, so it gets the same
        // title, text, Ok and Exit parts; only the cancel button is added for it here.
        UITwoButtonFrame two = Frame<UITwoButtonFrame>("UITwoButtonFrame", canvas);
        two.m_ButtonCancel = Build.EventButton("Button_Cancel", two.transform, "common_cancel_0001");

        Build.NoticeAndWaiting(canvas);

        // UIMenuState is built with no parent, outside the Canvas, and gets the loading control
        // and the tip made at the start of Load.
        UIMenuState state = Build.Node("UIMenuState", null).AddComponent<UIMenuState>();
        state.loading = loading;
        state.tip = tip;
    }

    /// <summary>
    /// Builds the developer panel from a title, a text and a back button, and returns its
    /// GameObject for the options menu's switch.
    /// </summary>
    static GameObject Developer(Transform canvas)
    {
        UIConfigDeveloperMenuControl developer = Build.Panel<UIConfigDeveloperMenuControl>("Config_DeveloperMenu", canvas);
        Build.Label("Title", developer.transform, "options_developer_0001");
        Build.Label("Text", developer.transform, "options_developer_0002");
        Build.EventButton("Button_Back", developer.transform, "common_back_0001");
        return developer.gameObject;
    }

    /// <summary>
    /// The help panel: one toggle a tab, each showing its page while it is on.
    /// </summary>
    static GameObject Help(Transform canvas)
    {
        UIConfigHelpMenuControl help = Build.Panel<UIConfigHelpMenuControl>("Config_HelpMenu", canvas);
        Build.Label("Title", help.transform, "options_help_0001");
        // The node must be named Toggles, because HelpTab and ListTab look it up by that name to
        // parent each tab and join its ToggleGroup, so it is built before any tab.
        help.m_toggle = Build.Node("Toggles", help.transform, typeof(ToggleGroup));
        help.m_toggle_default = HelpTab("Toggle_Rule", "options_help_0002", "options_help_0003", help.transform);
        HelpTab("Toggle_Operate", "options_help_0004", "options_help_0005", help.transform);
        ItemTab(help.transform);
        WeaponTab(help.transform);
        // The first tab is turned on only after all four tabs have joined the group, so it starts
        // as the selected tab.
        help.m_toggle_default.GetComponent<Toggle>().isOn = true;
        Build.EventButton("Button_BackMainMenu", help.transform, "common_back_0001");
        return help.gameObject;
    }

    /// <summary>
    /// Builds one text tab. Its page is named by swapping the Toggle_ prefix for Page_ (Toggle_Rule
    /// gives Page_Rule) and starts hidden, and the toggle under Toggles gets a UIToggleControl
    /// holding that page.
    /// </summary>
    static GameObject HelpTab(string name, string key, string pageKey, Transform help)
    {
        GameObject page = Build.Node(name.Replace("Toggle_", "Page_"), help);
        Build.Label("Text", page.transform, pageKey);
        page.SetActive(false);
        GameObject tab = Build.Node(name, help.Find("Toggles"), typeof(Toggle));
        Build.Label("Label", tab.transform, key);
        tab.GetComponent<Toggle>().group = help.Find("Toggles").GetComponent<ToggleGroup>();
        tab.AddComponent<UIToggleControl>().control = page;
        return tab;
    }

    /// <summary>
    /// Works like HelpTab, but the page is a hidden ScrollRect handed back through scroll and no
    /// UIToggleControl is added; ItemTab and WeaponTab add their own component to the returned tab.
    /// </summary>
    static GameObject ListTab(string name, string key, Transform help, out GameObject scroll)
    {
        scroll = Build.Node(name.Replace("Toggle_", "Page_"), help, typeof(ScrollRect));
        scroll.SetActive(false);
        GameObject tab = Build.Node(name, help.Find("Toggles"), typeof(Toggle));
        Build.Label("Label", tab.transform, key);
        tab.GetComponent<Toggle>().group = help.Find("Toggles").GetComponent<ToggleGroup>();
        return tab;
    }

    static void ItemTab(Transform help)
    {
        GameObject scroll;
        UIToggleItem tab = ListTab("Toggle_Item", "options_help_0006", help, out scroll).AddComponent<UIToggleItem>();
        tab.itemScroll = scroll;
        // One ItemRow is built under Content with empty icon, name and text slots, then given to
        // UIContent as its obj.
        tab.itemContent = Build.Node("Content", scroll.transform, typeof(UIContent));
        UIItemData row = Build.Node("ItemRow", tab.itemContent.transform, typeof(UIItemData)).GetComponent<UIItemData>();
        row.itemImage = Build.Node("Icon", row.transform, typeof(Image));
        row.itemName = Build.Label("Name", row.transform, "").gameObject;
        row.itemText = Build.Label("Text", row.transform, "").gameObject;
        tab.itemContent.GetComponent<UIContent>().obj = row.gameObject;
    }

    static void WeaponTab(Transform help)
    {
        GameObject scroll;
        UIToggleWeapon tab = ListTab("Toggle_Weapon", "options_help_0007", help, out scroll).AddComponent<UIToggleWeapon>();
        tab.weaponScroll = scroll;
        tab.weaponContent = Build.Node("Content", scroll.transform, typeof(UIContent));
        UIWeaponData row = Build.Node("WeaponRow", tab.weaponContent.transform, typeof(UIWeaponData)).GetComponent<UIWeaponData>();
        row.weaponImage = Build.Node("Icon", row.transform, typeof(Image));
        row.weaponName = Build.Label("Name", row.transform, "").gameObject;
        row.weaponAtk = Build.Label("Damage", row.transform, "").gameObject;
        row.weaponArea = Build.Label("Range", row.transform, "").gameObject;
        row.weaponAtkSpace = Build.Label("Cooldown", row.transform, "").gameObject;
        row.weaponClip = Build.Label("Clip", row.transform, "").gameObject;
        row.weaponSound = Build.Label("Noise", row.transform, "").gameObject;
        row.weaponContinue = Build.Label("Rapid", row.transform, "").gameObject;
        // Each stat label gets a matching key field, and the row also gets a yes key and a no key.
        row.weaponAtkKey = "help_weapon_0001";
        row.weaponAreaKey = "help_weapon_0002";
        row.weaponAtkSpaceKey = "help_weapon_0003";
        row.weaponClipKey = "help_weapon_0004";
        row.weaponSoundKey = "help_weapon_0005";
        row.weaponContinueKey = "help_weapon_0006";
        row.weaponKeyYes = "common_yes_0001";
        row.weaponKeyNo = "common_no_0001";
        tab.weaponContent.GetComponent<UIContent>().obj = row.gameObject;
    }

    /// <summary>
    /// Builds an account panel whose back button switches from it to config; T is the control
    /// component, which Load sets to UIConfigAccountControl or UIConfigAccountGuestControl.
    /// </summary>
    static GameObject Account<T>(string name, string key, Transform canvas, GameObject config) where T : UIPanelControl
    {
        T account = Build.Panel<T>(name, canvas);
        Build.Label("Title", account.transform, key);
        Build.SceneButton("Button_Back", account.transform, "common_back_0001", Build.Switch(account.gameObject, config));
        return account.gameObject;
    }

    /// <summary>
    /// Builds the parts that UIOneButtonFrame's fields expect: empty title and text labels, an Ok
    /// button with its own empty Text label, and an Exit button.
    /// </summary>
    static T Frame<T>(string name, Transform canvas) where T : UIOneButtonFrame
    {
        T frame = Build.Panel<T>(name, canvas);
        frame.m_TitleText = Build.Label("Title", frame.transform, "").gameObject;
        frame.m_Text = Build.Label("Text", frame.transform, "").gameObject;
        frame.m_ButtonOk = Build.EventButton("Button_Ok", frame.transform);
        // The Ok label is parented to the Ok button, so the button is made first.
        frame.m_ButtonOkText = Build.Label("Text", frame.m_ButtonOk.transform, "").gameObject;
        frame.m_ButtonExit = Build.EventButton("Button_Exit", frame.transform, "common_close_0001");
        return frame;
    }
}
