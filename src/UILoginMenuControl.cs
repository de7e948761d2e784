/*
 * Base for the login panels: it holds the chosen platform, the user id and the auth-info key, and
 * GameLogin sends the game Login request. Awake hides the input object, calls the account
 * manager's installed-app checks and sets shareSdkId to "userID", replacing its initializer.
 */
using System;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public class UILoginMenuControl : UIPanelControl
{
    public GameObject loginObj;

    public GameObject input;

    public LoaginState m_loginState;

    public enum LoaginState
    {
        Login_Wait,
        Login_quick,
        Login_QQ,
        Login_WeChat,
        Login_FaceBook,
        Login_GoolePlay,
    }

    public static string shareSdkId = "uid";

    public string platform;
    public SyrolorAccountManager.PLATFORM m_platform;

    public string m_uid;

    void Awake()
    {
        SyrolorAccountManager.GetInstance().IsWXAPPInstalled();
        SyrolorAccountManager.GetInstance().IsQQAPPInstalled();

        input.SetActive(false);
        shareSdkId = "userID";
    }

    void OnApplicationFocus()
    {
        UIGamePublicControl.Instance.ConcentClose();
        Debug.Log("login  OnApplicationFocus");
    }


    /// <summary>
    /// Stores the login panel in before_panel before sending Login; the logged uid is whatever
    /// DataCenter already holds.
    /// </summary>
    public void GameLogin()
    {
        UIGamePublicControl.Instance.ConcentOpen();
        UIEventManger.Instance.before_panel = UIMenuState.m_panel_login;
        OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.Login);
        Debug.Log("OMH2.wsProtocalManager.Instance.SendRequest(OMH2.Command.Type.Login)");
        Debug.Log("UILoginMenuControl GameLogin  tid:" + DataCenter.Save().uid);
    }

    void Update()
    {
    }
}
