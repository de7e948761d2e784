using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the app version through a localized format key.
/// </summary>
public class VersionSet : MonoBehaviour {
    public string verKey;

	void Start () {
        LocalizationText.SetText(GetComponent<Text>(), verKey, Application.version);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
