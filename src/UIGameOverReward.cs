/*
 * Lays out the kill and gold rewards on the game-over screen according to the sign of each amount.
 * A negative amount shows a localized label, zero hides the item, and a positive amount shows "X"
 * followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameOverReward : MonoBehaviour {
	public GameObject killObj;
	public GameObject goldObj;


	public void SetReward(int kill,int gold)
    {
        Text killText = killObj.GetComponentInChildren<Text>();
        Text goldText = goldObj.GetComponentInChildren<Text>();
        float posX = killObj.GetComponent<RectTransform>().localPosition.x;
        // Kill uses settlement_0004 like negative gold. Gold is then moved right by the kill
        // item's width, a 10-unit gap and the label's preferred width; for example, kill at x 0
        // with width 60 and a label 120 wide puts gold at 190. With kill 0, gold takes the kill
        // item's x position.
        if (kill<0)
        {
            LocalizationText.SetText(killText, "settlement_0004");
            Vector3 pos = goldObj.GetComponent<RectTransform>().localPosition;
            pos.x = posX + killObj.GetComponent<RectTransform>().sizeDelta.x+10f+killText.preferredWidth;
            goldObj.GetComponent<RectTransform>().localPosition = pos;
        }
        else if (kill == 0)
        {
            killObj.SetActive(false);
            Vector3 pos = goldObj.GetComponent<RectTransform>().localPosition;
            pos.x = posX;
            goldObj.GetComponent<RectTransform>().localPosition = pos;

        }
        else
            killText.text = "X"+kill.ToString();

        if (gold < 0)
        {
            LocalizationText.SetText(goldText, "settlement_0004");
        }
        else if (gold == 0)
        {
            goldObj.SetActive(false);
        }
        else
            goldText.text = "X" + gold.ToString();
    }
}
