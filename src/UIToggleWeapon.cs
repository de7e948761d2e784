/*
 * Weapon tab: Start creates one UIContent row per configured weapon and lowers the tab 10 units.
 * When the toggle turns on while the scroll is hidden, Update restores the position, shows the
 * scroll and fills each row from DataCenter's weapon data; turning off hides the scroll and lowers
 * the tab again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class UIToggleWeapon : MonoBehaviour {
    public GameObject weaponScroll;
    public GameObject weaponContent;
    Toggle m_toggle;
    void Start() {
        m_toggle = GetComponent<Toggle>();
        m_pos = gameObject.GetComponent<RectTransform>().localPosition;
        List<DataConf.WeaponData> datas = DataCenter.Conf().GetWeaponsData();
        int len = datas.Count;
        UIContent content = weaponContent.GetComponent<UIContent>();
        content.InstantiateNum(len);
        Vector3 lowered = m_pos;
        lowered.y -= 10;
        gameObject.GetComponent<RectTransform>().localPosition = lowered;
    }

    void Update() {
        if(m_toggle != null) {
            if(m_toggle.isOn && weaponScroll.activeSelf == false) {
                gameObject.GetComponent<RectTransform>().localPosition = m_pos;
                weaponScroll.SetActive(true);
                List<DataConf.WeaponData> datas = DataCenter.Conf().GetWeaponsData();
                UIContent content = weaponContent.GetComponent<UIContent>();
                // Loops over rows rather than data, so the weapon list needs at least as many
                // entries as rows made in Start.
                for(int i=0; i<content.Count; ++i) {
                    content[i].GetComponent<UIWeaponData>().SetData(datas[i]);
                }
            }
            else if(!m_toggle.isOn && weaponScroll.activeSelf == true) {
                weaponScroll.SetActive(false);
                Vector3 lowered = m_pos;
                lowered.y -= 10;
                gameObject.GetComponent<RectTransform>().localPosition = lowered;
            }
        }
    }
}
