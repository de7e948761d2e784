using System.Collections;
using cn.sharesdk.unity3d;
using UnityEngine;

public partial class UIMainMenuControl
{
    public string shareTextKey;

    /// <summary>
    /// The daily award is claimed by sharing a screenshot; ShareResultHandler sends DailyAward
    /// when the share succeeds.
    /// </summary>
    void GetDailyAward(GameObject obj)
    {
        StartCoroutine(ShareScreenshot());
    }

    IEnumerator ShareScreenshot()
    {
        Texture2D screenshot = AWCameraCapture.CaptureScreen();
        // The pixels arrive when the camera has drawn its next frame.
        yield return new WaitForEndOfFrame();
        ShareContent content = new ShareContent();
        content.SetText(LocalizationT.Instance.GetText(shareTextKey));
        content.SetImage(screenshot);
        ssdk.ShareContent(PlatformType.WeChatMoments, content);
    }
}
