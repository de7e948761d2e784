/*
 * Skin list cell that raises OnPointerCloseInfo with its GameObject when a pointer is released on
 * it; SetData wires the data's onCloseInfo handler, and null data only logs an error.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISkin : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, ISetSkinData
{
    #region ISetSkinData
    public void OnPointerUp(PointerEventData eventData) {
        if(OnPointerCloseInfo != null)
            OnPointerCloseInfo(this.gameObject);
    }
    /// <summary>
    /// Left empty, but Unity sends pointer-up only to objects that also handle pointer-down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
    }
    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            // The handler is added once, however often the list refreshes.
            OnPointerCloseInfo -= data.onCloseInfo;
            OnPointerCloseInfo += data.onCloseInfo;
        }
        else {
            Debug.LogError("UISkin SetData error");
        }
    }
    #endregion
    #region 接口
    [HideInInspector]
    public event ItemEvent OnPointerCloseInfo; 
    #endregion

}
