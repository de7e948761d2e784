/*
 * Fills one purchasable item from an IapData and runs its cooldown. SetData sets the amount, icon
 * and button label and starts or clears the cooldown. Update then either follows ad availability
 * for item 0 or counts the cooldown down each frame, storing the remaining time as AdTime and
 * refreshing Main_Menu when it ends. Clicks on the OK button are forwarded to onOk with this
 * item's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IapData
{
    public ItemEvent onOk;
    public int m_type;
    public int index;
    public string iconName;
    public string gold;
    public string buttonText;
    public bool m_buttonLocal;
    public float cdTime;
}

public class UIIapData : MonoBehaviour, ISetIapData
{
    public GameObject goldText;
    public GameObject iconImage;
    public GameObject bottonOk;
    public GameObject bottonOkText;
    public GameObject cdImage;
    public GameObject cdTimeText;
    public GameObject adImage;

    private Text m_cdTimeText;

    private bool m_iapCD;
    private bool m_adConnent;
    private float m_iapTime;

    public int index;
    public event ItemEvent OnPointerItem;

    // Use this for initialization
    void Start()
    {
        m_cdTimeText = cdTimeText.GetComponent<Text>();
        UIEventButton eventButton = bottonOk.GetComponent<UIEventButton>();
        eventButton.onButtonClick += OnPointerButton;
    }

    private void OnPointerButton(GameObject obj)
    {
        if (OnPointerItem != null)
            OnPointerItem(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Item 0 with no time left follows TapjoyControl: when ads are available the button is
        // enabled, otherwise it is disabled and adImage is shown. In every other case the
        // countdown runs, but only while m_iapCD is set.
        if (index == 0 && m_iapTime <= 0)
        {
            if (TapjoyControl.Instance.GetAdEnable())
            {
                bottonOk.GetComponent<Button>().enabled = true;
                adImage.SetActive(false);
            }
            else
            {
                bottonOk.GetComponent<Button>().enabled = false;
                adImage.SetActive(true);
            }
        }
        else
        {
            if (m_iapCD)
            {
                m_iapTime -= Time.deltaTime;
                DataCenter.Save().AdTime = m_iapTime;
                // On expiry the time is clamped to 0, the button is re-enabled and Main_Menu is
                // refreshed; item 0 then switches to the ad check on the next frame.
                if (m_iapTime <= 0)
                {
                    m_iapTime = 0.0f;
                    SetCd(false);
                    UIMainMenuControl panel = UIEventManger.Instance["Main_Menu"].GetComponent<UIMainMenuControl>();
                    panel.UpdateData();
                }

                // Example: 3725.6 seconds truncates to 3725 and is shown as 01:02:05.
                int hour = ((int)m_iapTime / 3600);
                int min = ((int)(m_iapTime % 3600) / 60);
                int sec = ((int)m_iapTime % 60);

                m_cdTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
            }
        }

    }

    public void SetData(IapData data)
    {
        // Adds onOk only on the first call, so a reused item keeps its first callback and is not
        // subscribed twice.
        if (OnPointerItem == null)
            OnPointerItem += data.onOk;

        index = data.index;

        goldText.GetComponent<Text>().text = "X" + data.gold;

        if (data.cdTime > 0.0f)
        {
            SetCd(true, data.cdTime);
        }
        else
            SetCd(false, data.cdTime);


        adImage.SetActive(false);
        Image image = iconImage.GetComponent<Image>();
        string iconStr = "UI/UIRes/UIicon/" + data.iconName;
        image.sprite = Resources.Load(iconStr, typeof(Sprite)) as Sprite;

        if (data.m_buttonLocal)
        {
            bottonOkText.GetComponent<LocalizationControl>().SetActive(true);
            bottonOkText.GetComponent<LocalizationControl>().SetText(data.buttonText);
        }
        else
        {
            bottonOkText.GetComponent<LocalizationControl>().SetActive(false);
            bottonOkText.GetComponent<Text>().text = data.buttonText;
        }

    }

    /// <summary>
    /// An active cooldown disables the Button component and shows cdImage; the time defaults to 0
    /// when omitted.
    /// </summary>
    void SetCd(bool show, float time = 0)
    {
        m_iapCD = show;
        m_iapTime = time;
        bottonOk.GetComponent<Button>().enabled = !m_iapCD;
        cdImage.SetActive(m_iapCD);

    }
}
