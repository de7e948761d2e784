/*
 * Drives the main menu: it wires its buttons, shows the player's name, money, crystal count and
 * avatar, and starts the menu music once. SetEvent must run before UpdateData, because it caches
 * the Spine skeleton and the icon Image that UpdateData writes to. Update polls DataCenter every
 * frame to refresh the money and crystal text and to show the ad button while a daily award
 * remains. A successful share through ShareSDK sends the DailyAward request.
 */
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public partial class UIMainMenuControl : UIPanelControl
{
    public GameObject player;
    public GameObject playerIcon;
    public GameObject adButton;

    public Text playerName;
    public Text playerGold;
    public Text playerKill;
    private Spine.Unity.SkeletonGraphic skeleton;

    private Image icon;

    private bool adButtonActive = true;

    private bool musicStarted;
    public GameObject m_canvas;

    ShareSDK ssdk;

    public override void SetEvent()
    {
        var btnPlay = UIEventManger.Instance[panelName]["Button_StartGame"].GetComponent<UIEventButton>();
        btnPlay.onButtonClick += StartGame;

        var btnRank = UIEventManger.Instance[panelName]["Button_Rank_Open"].GetComponent<UIEventButton>();
        btnRank.onButtonClick += RankOpen;

        var btnChange = UIEventManger.Instance[panelName]["Button_Skin"].GetComponent<UIEventButton>();
        btnChange.onButtonClick += ChangeSkinOpen;

        var btnInfo = UIEventManger.Instance[panelName]["Button_Player"].GetComponent<UIEventButton>();
        btnInfo.onButtonClick += PlayerInfoOpen;

        var btnConfig = UIEventManger.Instance[panelName]["Button_Config"].GetComponent<UIEventButton>();
        btnConfig.onButtonClick += ConfigOpen;

        var btnAd = UIEventManger.Instance[panelName]["Button_Ad"].GetComponent<UIEventButton>();
        btnAd.onButtonClick += GetDailyAward;
        
        var btnIap = UIEventManger.Instance[panelName]["Button_Iap"].GetComponent<UIEventButton>();
        btnIap.onButtonClick += IapOpen;

        skeleton = player.GetComponent<Spine.Unity.SkeletonGraphic>();
        icon = playerIcon.GetComponent<Image>();

        SetPlayerName(DataCenter.Save().userName);

        // Share results from the canvas's ShareSDK component arrive in ShareResultHandler, which
        // is where a success turns into the DailyAward request.
        ssdk = m_canvas.GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        // musicStarted makes the music start only on the first SetEvent of this instance.
        if (musicStarted == false)
        {
            PlayMusic();
            musicStarted = true;
        }
    }

    public void PlayMusic()
    {
        GetComponent<EffectAudioBehaviour>().PlaySFX();
    }

    public void StopMusic()
    {
        GetComponent<EffectAudioBehaviour>().StopSFX();
    }

    void Update()
    {
        // Any positive dailyCollectAward keeps the ad button visible; zero or less hides it.
        if (DataCenter.Save().dailyCollectAward > 0)
        {
            adButton.SetActive(true);
        }
        else
        {
            adButton.SetActive(false);
        }

        playerGold.text = DataCenter.Save().Money.ToString();
        playerKill.text = DataCenter.Save().Crystal.ToString();
    }

    void panelOpen()
    {
    }


    public void SetPlayerName(string name)
    {
        playerName.text = name;
    }

    public void UpdateData()
    {
        // The avatar config for CurAvatar supplies both the skin name and the icon file, and an
        // empty skin name falls back to "default". SetToSetupPose after SetSkin resets the
        // skeleton so that the new skin's attachments show.
        int model = DataCenter.Save().CurAvatar;
        string skinName = DataCenter.Conf().GetAvatarData(model).skinName;
        if (skinName.Equals(string.Empty) == false)
        {
            skeleton.Skeleton.SetSkin(skinName);
            skeleton.Skeleton.SetToSetupPose();
        }
        else
        {
            skeleton.Skeleton.SetSkin("default");
            skeleton.Skeleton.SetToSetupPose();
        }

        string iconFileName = DataCenter.Conf().GetAvatarData(model).iconFileName;
        // Resources.Load returns null when no sprite exists at this path, and the as cast then
        // leaves the icon without a sprite.
        string iconPath = "UI/UIRes/PlayerIcon/" + iconFileName;
        icon.sprite = Resources.Load(iconPath, typeof(Sprite)) as Sprite;

        SetPlayerName(DataCenter.Save().userName);
        playerGold.text = DataCenter.Save().Money.ToString();
        playerKill.text = DataCenter.Save().Crystal.ToString();
    }

    /// <summary>
    /// These request handlers open no panel themselves; each calls ConcentOpen and sends one
    /// request.
    /// </summary>
    void StartGame(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.Search);
    }

    void RankOpen(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.GetLeaderboard);
    }

    void ChangeSkinOpen(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.GetAvatarInfos);
        Debug.Log("ChangeSkinOpen");
    }

    void PlayerInfoOpen(GameObject obj)
    {
        MainPlayerInfoMenuControl mainPlayerInfo = UIEventManger.Instance["Main_PlayerInfoMenu"].GetComponent<MainPlayerInfoMenuControl>();
        mainPlayerInfo.Open();

        // Both values read as "daily/max", e.g. 120 earned of a 500 cap shows "120/500".
        string gold = DataCenter.Save().dailyGetGold.ToString() + "/" + DataCenter.Save().maxDailyGetGold.ToString();
        string kill = DataCenter.Save().dailyGetChicken.ToString() + "/" + DataCenter.Save().maxDailyGetChicken.ToString();
        mainPlayerInfo.SetData(gold, kill);

        Debug.Log("PlayerInfoOpen");
    }

    void ConfigOpen(GameObject obj)
    {
        // Closes this panel, opens the config menu, then stores this panel's name in before_panel.
        Close();
        UIPanelControl config = UIEventManger.Instance["Config_Menu"].GetComponent<UIPanelControl>();
        config.Open();
        UIEventManger.Instance.before_panel = panelName;
        Debug.Log("ConfigOpen");
    }

    void AdOpen(GameObject obj)
    {
        TapjoyControl.Instance.ShowContent();
        Debug.Log("AdOpen");
    }

    /// <summary>
    /// The Iap button starts no purchase here; it fills a UIOneButtonFrame with fixed localization
    /// keys, centered text and okExit set.
    /// </summary>
    void IapOpen(GameObject obj)
    {
        UIOneButtonFrame frame = UIEventManger.Instance["UIOneButtonFrame"].GetComponent<UIOneButtonFrame>();
        frame.Open();
        UIFrameData  data = new UIFrameData();
        data.title = string.Empty;
        data.text = "mainpage_0008";
        data.buttonText = "options_boundaccount_logout_0003";
        data.okExit = true;
        data.textAnchor = TextAnchor.MiddleCenter;
        frame.SetData(data);

        Debug.Log("IapOpen");
    }

    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        Debug.Log("ShareResultHandler");
        // Only a successful share calls ConcentOpen and sends DailyAward; Fail and Cancel just
        // print.
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(result));

            UIGamePublicControl.Instance.ConcentOpen();
            OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.DailyAward);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + result["error_code"] +
                  "; error msg = " + result["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
