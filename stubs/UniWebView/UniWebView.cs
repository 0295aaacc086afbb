// Library stand-in (UniWebView): a web view that shows nothing; Show logs the URL it would open.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public event ShouldCloseDelegate OnShouldClose;

    public string urlOnStart { get; set; }
    public RectTransform referenceRectTransform { get; set; }

    public void CleanCache() { }

    // edge is src's UniWebViewTransitionEdge (declared in src, so taken here as an Enum).
    public bool Show(bool fade = false, Enum edge = null, float duration = 0.4f, Action completionHandler = null)
    {
        Debug.Log("UniWebView: show " + urlOnStart);
        completionHandler?.Invoke();
        return true;
    }
}
