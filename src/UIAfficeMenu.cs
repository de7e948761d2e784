/*
 * Shows server notices in the AfficheMenu panel. The static type records which kind is on screen,
 * so closing one notice can chain into the next. CheckNotice opens the panel and fills it through
 * SetText, and the OK button's CloseMenu either swaps in the second kind of notice or closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using OMH2;


public class UIAfficeMenu : UIPanelControl
{
    public static int type = 0;//0无通知类型,1 通知内容,2 服务器宕机

    public GameObject m_text;
    public GameObject m_title;

    public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_Ok"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
    }

    /// <summary>
    /// Closing a type-1 notice shows the type-2 notice in the same panel if the server returns one,
    /// without closing the panel; closing a type-2 notice, or a type-1 notice with no follow-up,
    /// closes the panel.
    /// </summary>
    void CloseMenu(GameObject obj)
    {
        Notice data;
        if ((type == 1) && UIhttpTools.GetServerNotice(2, LocalizationT.Instance.GetLanguageType(), out data))
        {
            type = 2;
            SetText(data.title, data.content);
        }
        else
        {
            Close(-1);
            Debug.Log("UIAfficeMenuClose");
        }
    }

    public void SetText(string title,string text)
    {
        m_title.GetComponent<Text>().text = title;
        m_text.GetComponent<Text>().text = text;
    }

    public static void SaveNoticeState(string state)
    {
        PlayerPrefs.SetString("NoticeState", state);
        PlayerPrefs.Save();
    }
    public static string NoticeState()
    {
        return PlayerPrefs.GetString("NoticeState");
    }

    /// <summary>
    /// Does nothing once type is non-zero. A type-1 notice is shown at most once per app version,
    /// because the version is stored in PlayerPrefs under NoticeState after showing it; when that
    /// does not apply, a type-2 notice is tried instead.
    /// </summary>
    public static void CheckNotice()
    {
        if (type == 0)
        {
            Notice data;
            string savedVersion = NoticeState();
            if (savedVersion != Application.version && UIhttpTools.GetServerNotice(1, LocalizationT.Instance.GetLanguageType(), out data))
            {
                UIAfficeMenu panel = UIEventManger.Instance["AfficheMenu"].GetComponent<UIAfficeMenu>();
                panel.Open(-1);
                type = 1;
                panel.SetText(data.title, data.content);
                SaveNoticeState (Application.version);
            }
            else if (UIhttpTools.GetServerNotice(2, LocalizationT.Instance.GetLanguageType(), out data))
            {
                UIAfficeMenu panel = UIEventManger.Instance["AfficheMenu"].GetComponent<UIAfficeMenu>();
                panel.Open(-1);
                type = 2;
                panel.SetText(data.title, data.content);
            }
        }
    }

}
