using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Signs the player in on the account socket for the chosen platform (guest, QQ or WeChat) and
/// tells the login menu on the main thread; the platform of the last successful login is kept.
/// </summary>
public class SyrolorAccountManager : MonoBehaviour
{
    public enum PLATFORM
    {
        GUEST,
        QQ,
        WECHAT,
    }

    public delegate void AccountCallback(string callback);

    public event AccountCallback OnInit;
    public event AccountCallback OnLogin;

    private static SyrolorAccountManager s_instance;
    private static string[] s_platformNames = { "guest", "qq", "weixin" };

    private PLATFORM m_platform;

    // One account socket a process, so one handler and its answers for every manager.
    private static InventEventHandler s_account;
    private static string s_uid = string.Empty;
    private static Queue<string> s_logins = new Queue<string>();

    public static SyrolorAccountManager GetInstance()
    {
        if (s_instance == null)
        {
            GameObject host = new GameObject("SyrolorAccountManager");
            s_instance = host.AddComponent<SyrolorAccountManager>();
            DontDestroyOnLoad(host);
        }
        return s_instance;
    }

    void Awake()
    {
        QQPlatform.Init(TAConfig.Instance.qq_app_id);
        WeChatPlatform.init(string.Empty);
    }

    public void SetPlatform(PLATFORM platform)
    {
        m_platform = platform;
    }

    public PLATFORM GetPlatform(string name)
    {
        return (PLATFORM)System.Array.IndexOf(s_platformNames, name);
    }

    /// <summary>
    /// The platform of the last login that succeeded; empty when there was none.
    /// </summary>
    public string GetLastPlatform()
    {
        return PlayerPrefs.GetString("LastPlatform");
    }

    /// <summary>
    /// The platform's SDK is ready: the login menu goes on with its login.
    /// </summary>
    public void Init(PLATFORM platform)
    {
        SetPlatform(platform);
        if (OnInit != null)
        {
            OnInit(string.Empty);
        }
    }

    public void Logout(PLATFORM platform)
    {
        if (platform == PLATFORM.QQ)
        {
            QQPlatform.Logout();
        }
        else if (platform == PLATFORM.WECHAT)
        {
            WeChatPlatform.logout();
        }
        PlayerPrefs.DeleteKey("LastPlatform");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The platform gave its user id: it logs in on the account socket. An empty id is an error.
    /// </summary>
    public void OnManagerLoginCallback(string uid)
    {
        if (uid == string.Empty)
        {
            OnAccountLogin(0);
            return;
        }
        if (s_account == null)
        {
            s_account = new InventEventHandler();
            s_account.Callback_Login += OnAccountLogin;
            // The friends messages are not the game's; they are only logged.
            s_account.Callback_GetFriedsLists += friends => logMgr.Log("friends " + friends);
            s_account.Callback_InventFriends += url => logMgr.Log("invitation " + url);
            s_account.Callback_ChangeFriendsInfo += (userId, online) => logMgr.Log("friend " + userId + " online " + online);
            s_account.Callback_ReciveMessageFromFriends += (sender, content, time) => logMgr.Log("message from " + sender);
        }
        s_uid = uid;
        s_account.Login(uid);
    }

    /// <summary>
    /// On the account socket's thread: the answer waits for the main thread.
    /// </summary>
    static void OnAccountLogin(int success)
    {
        lock (s_logins)
        {
            s_logins.Enqueue(Answer(success == 1 ? 0 : 1, success == 1 ? s_uid : string.Empty));
        }
    }

    static string Answer(int error, string tid)
    {
        JsonData json = new JsonData();
        json["error"] = error;
        json["tid"] = tid;
        return json.ToJson();
    }

    void Update()
    {
        while (true)
        {
            string login;
            lock (s_logins)
            {
                if (s_logins.Count == 0)
                {
                    break;
                }
                login = s_logins.Dequeue();
            }
            if (JsonMapper.ToObject(login)["error"].ToString() == "0")
            {
                PlayerPrefs.SetString("LastPlatform", s_platformNames[(int)m_platform]);
                PlayerPrefs.Save();
            }
            if (OnLogin != null)
            {
                OnLogin(login);
            }
        }
    }

    public bool IsWXAPPInstalled()
    {
        return WeChatPlatform.isWXAPPInstalled();
    }

    public bool IsQQAPPInstalled()
    {
        return QQPlatform.IsQQAppInstalled();
    }
}
