/*
 * Select or buy button for one skin. SetData copies index, ownership and the current index,
 * subscribes onSelectSkin while OnPointerItem has no handler, then calls UpdateState. The current
 * skin disables its Button, shows the selection images and blanks the label; other owned skins
 * show keySelect, unowned ones keyBuy. Clicks on selectButton, wired in Start, raise
 * OnPointerItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISkinButton : MonoBehaviour, ISetSkinData {
    [HideInInspector]
    public int index;
    [HideInInspector]
    public bool have = false;
    [HideInInspector]
    private int m_currentIndex;
    public GameObject selectBackImage;
    public GameObject selectImage;
    public GameObject selectButton;
    public string keySelect;
    public string keyBuy;

    private void Start() {
        UIEventButton button = selectButton.GetComponent<UIEventButton>();
        button.onButtonClick += OnPointerButton;
    }
    public void UpdateState() {
        Button button = selectButton.GetComponent<Button>();
        //切换渐变效果
        if (index == m_currentIndex) {
            button.enabled = false;
            // CanvasGroup alpha 1 or 0 shows or hides the images without deactivating them.
            selectBackImage.GetComponent<CanvasGroup>().alpha = 1;
            selectImage.GetComponent<CanvasGroup>().alpha = 1;
        }
        else {
            button.enabled = true;
            selectBackImage.GetComponent<CanvasGroup>().alpha = 0;
            selectImage.GetComponent<CanvasGroup>().alpha = 0;
        }
            
        Text text = selectButton.GetComponentInChildren<Text>();
        // An unowned skin shows keyBuy even when its index is the current one.
        if (have) {
            if (index == m_currentIndex)
            {
                text.text = string.Empty;
            }
            else
            {
                LocalizationText.SetText(text, keySelect);
            }
        }
        else
            LocalizationText.SetText(text, keyBuy);
    }
    #region 接口
    [HideInInspector]
    public event ItemEvent OnPointerItem;
    #endregion
    #region ISetSkinData
    private void OnPointerButton(GameObject obj) {
        if(OnPointerItem != null)
            OnPointerItem(this.gameObject);
    }

    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            index = data.index;
            m_currentIndex = currentIndex;
            // The first handler is kept: later SetData calls with another onSelectSkin leave the
            // original subscribed.
            if (OnPointerItem == null) {
                OnPointerItem += data.onSelectSkin;
            }
            have = data.have;

            UpdateState();
        }
    }
    #endregion
}
