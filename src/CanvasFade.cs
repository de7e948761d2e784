/*
 * Fades a CanvasGroup's alpha toward 1 or 0 over a given time along an easing curve. When the fade
 * ends it sets interactable and blocksRaycasts and raises OnFadeIn or OnFadeOut. Each new fade
 * stops every coroutine on this component, so only the latest fade finishes and fires its event.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(CanvasGroup))]
public class CanvasFade : MonoBehaviour
{
	public delegate void OnCanvasFadeIn();

	public delegate void OnCanvasFadeOut();

	private CanvasGroup group;

	public event OnCanvasFadeIn OnFadeIn;

	public event OnCanvasFadeOut OnFadeOut;

	void Awake()
	{
		this.group = base.GetComponent<CanvasGroup>();
	}

	public void FadeIn(float length = 0, EaseType type = EaseType.Linear, bool interactableFirst = true)
	{
		bool interactable = true;
		// With interactableFirst, interactivity changes at the start of the fade rather than only
		// when it ends.
		if (interactableFirst) {
			this.group.interactable = interactable;
		}
		StopAllCoroutines();
		StartCoroutine(this.DoFade(type, 1f, length, interactable, true));
	}

	public void FadeOut(float length = 0, EaseType type = EaseType.Linear, bool interactableFirst = true)
	{
		bool interactable = false;
		if (interactableFirst) {
			this.group.interactable = interactable;
		}
		StopAllCoroutines();
		StartCoroutine(this.DoFade(type, 0f, length, interactable, false));
	}

	public bool GetEnable()
	{
		return this.group.interactable;
	}

	private IEnumerator DoFade(EaseType type, float endValue, float length, bool interactable, bool blocksRaycasts)
	{
		float time = 0f;
		float value = 0;
		// Starting from the current alpha lets an interrupted fade continue from wherever it
		// stopped.
		float startValue = this.group.alpha;
		do {
			// A length of zero or less sets value to 1, so the fade finishes within this call.
			// With length 0.5, after 0.25 seconds value is 0.5.
			value = length <= 0 ? 1 : (time / length);
			this.group.alpha = Easing.Excute(type, startValue, endValue, value);
			if (value < 1f) {
				// Time advances only after a frame has passed, so the first step always uses value
				// 0.
				yield return null;
				time += Time.deltaTime;
			}
		} while(value < 1f);
		this.group.interactable = interactable;
		this.group.blocksRaycasts = blocksRaycasts;
		if(interactable) {
			if(this.OnFadeIn!= null) {
				this.OnFadeIn();
			}
		} else if(this.OnFadeOut != null){
			this.OnFadeOut();
		}
	}
}
