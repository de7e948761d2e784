/*
 * Builds the login scene's panels in code and hands their parts to each panel's controller. Most
 * panels come from Build.Panel, which makes a hidden UIEventPanel with a CanvasGroup; Login
 * assembles the same pieces by hand so that ShareSDK can sit on the panel. Buttons come from
 * Build.EventButton, so scripts reach them by a uiID equal to the node's name, and only some are
 * also kept in controller fields. The skin shop needs the camera that Icons returns, since each
 * shop row's UISkinPlayer is given it.
 */
using cn.sharesdk.unity3d;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UIGameLogin scene's menus: loading, login, nickname, main menu, skin shop,
/// notices and rewards.
/// </summary>
public static class LoginMenus
{
    public static UILoginLoadingControl Loading(Transform canvas)
    {
        // The loading bar runs from 0 to 100, so a value of 50 shows it half full.
        UILoginLoadingControl loading = Build.Panel<UILoginLoadingControl>("Loading_Menu", canvas);
        loading.loadingSlider = Build.Node("Loading", loading.transform, typeof(Slider)).GetComponent<Slider>();
        loading.loadingSlider.maxValue = 100;
        loading.loadingText = Build.Label("LoadingText", loading.transform, "login_loading_0001");
        return loading;
    }

    public static UIRandomText Tip(Transform loading)
    {
        // The tip is a Text label under the given loading transform, with UIRandomText on the same
        // object, given the key prefix and a count of 5.
        UIRandomText tip = Build.Label("Tip", loading).gameObject.AddComponent<UIRandomText>();
        tip.tipKey = "login_tip_";
        tip.tipMax = 5;
        return tip;
    }

    public static void Login(Transform canvas)
    {
        // Built by hand instead of with Build.Panel so that ShareSDK sits on the panel object
        // before the controller is added. The panelName and Build.Hide steps repeat what
        // Build.Panel does, and Hide relies on the CanvasGroup listed here.
        GameObject panel = Build.Node("Login_Menu", canvas, typeof(UIEventPanel), typeof(CanvasGroup), typeof(ShareSDK));
        panel.GetComponent<UIEventPanel>().panelName = "Login_Menu";
        UILoginThreeIconMenuControl login = panel.AddComponent<UILoginThreeIconMenuControl>();
        Build.Hide(panel);
        Build.Label("Title", panel.transform, "login_title_0001");
        // The three login buttons are children of Buttons, held as loginObj, while the Input field
        // stays outside that group.
        login.loginObj = Build.Node("Buttons", panel.transform);
        login.input = Build.Node("Input", panel.transform, typeof(InputField));
        // EventButton sets each button's uiID to its node name, so scripts find QuickGameButton,
        // QQGameButton and WeChatGameButton by those names.
        login.quickGame = Build.EventButton("QuickGameButton", login.loginObj.transform, "login_guest_0001");
        login.qqGame = Build.EventButton("QQGameButton", login.loginObj.transform, "login_qq_0001");
        login.wechatGame = Build.EventButton("WeChatGameButton", login.loginObj.transform, "login_wechat_0001");
    }

    public static void InputName(Transform canvas)
    {
        UIInputNameMenuControl name = Build.Panel<UIInputNameMenuControl>("InputName_Menu", canvas);
        Build.Label("Title", name.transform, "nickname_title_0001");
        // InputField holds the field's GameObject, and InputFieldText holds the GameObject of its
        // Text child rather than the Text component.
        name.InputField = Build.Node("NameField", name.transform, typeof(InputField));
        name.InputFieldText = Build.Label("Text", name.InputField.transform).gameObject;
        name.InputFieldError = Build.Label("Error", name.transform, "").gameObject;
        name.buttonOk = Build.EventButton("Button_Ok", name.transform, "common_ok_0001");
        // The controller keeps the localization keys for the two error messages, not their text.
        name.errorShotKey = "nickname_error_0001";
        name.errorSensitiveKey = "nickname_error_0002";
    }

    public static GameObject Main(Transform canvas)
    {
        UIMainMenuControl main = Build.Panel<UIMainMenuControl>("Main_Menu", canvas);
        main.gameObject.AddComponent<EffectAudioBehaviour>();
        // m_canvas is the whole canvas object, not the panel.
        main.m_canvas = canvas.gameObject;
        main.shareTextKey = "mainpage_share_0001";
        main.player = Build.Node("Player", main.transform, typeof(SkeletonGraphic));
        main.playerIcon = Build.Node("PlayerIcon", main.transform, typeof(Image));
        main.playerName = Build.Label("PlayerName", main.transform);
        main.playerGold = Build.Label("Gold", main.transform);
        main.playerKill = Build.Label("Crystal", main.transform);
        // These buttons are not stored in any field; scripts reach them through their uiID.
        // Button_Ad is also held by the controller, as adButton.
        Build.EventButton("Button_StartGame", main.transform, "mainpage_0001");
        Build.EventButton("Button_Skin", main.transform, "mainpage_0002");
        Build.EventButton("Button_Player", main.transform, "mainpage_0003");
        Build.EventButton("Button_Rank_Open", main.transform, "mainpage_0004");
        Build.EventButton("Button_Config", main.transform, "mainpage_0005");
        main.adButton = Build.EventButton("Button_Ad", main.transform, "mainpage_0006");
        Build.EventButton("Button_Iap", main.transform, "mainpage_0007");
        // Returns the panel's GameObject rather than the controller.
        return main.gameObject;
    }

    /// <summary>
    /// The skin shop: one row per avatar, each cut from the icon camera's texture.
    /// </summary>
    public static void Skins(Transform canvas, Camera icons)
    {
        UIChangeSkinMenuControl shop = Build.Panel<UIChangeSkinMenuControl>("ChangeSkin_Menu", canvas);
        Build.Label("Title", shop.transform, "skin_title_0001");
        shop.playerGold = Build.Label("Gold", shop.transform);
        shop.playerKill = Build.Label("Crystal", shop.transform);
        ScrollRect scroll = Build.Node("Scroll", shop.transform, typeof(ScrollRect)).GetComponent<ScrollRect>();
        scroll.viewport = (RectTransform)Build.Node("Viewport", scroll.transform).transform;
        // The viewport's sizeDelta is 800 by 400, and the content under it lines rows up side by
        // side through the HorizontalLayoutGroup.
        scroll.viewport.sizeDelta = new Vector2(800, 400);
        GameObject content = Build.Node("Content", scroll.viewport, typeof(HorizontalLayoutGroup), typeof(UIContent));
        scroll.content = (RectTransform)content.transform;
        shop.layoutGroup = content.GetComponent<HorizontalLayoutGroup>();
        shop.m_content = content.GetComponent<UIContent>();
        // A single row is built and stored as the UIContent's obj.
        shop.m_content.obj = SkinRow(content.transform, icons);
        Build.EventButton("Button_Iap", shop.transform, "mainpage_0007");
        Build.EventButton("Button_BackMainMenu", shop.transform, "common_back_0001");

        UIChangeSkinGetMenuControl bought = Build.Panel<UIChangeSkinGetMenuControl>("ChangeSkin_GetMenu", canvas);
        bought.gameObject.AddComponent<EffectAudioBehaviour>();
        Build.Label("Title", bought.transform, "skin_get_0001");
        // The confirmation panel holds the player's name node with a Text child, a Spine
        // SkeletonGraphic and a light image, and its buttons are reached by uiID only.
        bought.playerName = Build.Node("PlayerName", bought.transform);
        Build.Label("Text", bought.playerName.transform);
        bought.player = Build.Node("Player", bought.transform, typeof(SkeletonGraphic));
        bought.lightImage = Build.Node("Light", bought.transform, typeof(Image));
        Build.EventButton("Button_Ok", bought.transform, "common_ok_0001");
        Build.EventButton("Button_Back", bought.transform, "common_close_0001");
    }

    static GameObject SkinRow(Transform content, Camera icons)
    {
        // Several scripts share the row object, each handed its own child nodes; UISkin is added
        // along with the node.
        GameObject row = Build.Node("SkinRow", content, typeof(UISkin));
        UISkinPlayer player = row.AddComponent<UISkinPlayer>();
        player.player = Build.Node("Picture", row.transform, typeof(RawImage)).GetComponent<RawImage>();
        player.playerName = Build.Node("Name", row.transform);
        Build.Label("Text", player.playerName.transform);
        // Each row's UISkinPlayer shows a RawImage and is given the shared icon camera.
        player.playerIcon = icons;

        UISkinButton button = row.AddComponent<UISkinButton>();
        button.selectBackImage = Build.Node("SelectBack", row.transform, typeof(CanvasGroup));
        button.selectImage = Build.Node("Selected", row.transform, typeof(CanvasGroup));
        Build.Label("Text", button.selectImage.transform, "skin_current_0001");
        button.selectButton = Build.Node("Button_Select", row.transform, typeof(Button), typeof(UIEventButton));
        // The select button's label gets no key; keySelect and keyBuy are stored on the button
        // script instead.
        Build.Label("Text", button.selectButton.transform);
        button.keySelect = "skin_select_0001";
        button.keyBuy = "skin_buy_0001";

        UISkinMoney money = row.AddComponent<UISkinMoney>();
        money.goldImage = Build.Node("GoldPrice", row.transform, typeof(Image));
        // The Gold and Crystal prices each pair an Image node with a Text child, and the text
        // fields take the label's GameObject.
        money.goldText = Build.Label("Gold", money.goldImage.transform).gameObject;
        money.killImage = Build.Node("CrystalPrice", row.transform, typeof(Image));
        money.killText = Build.Label("Crystal", money.killImage.transform).gameObject;

        UISkinSale sale = row.AddComponent<UISkinSale>();
        sale.saleImage = Build.Node("Sale", row.transform, typeof(Image));
        // Both sale prices sit under the Sale image, so deactivating Sale also hides them.
        sale.saleGoldImage = Build.Node("SaleGold", sale.saleImage.transform, typeof(Image));
        sale.saleGoldText = Build.Label("Gold", sale.saleGoldImage.transform).gameObject;
        sale.saleKillImage = Build.Node("SaleCrystal", sale.saleImage.transform, typeof(Image));
        sale.saleKillText = Build.Label("Crystal", sale.saleKillImage.transform).gameObject;

        UISkinButtonInfo info = row.AddComponent<UISkinButtonInfo>();
        info.m_button = Build.Node("Button_Info", row.transform, typeof(UIEventButton));
        Build.Label("Text", info.m_button.transform, "skin_info_0001");
        info.info = Build.Node("Info", row.transform, typeof(CanvasGroup));
        row.AddComponent<UISkinInfoText>().textObj = Build.Label("Text", info.info.transform).gameObject;
        return row;
    }

    /// <summary>
    /// The camera that draws every avatar into the skin shop's shared texture.
    /// </summary>
    public static Camera Icons()
    {
        // Made with Build.Node, so the camera object also has a RectTransform; depth -1 puts it
        // ahead of cameras with higher depth in the render order.
        GameObject camera = Build.Node("IconCamera", null, typeof(Camera), typeof(IconRenderCamera));
        camera.GetComponent<Camera>().depth = -1;
        GameObject player = Build.Node("IconPlayer", camera.transform);
        Build.Node("Model", player.transform, typeof(SkeletonAnimation));
        // CreatPlayerIcon receives the IconPlayer node, whose Model child holds the
        // SkeletonAnimation.
        camera.AddComponent<CreatPlayerIcon>().player = player;
        return camera.GetComponent<Camera>();
    }

    public static void Rewards(Transform canvas)
    {
        // The reward panel holds gold and kill icons with one Amount label, and its Ok button is
        // also stored, as m_ButtonOk.
        IapGetGoldMenuControl reward = Build.Panel<IapGetGoldMenuControl>("IapGetGold_Menu", canvas);
        Build.Label("Title", reward.transform, "reward_title_0001");
        reward.m_goldImage = Build.Node("GoldIcon", reward.transform, typeof(Image));
        reward.m_killImage = Build.Node("KillIcon", reward.transform, typeof(Image));
        reward.m_goldText = Build.Label("Amount", reward.transform).gameObject;
        reward.m_ButtonOk = Build.EventButton("Button_Ok", reward.transform, "common_ok_0001");

        // The notice panel's node and panelName are both AfficheMenu, and its title and text
        // fields take the labels' GameObjects.
        UIAfficeMenu notice = Build.Panel<UIAfficeMenu>("AfficheMenu", canvas);
        notice.m_title = Build.Label("Title", notice.transform).gameObject;
        notice.m_text = Build.Label("Text", notice.transform).gameObject;
        Build.EventButton("Button_Ok", notice.transform, "common_ok_0001");
    }
}
