/*
 * Wraps QQ login for Android by forwarding each static call, through Unity's JNI bridge, to a
 * method on the current Unity activity. The outer static methods delegate to the nested QQAndroid
 * class, which has no state of its own and uses the outer class's private QQPlugin and QQObject
 * fields. Init must run first, because it is the only place those fields are set, and Login,
 * Logout and IsQQAppInstalled call straight through QQObject.
 */
using UnityEngine;


public class QQPlatform
{
    public static QQLoginCallback loginCallback = null;

    public delegate void QQLoginCallback(int code, string json);


    public class QQAndroid
    {
        public static void Init(string appId)
        {

            // UnityPlayer's static currentActivity is the running Android activity, and the
            // InitQq, LoginQq, LogoutQq and IsQQAPPInstalled methods are then invoked on it by
            // name.
            QQPlugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            QQObject = QQPlugin.GetStatic<AndroidJavaObject>("currentActivity");
            QQObject.Call("InitQq", appId);

        }

        //登录QQ
        public static void Login(string authScope)
        {
            QQObject.Call("LoginQq", authScope);
        }

        //判断是否装了qq
        public static bool IsQQAPPInstalled()
        {
            return QQObject.Call<bool>("IsQQAPPInstalled");
        }

        //注销qq
        public static void Logout()
        {
            QQObject.Call("LogoutQq");
        }
    }


    //qq
    private static AndroidJavaClass QQPlugin;

    private static AndroidJavaObject QQObject;

    /// <summary>
    /// 初始化SDK
    /// </summary>
    /// <param name="appId">应用标识APPID</param>
    public static void Init(string appId)
    {
        QQAndroid.Init(appId);
    }

    /// <summary>
    /// qq登录
    /// </summary>
	/// <param name="authScope">次参数控制调用登录接口时需要拉起用户授权的权限列表。如果不传此参数，则登录时后台会校验授权权限列表，登录用户为”QQ登录-设备管理-应用与网站接入“中该应用的开发者时，拉起用户授权；登录用户为非开发者时只登录，不拉起用户授权。如果传入次参数，则登录时后台会比较授权权限列表，登录用户对该应用尚未授权时才拉起用户授权，且只对此处指定的权限信息进行拉取授权；登录用户对该应用授权过，则不拉起用户授权。</param>
    public static void Login(string authScope)
    {
        QQAndroid.Login(authScope);
    }

    /// <summary>
    /// 登出QQ
    /// </summary>
    public static void Logout()
    {
        QQAndroid.Logout();
    }

    /// <summary>
    /// 检查是否安装QQAPP
    /// </summary>
    /// <returns><c>true</c>, if qqappinstalled was ised, <c>false</c> otherwise.</returns>
    public static bool IsQQAppInstalled()
    {
        return QQAndroid.IsQQAPPInstalled();
    }
}
