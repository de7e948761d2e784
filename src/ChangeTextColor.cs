/*
 * Applies the serialized color to the Text on the same GameObject whenever SetColor is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeTextColor : MonoBehaviour
{
	public Color32 color;

	public void SetColor() {
		var text = GetComponent<Text>();
		text.color = color;
	}
}
