/*
 * Runs a PVP table on top of the shared game controller. On start it registers events, polls the
 * rank every second, enters the table described by the S_Table in Global.Instance.Context, and
 * starts the time check. Server messages then update the clock and the rank list, show the
 * settlement dialog, open a waiting dialog when the player runs out of bullets, and play an
 * upgrade effect when the player's cannon changes. Once the settlement has arrived, later bullet
 * failures no longer open the waiting dialog. Dispose clears the PVP and private-room selections
 * held in Global.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine.UI;

public class PVPGameControler : GameControler
{
    public PVPRank RankControl;
    public Text LeftTime;
    public PVPBulletCount LeftBulletCount;
    public PVPBulletCount RightBulletCount;

    public Transform _WaitPVPCompleted;

    public CountDown CountDownControler;

    /// <summary>
    /// Set when the settlement arrives, so later failed bullet results are ignored here.
    /// </summary>
    bool _hasBalanceAlready = false;

    public override bool IsPVP
    {
        get
        {
            return true;
        }
    }


    #region 重载方法
    /// <summary>
    /// Reads a JSON rank list and the remaining time in milliseconds from the same reply.
    /// </summary>
    protected override void onGetPlayerCheckRank(JsonObject json)
    {
        var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_PVPRankItem>>(json["rankList"].ToString());
        int timer = Convert.ToInt32(json["timer"].ToString());
        TimerEclipse(timer);
        RankControl.SetData(list);
    }
    /// <summary>
    /// Asks for the rank once a second for as long as this coroutine runs.
    /// </summary>
    IEnumerator GetRankInfo()
    {
        while (true)
        {
            GetPVPRank();
            yield return new WaitForSeconds(1);
        }
    }


    protected override void OnStart()
    {
        RegisterEvent();
        StartCoroutine(GetRankInfo());
        // Global.Instance.Context must hold the S_Table for this room when the scene starts.
        var info = Global.Instance.Context as S_Table;
        OnEnterTable(GetRoomCacheFromTableInfo(info));
        StartCoroutine(CheckTime());

        // The countdown starts only when a selected config exists and is flagged as not PvP.
        if (Global.Instance.SelectedPVPConfig != null && Global.Instance.SelectedPVPConfig.isPvP == false)
        {
            StartCoroutine(CountDownControler.Begin());
        }
    }
    /// <summary>
    /// chairId keeps its default value when the role list is null or holds no role with this UID.
    /// </summary>
    S_RoomCache GetRoomCacheFromTableInfo(S_Table info)
    {
        var cache = new S_RoomCache();
        cache.table = info;
        if (info.role != null)
        {
            foreach (var role in info.role)
            {
                if (role.uid == Global.Instance.UID)
                {
                    cache.chairId = role.chairId;
                    break;
                }
            }
        }
        return cache;
    }

    /// <summary>
    /// Turns milliseconds into minutes and seconds and zero-pads seconds under 10. For example,
    /// 125000 becomes "02:05" and 75000 becomes "01:15".
    /// </summary>
    void TimerEclipse(int timer)
    {
        timer = timer / 1000;
        int minute = timer / 60;
        int second = timer % 60;
        if (second < 10)
        {
            LeftTime.text = string.Format("0{0}:0{1}", minute, second);
        }
        else
        {
            LeftTime.text = string.Format("0{0}:{1}", minute, second);
        }
    }

    protected override void onPvPBalanceReward(JsonObject json)
    {

        if (Me != null)
        {
            Me.IsAutoFire = false;
        }
        _hasBalanceAlready = true;
        RankControl.gameObject.SetActive(false);
        var rewardlist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_PVPBalanceItem>>(json["rewardList"].ToString());
        var obj = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PVPBalance);//结算
        obj.GetComponent<PVPBalance>().SetData(rewardlist);
    }

    protected override void HandleSendBulletResult(JsonObject json)
    {
        base.HandleSendBulletResult(json);
        // The waiting dialog is spawned at most once, and only while no settlement has been
        // received.
        if (_WaitPVPCompleted == null && !_hasBalanceAlready)
        {
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<S_SendBulletResult>(json.ToString());
            if (result.error && result.code == 11003)//子弹数量不够
            {
                var me = GetCannonByChairID(result.chairId);
                // Only a failure reported for this player's own cannon opens the dialog.
                if (me != null && me.IsMe)
                {
                    _WaitPVPCompleted = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.WaitPVPCompleted);
                }
            }
        }
    }

    protected override void onChairChangeCannon(JsonObject json)
    {
        int chairID = Convert.ToInt32(json["chairId"].ToString());
        int energyCannon = Convert.ToInt32(json["energyCannon"].ToString());
        // This check runs before the base handler so it compares against the cannon value Me held
        // before the message.
        if (chairID == Me.ChairID && Me.CurrentEnergyCannon != energyCannon)//炮台升级了
        {
            var obj = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CannonUpgrate);
            var upup = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UpUp);
            upup.transform.position = Me.transform.position;
            // Both upgrade effects are despawned together after 2 seconds.
            LeanTween.delayedCall(gameObject, 2, () =>
               {
                   DialogFactory.Instance.DeSpwan(obj);
                   DialogFactory.Instance.DeSpwan(upup);
               });
        }
        base.onChairChangeCannon(json);
    }

    public override void OnReChangeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        ShowShopDialog(false);
    }

    /// <summary>
    /// The PVP and private-room selections are cleared after the base dispose, so the next room
    /// entry does not pick them up.
    /// </summary>
    protected override void Dispose()
    {
        Debug.Log("PVPGameControler Dispose");
        base.Dispose();
        Global.Instance.SelectedPVPConfig = null;
        Global.Instance.PrivateRoomConfig = null;
        Global.Instance.EnterPrivateRoomTableID = null;
    }
    #endregion
}
