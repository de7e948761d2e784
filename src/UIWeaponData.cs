/*
 * Shows one weapon's stats. The icon is loaded from Resources under UI/UIRes/Weapon. Each stat
 * label is set from a localization key held in an inspector field, with the stat value passed as
 * text.
 */
using DataConf;
using UnityEngine;
using UnityEngine.UI;


public class UIWeaponData : MonoBehaviour 
{
    public GameObject weaponImage;
    public GameObject weaponName;
    public GameObject weaponAtk;
    public GameObject weaponArea;
    public GameObject weaponAtkSpace;
    public GameObject weaponClip;
    public GameObject weaponSound;
    public GameObject weaponContinue;
    public string weaponAtkKey;
    public string weaponAreaKey;
    public string weaponAtkSpaceKey;
    public string weaponClipKey;
    public string weaponSoundKey;
    public string weaponContinueKey;
    public string weaponKeyYes;
    public string weaponKeyNo;

    public void SetData(WeaponData data)
    {
        Image image = weaponImage.GetComponent<Image>();
        string iconStr = "UI/UIRes/Weapon/" + data.m_iconFileName;
        // Resources.Load returns null when no sprite exists at that path, and the as-cast leaves
        // the image with no sprite.
        image.sprite = Resources.Load(iconStr, typeof(Sprite)) as Sprite;

        weaponName.GetComponent<LocalizationControl>().SetText(data.m_weaponNameKey);
        weaponAtk.GetComponent<LocalizationControl>().SetText(weaponAtkKey, data.m_damage.ToString());
        weaponArea.GetComponent<LocalizationControl>().SetText(weaponAreaKey, data.m_attackRange.ToString());
        weaponAtkSpace.GetComponent<LocalizationControl>().SetText(weaponAtkSpaceKey, data.m_firingCoolDown.ToString());
        weaponClip.GetComponent<LocalizationControl>().SetText(weaponClipKey, data.m_maxAmmunition.ToString());
        weaponSound.GetComponent<LocalizationControl>().SetText(weaponSoundKey, data.soundRange.ToString());
        TextInfo yesText = LocalizationT.Instance.Get(weaponKeyYes);
        TextInfo noText = LocalizationT.Instance.Get(weaponKeyNo);
        // m_continueFire 0 means no, and any other value shows yes. The yes and no texts are
        // looked up directly from LocalizationT and passed as the value for weaponContinueKey.
        if (data.m_continueFire == 0)
            weaponContinue.GetComponent<LocalizationControl>().SetText(weaponContinueKey, noText.Text);
        else
            weaponContinue.GetComponent<LocalizationControl>().SetText(weaponContinueKey, yesText.Text);
    }
}
