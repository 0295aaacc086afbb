/*
 * Slide-out drawer showing a gold pool and bonus-fish progress. The IsOpen setter slides Drawer
 * over 0.3 seconds to local x 85 (open) or 440 (closed), ignoring changes mid-slide; opening also
 * schedules a close five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TicketDrawer : MonoBehaviour
{
    public Text GoldPool;
    public Text PercentText;
    public GameObject Content;
    public Transform Drawer;
    public Slider ProgressSlider;

    private bool _isOpen = false;
    private bool _IsAnimating = false;
    public int LuckDrawCount;

    public static TicketDrawer Instance = null;
    public bool IsOpen
    {
        get
        {
            return _isOpen;
        }
        set
        {
            // A request that arrives mid-slide is dropped, and _isOpen keeps its previous value.
            if (_IsAnimating)
            {
                return;
            }

            _isOpen = value;

            if (value)
            {
                Open();
            }
            else
            {
                Close();
            }
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void Hidden()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Open(int goldPool, int curBounsFish, int needBounsFish)
    {
        UpdateInfo(goldPool, curBounsFish, needBounsFish);

        // The numbers are always refreshed, but the slide only starts when the drawer is closed.
        if (IsOpen == false)
        {
            UpdateInfo(goldPool, curBounsFish, needBounsFish);
            IsOpen = true;
        }
    }

    public void UpdateInfo(int goldPool, int curBounsFish, int needBounsFish)
    {
        Debug.Log(curBounsFish);
        LuckDrawCount = curBounsFish;
        GoldPool.text = goldPool.ToString();
        PercentText.text = string.Format("{0}/{1}", curBounsFish, needBounsFish);
        // The cast avoids integer division: 3 of 10 gives 0.3, not 0. When needBounsFish is 0, the
        // result is infinity or NaN instead of an exception.
        ProgressSlider.value = curBounsFish / (float)needBounsFish;
    }

    private void Open()
    {
        _IsAnimating = true;
        LeanTween.moveLocalX(Drawer.gameObject, 85, 0.3f).setOnComplete(() => { _IsAnimating = false; });
        Content.SetActive(true);

        // This timer is attached to gameObject, whereas Close cancels tweens on Drawer only.
        LeanTween.delayedCall(gameObject, 5f, () => { IsOpen = false; });
    }

    private void Close()
    {
        _IsAnimating = true;
        LeanTween.moveLocalX(Drawer.gameObject, 440, 0.3f).setOnComplete(() =>
        {
            // Content is hidden only after the slide-out finishes.
            Content.SetActive(false);
            IsOpen = false;
            _IsAnimating = false;
            LeanTween.cancel(Drawer.gameObject);
        });
    }

    public void OnClick()
    {
        IsOpen = !IsOpen;
    }
}
