/*
 * Item tab: Start creates one UIContent row per configured item and lowers the tab 10 units. When
 * the toggle turns on while the scroll is hidden, Update restores the position, shows the scroll
 * and fills each row from DataCenter's item data; turning it off hides the scroll and lowers the
 * tab again. Rows are refilled on each opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class UIToggleItem : MonoBehaviour {
    public GameObject itemScroll;
    public GameObject itemContent;
    private Toggle m_toggle;
    void Start() {
        m_toggle = GetComponent<Toggle>();
        m_pos = gameObject.GetComponent<RectTransform>().localPosition;
        List<DataConf.ItemData> datas = DataCenter.Conf().GetItemsData();
        int len = datas.Count;
        UIContent content = itemContent.GetComponent<UIContent>();
        content.InstantiateNum(len);
        Vector3 lowered = m_pos;
        lowered.y -= 10;
        gameObject.GetComponent<RectTransform>().localPosition = lowered;
    }

    void Update() {
        if(m_toggle != null) {
            if(m_toggle.isOn && itemScroll.activeSelf == false) {
                gameObject.GetComponent<RectTransform>().localPosition = m_pos;
                itemScroll.SetActive(true);
                List<DataConf.ItemData> datas = DataCenter.Conf().GetItemsData();
                int len = datas.Count;
                UIContent content = itemContent.GetComponent<UIContent>();
                for (int i = 0; i < len; ++i) {
                    // Rows are indexed by the data count, so the item list must not hold more
                    // entries than the rows made in Start.
                    content[i].GetComponent<UIItemData>().SetData(datas[i]);
                }
            }
            else if(m_toggle.isOn == false && itemScroll.activeSelf == true) {
                itemScroll.SetActive(false);
                Vector3 lowered = m_pos;
                lowered.y -= 10;
                gameObject.GetComponent<RectTransform>().localPosition = lowered;
            }
        }
    }
}
