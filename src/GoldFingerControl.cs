/*
 * Drives the gold-finger prop skill for the local player. A button click checks stock, VIP access
 * and diamonds, then starts a local CD display. While that CD runs, a press on an eligible fish
 * sends the skill request and moves the state to PreWarm. The server notification plays the effect
 * on the target fish and syncs diamonds. One second later it sets Action if the chair is the local
 * player's. OnCDCompleted returns the state to Default, which allows targeting again.
 */
using UnityEngine;
using SimpleJson;
using Newtonsoft.Json;

/// <summary>
/// 福气大将
/// </summary>
public class GoldFingerControl : SkillControlBase
{
    private ActionStateEnum _goldFingerState = ActionStateEnum.Default;

    private CannonsControl _cannonControl;

    /// <summary>
    /// Starts as the configured bomb CD time. OnServerNotify replaces it with the server's endTime,
    /// and later clicks add that value to Now as the CD length.
    /// </summary>
    private long _cdTime = ConfigManager.GameConfig.BombCDTime;
    //---------------------------------------

    public ActionStateEnum GoldFingerState
    {
        get
        {
            return _goldFingerState;
        }
    }
    //-------------------------------------

    public GoldFingerControl(CannonsControl cannonControl,PropButton propButton,GameContext context) :base(propButton)
    {
        _cannonControl = cannonControl;
    }
    public override void OnButtonClicked()
    {
        if (_propButton.Count == 0)
        {
            MessageBox.ShowDialog(Word.LackOfGoldFinger, MessageBox.StyleEnum.OK, null);
            return;
        }
        if (!_propButton.IsEnable)
        {
            // Choosing to pay opens the shop on its gold tab.
            MessageBox.ShowDialog(string.Format(Word.VIPLevelNotEnough, _propButton.VIPLevel), MessageBox.StyleEnum.CancelOrImmediatelyPay,
                (bool isok) =>
                    {
                        if (isok)
                        {
                            Global.Instance.Context = Global.ShopBarType.GOLD;
                            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
                        }
                    });
            return;
        }
        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[(int)ItemType.GoldFinger].jewel
            && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
            return;
        }
        if (_propButton.IsInProgress)
        {
            return;
        }
        _cannonControl.Me.ShowNote(Word.GoldFinger);
        // The CD is timed locally from now for _cdTime. HandlePointerDown only accepts a fish
        // while this CD is in progress.
        GameControler.Instance.StartCoroutine(Display_CD_Progress(TimeStampManager.Now, TimeStampManager.Now + _cdTime));

        // The analytics event is reported only when the current page is GolderFinger.
        if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
        {
            Utility.ReportPlayerBehavior((int)GameConfig.EventType.GolderFingerButton,
                Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                (int)Global.Instance.PlayerInfo.energy,
                Global.Instance.PlayerInfo.level);
        }
    }

    public override void OnServerNotify(JsonObject json)
    {
        S_Finger gold = JsonConvert.DeserializeObject<S_Finger>(json.ToString());
        _cdTime = gold.endTime;
        Cannon cannon = _cannonControl.GetCannonByChairID(gold.chairId);
        if (gold != null && cannon != null)
        {
            DisplayGoldFingerAnimation(gold);
            SynchronousDiamondInfo(cannon, gold.jewel);
        }
    }

    public override bool HandlePointerDown()
    {
        Fish fish = GetSelectedFish();
        // A press needs three things: a fish under the pointer, no gold finger already pending
        // (state Default), and a running CD from a button click. Returning true tells the caller
        // the press was used here.
        if (fish != null && _goldFingerState == ActionStateEnum.Default && _propButton.IsInProgress)
        {
            GoldFinger(fish);
            return true;
        }
        return false;
    }
    //--------------------------------------------

    /// <summary>
    /// 将目标进行Gold
    /// </summary>
    /// <param name="fish"></param>
    public void GoldFinger(Fish fish)
    {        
        _cannonControl.Me.HiddenNote();
        // Fish whose type is above FishTypeCanNotBeGoldFinger, or that are one-net fish, are
        // refused with a note. The state stays Default, so another fish can be picked.
        if (fish.FishConfig.Type > ConfigManager.GameConfig.FishTypeCanNotBeGoldFinger
            || fish.ActionConfig.IsOneNet)
        {
            _cannonControl.Me.ShowNote(Word.CanNotUserGoldFinger);
            return;
        }
        _goldFingerState = ActionStateEnum.PreWarm;
        // The fish's ActionConfig.ID is sent as the target, and the two middle arguments are zero
        // for this skill.
        GameControler.Instance.ReleaseSkill((int)BtnClickSkill.GoldFinger, 0, 0, fish.ActionConfig.ID);
    }

    /// <summary>
    /// 显示福气大将动画
    /// </summary>
    /// <param name="finger">福气大将消息对象，包含金币增量</param>
    private void DisplayGoldFingerAnimation(S_Finger finger)
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.GoldFinger);

        Fish fish = FishFactory.Instance.GetFish(finger.targetId);
        // The target fish is paused while the effect plays on it.
        fish.Pause = true;

        // 福气大将特效
        Transform goldFingerFX = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.GoldFinger);
        goldFingerFX.position = fish.transform.position;

        // Both delayed calls are attached to the prop button's GameObject. After one second the
        // local player's state becomes Action, which keeps HandlePointerDown blocked until
        // OnCDCompleted. After two seconds the effect goes back to the factory.
        LeanTween.delayedCall(_propButton.gameObject, 1, () =>
        {
            if (_cannonControl.IsChairBelongToMe(finger.chairId))
            {
                _goldFingerState = ActionStateEnum.Action;
            }
        });
        LeanTween.delayedCall(_propButton.gameObject, 2, () =>
        {
            FXFactory.Instance.DeSpwan(goldFingerFX);
        });
    }

    public override void OnCDCompleted()
    {
        _goldFingerState = ActionStateEnum.Default;
    }
}
