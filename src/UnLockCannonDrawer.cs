using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drawer beside the player's cannon that shows the next cannon multiplier to unlock: its
/// multiplier, the diamonds it needs against the diamonds held, and the gold it rewards. It slides
/// out on Open and closes itself after five seconds, like TicketDrawer.
/// </summary>
public class UnLockCannonDrawer : MonoBehaviour
{
    public Text MultiText;
    public Text DiamondText;
    public Text GoldText;
    public Slider ProgressSlider;
    public GameObject Content;
    public Transform Drawer;

    private bool _isOpen = false;
    private bool _IsAnimating = false;

    public static UnLockCannonDrawer Instance = null;

    public bool IsOpen
    {
        get
        {
            return _isOpen;
        }
        set
        {
            // Toggles that arrive during the slide are dropped.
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

    public void Open(int cannonMulti, int needDiamond, long diamond, int gold)
    {
        UpdateInfo(cannonMulti, needDiamond, diamond, gold);
        if (IsOpen == false)
        {
            IsOpen = true;
        }
    }

    public void UpdateInfo(int cannonMulti, int needDiamond, long diamond, int gold)
    {
        MultiText.text = cannonMulti.ToString();
        DiamondText.text = string.Format("{0}/{1}", diamond, needDiamond);
        GoldText.text = gold.ToString();
        ProgressSlider.value = needDiamond > 0 ? Mathf.Clamp01(diamond / (float)needDiamond) : 1f;
    }

    private void Open()
    {
        _IsAnimating = true;
        LeanTween.moveLocalX(Drawer.gameObject, 85, 0.3f).setOnComplete(() => { _IsAnimating = false; });
        Content.SetActive(true);
        LeanTween.delayedCall(gameObject, 5f, () => { IsOpen = false; });
    }

    private void Close()
    {
        _IsAnimating = true;
        LeanTween.moveLocalX(Drawer.gameObject, 440, 0.3f).setOnComplete(() =>
        {
            Content.SetActive(false);
            _IsAnimating = false;
            LeanTween.cancel(Drawer.gameObject);
        });
    }
}
