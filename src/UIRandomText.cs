/*
 * Open shows a random localized tip chosen from keys built from tipKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRandomText : MonoBehaviour {

    private Text text;
    public string tipKey;
    public int tipMax;

    void Start() {
        text = GetComponent<Text>();
    }
    public void Open() {
        // The integer Range excludes its max, so tipMax 5 yields keys tipKey01 to tipKey04.
        int index = UnityEngine.Random.Range(1, tipMax);
        string key = tipKey+string.Format("{0:D2}", index);
        LocalizationText.SetText(text,key);
    }
}
