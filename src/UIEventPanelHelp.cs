/*
 * The "Store" context menu collects every UIEventPanel below this object, inactive ones included,
 * fills each panel's storePool with its elements and marks panels and elements as stored. At run
 * time Awake initializes and registers each stored panel, so panels whose own Awake has not run
 * can still be found.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEventPanelHelp : MonoBehaviour {

    [SerializeField]
    private List<UIEventPanel> storePool = new List<UIEventPanel>();

    void Awake() {
        foreach (var panel in this.storePool) {
            panel.Initialize();
            UIEventManger.Instance.RegisterPanel(panel.panelName, panel);
        }
    }

    [ContextMenu("Store")]
    private void StoreUIPanels() {
        UIEventPanel[] panels = this.GetComponentsInChildren<UIEventPanel>(true);

        this.storePool.Clear();
        this.storePool.AddRange(panels);

        foreach (UIEventPanel panel in this.storePool) {
            UIEventElement[] Elements = panel.GetComponentsInChildren<UIEventElement>(true);
            panel.storePool.Clear();
            panel.storePool.AddRange(Elements);
            foreach (UIEventElement ele in Elements) {
                ele.storeMark = true;
            }
            panel.storeMark = true;
        }
    }
}
