using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cn.sharesdk.unity3d;

/// <summary>
/// Share bridge over ShareSDK: shares a title, text, image and link to one platform and calls the
/// caller back once with the outcome.
/// </summary>
public class NativeShareSDK
{
    public enum ShareStatus
    {
        SUCCESS,
        FAIL,
        CANCEL
    }

    private static NativeShareSDK instance;
    public static NativeShareSDK getInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new NativeShareSDK();
            }
            return instance;
        }
    }

    private ShareSDK shareSDK;
    private Dictionary<int, Action<ShareStatus>> callbacks = new Dictionary<int, Action<ShareStatus>>();

    /// <summary>
    /// The ShareSDK component lives on its own object kept across scene loads; it is made again if
    /// it was destroyed.
    /// </summary>
    private ShareSDK sdk
    {
        get
        {
            if (shareSDK == null)
            {
                GameObject go = new GameObject("ShareSDK");
                UnityEngine.Object.DontDestroyOnLoad(go);
                shareSDK = go.AddComponent<ShareSDK>();
                shareSDK.shareHandler = OnShareResult;
            }
            return shareSDK;
        }
    }

    public void sharePlatform(PlatformType platform, string title, string imageUrl, string url, string text, Action<ShareStatus> callback)
    {
        ShareContent content = new ShareContent();
        content.SetTitle(title);
        content.SetText(text);
        content.SetImageUrl(imageUrl);
        content.SetUrl(url);
        callbacks[sdk.ShareContent(platform, content)] = callback;
    }

    private void OnShareResult(int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        Action<ShareStatus> callback;
        // Begin only reports that the share started; the outcome follows.
        if (state == ResponseState.Begin || !callbacks.TryGetValue(reqID, out callback))
        {
            return;
        }
        callbacks.Remove(reqID);
        if (callback != null)
        {
            callback(state == ResponseState.Success ? ShareStatus.SUCCESS
                : state == ResponseState.Cancel ? ShareStatus.CANCEL : ShareStatus.FAIL);
        }
    }
}
