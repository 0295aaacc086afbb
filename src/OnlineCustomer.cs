/*
 * Shows a customer-service web page in a UniWebView created under Container, switching the screen
 * to portrait while it is open and back to landscape when it closes.
 */
using UnityEngine;

public class OnlineCustomer : MonoBehaviour {

    public RectTransform Container;

    public GameObject ViewObject;

    private UniWebView _WebView;

    private GameObject WebViewObject;

    /// <summary>
    /// 界面开始加载时的处理
    /// </summary>
    public void OnStartLoadWebview(int uid,string nickname)
    {
        //创建webview
        WebViewObject = Instantiate(ViewObject, Vector3.zero, Quaternion.identity, Container.transform) as GameObject;

        //设置界面类对象
        _WebView = WebViewObject.GetComponent<UniWebView>();

        //处理缓存问题
        _WebView.CleanCache();

        //这里应该获取容器大小，即直接容器的Rect
        _WebView.referenceRectTransform = Container;

        // The configured URL is a format string filled with uid and nickname, in that order.
        string url = string.Format(ConfigManager.GameConfig.OnlineCustomerUrl, uid, nickname);

        //设置网页
        _WebView.urlOnStart = url;
        Debug.Log(url);
        //显示界面
        _WebView.Show(false, UniWebViewTransitionEdge.None, 0.4f,null);

        Screen.orientation = ScreenOrientation.Portrait;//切换到竖屏
        //监听返回事件
        _WebView.OnShouldClose += (view) =>
        {
            // Closing from inside the web view runs the same teardown as the close button;
            // returning true lets the view close.
            OnCloseClick();

            return true;
        };

        
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
        Screen.orientation = ScreenOrientation.LandscapeLeft;   //  切换到横屏
        if (_WebView!=null)
        {
            _WebView = null;
        }
        if (WebViewObject != null)
        {
            // Destroying the instance removes the web view; the next OnStartLoadWebview call
            // instantiates a fresh one.
            Destroy(WebViewObject);
        }
    }
}
