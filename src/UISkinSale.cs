/*
 * Sale badge for unowned skins: a gold and a kill sale price each get their own icon and text when
 * their string is non-empty, and saleImage appears if at least one of them does.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISkinSale : MonoBehaviour, ISetSkinData {
    public GameObject saleGoldImage;
    public GameObject saleGoldText;
    public GameObject saleKillImage;
    public GameObject saleKillText;
    public GameObject saleImage;

    #region ISetSkinData
    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            // Hiding the badge first means a refresh with no sale price, or for an owned skin,
            // leaves it hidden.
            saleImage.SetActive(false);
            if (!data.saleGold.Equals(string.Empty) && !data.have) {
                saleImage.SetActive(true);
                saleGoldImage.SetActive(true);
                saleGoldText.GetComponent<Text>().text = data.saleGold;
            }
            else
                saleGoldImage.SetActive(false);

            if (!data.saleKill.Equals(string.Empty) && !data.have) {
                saleImage.SetActive(true);
                saleKillImage.SetActive(true);
                saleKillText.GetComponent<Text>().text = data.saleKill;
            }
            else
                saleKillImage.SetActive(false);
        }
    }
    #endregion
}
