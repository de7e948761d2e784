/*
 * Shows a skin's gold and chicken prices: each icon appears with its text only when that price
 * string is non-empty and the skin is not owned, and is hidden otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISkinMoney : MonoBehaviour , ISetSkinData {
    public GameObject goldImage;
    public GameObject goldText;
    public GameObject killImage;
    public GameObject killText;

    #region ISetSkinData
    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            // An owned skin hides both prices, whatever the cost strings hold.
            if (!data.avatarData.costGold.Equals(string.Empty) && !data.have) {
                goldImage.SetActive(true);
                goldText.GetComponent<Text>().text = data.avatarData.costGold;
            }
            else
                goldImage.SetActive(false);

            if (!data.avatarData.costChicken.Equals(string.Empty) && !data.have) {
                killImage.SetActive(true);
                killText.GetComponent<Text>().text = data.avatarData.costChicken;
            }
            else 
                killImage.SetActive(false);
        }
    }
    #endregion
}
