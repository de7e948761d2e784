/*
 * Shows a skin's localized name and its picture, cut from the texture shared by IconRenderCamera.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISkinPlayer : MonoBehaviour , ISetSkinData {
    public RawImage player;
    public GameObject playerName;
    public Camera playerIcon;

    public void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex) {
        if (data != null) {
            //显示名称
            LocalizationText.SetText(playerName.GetComponentInChildren<Text>(), data.avatarData.name);
            //显示图片
            int index = data.index;
            Rect uv = new Rect();
            // GetUV fills the rect for this skin's index; as uvRect it makes the RawImage show
            // only that part of the shared texture.
            playerIcon.GetComponent<IconRenderCamera>().GetUV(index, ref uv);
            player.uvRect = uv;
            player.texture = playerIcon.GetComponent<IconRenderCamera>().Texture;
            
        }
    }
}
