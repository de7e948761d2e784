/*
 * Forwards WeChat init, login, logout and install checks to methods on the current Unity Android
 * activity, using credentials from TAConfig.Instance.wechat. The activity handle is cached in
 * static fields, and init, login or isWXAPPInstalled create it when it is missing. Only init
 * stores wechatInfo, so init has to run before login, which passes the open id and secret read
 * from it.
 */
using UnityEngine;

public class WeChatPlatform
{

    private static AndroidJavaObject WeChatObject;

    private static TAConfig.WeChat wechatInfo;

    public static void init(string title)
    {
        wechatInfo = TAConfig.Instance.wechat;
        if (WeChatPlugin == null || WeChatObject == null) {
            WeChatPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            WeChatObject = WeChatPlugin.GetStatic<AndroidJavaObject>("currentActivity");
        }
        WeChatObject.Call("InitWx", wechatInfo.WeChatOpenId);
    }

    public static void login(string title, string msg) {
        if (WeChatPlugin == null || WeChatObject == null) {
            WeChatPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            WeChatObject = WeChatPlugin.GetStatic<AndroidJavaObject>("currentActivity");
        }
        WeChatObject.Call("LoginWx", wechatInfo.WeChatOpenId, wechatInfo.WeChatSecret);
    }

    public static void logout()
    {
        // Logout does nothing when no earlier call has fetched the activity.
        if(WeChatObject != null)
        {
            WeChatObject.Call("LogoutWx");
        }
    }

    public static bool isWXAPPInstalled() {
        if (WeChatPlugin == null)
        {
            WeChatPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            WeChatObject = WeChatPlugin.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return WeChatObject.Call<bool>("IsWXAPPInstalled");
    }

    static AndroidJavaClass WeChatPlugin=null;

    public static void shareLink(string linkurl, string tag, string title, string description, string imgurl, int sendto) {

    }
}
