/*
 * Runs the freeze skill. A button click asks the server to release it, and the server notice
 * freezes every pooled fish, pushes back the timing of pooled and queued fish, plays the freeze
 * animation and starts a countdown. Active freezes are kept in _frozens in arrival order. The last
 * entry's endTime is used both to stack a new freeze after the previous one and, through
 * ProcessFishOnFrozen, to delay fish that arrive during a freeze. Each freeze's
 * Display_CD_Progress coroutine hides the popup bubbles while it runs and removes that freeze from
 * the list when its time is up.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrozenControl : SkillControlBase
{
    private CannonsControl _cannonControl;
    private GameObject _frozenPrefab;
    private List<GameObject> _popupBubbles;
    /// <summary>
    /// Freezes whose countdown has not finished, oldest first.
    /// </summary>
    private List<S_Frozen> _frozens = new List<S_Frozen>();

    public FrozenControl(PropButton propButton, CannonsControl cannonControl, GameObject frozenPrefab, List<GameObject> popupBubbles) : base(propButton)
    {
        _cannonControl = cannonControl;
        _frozenPrefab = frozenPrefab;
        _popupBubbles = popupBubbles;
    }

    /// <summary>
    /// Needs a local cannon. With no props left and fewer diamonds than the jewel price of
    /// ItemTemplateConfig[2], a pay offer opens instead. Clicks during a running freeze do nothing.
    /// </summary>
    public override void OnButtonClicked()
    {
        if (_cannonControl == null || _cannonControl.Me == null)
            return;

        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[2].jewel && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
            return;
        }
        if (!_propButton.IsInProgress)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
            GameControler.Instance.ReleaseSkill((int)SkillControlBase.SkillEnum.Frozen, 0, 0);

            if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
            {
                Utility.ReportPlayerBehavior((int)GameConfig.EventType.GoldenFingerPropFrozen, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
            }

            var context = Global.Instance.Context as GameContext;
            if (context != null)
            {
                GameConfig.EventType eventType = GameConfig.EventType.Fishing1PropFrozen;
                // Room types 1 to 3 pick their own event; any other type keeps the room 1 event.
                switch (context.RoomType)
                {
                    case 1:
                        eventType = GameConfig.EventType.Fishing1PropFrozen;
                        break;
                    case 2:
                        eventType = GameConfig.EventType.Fishing2PropFrozen;
                        break;
                    case 3:
                        eventType = GameConfig.EventType.Fishing3PropFrozen;
                        break;
                    default:
                        break;
                }
                Utility.ReportPlayerBehavior((int)eventType, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
            }
        }
    }

    public override void OnServerNotify(JsonObject json)
    {
        S_Frozen frozen = JsonConvert.DeserializeObject<S_Frozen>(json.ToString());
        onTableFrozen(frozen);
    }

    //鱼出现在冰冻技能开启之前，这些鱼将停止运动，导致有卡顿情况
    public void ProcessFishOnFrozen(List<S_Fish> fishes)
    {
        // Only the last freeze counts. For example, if it ends 5000 ms from now, each non-summoned
        // fish's pathDelay grows by 5000. Once that time has passed, nothing changes.
        if (_frozens == null || _frozens.Count == 0 || fishes == null || fishes.Count == 0)
            return;

        long diff = 0;
        S_Frozen frozen = _frozens[_frozens.Count - 1];
        diff = frozen.endTime - TimeStampManager.Now;
        if (diff > 0)
        {
            foreach (var fishInfo in fishes)
            {
                if (fishInfo.isSummon)continue;
                Debug.Log(string.Format("ProcessFishOnFrozen add delay from {0}, to {1}", fishInfo.pathDelay, fishInfo.pathDelay + diff));
                fishInfo.pathDelay += diff;
            }
        }
    }
    
    public void onTableFrozen(S_Frozen frozen)
    {
        //停止鱼运动
        foreach (var pair in FishFactory.Instance.FishPool)
        {
            pair.Value.Freeze(frozen);
        }

        // The remaining time is in milliseconds.
        float diff = frozen.endTime - TimeStampManager.Now;
        //保证后续冰冻的开始时间在前面冰冻的结束时间之后
        if (_frozens.Count != 0)
        {
            // Subtracts the previous freeze's remaining time so stacked freezes add only the extra
            // part. For example, a new freeze ending in 8000 ms after one ending in 3000 ms adds
            // 5000.
            diff -= _frozens[_frozens.Count - 1].endTime - TimeStampManager.Now;
        }
        //单位：ms
        foreach (var pair in FishFactory.Instance.FishPool)
        {
            pair.Value.ActionConfig.Delay += (long)diff;
        }
        foreach (var config in FishFactory.Instance.SpwanBuffer)
        {
            config.Delay += (long)diff;
        }
        _frozens.Add(frozen);

        //冰冻动画
        GameObject frozenTable = GameObject.Instantiate(_frozenPrefab, Vector3.zero, Quaternion.identity);
        var anim = VisualTreeHelper.FindChild<Animator>(frozenTable.transform);
        // Advances the animator by 15 s minus the freeze length in seconds, so a 10000 ms freeze
        // starts 5 s into the animation.
        anim.Update(15 - (frozen.endTime - frozen.FrozenTime) / 1000.0f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.Frozen);
        Cannon frozenCannon = _cannonControl.GetCannonByChairID(frozen.chairId);
        if (frozenCannon != null)
        {
            bool isSelf = _cannonControl.IsChairBelongToMe(frozen.chairId);

            // The countdown runs for every freeze, but the button shows its progress only for the
            // local player's own freeze; a chair with no cannon gets no diamond update or freeze
            // text.
            GameControler.Instance.StartCoroutine(Display_CD_Progress(frozen.FrozenTime, frozen.endTime, frozen, isSelf));
            SynchronousDiamondInfo(frozenCannon, frozen.jewel);
            frozenCannon.ShowFrozenText();
        }
        else
        {
            GameControler.Instance.StartCoroutine(Display_CD_Progress(frozen.FrozenTime, frozen.endTime, frozen, false));
        }
    }

    IEnumerator Display_CD_Progress(long startTime, long endTime, S_Frozen frozen, bool isSelf)
    {
        float progress = 0;

        HiddenAllBubble();

        while (progress < 1.0f)
        {
            // For example, with start 0, end 10000 and now 2500, progress is 0.25 and the button
            // shows 0.75; the loop ends once now reaches endTime.
            long totleTime = endTime - startTime;
            long passTime = TimeStampManager.Now - startTime;
            progress = (float)passTime / totleTime;
            if (isSelf)
            {
                _propButton.Progress = 1 - progress;
            }
            yield return null;
        }

        //恢复气泡显示
        ShowAllBubble();
        // Removes this freeze by reference, so later notices no longer stack on it.
        _frozens.Remove(frozen);
    }

    void HiddenAllBubble()
    {
        foreach (var pop in _popupBubbles)
        {
            pop.SetActive(false);
        }
    }

    void ShowAllBubble()
    {
        foreach (var pop in _popupBubbles)
        {
            pop.SetActive(true);
        }
    }
}
