using LitJson;
using UnityEngine;

/// <summary>
/// Settings read from Resources/TAConfig: the account key, WeChat's app id and the addresses of
/// the game socket, the account socket and the notice server.
/// </summary>
public class TAConfig
{
    public class WeChat
    {
        public string WeChatOpenId;
        public string WeChatSecret;
    }

    private static TAConfig s_instance;

    public static TAConfig Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = JsonMapper.ToObject<TAConfig>(Resources.Load<TextAsset>("TAConfig").text);
            }
            return s_instance;
        }
    }

    public string server_account_key;
    public string game_socket;
    public string account_socket;
    public string notice_url;
    public string qq_app_id;
    public WeChat wechat;
}
