/*
 * Shows or hides a CanvasGroup panel by setting alpha, interactivity and raycast blocking
 * together, and exposes the first instance to wake as Instance.
 */
using UnityEngine;

public class ConnectControl : MonoBehaviour
{
	public static ConnectControl Instance {
		get {
			return s_instance;
		}
	}

	private static ConnectControl s_instance = null;

	private CanvasGroup group;

	void Awake()
	{
		// Later instances leave Instance pointing at the first one.
		if (s_instance == null) {
			s_instance = this;
		}

		// group must be fetched before Hide runs, because Hide writes to it.
		this.group = base.GetComponent<CanvasGroup>();
		this.Hide();
	}

	// Use this for initialization
	void Start ()
	{
	}

	public void Show()
	{
		this.group.alpha = 1f;
		this.group.interactable = true;
		this.group.blocksRaycasts = true;
	}

	public void Hide()
	{
		this.group.alpha = 0f;
		this.group.interactable = false;
		this.group.blocksRaycasts = false;
	}
}
