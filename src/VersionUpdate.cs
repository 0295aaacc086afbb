/*
 * Update prompt for a newer app build. SetData stores the download URL and notice and picks the
 * optional or forced layout. Choosing to update switches to the download layout and starts a
 * coroutine that saves the file under persistent storage while driving the progress bar. Complete
 * then records the path and shows the install layout, whose OK button hands that path to the
 * Android activity. Skipping clears the fields and returns the dialog to DialogFactory.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 版本更新
/// </summary>
public class VersionUpdate : MonoBehaviour
{
    private enum PageLayoutEnum
    {
        /// <summary>
        /// 可选更新
        /// </summary>
        OptionUpdate = 0,

        /// <summary>
        /// 强制更新
        /// </summary>
        ForceUpdate = 1,

        /// <summary>
        /// 下载中
        /// </summary>
        DownLoad = 2,

        /// <summary>
        /// 安装中
        /// </summary>
        Install = 3
    }

    public GameObject UpdateNextTimeButton;
    public GameObject UpdateRightNowButton;
    public GameObject UpdateRightNowOnlyButton;
    public GameObject OKButton;
    public RectTransform SliderProgress;

    /// <summary>
    /// 进度条背景
    /// </summary>
    public GameObject ProgressBackground;

    // 文本
    public Text ContentText;

    private bool _isForceUpdate;

    /// <summary>
    /// Full width of the progress fill in UI units; ProgressValue scales it by a 0..1 fraction.
    /// </summary>
    private const float ProgressWidth = 588f;

    private string _downloadUrl;

    private string _installPath = string.Empty;

    /// <summary>
    /// Offers a single update button when forced and both the later and now buttons otherwise; it
    /// leaves the progress bar and OK button untouched.
    /// </summary>
    public bool IsForceUpdate
    {
        get
        {
            return _isForceUpdate;
        }
        set
        {
            _isForceUpdate = value;
            UpdateRightNowOnlyButton.SetActive(value);
            UpdateNextTimeButton.SetActive(!value);
            UpdateRightNowButton.SetActive(!value);
        }
    }

    private PageLayoutEnum _pageLayout;

    /// <summary>
    /// Each layout sets every button and the progress background explicitly, so switching layouts
    /// leaves no control from the previous one visible.
    /// </summary>
    private PageLayoutEnum PageLayout
    {
        get
        {
            return _pageLayout;
        }

        set
        {
            _pageLayout = value;
            switch (value)
            {
                /// <summary>
                /// 可选更新
                /// </summary>
                case PageLayoutEnum.OptionUpdate:
                    {
                        ProgressBackground.SetActive(false);
                        UpdateNextTimeButton.SetActive(true);
                        UpdateRightNowButton.SetActive(true);
                        UpdateRightNowOnlyButton.SetActive(false);
                        OKButton.SetActive(false);
                        break;
                    }
                /// <summary>
                /// 强制更新
                /// </summary>
                case PageLayoutEnum.ForceUpdate:
                    {
                        ProgressBackground.SetActive(false);
                        UpdateNextTimeButton.SetActive(false);
                        UpdateRightNowButton.SetActive(false);
                        UpdateRightNowOnlyButton.SetActive(true);
                        OKButton.SetActive(false);
                        break;
                    }
                /// <summary>
                /// 下载中
                /// </summary>
                case PageLayoutEnum.DownLoad:
                    {
                        ProgressBackground.SetActive(true);
                        UpdateNextTimeButton.SetActive(false);
                        UpdateRightNowButton.SetActive(false);
                        UpdateRightNowOnlyButton.SetActive(false);
                        OKButton.SetActive(false);
                        break;
                    }
                /// <summary>
                /// 安装中
                /// </summary>
                case PageLayoutEnum.Install:
                    {
                        ProgressBackground.SetActive(false);
                        UpdateNextTimeButton.SetActive(false);
                        UpdateRightNowButton.SetActive(false);
                        UpdateRightNowOnlyButton.SetActive(false);
                        OKButton.SetActive(true);


                        // Entering the install layout replaces the server notice with the fixed
                        // install message.
                        ContentText.text = Word.VersionUpdateInstall;
                        break;
                    }
                default: break;
            }
        }
    }

    private float _progressValue;

    private float ProgressValue
    {
        get
        {
            return _progressValue;
        }

        set
        {
            _progressValue = value;
            // A progress of 0.5, for example, sets the fill to 294 wide.
            SliderProgress.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, VersionUpdate.ProgressWidth * value);
        }
    }

    /// <summary>
    /// 设置数据 
    /// </summary>
    /// <param name="url"></param>
    /// <param name="notice"></param>
    /// <param name="updateType">1 为强制更新</param>
    public void SetData(string url, string notice, int updateType)
    {
        // Any updateType other than 1 ends on the optional layout.
        PageLayout = PageLayoutEnum.OptionUpdate;
        _downloadUrl = url;
        ContentText.text = notice;
        if (updateType == 1)
        {
            PageLayout = PageLayoutEnum.ForceUpdate;
        }
        else
        {
            PageLayout = PageLayoutEnum.OptionUpdate;
        }
    }

    /// <summary>
    /// 下次更新，点击的时候
    /// </summary>
    public void UpdateNextTime()
    {
        // Dispose runs before DeSpwan so the returned instance does not keep the previous URL,
        // notice or install path.
        Dispose();
        //回收
        DialogFactory.Instance.DeSpwan(this.transform);
    }

    //清除参数
    private void Dispose()
    {
        // OKButton is left as is here; the next SetData hides it through the layout setter.
        ProgressBackground.SetActive(false);
        UpdateNextTimeButton.SetActive(false);
        UpdateRightNowButton.SetActive(false);
        UpdateRightNowOnlyButton.SetActive(false);
        _downloadUrl = string.Empty;
        ContentText.text = string.Empty;
        _installPath = string.Empty;
    }

    /// <summary>
    /// 立即更新
    /// </summary>
    public void UpdateRightNow()
    {
        //页面切换到进度条
        PageLayout = PageLayoutEnum.DownLoad;
        StartCoroutine(StartDownLoad(_downloadUrl));
    }

    /// <summary>
    /// 下载一个URL并将它保存。
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public System.Collections.IEnumerator StartDownLoad(string url)
    {
        // The file name is the last '/' segment of the URL, so a URL without a slash is used
        // whole.
        string[] URLStr = url.Split('/');
        //例如"update-linux64-1.0.2.apk"
        string FileName = URLStr[URLStr.Length - 1];
        string saveFileName = Application.persistentDataPath + "/" + FileName;
        DownloadManager downloadManager = new DownloadManager(url, saveFileName);
        downloadManager.Start();
        // Polled once per frame; the loop ends as soon as isDone is true, and Complete then hides
        // the bar by switching layouts.
        while (!downloadManager.isDone)
        {
            ProgressValue = downloadManager.process;
            yield return null;
        }


        this.Complete(saveFileName);
        yield break;
    }

    /// <summary>
    /// 下载完成之后，调用此方法。path为 文件路径名
    /// </summary>
    /// <param name="path"></param>
    private void Complete(string path)
    {
        Debug.Log("下载完成，文件路径=>" + path);
        // Kept until OK is pressed, because the install call reads it from this field.
        _installPath = path;
        //页面切换到安装中
        PageLayout = PageLayoutEnum.Install;
    }

    public void OnOKButtonClicked()
    {
        // Calls the Java method InstallNewFishApk on Unity's current Android activity with the
        // saved file path; AndroidJavaClass only works in an Android player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("InstallNewFishApk", _installPath);
    }
}
