/*
 * Awake registers an unmarked element under uiID with its parent UIEventPanel, then marks it so
 * this runs once.
 */
using UnityEngine;

public class UIEventElement : MonoBehaviour {
    public string uiID = null;
    /// <summary>
    /// 初始加载标志
    /// </summary>
    public bool storeMark = false;

    void Awake() {
        if(!storeMark)
        {
            GetComponentInParent<UIEventPanel>().RegisterElement(uiID, this);
            storeMark = true;
        }
    }
}
