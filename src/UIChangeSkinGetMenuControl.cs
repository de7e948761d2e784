/*
 * Panel opened to show a skin the player has obtained. It displays the skin's localized name, sets
 * the Spine skeleton to that skin and plays a sound effect. Back and OK both close it.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIChangeSkinGetMenuControl : UIPanelControl
{
    public GameObject playerName;
    public GameObject player;
    public GameObject lightImage;

    public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_Back"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
        eventButton = UIEventManger.Instance[panelName]["Button_Ok"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
        Debug.Log(" UIChangeSkinGetMenuControlClose");
    }

    void Update()
    {
        
    }

    /// <summary>
    /// skinName must not be null, because Equals is called on it. An empty name falls back to
    /// Spine's "default" skin. SetToSetupPose follows SetSkin so the newly chosen skin's
    /// attachments are applied to the slots.
    /// </summary>
    public void SetData(UIChangeSkinMenuControl.SkinData data)
    {
        LocalizationText.SetText(playerName.GetComponentInChildren<Text>(),data.avatarData.name);
        SkeletonGraphic skeleton = player.GetComponent<SkeletonGraphic>();
        if (!data.avatarData.skinName.Equals(string.Empty))
        {
            skeleton.Skeleton.SetSkin(data.avatarData.skinName);
            skeleton.Skeleton.SetToSetupPose();
        }
        else
        {
            skeleton.Skeleton.SetSkin("default");
            skeleton.Skeleton.SetToSetupPose();
        }

        GetComponent<EffectAudioBehaviour>().PlaySFX();
    }
}
