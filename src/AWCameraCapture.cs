/*
 * Captures what a camera renders into a new RGB24 texture. CaptureScreen picks the camera with the
 * highest depth, the rect-less CaptureCamera turns that camera's normalized viewport into screen
 * pixels, and the last overload attaches an AWCameraCaptureMono that fills the texture later. The
 * texture is returned empty and only holds pixels after that camera's next render.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AWCameraCapture
{
	public static Texture2D CaptureScreen()
	{
		if (Camera.allCameras != null && Camera.allCameras.Length > 0)
		{
			List<Camera> list = new List<Camera>(Camera.allCameras);
			// Sorts by depth in descending order, so list[0] is the camera with the highest depth;
			// with depths -1 and 0, the depth-0 camera is captured.
			list.Sort((Camera a, Camera b) => b.depth.CompareTo(a.depth));
			return AWCameraCapture.CaptureCamera(list[0]);
		}
		return null;
	}

	public static Texture2D CaptureCamera(Camera camera)
	{
		// camera.rect is in 0..1 viewport units; for example, x 0.5 and width 0.5 on a 1920-wide
		// screen gives a capture starting at pixel 960, 960 pixels wide.
		return AWCameraCapture.CaptureCamera(camera, new Rect(Screen.width * camera.rect.x, Screen.height * camera.rect.y, Screen.width * camera.rect.width, Screen.height * camera.rect.height));
	}

	public static Texture2D CaptureCamera(Camera camera, Rect rect)
	{
		Debug.Log("Capture:" + camera.name);
		Texture2D texture2D = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		// Each call adds another component to the camera, and each one fills only its own texture.
		AWCameraCaptureMono awcameraCaptureMono = camera.gameObject.AddComponent<AWCameraCaptureMono>();
		awcameraCaptureMono.texture2D = texture2D;
		awcameraCaptureMono.rect = rect;
		return texture2D;
	}
}
