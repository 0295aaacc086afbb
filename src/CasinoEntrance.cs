/*
 * Lists the casino mini-game entries and updates each CasinoEntranceItem from a JSON miniArray and
 * the player-wide Global.MiniMask bit set. Both OnCreate and Refresh call
 * GetCasionEntranceInfo(true). OnCreate also raises IsShowCrazyLoading, which stays up until
 * onPlayerOpenMiniPager has applied the array. Items are matched by ID against the serialized
 * CasinoEntranceItems list. Entries whose mask bit is clear are shown closed and pushed toward the
 * end of their parent. Each game button forwards to MainPageControler after a short LeanTween
 * delay bound to this object.
 */
using System.Collections.Generic;
using EnhancedUI;
using SimpleJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class CasinoEntrance : DialogBase
{
    /// <summary>
    /// Seconds that every game click waits before calling MainPageControler.
    /// </summary>
    const float DELAYTIME = 0.3f;
    /// <summary>
    /// Sibling index used to push hidden entries after the displayed ones.
    /// </summary>
    private const int MAXINDEX = 100;

    public List<CasinoEntranceItem> CasinoEntranceItems;

    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        GetCasionEntranceInfo(true);
    }

    public void Refresh()
    {
        GetCasionEntranceInfo(true);
    }

    protected override void OnDispose()
    {
    }

    protected override void onPlayerOpenMiniPager(JsonObject json)
    {
        Debug.Log(json.ToString());

        // Each element's id picks the matching tile; ids that match no tile are skipped.
        var ary = JsonConvert.DeserializeObject<List<S_CasionEntranceItem>>(json["miniArray"].ToString());

        foreach (var bean in ary)
        {
            var item = GetCasinoEntranceItemByID(bean.id);
            if (item == null) continue;
            // Mask selects one bit of MiniMask. For example, Mask 3 tests 1<<3 = 8, so a MiniMask
            // of 12 displays the tile and a MiniMask of 4 hides it.
            var isDisplay = (Global.Instance.MiniMask & (1 << item.Mask)) != 0;
            item.SetData(isDisplay, bean.locked, bean.msg, bean.flag);
            if (!isDisplay)
            {
                // Hidden tiles still get their closed art from SetData before being moved behind
                // the others.
                item.transform.SetSiblingIndex(MAXINDEX);
            }
        }
        if (IsShowCrazyLoading)
            IsShowCrazyLoading = false;
    }

    /// <summary>
    /// Linear search: with duplicate IDs the first tile in the list wins, and null is returned when
    /// none matches.
    /// </summary>
    private CasinoEntranceItem GetCasinoEntranceItemByID(int id)
    {
        foreach (var item in CasinoEntranceItems)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }

    public void OnCloseButtonClicked()
    {
        // The main page is notified before this dialog's transform is despawned.
        MainPageControler.Instance.OnCasionEntranceClosed();
        DialogFactory.Instance.DeSpwan(transform);
    }

    public void OnLotteryClicked()
    {
        // The delayed call is tied to gameObject, so LeanTween associates it with this dialog.
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnLotteryClicked();
        });
    }

    public void OnBullFightClicked()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnBullFightClicked();
        });
    }

    public void OnDiceClicked()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickDice();
        });
    }

    public void OnWaterSlotClicked()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickWaterSlotMachine();
        });
    }

    public void OnSlotMachineClicked()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickSlotMachine();
        });
    }

    public void OnRBWarClicked()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickRBWar();
        });
    }

    public void OnClickCenterWar()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickCenterWar();
        });

        // The behavior report (code 115) is sent at once, not after the delay.
        Utility.ReportPlayerBehaviorNew(115, Global.Instance.PlayerInfo);
    }


    // 水果老虎机
    public void OnClickFruitMachine()
    {
        LeanTween.delayedCall(gameObject, DELAYTIME, delegate
        {
            MainPageControler.Instance.OnClickFruitMachine();
        });

        // Behavior report code 109, also sent immediately.
        Utility.ReportPlayerBehaviorNew(109, Global.Instance.PlayerInfo);
    }
}
