/*
 * Named lookup from uiID strings to UIEventElements. Awake builds the map from storePool once,
 * guarded by isInited, and registers the panel with UIEventManger unless storeMark is set. An
 * element may also add itself through RegisterElement, where the first entry for a uiID is kept.
 * OnDestroy removes the panel by panelName.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEventPanel : MonoBehaviour {
    public string panelName;
    /// <summary>
    /// 初始加载标志
    /// </summary>
    public bool storeMark = false;
    private bool isInited = false;
    public UIEventElement this[string uiID] {
        get { return uiElements[uiID]; }
    }

    private Dictionary<string, UIEventElement> uiElements = new Dictionary<string, UIEventElement>();
    //对后续脚本的存储使用
    [SerializeField]
    public List<UIEventElement> storePool = new List<UIEventElement>();

    void Awake() {
        Initialize();
        // A marked panel is left for UIEventPanelHelp to register.
        if (!storeMark) {
            UIEventManger.Instance.RegisterPanel(panelName, this);
            storeMark = true;
        }
    }

    /// <summary>
    /// 初始化uiElement列表
    /// </summary>
    public void Initialize() {
        if (!isInited) {
            uiElements.Clear();
            foreach (UIEventElement element in this.storePool) {
                // Unlike RegisterElement, Add throws when two stored elements share a uiID.
                uiElements.Add(element.uiID, element);
            }
            isInited = true;
        }
    }

    void OnDestroy() {
        UIEventManger.Instance.UnRegisterPanel(this.panelName);
    }

    public void RegisterElement(string uiID, UIEventElement element) {
        if (!uiElements.ContainsKey(uiID)) {
            uiElements.Add(uiID, element);
        }
    }

    public Dictionary<string, UIEventElement> GetuiElements() {
        return uiElements;
    }
}
