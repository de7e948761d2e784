/*
 * Two-button dialog on UIOneButtonFrame: OK raises m_buttonOk, cancel and exit both raise
 * m_buttonCancel, and each of the three closes the dialog. Its SetData sets the body text without
 * format data, its alignment and the title, leaving the OK label and okExit as they were.
 */
using UnityEngine;
using DG.Tweening;

public class UITwoButtonFrame : UIOneButtonFrame {
	public GameObject m_ButtonCancel;

	public override void SetEvent() {

		UIEventButton button = m_ButtonOk.GetComponent<UIEventButton>();
		// Inside this class OnButtonOk names the method below, so OK closes without checking
		// okExit.
		button.onButtonClick += OnButtonOk;

		button = m_ButtonCancel.GetComponent<UIEventButton>();
		button.onButtonClick += OnButtonCancel;

		button = m_ButtonExit.GetComponent<UIEventButton>();
		button.onButtonClick += OnButtonCancel;
	}
		
	void OnButtonOk(GameObject obj) {
        if (m_buttonOk != null)
            m_buttonOk(this.gameObject);
        this.Close(-1);
        Debug.Log("OnButtonCancel");
	}
	void OnButtonCancel(GameObject obj) {
        if (m_buttonCancel != null)
            m_buttonCancel(this.gameObject);
        this.Close(-1);
        Debug.Log("OnButtonCancel");
	}

	public override void SetData(UIFrameData data) {
        LocalizationControl ctrl = m_Text.GetComponent<LocalizationControl>();
        // The title is set even when empty, unlike the base SetData, which hides an empty title.
        ctrl.SetText(data.text);
        UnityEngine.UI.Text text = m_Text.GetComponent<UnityEngine.UI.Text>();
        text.alignment = data.textAnchor;
        ctrl = m_TitleText.GetComponent<LocalizationControl>();
        ctrl.SetText(data.title);
    }
}
