/*
 * Runs the three-button login (guest, QQ, WeChat) and chains a third-party sign-in into the game's
 * own Login request. SetEvent wires the buttons and subscribes to the account manager's init and
 * login events. It also takes the ShareSDK component for authorization and lays out the buttons by
 * whether the WeChat client is valid. A click or PanelOpen picks a platform; OnInitCallback then
 * gets a uid from the device id or the ShareSDK auth info and passes it to OnManagerLoginCallback.
 * If authorization is needed first, OnAuthResultHandler resumes that step. OnLoginCallback,
 * subscribed to the OnLogin event, parses a JSON reply, saves its tid and calls GameLogin.
 */
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public class UILoginThreeIconMenuControl : UILoginMenuControl
{

    public GameObject quickGame;
    public GameObject qqGame;
    public GameObject wechatGame;


    /// <summary>
    /// Set in SetEvent; the click, callback and PanelOpen paths that use it need SetEvent to have
    /// run first.
    /// </summary>
    ShareSDK ssdk;

    /// <summary>
    /// Each call adds both handlers again; OnDestroy removes one subscription of each.
    /// </summary>
    public void InitAccount()
    {
        SyrolorAccountManager accountManager = SyrolorAccountManager.GetInstance();
        accountManager.OnInit += OnInitCallback;
        accountManager.OnLogin += OnLoginCallback;
    }


    void OnDestroy()
    {
        SyrolorAccountManager accountManager = SyrolorAccountManager.GetInstance();
        accountManager.OnInit -= OnInitCallback;
        accountManager.OnLogin -= OnLoginCallback;
        Debug.Log("UILoginMenuControl Destroy");
    }

    public void ClickQuickGame(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        InitLogin(SyrolorAccountManager.PLATFORM.GUEST);
        Debug.Log("ClickQuickGame");
    }

    public void ClickQQGame(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        InitLogin(SyrolorAccountManager.PLATFORM.QQ);
        Debug.Log("ClickQQGame");
    }

    public void ClickWeChatGame(GameObject obj)
    {
        UIGamePublicControl.Instance.ConcentOpen();
        InitLogin(SyrolorAccountManager.PLATFORM.WECHAT);
        Debug.Log("ClickWeChatGame");
    }

    /// <summary>
    /// Calls OnInitCallback directly instead of waiting for the manager's OnInit event, so the
    /// platform uid lookup starts at once.
    /// </summary>
    public void InitLogin(SyrolorAccountManager.PLATFORM platform)
    {
        m_platform = platform;
        SyrolorAccountManager.GetInstance().SetPlatform(m_platform);
        OnInitCallback(string.Empty);
    }

    // login sdk
    private void OnInitCallback(string callback)
    {
        // Both account callbacks return early while fade.GetEnable() is false.
        if (fade.GetEnable() == false)
        {
            return;
        }
        Debug.Log("UILoginMenuControl OnInitCallback start");

        // When UIMenuState.m_islogin is already true, no platform step is needed, and the game
        // Login request is sent straight away.
        if (UIMenuState.m_islogin == true)
        {
            Debug.Log("UILoginMenuControl OnInitCallback islogin");
            GameLogin();
            return;
        }

        string _uid = string.Empty;
        // _uid is still empty here, so the guest branch always uses the device's unique identifier
        // as the uid.
        if (m_platform == SyrolorAccountManager.PLATFORM.GUEST)
        {
            if (_uid == string.Empty)
            {
                _uid = SystemInfo.deviceUniqueIdentifier;
            }
            SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
            Debug.Log("UILoginMenuControl OnInitCallback  login PLATFORM.GUEST");
        }
        else if (m_platform == SyrolorAccountManager.PLATFORM.QQ)
        {
            // Without authorization this only starts Authorize; the uid then arrives through
            // OnAuthResultHandler, which reads the same auth-info key.
            if (ssdk.IsAuthorized(PlatformType.QQ) == false)
            {
                Debug.Log("UILoginMenuControl OnInitCallback  QQ Authorize false");
                ssdk.Authorize(PlatformType.QQ);
            }
            else
            {
                Debug.Log("UILoginMenuControl OnInitCallback  QQ Authorize ok");
                print("AuthInfo QQ: received");
                // shareSdkId holds "userID" after the base Awake, so this reads that key of the
                // auth-info Hashtable.
                _uid = ssdk.GetAuthInfo(PlatformType.QQ)[shareSdkId].ToString();
                SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
            }
        }
        else if (m_platform == SyrolorAccountManager.PLATFORM.WECHAT)
        {
            if (ssdk.IsAuthorized(PlatformType.WeChat) == false)
            {
                Debug.Log("UILoginMenuControl OnInitCallback  WeChat Authorize false");
                ssdk.Authorize(PlatformType.WeChat);
            }
            else
            {
                Debug.Log("UILoginMenuControl OnInitCallback  WeChat Authorize ok");
                print("AuthInfo WeChat: received");
                _uid = ssdk.GetAuthInfo(PlatformType.WeChat)[shareSdkId].ToString();
                SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
            }
        }

        Debug.Log("UILoginMenuControl OnInitCallback end");
    }


    // game sdk
    private void OnLoginCallback(string callback)
    {
        if (fade.GetEnable() == false)
        {
            return;
        }

        Debug.Log("UILoginMenuControl OnLoginCallback 1 ");


        // A reply whose error number is NaN is ignored. Error 0 with a non-empty tid saves the uid
        // and logs into the game, and error 0 with an empty tid does nothing. Any other code calls
        // ConcentClose.
        var json = SyrolorGame.JSON.JSONObject.Parse(callback);
        if (json.GetNumber("error").Equals(Double.NaN) == false)
        {
            int _error = (int) json.GetNumber("error");
            if (_error == 0)
            {
                m_uid = json.GetString("tid");
                if (m_uid.Equals(string.Empty) == false)
                {
                    DataCenter.Save().uid = m_uid;
                    Debug.Log("UILoginMenuControl OnLoginCallback 2 tid: " + DataCenter.Save().uid);
                    GameLogin();
                }
            }
            else
            {
                UIGamePublicControl.Instance.ConcentClose();
            }
        }
    }


    public override void SetEvent()
    {
        Debug.Log("SetEvent start");

        var btnQuick = UIEventManger.Instance[panelName]["QuickGameButton"].GetComponent<UIEventButton>();
        btnQuick.onButtonClick += ClickQuickGame;

        var btnQQ = UIEventManger.Instance[panelName]["QQGameButton"].GetComponent<UIEventButton>();
        btnQQ.onButtonClick += ClickQQGame;

        var btnWeChat = UIEventManger.Instance[panelName]["WeChatGameButton"].GetComponent<UIEventButton>();
        btnWeChat.onButtonClick += ClickWeChatGame;

        InitAccount();
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.authHandler = OnAuthResultHandler;

        // With a valid WeChat client the three buttons sit at x -180, 0 and 180; otherwise the
        // WeChat button is hidden and the other two sit at -90 and 90.
        bool isWXClientValid = ssdk.IsClientValid(PlatformType.WeChat);
        if (isWXClientValid)
        {
            Vector3 position = quickGame.GetComponent<RectTransform>().localPosition;
            position.x = -180;
            quickGame.GetComponent<RectTransform>().localPosition = position;

            position = qqGame.GetComponent<RectTransform>().localPosition;
            position.x = 0;
            qqGame.GetComponent<RectTransform>().localPosition = position;

            wechatGame.SetActive(true);
            position = wechatGame.GetComponent<RectTransform>().localPosition;
            position.x = 180;
            wechatGame.GetComponent<RectTransform>().localPosition = position;
        }
        else
        {
            Vector3 position = quickGame.GetComponent<RectTransform>().localPosition;
            position.x = -90;
            quickGame.GetComponent<RectTransform>().localPosition = position;

            position = qqGame.GetComponent<RectTransform>().localPosition;
            position.x = 90;
            qqGame.GetComponent<RectTransform>().localPosition = position;

            wechatGame.SetActive(false);
        }

        // When already logged in, this sends Login and returns before hooking PanelOpen to
        // fade.OnFadeIn, so PanelOpen's platform resume does not run.
        if (UIMenuState.m_islogin == true)
        {
            GameLogin();
            Debug.Log("SetEvent GameLogin");
            return;
        }

        fade.OnFadeIn += PanelOpen;
    }

    void Update()
    {
        // Each frame puts OnAuthResultHandler back if authHandler has been cleared, so
        // authorization results keep reaching this panel.
        if (ssdk != null && ssdk.authHandler == null)
        {
            print("ssdk.authHandler error but reset !");
            ssdk.authHandler = OnAuthResultHandler;
        }
    }

    /// <summary>
    /// Resumes the last used platform if the account manager reports one. A stored "weixin" without
    /// a valid WeChat client is logged out instead; any other platform is passed to Init after
    /// ConcentOpen. With no stored platform, zh-CN players see the login buttons, and any other
    /// language is initialized as guest automatically.
    /// </summary>
    public void PanelOpen()
    {
        platform = SyrolorAccountManager.GetInstance().GetLastPlatform();
        Debug.Log("login PanelOpen " + platform);
        // Other languages hide the buttons first, but a stored platform shows them again below.
        if (LocalizationT.Instance.CurrentLanguage != LocalizationT.GameLanguages.GameLanguages_zhCN)
        {
            loginObj.SetActive(false);
        }

        if (platform.Equals(string.Empty) == false)
        {
            loginObj.SetActive(true);
            bool isWXClientValid = ssdk.IsClientValid(PlatformType.WeChat);
            if (isWXClientValid == false && platform == "weixin")
            {
                SyrolorAccountManager.GetInstance().Logout(SyrolorAccountManager.PLATFORM.WECHAT);
            }
            else
            {
                UIGamePublicControl.Instance.ConcentOpen();
                m_platform = SyrolorAccountManager.GetInstance().GetPlatform(platform);
                SyrolorAccountManager.GetInstance().Init(m_platform);
                Debug.Log("login PanelOpen SyrolorAccountManager  Init " + platform);
            }
        }
        else
        {
            if (LocalizationT.Instance.CurrentLanguage == LocalizationT.GameLanguages.GameLanguages_zhCN)
            {
                loginObj.SetActive(true);
            }
            else
            {
                UIGamePublicControl.Instance.ConcentOpen();
                m_platform = SyrolorAccountManager.PLATFORM.GUEST;
                loginObj.SetActive(false);
                SyrolorAccountManager.GetInstance().Init(m_platform);
            }
        }
    }

    /// <summary>
    /// On success, an empty error field in the platform's auth info yields the uid, while a
    /// non-empty one restarts authorization. Fail and Cancel both report an empty uid to the
    /// account manager.
    /// </summary>
    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            logMgr.Log("login Get userInfo success !Platform :" + type);

            if (type == PlatformType.WeChat)
            {
                print("AuthInfo WeChat: received");
                string _error = ssdk.GetAuthInfo(PlatformType.WeChat)["error"].ToString();
                if (_error != string.Empty)
                {
                    ssdk.Authorize(PlatformType.WeChat);
                }
                else
                {
                    string _uid = ssdk.GetAuthInfo(PlatformType.WeChat)[shareSdkId].ToString();
                    SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
                }
            }
            else if (type == PlatformType.QQ)
            {
                #region test
                print("AuthInfo QQ: received");
                
                string _error = ssdk.GetAuthInfo(PlatformType.QQ)["error"].ToString();
                if (_error != string.Empty)
                {
                    ssdk.Authorize(PlatformType.QQ);
                }
                else
                {
                    string _uid = ssdk.GetAuthInfo(PlatformType.QQ)[shareSdkId].ToString();
                    SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
                }

                #endregion
            }
        }
        else if (state == ResponseState.Fail)
        {
            SyrolorAccountManager.GetInstance().OnManagerLoginCallback(string.Empty);
        }
        else if (state == ResponseState.Cancel)
        {
            SyrolorAccountManager.GetInstance().OnManagerLoginCallback(string.Empty);
        }
    }

    /// <summary>
    /// Success reads the uid from the auth info of whichever platform answered. Fail and Cancel
    /// clear that platform's authorization and call ConcentClose, ending the ConcentOpen done on
    /// click.
    /// </summary>
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("OnAuthResultHandler AuthInfo: received");
            string _uid = ssdk.GetAuthInfo(type)[shareSdkId].ToString();
            SyrolorAccountManager.GetInstance().OnManagerLoginCallback(_uid);
        }
        else if (state == ResponseState.Fail)
        {
            print("OnAuthResultHandler fail! throwable stack = " + result["stack"] +
                  "; error msg = " + result["msg"]);
            ssdk.CancelAuthorize(type);
            UIGamePublicControl.Instance.ConcentClose();
        }
        else if (state == ResponseState.Cancel)
        {
            print("OnAuthResultHandler cancel !");
            ssdk.CancelAuthorize(type);
            UIGamePublicControl.Instance.ConcentClose();
        }
    }
}
