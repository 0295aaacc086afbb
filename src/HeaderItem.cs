/*
 * Shows one selectable avatar. SetData stores the image URL and selection callback and starts
 * loading the image into HeaderImage. Clicking passes this item to the callback, and IsSelected
 * shows or hides the frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderItem : MonoBehaviour
{
    public Image FrameImage;
    public Image HeaderImage;
    public string URL
    {
        get;
        set;
    }
    private GenericDelegate<HeaderItem> OnSelectedChanged;
    private bool _isSelected;
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            // Setting this only toggles the frame; it never calls OnSelectedChanged.
            FrameImage.gameObject.SetActive(value);
        }
    }
    public void SetData(string url, GenericDelegate<HeaderItem> onSelectedChanged)
    {
        this.OnSelectedChanged = onSelectedChanged;
        URL = url;
        AsyncImageDownload.CreateSingleton().SetAsyncImage(url, HeaderImage, u =>
        {
            if (HeaderImage != null && HeaderImage.gameObject.activeSelf)
                return true;
            return false;
        }, true);
    }
    public void OnClick()
    {
        if (OnSelectedChanged != null)
        {
            OnSelectedChanged(this);
        }
    }
}
