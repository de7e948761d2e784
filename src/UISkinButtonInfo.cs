/*
 * Toggle for a skin's description panel. SetData copies OpenInfo and index, subscribes onOpenInfo
 * while OnPointerItem has no handler, and sets the info CanvasGroup to alpha 1 or 0. Clicking
 * m_button, wired in Start, raises OnPointerItem with this object, while OpenInfo itself changes
 * only through SetData.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISkinButtonInfo : MonoBehaviour , ISetSkinData {
    public GameObject info;
    public GameObject m_button;
    [HideInInspector]
    public bool OpenInfo = false;   //切换打开关闭介绍面板
    [HideInInspector]
    public int index;

    private void Start() {
        UIEventButton button = m_button.GetComponent<UIEventButton>();
        button.onButtonClick += OnPointerButton;
    }

    private void UpdateData() {
        if (OpenInfo) {
            // Only alpha changes, so the info object stays active while hidden.
            info.GetComponent<CanvasGroup>().alpha = 1;
        }
        else {
            info.GetComponent<CanvasGroup>().alpha = 0;
        }
    }
    #region 接口
    [HideInInspector]
    public event ItemEvent OnPointerItem;
    #endregion
    #region ISetSkinData
    private void OnPointerButton(GameObject obj) {
        if (OnPointerItem != null)
            OnPointerItem(this.gameObject);
    }

    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            OpenInfo = data.OpenInfo;
            if(OnPointerItem == null)
                OnPointerItem += data.onOpenInfo;
            index = data.index;
            UpdateData();
        }
    }
    #endregion
}
