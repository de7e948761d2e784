/*
 * Copies one rendered frame of its camera into a texture and then removes itself.
 */
using System;
using UnityEngine;

public class AWCameraCaptureMono : MonoBehaviour
{
	private void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		// Passes the frame through unchanged so the camera's output still appears.
		Graphics.Blit(src, dest);
		RenderTexture previous = RenderTexture.active;
		// ReadPixels reads from the active render texture, so dest is made active for the read and
		// the previous target is restored afterwards.
		RenderTexture.active = dest;
		this.texture2D.ReadPixels(this.rect, 0, 0);
		this.texture2D.Apply();
		RenderTexture.active = previous;
		UnityEngine.Object.Destroy(this);
	}

	public Texture2D texture2D;

	public Rect rect;
}
