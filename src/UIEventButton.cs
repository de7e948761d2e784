/*
 * Raises onButtonClick with this object on a pointer click, playing the EffectAudioBehaviour sound
 * first if present; with no listener a click plays nothing.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class UIEventButton : MonoBehaviour,IPointerClickHandler {
    public event ButtonEvent onButtonClick;

    public void OnPointerClick(PointerEventData eventData) {
        if(onButtonClick != null)
        {
            EffectAudioBehaviour audio = this.GetComponent<EffectAudioBehaviour>();
            if(audio != null)
                audio.PlaySFX();
            onButtonClick(this.gameObject);
        }
    }
}
