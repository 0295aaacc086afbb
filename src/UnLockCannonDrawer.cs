using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drawer beside the player's cannon that shows the next cannon multiplier to unlock: its
/// multiplier, the diamonds it needs against the diamonds held, and the gold it rewards. It slides
/// out and closes itself as TicketDrawer does.
/// </summary>
public class UnLockCannonDrawer : TicketDrawer
{
    public Text MultiText;
    public Text DiamondText;
    public Text GoldText;

    public static new UnLockCannonDrawer Instance = null;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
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
}
