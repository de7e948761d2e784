using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets this Image to the current avatar's icon from Resources at UI/UIRes/PlayerIcon on start.
/// </summary>
public class PlayerIconSet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Image image = gameObject.GetComponent<Image>();
        int index = DataCenter.Save().CurAvatar;
        string fileName = DataCenter.Conf().GetAvatarData(index).iconFileName;
        string iconStr = "UI/UIRes/PlayerIcon/" + fileName;
        image.sprite = Resources.Load(iconStr, typeof(Sprite)) as Sprite;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
