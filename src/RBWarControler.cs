/*
 * Drives the client side of a red/black betting table scene. It reacts to server replies and
 * pushes through overridden callbacks of its base class, turning them into seat, door, chip, panel
 * and dialog updates, and calls base request methods for bets, ranks, trends, seat info and
 * leaving. A private round state drives the table, and its setter carries the side effects:
 * starting a bet countdown, clearing the label at balance, locking doors while waiting, and
 * clearing chips, doors and the card at rest. Start and balance pushes run as coroutines that
 * pause for effects, then subtract the elapsed wall-clock time from the server timer before
 * changing state. Per-player settlement pushes are cached by uid until the balance sequence pops
 * their numbers up, and Update drains a delay queue of priority horn messages.
 */
using Newtonsoft.Json;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红黑大战控制器
/// </summary>
public class RBWarControler : RBWarBehavior
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    private enum GameStateEnum
    {
        GameStart,      //游戏开始
        GameBalance,    //游戏结算
        GameWait,       //下局等待 
        GameRest        //下局休息
    }

    /// <summary>
    /// The serialized lists line up with server indexes: PlayerSeats by chair id through
    /// GetSeatByChairID, and Doors by area index, the same index used for tableMulti, selfMulti,
    /// flags, CoinFly.GoldPools and the RBWarAreaType cast.
    /// </summary>
    [Tooltip("玩家座位列表")]
    public List<RBWarSeat> PlayerSeats;
    [Tooltip("自己座位")]
    public RBWarSelfSeat SelfSeat;
    [Tooltip("门（一天红和天杠）")]
    public List<RBWarDoor> Doors;
    [Tooltip("筹码飞翔引擎")]
    public RBWarCoinFly CoinFly;
    
    /// <summary>
    /// 单例
    /// </summary>
    public static RBWarControler Instance;

    /// <summary>
    /// 游戏状态
    /// </summary>
    private GameStateEnum _currentState;

    /// <summary>
    /// 游戏状态
    /// </summary>
    private GameStateEnum CurrentState
    {
        // The work lives in the setter, not the field: every assignment runs its case even when
        // the value is unchanged, so assigning GameStart again restarts the bet countdown from the
        // current GameStartTime.
        get { return this._currentState; }
        set
        {
            this._currentState = value;
            switch (value)
            {
                //游戏开始
                case GameStateEnum.GameStart:
                    // Settlement entries left from the previous round are dropped so
                    // ShowPupUpNumber cannot show them in this one.
                    _balancePlayers.Clear();
                    // Any running tween on the label is cancelled first so two countdowns never
                    // write the same text.
                    LeanTween.cancel(this.StateText.gameObject);
                    // Tweens from GameStartTime seconds to zero over that many seconds, so the
                    // value drops one per second; with 12.97 the label shows 12 first because of
                    // the floor and ends at 0.
                    LeanTween.value(StateText.gameObject, (v) =>
                    {
                        StateText.text = string.Format(Word.PleaseBet, Mathf.FloorToInt(v));
                    }, this.GameStartTime, 0, this.GameStartTime);
                    break;
                case GameStateEnum.GameBalance:
                    // Balance stops the bet countdown and blanks the label; YieldGameBalance later
                    // starts a separate rest countdown on the same label.
                    LeanTween.cancel(this.StateText.gameObject);
                    StateText.text = string.Empty;
                    break;
                //下注等待
                case GameStateEnum.GameWait:
                    // GameWait is only entered from OnEnterRoomCallBack when the table status is
                    // not gameStart; doors stay locked until YeildGameStart enables them again.
                    foreach (var item in this.Doors)
                    {
                        item.Interactable = false;
                    }
                    // The waiting message is its own pooled object with its own tween, counting
                    // LeftTime down and returned to the factory when the tween completes,
                    // independent of StateText.
                    var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.MessageText);
                    var messageText = trans.GetComponent<MessageText>();
                    LeanTween.value(trans.gameObject, (v) =>
                    {
                        messageText.Show(string.Format(Word.BullFightWaitingNextRound, Mathf.FloorToInt(v)));
                    }, this.LeftTime, 0, this.LeftTime).onComplete = () =>
                    {
                        RBWarFactory.Instance.DeSpwan(trans);
                    };
                    break;
                case GameStateEnum.GameRest:
                    // Rest clears the round's visuals: cached settlements, flying chips, door
                    // state and the open-card object.
                    _balancePlayers.Clear();
                    CoinFly.Dispose();
                    foreach (RBWarDoor i in this.Doors)
                    {
                        i.Restart();
                    }
                    if (this._openCard != null)
                    {
                        Destroy(this._openCard.gameObject);
                    }
                    // This also stops coroutines started during the balance sequence;
                    // YieldGameBalance sets this state with no yield after it, so its remaining
                    // lines still run in the same step.
                    StopAllCoroutines();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 游戏等待时间（db时间）
    /// </summary>
    private float GameStartTime;

    /// <summary>
    /// 剩余时间（状态栏时间，对db时间减去延时）
    /// </summary>
    private float LeftTime;

    [Tooltip("状态栏文本")]
    public Text StateText;

    [Tooltip("彩池")]
    public RBWarRewardPool RewardPool;

    [Tooltip("趋势控制")]
    public RBWarTrend TrendControl;

    [Tooltip("广播")]
    public RBWarLoudSpeaker LoudSpeakerInstance;

    [Tooltip("特别奖励")]
    public GameObject SpecialRewardPrefab;

    [Tooltip("开牌预支")]
    public GameObject OpenCardPrefab;

    [Tooltip("扩展按钮")]
    public RBWarExpandButton ExpandButton;

    [Tooltip("聊天按钮")]
    public Transform ChatButton;

    [Tooltip("观众席按钮")]
    public Transform NoSeatPlayerButton;

    /// <summary>
    /// 观众的chairID
    /// </summary>
    private const int NoSeatPlayerChairID = 8;

    /// <summary>
    /// 当前排位
    /// </summary>
    private RBWarRank _rankList;

    /// <summary>
    /// 开牌预支
    /// </summary>
    private RBWarOpenCard _openCard;

    /// <summary>
    /// 房间聊天历史
    /// </summary>
    private List<S_BullFightChat> _ChatHistory = new List<S_BullFightChat>();

    /// <summary>
    /// 最多信息条数
    /// </summary>
    private const int MAX_MESSAGE_COUNT = 20;

    /// <summary>
    /// 广播延时队列
    /// </summary>
    private List<HornChatInfo> _hornDelayQueue;

    /// <summary>
    /// 上局结算玩家信息
    /// </summary>
    private Dictionary<int, S_RBWartBalancePlayer> _balancePlayers = new Dictionary<int, S_RBWartBalancePlayer>();

    /// <summary>
    /// 是否开启聊天
    /// </summary>
    private bool _isOpenChat = true;

#region Unity生命周期

    private void Start()
    {
        // Instance is assigned in Start, so a component reading RBWarControler.Instance before
        // this runs sees null.
        Instance = this;
        RegisterEvent();
        RegistRBWar();
        // Each handler is removed before it is added, so it is registered at most once.
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
        // The reply to EnterRoom is handled by OnEnterRoomCallBack, which fills the seats and
        // picks the initial state.
        this.EnterRoom();
        SoundControler.Instance.PlaySound(SoundTypeEnum.SlotBGM);
    }

    private void Update()
    {
        // Priority horn delays are counted down here once per frame.
        this.CheckHornDelayQueue();
    }

    private void OnDestroy()
    {
        // Teardown mirrors Start: the singletons are cleared, base registrations and both event
        // handlers removed, and tweens on this object cancelled, which includes a pending delayed
        // call from Exit.
        Instance = null;
        BullFightFactory.Instance = null;
        this.Dispose();
        UnRegistRBWar();
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        LeanTween.cancel(this.gameObject);
    }

    #endregion

    /// <summary>
    /// 网络状态改变
    /// </summary>
    /// <param name="state"></param>
    protected void NetWorkStateChanged(NetWorkState state)
    {
        //脚本生命周期内提交可以避免弹出对话框
        UniRx.MainThreadDispatcher.Post(() =>
        {
            // Runs inside the action posted to UniRx's main-thread dispatcher, so dialogs and
            // scene changes happen on Unity's main thread; states other than these three are
            // ignored.
            if (state == NetWorkState.Disconnected)
            {
                Loading.Hidden();
                ServerProxy.Dispose();
                // On the reconnect-or-return dialog, OK goes to the main page and the other choice
                // to the login page.
                MessageBox.ShowDialog(Word.RequestTimeOut, MessageBox.StyleEnum.ReconnectOrReturn, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2MainPage();
                    }
                    else
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
            else if (state == NetWorkState.Kick)
            {
                // Both kick variants dispose the connection and differ only in text; OK on the
                // dialog leads to login.
                ServerProxy.Dispose();
                Loading.Hidden();
                MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
            else if (state == NetWorkState.KickByServer)
            {
                ServerProxy.Dispose();
                Loading.Hidden();
                MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
        });
    }

    /// <summary>
    /// 玩家信息变化
    /// </summary>
    private void OnPlayerInfoChanged()
    {
        // One player can hold a table seat and SelfSeat at once, so every seat with this uid gets
        // the global money value.
        var array = this.GetPlayersByUID(Global.Instance.UID);
        foreach (var item in array)
        {
            if (item != null)
            {
                item.Money = Global.Instance.PlayerInfo.money;
            }
        }
    }

#region 进房间相关
    /// <summary>
    /// 刷新房间信息
    /// </summary>
    /// <param name="json"></param>
    protected override void OnEnterRoomCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Any error reply ends in a dialog whose close calls Exit; codes not matched below show
        // the generic text formatted with the numeric code.
        if (packetHeader.error)
        {
            string content = string.Format(Word.UNKNOWN_ERROR, packetHeader.code);
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    content = Word.BULL_FA_USER_NOT_EXIST;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    content = Word.BULL_FA_CAN_NOT_ENTER_ROOM;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    content = packetHeader.msg;
                    break;
            }
            MessageBox.ShowDialog(content, MessageBox.StyleEnum.OK, (v) =>
            {
                Exit();
            });
            return;
        }

        #region  刷新自己信息
        // SelfSeat is filled from the client's global player data, not from the table reply.
        var sele = new S_RBWarRoleInfo()
        {
            uid = Global.Instance.UID,
            nickName = Global.Instance.PlayerInfo.nickname,
            vip = Global.Instance.PlayerInfo.vip_level,
            money = Global.Instance.PlayerInfo.money,
            avatar = Global.Instance.PlayerInfo.avatar
        };
        SelfSeat.PlayerTakeSeat(sele);
        #endregion
        // Chat availability, trend history, seated roles, round status, timer, stakes and pool all
        // come from the reply's "table" field.
        S_RBWarTableInfo tableInfo = JsonConvert.DeserializeObject<S_RBWarTableInfo>(json["table"].ToString());

        //房间可否聊天
        _isOpenChat = tableInfo.openChat == 1;
        // When openChat is not 1 the chat button is hidden, and onTableMsgChat drops incoming
        // messages.
        if (!_isOpenChat)
        {
            ChatButton.gameObject.SetActive(false);
        }

        TrendControl.SetData(tableInfo.outCome);
        if (tableInfo != null)
        {
            if (tableInfo.role != null)
            {
                foreach (var item in tableInfo.role)
                {
                    // Roles whose chair id falls outside PlayerSeats get a null seat and are not
                    // shown.
                    RBWarSeat seat = GetSeatByChairID(item.chairId);
                    if (seat != null)
                    {
                        seat.PlayerTakeSeat(item);
                    }
                }

            }
            // Only the exact status "gameStart" counts as the betting phase; any other status puts
            // the client in GameWait until the next onGameStart.
            if (tableInfo.status == "gameStart")
            {
                // The server timer is in milliseconds, so 15000 becomes 15 seconds; it is set
                // before the state so the setter's countdown uses it.
                this.GameStartTime = tableInfo.timer / 1000f;
                this.CurrentState = GameStateEnum.GameStart;
                // Restores betting already placed this round: door totals, own stakes and pooled
                // chips per area. tableMulti and selfMulti must each have at least Doors.Count
                // entries.
                for (int i = 0; i < Doors.Count; i++)
                {
                    Doors[i].TotleMulti = tableInfo.tableMulti[i];
                    Doors[i].SelfMulti = tableInfo.selfMulti[i];
                    CoinFly.InitChipPool(tableInfo.tableMulti[i], (RBWarAreaType)i);
                }
            }
            else
            {
                // LeftTime must be set before GameWait because the setter starts the waiting
                // countdown from it.
                this.LeftTime = tableInfo.timer / 1000f;
                this.CurrentState = GameStateEnum.GameWait;
            }
            RewardPool.Number = tableInfo.pool;
        }
        Utility.ReportPlayerBehavior(18, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// 是否下注
    /// </summary>
    /// <returns></returns>
    private bool IsBetAlready
    {
        get
        {
            // True once any door holds a positive own stake.
            foreach (var item in this.Doors)
            {
                if (item.SelfMulti > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void OnQuite()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // With a stake on the table the player must confirm leaving; otherwise Exit runs at once.
        if (this.IsBetAlready)
        {
            MessageBox.ShowDialog(Word.BullFightLeaveWarning, MessageBox.StyleEnum.OKCancel, (isLeave) =>
            {
                if (isLeave)
                {
                    Exit();
                }
            });
        }
        else
        {
            Exit();
        }
    }

    /// <summary>
    /// Does not wait for the server: after LeaveRoom, the scene change is scheduled one second
    /// later as a tween on this object. If the leave reply reaches OnLeaveTableCallBack first, its
    /// cancel of this object's tweens drops that pending call.
    /// </summary>
    public void Exit()
    {
        LeaveRoom();
        LeanTween.delayedCall(this.gameObject, 1f, () =>
        {
            OnLeaveTableCallBack(null);
        });
    }

    /// <summary>
    /// 离开房间消息
    /// </summary>
    /// <param name="json"></param>
    protected override void OnLeaveTableCallBack(JsonObject json = null)
    {
        // Unity's overloaded comparison makes this false once the component is destroyed, so a
        // reply or delayed call arriving after teardown does nothing.
        if (this != null)
        {
            Debug.Log("RBwar leave room");
            var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.SceneTransition);
            LeanTween.cancel(this.gameObject);
            if (trans != null)
            {
                trans.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
            }
        }
    }
#endregion


    #region 下注action

    /// <summary>
    /// 点击下注区域
    /// </summary>
    /// <param name="type"></param>
    public void OnMultiAreaClicked(int type)
    {
        // A current chip value of zero sends no bet; the broken-safe-pay request goes out instead,
        // and its reply may open the gold quick-pay dialog. Otherwise the selected value and its
        // index are sent for the clicked area.
        if (this.SelfSeat.CurrentMulti == 0)
        {
            this.GetBrokenSafePay(true,true);
        }
        else
        {
            this.PlayerMulti(type, this.SelfSeat.CurrentMulti, this.SelfSeat.CurrentIndex);
        }
    }

    /// <summary>
    /// 玩家红黑大战投注回调
    /// </summary>
    /// <param name="json"></param>
    /// <param name="type"></param>
    /// <param name="multi"></param>
    /// <param name="index"></param>
    protected override void onPlayerBlackMultiCallBack(JsonObject json, int type, long multi, int index)
    {
        // Only error replies are acted on here; chips and balance for an accepted own bet are
        // applied in onPlayerBlackMulti.
        S_CallBackPacketHeader packetHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (packetHeader.error)
        {
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    ShowMessageText(Word.PLAYER_NOT_LOGIN);
                    break;
                case ServerErrorCode.FA_MONEY_TOO_LESS:
                    // A low-balance rejection opens the relief offer.
                    this.GetBrokenSafePay(true,true);
                    break;
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    ShowMessageText(Word.CanNotBetNow);
                    break;
                // The player-limit code shows the same text as the room-limit code.
                case ServerErrorCode.FA_OUT_RANGE_PLAYER_RULE:
                    ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    break;
                case ServerErrorCode.FA_CAN_NOT_MULTI_SUCH_TYPE:
                    ShowMessageText(Word.FA_CAN_NOT_MULTI_SUCH_TYPE);
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    ShowMessageText(Word.FA_ERROR_PARAMSL);
                    break;
                case ServerErrorCode.CASION_VIP_TOO_LOW:
                    RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.VIPQuickPay);
                    break;
                case ServerErrorCode.FA_ADDICTIOM_TIME_OUT:
                    // A playTime of 0 selects the general addiction notice; any other value is
                    // formatted into the timed message.
                    string content = packetHeader.playTime == 0 ? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, packetHeader.playTime);
                    MessageBox.ShowDialog(content, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {
                        // Accepting opens the addiction panel and marks real-name verification as
                        // needed.
                        if (isOK)
                        {
                            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = true;
                        }
                    });
                    break;
                case ServerErrorCode.FA_ADDICTIOM_IN_COME:
                    MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {
                        if (isOK)
                        {
                            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = true;
                        }
                    });
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    ShowMessageText(packetHeader.msg);
                    break;
            }
        }
    }

    /// <summary>
    /// 打破安全防线返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetBrokenSafePay(JsonObject json)
    {
        Debug.Log(json);
        S_BorkenSafePayInfo jsonObj = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        // The quick-pay dialog opens only when the reply's gameType flag is true; otherwise the
        // reply is only logged.
        if (jsonObj.gameType)
        {
            var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.GoldQuickPay);
            trans.GetComponent<GoldQuickPay>().SetData(jsonObj);
        }
    }

    /// <summary>
    /// 下注成功
    /// </summary>
    /// <param name="json"></param>
    protected override void onPlayerBlackMulti(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_RBPlayerMultiInfo info = JsonConvert.DeserializeObject<S_RBPlayerMultiInfo>(json.ToString());
        // Only this client's own bets are animated here; other players' chips reach the table
        // through onPushMultiCache.
        if (info != null && info.uid == SelfSeat.UID)
        {
            // info.coin replaces the door's own stake instead of adding to it, so it is the
            // running total for that area.
            this.Doors[info.type].SelfMulti = info.coin;
            // delta counts one chip in the denomination slot where info.modify sits in
            // RBWarSelfSeat.Multis; if modify is the third entry, delta becomes [0,0,1,0,0,0]. A
            // modify not in Multis gives IndexOf -1, and the indexer throws.
            List<long> delta = new List<long>()
            {
                0,0,0,0,0,0
            };
            delta[RBWarSelfSeat.Multis.IndexOf(info.modify)] = 1;
            // SelfMultiOnStage accumulates the chips already flown from SelfSeat, which
            // onPushMultiCache subtracts for the observer chair; ArrayAdd changes nothing when the
            // lengths differ.
            ArrayAdd(this.Doors[info.type].SelfMultiOnStage, delta);
            this.SelfSeat.Money = info.money;
            StartCoroutine(CoinFly.MoveChipFromSeat2Pool(this.SelfSeat.transform.position, (RBWarAreaType)info.type, delta,false));
            Utility.ReportPlayerBehavior(19, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="message"></param>
    public void ShowMessageText(string message)
    {
        // The pooled message shows for two seconds; the delayed call is tied to the message object
        // and returns it to the factory.
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.MessageText);
        trans.GetComponent<MessageText>().Show(message);
        LeanTween.delayedCall(trans.gameObject, 2f, () =>
        {
            RBWarFactory.Instance.DeSpwan(trans);
        });
    }

    #endregion

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="json"></param>
    protected override void onGameStart(JsonObject json)
    {
        // Runs as a coroutine so the start effects can play before the bet countdown appears.
        StartCoroutine(YeildGameStart(json));
    }

    /// <summary>
    /// 游戏开始协程
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    IEnumerator YeildGameStart(JsonObject json)
    {
        //注入等待时间
        LeanTween.cancel(this.StateText.gameObject);

        // Doors become interactable at the very start of the sequence, two seconds before the
        // countdown shows.
        foreach (RBWarDoor i in this.Doors)
        {
            i.Interactable = true;
        }
        StateText.text = string.Empty;

        // The wall-clock start is taken before the waits so their length can be subtracted from
        // the server timer.
        System.DateTime beginTime = DateTime.Now;
        int timer = Convert.ToInt32(json["timer"].ToString());

        var vs = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWar_VSstart);


        SoundControler.Instance.PlaySound(SoundTypeEnum.RBNotice);
        yield return new WaitForSeconds(1f);
        //省略卡牌过场动画
        if (_openCard != null)
        {
            // A card left from the previous round is destroyed before a fresh one is created under
            // the effects pool in the Send state.
            Destroy(_openCard.gameObject);
        }

        SoundControler.Instance.PlaySound(SoundTypeEnum.RBBetStart);
        GameObject instance = Instantiate(OpenCardPrefab, Vector3.zero, Quaternion.identity);
        instance.transform.SetParent(RBWarFactory.Instance.FXPool.transform, false);
        _openCard = instance.GetComponent<RBWarOpenCard>();
        _openCard.State = RBWarOpenCard.AnimationState.Send;

        var beginBetEffect = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWar_Start);

        yield return new WaitForSeconds(1f);
        // Remaining bet time is the server timer minus the time spent in the effects, clamped at
        // zero. A timer of 15000 with 2030 ms elapsed gives 12.97 s, shown as 12; a timer shorter
        // than the elapsed time gives 0.
        TimeSpan timeSpwan = DateTime.Now - beginTime;
        this.GameStartTime = (timer - (int)timeSpwan.TotalMilliseconds) / 1000f;
        GameStartTime = Mathf.Clamp(GameStartTime, 0, int.MaxValue);
        // Setting the state last starts the countdown with the corrected time.
        this.CurrentState = GameStateEnum.GameStart;
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="json"></param>
    protected override void onGameBalance(JsonObject json)
    {
        Debug.Log(json.ToString());
        StartCoroutine(YieldGameBalance(json));
    }

    /// <summary>
    /// 游戏结算协程
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    IEnumerator YieldGameBalance(JsonObject json)
    {
        // The state switches before parsing, so the bet countdown stops even when the payload
        // deserializes to null and the coroutine ends early.
        this.CurrentState = GameStateEnum.GameBalance;
        S_RBWarBalanceInfo info = JsonConvert.DeserializeObject<S_RBWarBalanceInfo>(json.ToString());
        System.DateTime beginTime = DateTime.Now;
        if (info == null)
        {
            yield break;
        }
        // Betting is locked before any settlement effect plays.
        foreach (var item in this.Doors)
        {
            item.Interactable = false;
        }
        //省略卡牌过场动画
        var eff = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWar_End);
        StartCoroutine(PlayEndBetSound());
        yield return new WaitForSeconds(1f);
        // When no open card exists, for example after joining in the waiting state, one is created
        // here, with its dealing sound and an extra second of wait.
        if (_openCard == null)
        {
            GameObject instance = Instantiate(OpenCardPrefab, Vector3.zero, Quaternion.identity);
            instance.transform.SetParent(RBWarFactory.Instance.FXPool.transform, false);
            _openCard = instance.GetComponent<RBWarOpenCard>();
            _openCard.State = RBWarOpenCard.AnimationState.Send;
            StartCoroutine(PlaySendCardSound());
            yield return new WaitForSeconds(1f);
        }
        // The whole cardFace list goes to the card only once it exists; the opening sounds play
        // during the following three seconds.
        _openCard.SetData(info.cardFace);
        StartCoroutine(PlayOpenCardSound());
        yield return new WaitForSeconds(3f);
        //显示赢家
        for (int i = 0; i < info.flags.Count; i++)
        {
            // Areas with a positive flag flash; flags, Doors and the chip pools share one index.
            if (info.flags[i] > 0)
            {
                StartCoroutine(Doors[i].ShowFlash());
            }
        }
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < info.flags.Count; i++)
        {
            // Win markers are set for every area, so losing areas lose any marker they had.
            Doors[i].IsWinFlagVisiable = info.flags[i] > 0;
        }
        //显示趋势
        var isBlackWin = info.flags[0] > 0;
        // The trend records black as winner when flags[0] is positive and takes its face from
        // cardFace[0]; otherwise it takes red's face from cardFace[1].
        var face = isBlackWin ? info.cardFace[0].face : info.cardFace[1].face;
        TrendControl.Add(isBlackWin, face);
        yield return new WaitForSeconds(1f);
        // HandleCoinFly empties every area's chip pool, handing winning chips to seats and
        // returning losing ones.
        this.HandleCoinFly(info.scene, info.flags);
        yield return new WaitForSeconds(1f);     
        // A nonzero hasFirst shows the top-winner panel and adds one second.
        if (info.hasFirst != 0)
        {
            var winner = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarWinner);
            winner.GetComponent<RBWarWinner>().SetData(info.firstPlayer);
            SoundControler.Instance.PlaySound(SoundTypeEnum.RBWinCup);
            yield return new WaitForSeconds(1f);
        }
        // Yielding on ShowSpecialReward holds the sequence 2.5 s only when the reward is positive.
        yield return StartCoroutine(ShowSpecialReward(info.special));
        //冒出加减币
        StartCoroutine(ShowPupUpNumber());
        // Rest time is what the server timer leaves after this sequence, which takes at least 8 s
        // (1+3+2+1+1): a timer of 20000 with 8400 ms elapsed gives 11.6 s, and the label starts at
        // 11.
        TimeSpan timeSpwan = DateTime.Now - beginTime;
        this.LeftTime = (info.timer - (int)timeSpwan.TotalMilliseconds) / 1000f;
        LeftTime = Mathf.Clamp(LeftTime, 0, int.MaxValue);
        // The GameRest case starts no countdown of its own; the rest countdown is started on the
        // label right after it.
        this.CurrentState = GameStateEnum.GameRest;
        LeanTween.value(StateText.gameObject, (v) =>
        {
            StateText.text = string.Format(Word.BullFightRest, Mathf.FloorToInt(v));
        }, this.LeftTime, 0, this.LeftTime);
        RewardPool.Number = info.pool;
    }

    /// <summary>
    /// 处理筹码飞翔
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="flags"></param>
    private void HandleCoinFly(List<List<long>> scene, List<int> flags)
    {
        //结算筹码
        List<GameObject> _delChips = new List<GameObject>();
        // Winning areas hand their chips to _delChips for redistribution, and losing areas' chips
        // go back to the factory; every pool ends up empty.
        for (int i = 0; i < flags.Count; i++)
        {
            if (flags[i] > 0)
            {
                _delChips.AddRange(CoinFly.GoldPools[i]);
            }
            else
            {
                foreach (var item in CoinFly.GoldPools[i])
                {
                    RBWarFactory.Instance.DeSpwan(item.transform);
                }
            }
            CoinFly.GoldPools[i].Clear();
        }
        if (_delChips.Count > 0)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.RBGetChips);
        }
        // Each chair index gets a share of the winning chips in proportion to its total in scene,
        // taken off _delChips in chair order so no chip goes to two seats.
        var chipCounts = GetSeatChipCount(scene, _delChips.Count);
        for (int i = 0; i < chipCounts.Count; i++)
        {
            // An index with no seat gets no animation, and its share stays in _delChips.
            RBWarSeat seat = GetSeatByChairID(i);
            if (seat != null)
            {
                StartCoroutine(CoinFly.MoveChipFromPool2Seat(GetCoinsFromPool(_delChips, (int)chipCounts[i]), seat.PopupNumberPosition.position));
            }
        }
    }

    /// <summary>
    /// 从获胜筹码取出需要清除的筹码
    /// </summary>
    /// <param name="pool">池子</param>
    /// <param name="count">计数</param>
    /// <returns>筹码</returns>
    private List<GameObject> GetCoinsFromPool(List<GameObject> pool, int count)
    {
        // Returns null instead of a partial list when fewer chips remain than asked; otherwise it
        // takes the first count chips and removes them, so the next call starts after them.
        if (count > pool.Count)
        {
            return null;
        }
        List<GameObject> range = new List<GameObject>();
        range.AddRange(pool.GetRange(0, count));
        pool.RemoveRange(0, count);
        return range;
    }

    /// <summary>
    /// 菜中总筹码数
    /// </summary>
    /// <param name="scene"></param>
    /// <returns></returns>
    private List<long> GetSeatChipCount(List<List<long>> scene, long totleCount)
    {
        //每位选手赢的金币数
        long total = 0;
        // The first pass sums each row of scene, giving one total per row and a grand total.
        List<long> playerWinChips = new List<long>();
        for (int i = 0; i < scene.Count; i++)
        {
            long seatWinTotleChip = 0;
            for (int j = 0; j < scene[i].Count; j++)
            {
                seatWinTotleChip += scene[i][j];
            }
            total += seatWinTotleChip;
            playerWinChips.Add(seatWinTotleChip);
        }

        //计算每个参与者拿的筹码总数（比例分配法）
        long check = 0;
        for (int i = 0; i < playerWinChips.Count; i++)
        {
            // Every row but the last gets its proportional share, truncated toward zero; the last
            // gets what remains, so the shares add up to totleCount. Row totals 300, 100 and 100
            // with 7 chips give 4 (from 4.2), 1 (from 1.4) and 7 - 5 = 2.
            if (i < playerWinChips.Count - 1)
            {
                playerWinChips[i] = (long)((double)playerWinChips[i] / total * totleCount);
                check += playerWinChips[i];
            }
            else
            {
                playerWinChips[i] = totleCount - check;
            }
        }
        return playerWinChips;
    }

    /// <summary>
    /// 冒出座位上赢取数
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowPupUpNumber()
    {
        List<RBWarSeat> seats = new List<RBWarSeat>();
        seats.AddRange(this.PlayerSeats);
        // SelfSeat is appended so the client's own result pops up with the table seats.
        seats.Add(this.SelfSeat);
        bool needShow = false;
        foreach (RBWarSeat item in seats)
        {
            if (item == null)
            {
                continue;
            }
            if (item.RoleInfo == null)
            {
                continue;
            }
            // Only seats whose player has a cached entry from onBlackBalancePlayer show a number,
            // and their money is set from that same entry.
            if (!this._balancePlayers.ContainsKey(item.RoleInfo.uid))
            {
                continue;
            }
            var player = this._balancePlayers[item.RoleInfo.uid];
            if (player == null)
            {
                continue;
            }
            needShow = true;
            item.ShowPopupNumber(player.coin);
            item.Money = player.money;
        }
        // The cache is emptied once shown; the two-second wait after it does not hold
        // YieldGameBalance, which starts this without yielding on it.
        _balancePlayers.Clear();
        if (needShow)
        {
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// 接收投注的玩家结算的信息
    /// </summary>
    /// <param name="json"></param>
    protected override void onBlackBalancePlayer(JsonObject json)
    {
        S_RBWartBalancePlayer info = JsonConvert.DeserializeObject<S_RBWartBalancePlayer>(json.ToString());
        // Entries are keyed by uid, so a second message for the same uid replaces the first; they
        // stay until ShowPupUpNumber or a GameStart or GameRest transition clears them.
        _balancePlayers[info.uid] = info;
    }

    /// <summary>
    /// 坐下消息
    /// </summary>
    /// <param name="json"></param>
    protected override void onSitDownChair(JsonObject json)
    {
        S_RBWarRoleInfo role = JsonConvert.DeserializeObject<S_RBWarRoleInfo>(json["role"].ToString());
        if (role != null)
        {
            // Chair ids outside PlayerSeats give no seat and are ignored.
            RBWarSeat seat = GetSeatByChairID(role.chairId);
            if (seat != null)
            {
                seat.PlayerTakeSeat(role);
            }
        }
    }

    /// <summary>
    /// 起身消息
    /// </summary>
    /// <param name="json"></param>
    protected override void onLeaveUpChair(JsonObject json)
    {
        Debug.Log(json.ToString());
        int chairId = Convert.ToInt32(json["chairId"].ToString());
        // Leaving is matched by chair id only; an out-of-range id does nothing.
        RBWarSeat seat = GetSeatByChairID(chairId);
        if (seat != null)
        {
            seat.PlayerLeaveSeat();
        }
    }

    /// <summary>
    /// 缓存加注信息
    /// </summary>
    /// <param name="json"></param>
    protected override void onPushMultiCache(JsonObject json)
    {
        S_RBWarMultiCacheInfo obj = JsonConvert.DeserializeObject<S_RBWarMultiCacheInfo>(json.ToString());
        // Each cached entry is one player's chips on one area, while obj.multiArray holds the new
        // area totals indexed by type.
        if (obj != null && obj.multiCache != null)
        {
            foreach (var item in obj.multiCache)
            {
                RBWarSeat seat = GetSeatByChairID(item.chairId);
                // The door total is updated before the seat checks, so totals also refresh for
                // entries that are skipped.
                Doors[item.type].TotleMulti = obj.multiArray[item.type];
                // Own bets were already flown by onPlayerBlackMulti, and chairs without a seat
                // cannot be animated, so both are skipped.
                if (seat == null || seat.UID == SelfSeat.UID)
                {
                    continue;
                }

                // Chair 8 has the value of NoSeatPlayerChairID; this branch is reached only when
                // PlayerSeats has more than eight entries, since GetSeatByChairID returned null
                // otherwise.
                if (item.chairId == 8)
                {
                    //如果是观众减去选手一段
                    if (!this.IsSelfOnDesk)
                    {
                        // When this client holds no table seat, the chips already flown from
                        // SelfSeat and recorded in SelfMultiOnStage are subtracted from the
                        // observer entry before it is animated.
                        this.ArraySub(item.multiInfo, this.Doors[item.type].SelfMultiOnStage);
                    }
                }
                // The stake record is reset to null after every cached push; the door's next read
                // starts a fresh all-zero list.
                Doors[item.type].SelfMultiOnStage = null;
                // Other players' chips fly from the seat's popup position, after which the seat
                // shakes and shows the pushed balance.
                StartCoroutine(CoinFly.MoveChipFromSeat2Pool(seat.PopupNumberPosition.position, (RBWarAreaType)item.type, item.multiInfo, true));
                seat.Shake();
                seat.Money = item.money;
            }
        }
    }

    /// <summary>
    /// 获取趋势返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetBlackOutCome(JsonObject json)
    {
        S_RBOutComeDetail outComeInfo = JsonConvert.DeserializeObject<S_RBOutComeDetail>(json.ToString());
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarTrendDetail);
        trans.GetComponent<RBWarTrendDetail>().SetData(outComeInfo);
    }

    /// <summary>
    /// 寻找对应座位
    /// </summary>
    /// <param name="chairID"></param>
    /// <returns></returns>
    private RBWarSeat GetSeatByChairID(int chairID)
    {
        // Out-of-range chair ids, negative ones included, return null instead of throwing.
        if (chairID >= PlayerSeats.Count || chairID < 0)
        {
            return null;
        }
        else
        {
            return this.PlayerSeats[chairID];
        }
    }

    /// <summary>
    /// 寻找对应座位
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    private RBWarSeat GetSeatByUID(int uid)
    {
        // Searches table seats only, not SelfSeat, and returns the first match or null.
        foreach (var seat in PlayerSeats)
        {
            if (seat.UID == uid)
            {
                return seat;
            }
        }
        return null;
    }

    /// <summary>
    /// 点击无座玩家按钮
    /// </summary>
    public void OnNoSeatPlayerButtonClicked()
    {
        GetStandUsers();
    }

    /// <summary>
    /// 获取无座玩家列表返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetStandUsers(JsonObject json)
    {
        Debug.Log(json.ToString());
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarPlayerList);
        // userArray holds the listed users, while userCount is the overall number passed
        // separately to the panel.
        List<S_BullFightRoleInfo> roleList = JsonConvert.DeserializeObject<List<S_BullFightRoleInfo>>(json["userArray"].ToString());
        int totalCount = Convert.ToInt32(json["userCount"].ToString());
        trans.GetComponent<RBWarPlayerList>().SetData(roleList, totalCount);
    }

    /// <summary>
    /// 获取玩家位置
    /// </summary>
    /// <param name="uid">玩家uid</param>
    /// <returns>该玩家所在的所有座位（包含自己座位），没有则返回空列表</returns>
    private List<RBWarSeat> GetPlayersByUID(int uid)
    {
        // Unlike GetSeatByUID, this collects every table seat with the uid and adds SelfSeat too,
        // so balance updates reach all of them.
        List<RBWarSeat> seatArray = new List<RBWarSeat>();
        foreach (var item in this.PlayerSeats)
        {
            if (item.UID == uid)
            {
                seatArray.Add(item);
            }
        }
        if (this.SelfSeat != null && this.SelfSeat.UID == uid)
        {
            seatArray.Add(this.SelfSeat);
        }
        return seatArray;
    }

    /// <summary>
    /// 获取排名
    /// </summary>
    public void OnRankButtonClicked()
    {
        // Requests rank type 1 and collapses the expand menu.
        GetBlackRankList(1);
        ExpandButton.IsExpand = false;
        Utility.ReportPlayerBehaviorNew(92, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// 获取排名返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetBlackRankList(JsonObject json)
    {
        List<S_RBWarRoleInfo> roleArray = JsonConvert.DeserializeObject<List<S_RBWarRoleInfo>>(json["rankList"].ToString());
        int type = Convert.ToInt32(json["type"].ToString());
        // The list type from the reply is copied onto each entry.
        foreach (var item in roleArray)
        {
            item.type = type;
        }
        // An open rank panel is reused; the callback given to SetData clears the reference, after
        // which the next reply spawns a new panel.
        if (_rankList == null)
        {
            var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarRank);
            _rankList = trans.GetComponent<RBWarRank>();
        }
        _rankList.SetData(roleArray, type, () =>
        {
            _rankList = null;
        });
    }

    /// <summary>
    /// 点击趋势按钮
    /// </summary>
    public void OnTrendButtonClicked()
    {
        GetBlackOutCome();
    }

    /// <summary>
    /// 点击问号按钮
    /// </summary>
    public void OnQuestionButtonClicked()
    {
        RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarRule);
        ExpandButton.IsExpand = false;
    }

    /// <summary>
    /// 点击充值按钮
    /// </summary>
    public void OnRechargeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        List<RBWarFactory.PrefabTypeEnum> dialogTypes = new List<RBWarFactory.PrefabTypeEnum>();
        // The first-pay dialog is added only when dayFirst is set; preferential recharge and the
        // shop follow, and YeildShowPayDialog shows them one after another.
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            dialogTypes.Add(RBWarFactory.PrefabTypeEnum.FirstPay);
        }
        dialogTypes.Add(RBWarFactory.PrefabTypeEnum.PreferentialRecharge);
        dialogTypes.Add(RBWarFactory.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(dialogTypes));
        Utility.ReportPlayerBehaviorNew(39, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// 点击彩池
    /// </summary>
    public void OnGoldPoolClicked()
    {
        GetBlackPool();
    }

    /// <summary>
    /// 获取彩池详情返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetBlackPool(JsonObject json)
    {
        S_RBRewardPoolDetail info = JsonConvert.DeserializeObject<S_RBRewardPoolDetail>(json.ToString());
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarReardPoolDetail);
        trans.GetComponent<RBRewardPoolDetail>().SetData(info);
    }

    /// <summary>
    /// 点击座位
    /// </summary>
    /// <param name="chairID"></param>
    public void OnClickPlayerSeat(int chairID)
    {
        RBWarSeat seat = GetSeatByChairID(chairID);
        // A seat with UID 0 sends no info request.
        if (seat.UID != 0)
        {
            GetPlayerInfo(seat.UID);
        }
    }

    /// <summary>
    /// 获取玩家信息返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetBlackRoleInfo(JsonObject json)
    {
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarPlayerInfo);
        S_RBWarPlayerDetailInfo playerInfo = JsonConvert.DeserializeObject<S_RBWarPlayerDetailInfo>(json.ToString());
        trans.GetComponent<RBWarPlayerInfo>().SetData(playerInfo);
    }

    /// <summary>
    /// 全服喇叭聊天
    /// </summary>
    /// <param name="json"></param>
    protected override void onWorldHornChat(JsonObject json)
    {
        HornChatInfo info = JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (info != null)
        {
            // Priority messages wait in the delay queue for their delayTime in milliseconds, and
            // others go to the loudspeaker at once; the queue is created on first use.
            if (info.priority)
            {
                if (this._hornDelayQueue == null)
                {
                    this._hornDelayQueue = new List<HornChatInfo>();
                }
                this._hornDelayQueue.Add(info);
            }
            else
            {
                LoudSpeakerInstance.PushMessage(info.message);
            }
        }
    }

    /// <summary>
    /// 检查广播延时队列
    /// </summary>
    private void CheckHornDelayQueue()
    {
        if (this._hornDelayQueue != null && this._hornDelayQueue.Count > 0)
        {
            foreach (var item in this._hornDelayQueue)
            {
                // Each frame's time is subtracted in whole milliseconds; at 60 fps that is 16 per
                // frame, so a 3000 ms delay takes about 188 frames, roughly 3.1 s.
                item.delayTime -= (long)(Time.deltaTime * 1000);
            }
            // Ready messages are gathered with FindAll first because removing from a list while a
            // foreach walks it would throw.
            var readyToShow = this._hornDelayQueue.FindAll((HornChatInfo obj) => { return obj.delayTime <= 0; });
            foreach (var item in readyToShow)
            {
                LoudSpeakerInstance.PushMessage(item.message);
                this._hornDelayQueue.Remove(item);
            }
        }
    }


    /// <summary>
    /// 特殊奖励
    /// </summary>
    /// <param name="reward"></param>
    IEnumerator ShowSpecialReward(long reward)
    {
        if (reward > 0)
        {
            // The camera is set on the prefab before instantiating, so the copy's canvas renders
            // with the main camera; the copy is destroyed after 2.5 s.
            SpecialRewardPrefab.GetComponent<Canvas>().worldCamera = Camera.main;
            GameObject specialReward = Instantiate(SpecialRewardPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            StartCoroutine(specialReward.GetComponent<LotteryWinAnimation>().Show(BullFightUtility.ConvertNumber2String(reward)));
            yield return new WaitForSeconds(2.5f);
            Destroy(specialReward);
        }
    }
    /// <summary>
    /// Plays the notice and stop-bet sounds 0.2 s apart; YieldGameBalance starts it without
    /// waiting.
    /// </summary>
    IEnumerator PlayEndBetSound()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBNotice);
        yield return new WaitForSeconds(0.2f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBBetStop);
    }
    /// <summary>
    /// Six dealing sounds 0.2 s apart, about 1.2 s, overlapping the one-second wait after the card
    /// is created.
    /// </summary>
    IEnumerator PlaySendCardSound()
    {
        int count = 6;
        for (int i = 0; i < count; i++)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.RBSendCards);
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Four opening sounds at 0, 0.2, 0.7 and 1.9 s, inside the three-second wait after SetData.
    /// </summary>
    IEnumerator PlayOpenCardSound()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBOpenCard);
        yield return new WaitForSeconds(0.2f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBOpenCard);
        yield return new WaitForSeconds(0.5f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBOpenCard);
        yield return new WaitForSeconds(1.2f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.RBOpenCard);
    }

    /// <summary>
    /// 本服彩金
    /// </summary>
    /// <param name="json"></param>
    protected override void onPlayerColorReward(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Ignored unless the current page is this scene.
        if (SceneControler.CurrentPage == SceneControler.PageEnum.RBWar)
        {
            StartCoroutine(LotteryReward(json));
        }
    }
    IEnumerator LotteryReward(JsonObject json)
    {
        int uid = Convert.ToInt32(json["uid"].ToString());
        long reward = Convert.ToInt64(json["total"].ToString());
        // Only the winner's own client adds the reward to SelfSeat and raises the global
        // player-info change.
        if (uid == Global.Instance.UID)
        {
            this.SelfSeat.Money += reward;
            Global.Instance.OnPlayerInfoChanged();
            // The animation plays only while no lottery is active; the prefab is loaded from
            // Resources, its camera set before instantiating, and the copy destroyed once its Show
            // coroutine ends.
            if (!Lottery.IsActive)
            {
                GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
                winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
                GameObject winAnimation = Instantiate(winAnimationPrefeb);
                yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show(Utility.ConvertNumber2String(reward)));
                Destroy(winAnimation);
            }
        }
    }

    /// <summary>
    /// 本服彩金返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onPlayerSysReward(JsonObject json)
    {
        S_GlobalReward info = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
        // Base handling runs first, and then every seat held by the rewarded uid shows the new
        // balance.
        base.onPlayerSysReward(json);
        foreach (RBWarSeat item in this.GetPlayersByUID(info.uid))
        {
            item.Money = info.money;
        }
    }

    /// <summary>
    /// 聊天按钮被点击
    /// </summary>
    public void OnChatButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        var trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RBWarChatDialog);
        // The dialog receives the history list itself, newest entry first.
        trans.GetComponent<RBWarChatDialog>().ShowHistory(this._ChatHistory);
    }

    /// <summary>
    /// 上局聊天消息
    /// </summary>
    /// <param name="json"></param>
    protected override void onTableMsgChat(JsonObject json)
    {
        Debug.Log(json.ToString());

        //房主关闭聊天
        if (!_isOpenChat)
        {
            return;
        }

        // History is capped at MAX_MESSAGE_COUNT (20): the oldest entry, at the end, is removed
        // before the new one is inserted at index 0.
        S_BullFightChat info = JsonConvert.DeserializeObject<S_BullFightChat>(json.ToString());
        if (_ChatHistory.Count >= MAX_MESSAGE_COUNT)
        {
            _ChatHistory.RemoveAt(_ChatHistory.Count - 1);
        }
        _ChatHistory.Insert(0, info);

        RBWarFactory.PrefabTypeEnum popupPrefab = RBWarFactory.PrefabTypeEnum.LeftChatPopup;
        // Chairs 0 to 3 use the left-side popup, and every other chair id uses the right-side one.
        if (info.chairId == 0 || info.chairId == 1 || info.chairId == 2 || info.chairId == 3)
        {
            popupPrefab = RBWarFactory.PrefabTypeEnum.LeftChatPopup;
        }
        else
        {
            popupPrefab = RBWarFactory.PrefabTypeEnum.RightChatPopup;
        }

        var trans = RBWarFactory.Instance.Spwan(popupPrefab);
        var seat = GetSeatByChairID(info.chairId);
        if (seat != null)
        {
            trans.transform.position = seat.ChatPopupPosition.position;
            trans.GetComponent<BullFightChatPopup>().Show(info.massage);
            // Sibling index 0 puts the popup first among its siblings, so it draws behind those
            // added later.
            trans.SetSiblingIndex(0);
        }
    }

    /// <summary>
    /// 发送聊天返回
    /// </summary>
    /// <param name="json"></param>
    protected override void onTableMsgChatCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (packetHeader.error)
        {
            // Unmatched codes show the generic text with the code; FA_SYSTEM_ERROR_MESSAGE reads
            // the reply's "message" field, while CODE_APP_SERVER_ERROR_MSG uses the header's msg.
            string content = string.Format(Word.UNKNOWN_ERROR, packetHeader.code);
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                    content = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    content = Word.PLAYER_NOT_LOGIN;
                    break;
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    content = Word.FA_OUT_RANGE_ROOM_RULE;
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    content = Word.VIP_LEVEL_TOO_LOW_TO_TALK;
                    break;
                case ServerErrorCode.YOU_LEVEL_TOO_LOW:
                    content = Word.YOU_LEVEL_TOO_LOW_FOR_TALK;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                    content = Word.FAIL;
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS_TABLE:
                    content = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.FA_SYSTEM_ERROR_MESSAGE:
                    content = json["message"].ToString();
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    content = Word.PleaseTalkLater;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    content = packetHeader.msg;
                    break;
            }
            ShowMessageText(content);
        }
    }

    /// <summary>
    /// 播报玩家下注消息
    /// </summary>
    /// <param name="json"></param>
    protected override void onPlayerColorMulti(JsonObject json)
    {
        var info = JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
        if (info != null)
        {
            // These broadcasts only refresh the balance on every seat the bettor holds; chips are
            // animated in onPushMultiCache.
            foreach (RBWarSeat item in this.GetPlayersByUID(info.uid))
            {
                item.Money = info.money;
            }
        }
    }

    /// <summary>
    /// 连续投注
    /// </summary>
    /// <param name="json"></param>
    protected override void onPlayerColorMultiContinue(JsonObject json)
    {
        var info = JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
        if (info != null)
        {
            // Same balance-only update as onPlayerColorMulti, for repeated bets.
            foreach (RBWarSeat item in this.GetPlayersByUID(info.uid))
            {
                item.Money = info.money;
            }
        }
    }

    /// <summary>
    /// 数组加
    /// </summary>
    /// <param name="array1">被加数组</param>
    /// <param name="array2">加数数组</param>
    private void ArrayAdd(List<long> array1, List<long> array2)
    {
        // Adds array2 into array1 in place; on a length mismatch it logs both lists as JSON and
        // leaves array1 unchanged.
        if (array1.Count != array2.Count)
        {
            Debug.LogError(string.Format("ArrayAdd array1 is {0}, array2 is {1}", JsonConvert.SerializeObject(array1), JsonConvert.SerializeObject(array2)));
            return;
        }
        for (int i = 0; i < array1.Count; i++)
        {
            array1[i] += array2[i];
        }
    }

    /// <summary>
    /// 数组減
    /// </summary>
    /// <param name="array1">被減数组</param>
    /// <param name="array2">減数数组</param>
    private void ArraySub(List<long> array1, List<long> array2)
    {
        // Subtracts in place under the same length rule; results can go below zero.
        if (array1.Count != array2.Count)
        {
            Debug.LogError(string.Format("ArrayAdd array1 is {0}, array2 is {1}", JsonConvert.SerializeObject(array1), JsonConvert.SerializeObject(array2)));
            return;
        }
        for (int i = 0; i < array1.Count; i++)
        {
            array1[i] -= array2[i];
        }
    }

    /// <summary>
    /// 是否在座位上
    /// </summary>
    /// <returns>自己是否在座位上</returns>
    private bool IsSelfOnDesk
    {
        get
        {
            // Chair ids 0 to Count-1 are all in range, so a seat comes back for each; true when
            // any of them holds SelfSeat's UID.
            for (int i = 0; i < this.PlayerSeats.Count; i++)
            {
                var seat = this.GetSeatByChairID(i);
                if (seat.UID == this.SelfSeat.UID)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 渐进显示所有需要显示的充值
    /// </summary>
    public IEnumerator YeildShowPayDialog(List<RBWarFactory.PrefabTypeEnum> dialogTypes)
    {
        // Each dialog is spawned only after the previous one closes, checking IsShowing once per
        // frame. The chain stops early when a dialog reports a loading timeout through its handler
        // or a payment was made.
        if (dialogTypes != null)
        {
            bool needBreak = false;
            foreach (var typeItem in dialogTypes)
            {
                var trans = RBWarFactory.Instance.Spwan(typeItem);
                var dialog = trans.GetComponent<DialogBase>();
                dialog.CrazyLoadingTimeOutHandler = () => { needBreak = true; };
                while (dialog.IsShowing)
                {
                    yield return null;
                }
                if (needBreak)
                {
                    break;
                }
                if (dialog.HasPay)
                {
                    break;
                }
            }
        }
    }
}
