/*
 * Writes a skin's localized description with its value as the one format argument.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISkinInfoText : MonoBehaviour , ISetSkinData {
    public GameObject textObj;

    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            Text text = textObj.GetComponent<Text>();
            string[] dataString = new string[1];
            float value = data.avatarData.value;
            // Values in (0, 1] become percentages: 0.5 shows as 50, while 2 stays 2.
            if (value > 0 && value <= 1)
                value *= 100;
            dataString[0] = value.ToString();
            LocalizationText.SetText(text, data.avatarData.description, dataString);
        }
    }
}
