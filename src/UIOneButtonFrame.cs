/*
 * Single-button dialog on UIPanelControl. SetEvent binds the OK and exit buttons; OK raises
 * m_buttonOk and closes only when the last SetData set okExit, while exit raises m_buttonCancel
 * and always closes. SetData fills the localized body with its format data and alignment, shows
 * the title only when it is non-empty and sets the OK label.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIOneButtonFrame : UIPanelControl {
	public GameObject m_TitleText;
	public GameObject m_Text;
	public GameObject m_ButtonOkText;
	public GameObject m_ButtonOk;
	public GameObject m_ButtonExit;

    public ItemEvent m_buttonOk;
    public ItemEvent m_buttonCancel;

    private bool okExit = false;

    public override void SetEvent() {
		UIEventButton button = m_ButtonOk.GetComponent<UIEventButton>();
		button.onButtonClick += OnButtonOk;

		button = m_ButtonExit.GetComponent<UIEventButton>();
		button.onButtonClick += OnButtonCancel;
	}

	void OnButtonOk(GameObject obj) {
        if (m_buttonOk != null)
            m_buttonOk(this.gameObject);
        // Without okExit the dialog stays open after OK, and the listener decides what happens
        // next.
        if(okExit)
            this.Close(-1);
        Debug.Log("OnButtonOk");
	}
	void OnButtonCancel(GameObject obj) {
        if (m_buttonCancel != null)
            m_buttonCancel(this.gameObject);
        this.Close(-1);
        Debug.Log("OnButtonCancel");
	}

    public virtual void SetData(UIFrameData data) {
        LocalizationControl ctrl = m_Text.GetComponent<LocalizationControl>();
        ctrl.SetText(data.text, data.textdata);
        Text text = m_Text.GetComponent<Text>();
        text.alignment = data.textAnchor;
        // An empty title hides the title object instead of showing a blank line.
        if (!data.title.Equals(string.Empty)) {
            m_TitleText.SetActive(true);
            ctrl = m_TitleText.GetComponent<LocalizationControl>();
            ctrl.SetText(data.title);
        }
        else {
            m_TitleText.SetActive(false);
        }
        ctrl = m_ButtonOkText.GetComponent<LocalizationControl>();
        ctrl.SetText(data.buttonText);
        // Stored here and read on each later OK click.
        okExit = data.okExit;
    }
}
