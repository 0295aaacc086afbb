using UnityEngine;

/// <summary>
/// The waiting indicator shown while a request is under way. Show waits half a second before it
/// appears, so quick replies show nothing; ShowRightNow appears at once. withMask also blocks input
/// behind it (the "Mask" child).
/// </summary>
public static class Loading
{
    private const float ShowDelay = 0.5f;

    private static GameObject _view;
    private static GameObject _mask;
    private static int _request;

    public static bool IsShowing
    {
        get { return _view != null && _view.activeSelf; }
    }

    private static void EnsureView()
    {
        if (_view == null)
        {
            _view = new GameObject("Loading");
            Object.DontDestroyOnLoad(_view);
            _mask = new GameObject("Mask");
            _mask.transform.SetParent(_view.transform, false);
            _view.SetActive(false);
        }
    }

    public static void Show(bool withMask = true)
    {
        int request = ++_request;
        LeanTween.delayedCall(ShowDelay, () =>
        {
            if (request == _request)
            {
                ShowRightNow(withMask);
            }
        });
    }

    public static void ShowRightNow(bool withMask)
    {
        EnsureView();
        _mask.SetActive(withMask);
        _view.SetActive(true);
    }

    public static void Hidden()
    {
        _request++;
        if (_view != null)
        {
            _view.SetActive(false);
        }
    }
}
