/*
 * Fills an item row from DataConf.ItemData: a sprite loaded from Resources under "UI/UIRes/Item/",
 * the localized name and a description formatted with value and duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemData : MonoBehaviour {
    public GameObject itemImage;
    public GameObject itemName;
    public GameObject itemText;

    public void SetData(DataConf.ItemData data) {
        Image image = itemImage.GetComponent<Image>();
        string path = "UI/UIRes/Item/" + data.fileName;
        image.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        itemName.GetComponent<LocalizationControl>().SetText(data.nameKey);
        float value = data.value;
        // A value in (0, 1] is shown as a percentage: 0.25 becomes 25 and 1 becomes 100, while 1.5
        // stays 1.5.
        if(value > 0 && value <= 1)
            value *= 100;
        itemText.GetComponent<LocalizationControl>().SetText(data.description, value.ToString("G7"), data.duration.ToString());
    }
}
