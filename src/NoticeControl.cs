/*
 * Keeps a single notice dialog that callers fill with SetData and then Show. It is hidden by
 * zeroing a CanvasGroup's alpha and turning off interaction and raycasts, so the object stays
 * active. Pressing its OK button hides it and clears the login flag in UIMenuState. It also loads
 * the UIGameLogin scene, unless SetData was last called with gamelogin false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NoticeControl : MonoBehaviour
{
    // 全局实例  
    private static NoticeControl s_instance = null;

    public static NoticeControl Instance
    {
        get { return s_instance; }
    }

    private CanvasGroup group;

    public GameObject buttonOk;
    public Text title;
    public Text notice;
    private bool m_gamelogin;

    public void SetData(string titlestr, string text, bool gamelogin = true)
    {
        title.text = titlestr;
        notice.text = text;
        m_gamelogin = gamelogin;
    }

    void Awake()
    {
        // Register the singleton    
        if (s_instance == null)
        {
            s_instance = this;
        }

        group = GetComponent<CanvasGroup>();

        UIEventButton eventButton = buttonOk.GetComponent<UIEventButton>();
        eventButton.onButtonClick += ClickButton;

        Hide();
    }

    void Start()
    {

    }

    public void Show()
    {
        group.alpha = 1;
        group.interactable = true;
        group.blocksRaycasts = true;
    }

    public void Hide()
    {
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    void ClickButton(GameObject obj)
    {
        Hide();
        UIMenuState.m_islogin = false;
        if (m_gamelogin)
        {
            SceneManager.LoadScene("UIGameLogin");
        }        
    }
}
