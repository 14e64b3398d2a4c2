// UniWebView plug-in stand-in (the types the game's copy in src/plugins/WebView lacks): this device has no web view, so every page load begins and then fails, and nothing is shown.
using System;
using UnityEngine;

public static class UniWebViewHelper
{
    public static int screenWidth { get { return Screen.width; } }
    public static int screenHeight { get { return Screen.height; } }
}

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

//! A message a page sends as "uniwebview://path?args".
public class UniWebViewMessage { public string rawMessage, path; }

public class UniWebView : MonoBehaviour
{
    public event Action<UniWebView, string> OnLoadBegin;
    public event Action<UniWebView, bool, string> OnLoadComplete;
    public event Action<UniWebView, UniWebViewMessage> OnReceivedMessage;
    public event Func<UniWebView, bool> OnWebViewShouldClose;

    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
    public bool autoShowWhenLoadComplete, backButtonEnable = true, toolBarShow, zoomEnable;

    public void Load()
    {
        OnLoadBegin?.Invoke(this, url);
        OnLoadComplete?.Invoke(this, false, "no web view on this device");
    }
    public void Show(bool fade) { }
    public void Hide(bool fade) { }
    public void CleanCache() { }
}
