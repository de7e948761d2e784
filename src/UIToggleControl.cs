/*
 * Tab whose control object is shown while the Toggle is on, with the tab at its recorded position,
 * and hidden while off, with the tab 10 units lower. Start records the position and lowers the
 * tab; Update polls every frame and acts only when the toggle and control's active state disagree.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIToggleControl : MonoBehaviour {
    public GameObject control;
    Toggle m_toggle;
    void Start() {
        m_toggle = GetComponent<Toggle>();
        m_pos = gameObject.GetComponent<RectTransform>().localPosition;
        Vector3 lowered = m_pos;
        lowered.y -= 10;
        gameObject.GetComponent<RectTransform>().localPosition = lowered;
    }

    void Update() {
        if(m_toggle != null) {
            if (m_toggle.isOn && control.active == false) {
                control.SetActive(true);
                gameObject.GetComponent<RectTransform>().localPosition = m_pos;
            }
            else if (m_toggle.isOn == false && control.active == true) {
                control.SetActive(false);
                // Always offset from m_pos, so repeated switching never drifts the tab further
                // down.
                Vector3 lowered = m_pos;
                lowered.y -= 10;
                gameObject.GetComponent<RectTransform>().localPosition = lowered;
            }
        }
    }
}
