// Stand-in for ShareSDK for Unity (cn.sharesdk.unity3d; outside code, not available here): a plain share service
// that answers each share on the next frame with the outcome set in ShareSDK.StandInAnswer (the player's --share ok|fail).
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo = 1,
        QZone = 6,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24,
    }

    public enum ResponseState
    {
        Begin = 0,
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    /// <summary>
    /// What to share, as the service's key/value table.
    /// </summary>
    public class ShareContent
    {
        internal readonly Hashtable content = new Hashtable();

        public void SetTitle(string title) { content["title"] = title; }
        public void SetText(string text) { content["text"] = text; }
        public void SetImageUrl(string imageUrl) { content["imageUrl"] = imageUrl; }
        public void SetUrl(string url) { content["url"] = url; }
    }

    /// <summary>
    /// The share service, a component on a game object: ShareContent starts a share and the
    /// outcome comes back through shareHandler on a later frame, as from the real service.
    /// </summary>
    public class ShareSDK : MonoBehaviour
    {
        /// <summary>
        /// The outcome every share gets from this stand-in.
        /// </summary>
        public static ResponseState StandInAnswer = ResponseState.Success;

        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;

        private int lastReqID;

        /// <summary>
        /// Shares the content to the platform; returns the request id the answer carries.
        /// </summary>
        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int reqID = ++lastReqID;
            StartCoroutine(Answer(reqID, platform, content.content));
            return reqID;
        }

        private IEnumerator Answer(int reqID, PlatformType platform, Hashtable content)
        {
            yield return null;
            ResponseState state = StandInAnswer;
            Debug.Log("ShareSDK: share to " + platform + " \"" + content["title"] + "\" " + content["url"] + " -> " + state);
            Hashtable data = state == ResponseState.Fail
                ? new Hashtable { { "error_code", -1 }, { "error_msg", "share failed" } }
                : new Hashtable(content);
            if (shareHandler != null) shareHandler(reqID, state, platform, data);
        }
    }
}
