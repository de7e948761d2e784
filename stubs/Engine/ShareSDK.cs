// Stand-in for the ShareSDK sign-in and share plug-in (cn.sharesdk.unity3d) and its MiniJSON: every
// client counts as valid; Authorize signs in one local user per platform and device and answers
// Success through authHandler on the next frame; CancelAuthorize forgets that user. A share
// answers Success through shareHandler.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { WeChat = 22, WeChatMoments = 23, QQ = 24 }

    public enum ResponseState { Begin, Success, Fail, Cancel }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;

        static Dictionary<PlatformType, Hashtable> s_authorized = new Dictionary<PlatformType, Hashtable>();
        int m_reqID;

        public bool IsClientValid(PlatformType type) { return true; }

        public bool IsAuthorized(PlatformType type) { return s_authorized.ContainsKey(type); }

        public int Authorize(PlatformType type)
        {
            StartCoroutine(AnswerAuthorize(++m_reqID, type));
            return m_reqID;
        }

        IEnumerator AnswerAuthorize(int reqID, PlatformType type)
        {
            yield return null;
            Hashtable info = new Hashtable();
            info["userID"] = type.ToString().ToLower() + "-" + SystemInfo.deviceUniqueIdentifier;
            info["error"] = string.Empty;
            s_authorized[type] = info;
            if (authHandler != null)
                authHandler(reqID, ResponseState.Success, type, new Hashtable(info));
        }

        public Hashtable GetAuthInfo(PlatformType type)
        {
            return s_authorized.TryGetValue(type, out Hashtable info) ? info : new Hashtable { { "userID", "" }, { "error", "not authorized" } };
        }

        public void CancelAuthorize(PlatformType type) { s_authorized.Remove(type); }

        /// <summary>
        /// The share always goes through; the answer comes on the next frame.
        /// </summary>
        public int ShareContent(PlatformType type, ShareContent content)
        {
            StartCoroutine(AnswerShare(++m_reqID, type, content));
            return m_reqID;
        }

        IEnumerator AnswerShare(int reqID, PlatformType type, ShareContent content)
        {
            yield return null;
            Hashtable result = new Hashtable();
            result["text"] = content.text;
            result["image"] = content.image != null ? content.image.width + "x" + content.image.height : "";
            if (shareHandler != null)
                shareHandler(reqID, ResponseState.Success, type, result);
        }
    }

    public class ShareContent
    {
        internal string text = "";
        internal Texture2D image;

        public void SetText(string text) { this.text = text; }

        public void SetImage(Texture2D image) { this.image = image; }
    }
}

public static class MiniJSON
{
    public static string jsonEncode(object json) { return LitJson.JsonMapper.ToJson(json); }
}
