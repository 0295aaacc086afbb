/*
 * Runs the client side of a multiplayer slot-machine table. Server pushes arrive through the
 * overridden SlotMachineBehaver callbacks, are deserialized with Newtonsoft.Json, and update the
 * seats, bet buttons, marquee, history panel and popups spawned from SlotMachineFactory. Each
 * round moves through the Stage property, whose setter turns betting and the continue button on or
 * off. LeftTime is shared: server callbacks set it, and the SecondTimerTick coroutine counts it
 * down once a second for the on-screen timer. Per-player balance pushes are collected in
 * _balancePlayerInfo while YieldGameBalance plays the marquee, and are applied once the spin
 * lands. Start registers events, the chat and the room entry, and OnDestroy undoes those
 * subscriptions and cancels pending tweens.
 */
using Newtonsoft.Json;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SlotMachineControl : SlotMachineBehaver
{
    public Image MultiAreaBackground;
    public List<SlotMachineBetButton> BetButtons;
    public Text BetTimerText;
    public Transform Fly2Position;
    public SlotMachineHistory HistoryControl;
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before this table starts and after it
    /// is destroyed.
    /// </summary>
    public static SlotMachineControl Instance;
    public MarqueeControl MarqueeControler;
    public SlotMasterSeat Master;
    public Button ContinueButton;
    public LoudSpeaker LoudSpeakerInstance;
    public SlotMachineSelfSeat SelfSeat;
    public Text StatusText;
    public Transform PlayerChatPopupPosition;
    public Transform MasterChatPopupPosition;
    public Text RewardPoolNumber;
    /// <summary>
    /// Filled by onShakeBalancePlayer during a balance and read by ShowWinScore; it is cleared each
    /// time Stage becomes GameStart, so it only holds the current round's results.
    /// </summary>
    private List<S_SlotMachineBalancePlayer> _balancePlayerInfo = new List<S_SlotMachineBalancePlayer>();
    /// <summary>
    /// JSON array of the player's own bet per button, in BetButtons order, written by
    /// RecordBetHistory and sent unchanged by OnContinueButtonClicked; empty until the first bet,
    /// which keeps the continue button disabled.
    /// </summary>
    private string BetHistory = string.Empty;
    private Color DarkColor = new Color(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// Seconds left in the current phase; callbacks set it from server milliseconds (e.g. 15000 /
    /// 1000 = 15), and SecondTimerTick lowers it by one each second, so it can go negative.
    /// </summary>
    private int LeftTime;
    private Transform BankerQueueDialog;
    /// <summary>
    /// Whole seconds the server allows for the balance phase; YieldGameBalance subtracts the time
    /// its animations used to get the wait that remains.
    /// </summary>
    private int BalanceTime;
    private long _selfMoney;
    /// <summary>
    /// Last reward reported at the end of a balance, held until the next onGameStart shows it on
    /// the banker seat; null until the first balance, so the value from the entry packet is not
    /// overwritten.
    /// </summary>
    private long? _lastReward;
    private SlotMachineRankList _rankList;
    private long _winScore;
    /// <summary>
    /// Newest chat message first, capped at MAX_MESSAGE_COUNT by onTableMsgChat.
    /// </summary>
    private List<S_BullFightChat> _ChatHistory = new List<S_BullFightChat>();
    private const int MAX_MESSAGE_COUNT = 20;
    /// <summary>
    /// Priority horn messages waiting for their delayTime to run out; created lazily on the first
    /// one.
    /// </summary>
    private List<HornChatInfo> _hornDelayQueue;

    public long WinScore
    {
        get { return _winScore; }
        set { _winScore = value; }
    }

    /// <summary>
    /// Order matters: events and the chat must be registered before Enter asks the server for the
    /// room, so the entry reply has a handler.
    /// </summary>
    private void Start()
    {
        Application.targetFrameRate = ConfigManager.GameConfig.targetHighFrameRate;
        RegisterEvent();
        RegistSlotMachineChat();
        Enter();
        Instance = this;
        StartCoroutine(SecondTimerTick());
        // Removing the handler before adding it leaves at most one subscription of this handler,
        // even if this is reached again.
        ServerProxy.NetWorkStateChangeEvent -= new Action<NetWorkState>(this.NetWorkStateChanged);
        ServerProxy.NetWorkStateChangeEvent += new Action<NetWorkState>(this.NetWorkStateChanged);
        Global.Instance.PlayerInfoChanged -= new GenericDelegate(OnPlayerInfoChanged);
        Global.Instance.PlayerInfoChanged += new GenericDelegate(OnPlayerInfoChanged);
        SoundControler.Instance.PlaySound(SoundTypeEnum.SlotBGM);
    }

    /// <summary>
    /// Raised after global player info changes (e.g. by LotteryReward or
    /// onBullBalancePlayerOutSide), and copies the global money onto the player's own seat.
    /// </summary>
    private void OnPlayerInfoChanged()
    {
        // 广播信息玩家自身筹码变化
        this.SelfSeat.Money = Global.Instance.PlayerInfo.money;
    }

    /// <summary>
    /// Esc acts like the quit button only while no factory dialog is on the DialogStack; the horn
    /// delay queue is advanced every frame.
    /// </summary>
    private void Update()
    {
        if (Utility.IsPressedEscKey)
        {
            if (SlotMachineFactory.Instance.DialogStack.Count == 0)
            {
                OnQuiteButtonClicked();
            }
        }

        CheckHornDelayQueue();
    }

    /// <summary>
    /// Restores the normal frame rate, undoes what Start registered, and cancels every LeanTween on
    /// this object, including the delayed scene change queued by Exit.
    /// </summary>
    private void OnDestroy()
    {
        Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;
        Dispose();
        UnRegistSlotMachineChat();
        Instance = null;
        ServerProxy.NetWorkStateChangeEvent -= new Action<NetWorkState>(this.NetWorkStateChanged);
        Global.Instance.PlayerInfoChanged -= new GenericDelegate(OnPlayerInfoChanged);
        _rankList = null;
        LeanTween.cancel(this.gameObject);
    }

    #region 主状态逻辑

    private enum StageEnum
    {
        GameStart,      // 当局开局
        GameBalance,    // 当局结算中
        GameWait        // 当局结束等待状态
    }

    private StageEnum _stage;
    /// <summary>
    /// The setter does all the UI switching for a phase, so assigning the same value again
    /// re-applies it (buttons cleared, message spawned).
    /// </summary>
    private StageEnum Stage
    {
        get { return _stage; }
        set
        {
            _stage = value;
            // New round: marquee lit, bet buttons cleared and enabled unless the player is the
            // banker, round results reset. Continue is allowed only when a previous bet history
            // exists and the player is not the banker.
            if (value == StageEnum.GameStart)
            {
                MarqueeControler.IsDark = true;
                MultiAreaBackground.color = Color.white;
                foreach (var betButton in BetButtons)
                {
                    if (IsSelfMaster == false)
                    {
                        betButton.IsEnable = true;
                    }
                    betButton.Clear();
                    if (!string.IsNullOrEmpty(BetHistory) && !IsSelfMaster)
                    {
                        ContinueButton.interactable = true;
                    }
                    else
                    {
                        ContinueButton.interactable = false;
                    }
                }
                WinScore = 0;
                _balancePlayerInfo.Clear();
            }
            else if (value == StageEnum.GameBalance)
            {
                MarqueeControler.IsDark = false;
                MultiAreaBackground.color = DarkColor;
                foreach (var betButton in BetButtons)
                {
                    betButton.IsEnable = false;
                }
                ContinueButton.interactable = false;
            }
            else if (value == StageEnum.GameWait)
            {
                MarqueeControler.IsDark = true;
                MultiAreaBackground.color = DarkColor;
                foreach (var betButton in BetButtons)
                {
                    betButton.IsEnable = false;
                }
                ContinueButton.interactable = false;
                Transform trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.MessageText);
                MessageText messageText = trans.GetComponent<MessageText>();
                LeanTween.value(trans.gameObject, (v) => { messageText.Show(string.Format(Word.BullFightWaitingNextRound, Mathf.FloorToInt(v))); }, (float)LeftTime, 0f, (float)LeftTime).onComplete = () =>
                {
                    SlotMachineFactory.Instance.DeSpwan(trans);
                };
                // The tween has already copied LeftTime as its start value and duration, so
                // clearing it here stops the bet timer from showing the same wait.
                LeftTime = 0;
            }
        }
    }


    /// <summary>
    /// 当前玩家是否已经下注了
    /// </summary>
    private bool IsBetAlready
    {
        get
        {
            foreach (var betButton in BetButtons)
            {
                if (betButton.SelfBetMoney > 0L)
                {
                    return true;
                }
            }
            return false;
        }
    }

    private bool _isSelfMaster = false;
    /// <summary>
    /// 当前玩家是否是庄家
    /// </summary>
    private bool IsSelfMaster
    {
        get { return _isSelfMaster; }
        set
        {
            _isSelfMaster = value;
            if (value == true)
            {
                foreach (var betButton in BetButtons)
                {
                    betButton.IsEnable = false;
                    ContinueButton.interactable = false;
                }
            }
            else
            {
                if (this.Stage == StageEnum.GameStart)
                {
                    foreach (var betButton in BetButtons)
                    {
                        betButton.IsEnable = true;
                    }
                    if (!string.IsNullOrEmpty(BetHistory))
                    {
                        ContinueButton.interactable = true;
                    }
                }
            }
        }
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        LeaveRoom();
        LeanTween.delayedCall(this.gameObject, 1f, () =>
        {
            OnLeaveTableCallBack();
        });
    }
    #endregion

    #region netcallback
    protected override void OnLeaveTableCallBack(JsonObject json = null)
    {
        // Unity's overloaded comparison makes a destroyed component equal null, so a reply that
        // arrives after the table is gone does nothing.
        if (this != null)
        {
            Debug.Log("SlotMachine leave room");
            LeanTween.cancel(this.gameObject);
            Transform trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SceneTransition);
            if (trans != null)
            {
                trans.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
            }
        }
    }
    /// <summary>
    /// 主界面退出按钮点击处理方法
    /// </summary>
    public void OnQuiteButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // A player who has money on the table or holds the banker seat must confirm before
        // leaving; others leave at once.
        if (IsBetAlready || IsSelfMaster)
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
    #region 进入游戏 获取桌面信息 加入队列 获取队列 等上庄 等下庄 离开牌桌

    /// <summary>
    /// On error, known codes map to localized text and anything else shows UNKNOWN_ERROR with the
    /// code. Closing the dialog always leaves the room, since the table was never joined.
    /// </summary>
    protected override void OnEnterRoomCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader serverReturn = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (serverReturn.error)
        {
            var content = string.Format(Word.UNKNOWN_ERROR, serverReturn.code);
            switch ((ServerErrorCode)serverReturn.code)
            {
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    {
                        content = Word.FA_USER_NOT_EXIST;
                        break;
                    }
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    {
                        content = Word.FA_CAN_NOT_ENTER_ROOM;
                        break;
                    }
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    content = serverReturn.msg;
                    break;
            }
            MessageBox.ShowDialog(content,MessageBox.StyleEnum.OK, (isOK) =>
            {
                Exit();
            });
            return;
        }
        var tableInfo = JsonConvert.DeserializeObject<S_SlotMachineTableInfo>(json["table"].ToString());
        // The server timer is in milliseconds; integer division drops the remainder, e.g. 8700
        // gives 8.
        LeftTime = tableInfo.timer / 1000;

        // Any status other than "gameStart" is treated as waiting for the next round.
        if (tableInfo.status == "gameStart")
        {
            this.Stage = StageEnum.GameStart;
        }
        else
        {
            this.Stage = StageEnum.GameWait;
        }

        this.SelfSeat.NickName = Global.Instance.PlayerInfo.nickname;
        this.SelfSeat.Money = Global.Instance.PlayerInfo.money;
        this.SelfSeat.Avatar = Global.Instance.PlayerInfo.avatar;

        this.Master.TotleCoin = tableInfo.totalCoin; 
        this.Master.LastReward = tableInfo.lastReward;
        RefreshBetMulti(tableInfo);
        HistoryControl.PreRewardIndex = tableInfo.lastIdx;
        MarqueeControler.LightFirstReward(HistoryControl.PreRewardIndex);
        // Asks the server for the result history and the room's bet cache; the replies arrive in
        // onGetShakeOutCome and onGetRoomCache.
        GetShakeOutCome();

        GetRoomCache();
        this.Master.PlayerTakeSeat(tableInfo.banker);
        Utility.ReportPlayerBehavior(5, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// Copies per-type bet totals onto the buttons by position. Both lists from the server must be
    /// no longer than BetButtons; a null table is ignored.
    /// </summary>
    private void RefreshBetMulti(S_SlotMachineTableInfo tableInfo)
    {
        if (tableInfo != null)
        {
            for (int i = 0; i < tableInfo.selfMulti.Count; i++)
            {
                BetButtons[i].SelfBetMoney = tableInfo.selfMulti[i];
            }
            for (int i = 0; i < tableInfo.tableMulti.Count; i++)
            {
                BetButtons[i].TotleBetMoney = tableInfo.tableMulti[i];
            }
            if (RewardPoolNumber !=null)
            {
                RewardPoolNumber.text = tableInfo.poolCoin.ToString();
            }
        }
    }

    protected override void onGetRoomCache(JsonObject json)
    {
        var tableInfo = JsonConvert.DeserializeObject<S_SlotMachineTableInfo>(json["table"].ToString());
        RefreshBetMulti(tableInfo);
    }

    /// <summary>
    /// Starts the new round: the last reward saved by the previous balance moves to the banker
    /// seat, and the banker's round total resets to zero.
    /// </summary>
    protected override void onGameStart(JsonObject json)
    {
        Debug.Log(json.ToString());
        int timer = Convert.ToInt32(json["timer"].ToString());
        LeftTime = timer / 1000;
        
        this.Stage = StageEnum.GameStart;
        if (_lastReward != null)
        {
            this.Master.LastReward = _lastReward.Value;
        }
        this.Master.TotleCoin = 0;
    }

    protected override void onGameBalance(JsonObject json)
    {
        Debug.Log(json.ToString());
        StartCoroutine(YieldGameBalance(json));
    }

    /// <summary>
    /// Balance sequence: a 3-second countdown, the marquee spin from the previous index to the
    /// winning one, the winner's frame and money changes, a 3-second result animation, then the
    /// history entry and fly icon.
    /// </summary>
    private IEnumerator YieldGameBalance(JsonObject json)
    {
        Debug.Log("slotmachine is banance::" + json);
        // Zero keeps the status on the bet-time text and the timer at 0 until the animations
        // finish and the real remaining wait is computed below.
        LeftTime = 0;
        S_SlotMachineBalanceInfo info = JsonConvert.DeserializeObject<S_SlotMachineBalanceInfo>(json.ToString());
        BalanceTime = info.timer / 1000;
        float preBalanceTime = Time.realtimeSinceStartup;
        this.Stage = StageEnum.GameBalance;

        var timer = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineBalanceTimer);
        StartCoroutine(PlayCountDownSound());
        yield return new WaitForSeconds(3f);
        SlotMachineFactory.Instance.DeSpwan(timer);

        // The previous index must be read before it is overwritten two steps later, because the
        // spin starts from it.
        yield return StartCoroutine(MarqueeControler.Display(HistoryControl.PreRewardIndex, info.cardFace.index));
        yield return new WaitForSeconds(1f);

        HistoryControl.PreRewardIndex = info.cardFace.index;
        MarqueeControler.ShowFlahsFrame(info.cardFace.index);
        // Runs after the spin so the money popups appear only once the result is visible; it reads
        // whatever balance pushes have arrived by now.
        StartCoroutine(ShowWinScore());

        RewardPoolNumber.text = info.poolCoin.ToString();

        var balanceAnimation = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.BalanceAnimation);
        balanceAnimation.GetComponent<SlotMachineBalanceAnimation>().Refresh(info.cardFace.id, info.cardFace.multi);

        yield return new WaitForSeconds(3f);

        SlotMachineFactory.Instance.DeSpwan(balanceAnimation);
        HistoryControl.AddNewHistory(info.cardFace.id);
        yield return StartCoroutine(ShowFlyIcon(info.cardFace.index, info.cardFace.id));

        ShowFirstRewardPlayer(info.firstPlayer, info.burstBanker);

        // Real time is used so the remaining wait matches the server. Example: BalanceTime 20 and
        // 9.6 s spent gives floor 9, so LeftTime = 11.
        float spendTime = Time.realtimeSinceStartup - preBalanceTime;
        LeftTime = BalanceTime - Mathf.FloorToInt(spendTime);
        // Kept until the next onGameStart, which shows it on the banker seat.
        _lastReward = Convert.ToInt64(json["lastReward"]);
    }

    /// <summary>
    /// Launches the icon from the winning marquee cell toward Fly2Position and gives it one second
    /// before the sequence continues.
    /// </summary>
    private IEnumerator ShowFlyIcon(int fromIndex, int type)
    {
        var flyIcon = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.FlyIcon);
        flyIcon.gameObject.GetComponent<FlyIcon>().Fly(MarqueeControler.GetItemPosition(fromIndex), Fly2Position.position,type);
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// 玩家自己倍投
    /// </summary>
    protected override void onPlayerShakeMulti(JsonObject json)
    {
        Debug.Log(json);
        var playerShakeInfo = JsonConvert.DeserializeObject<S_PlayerShakeInfo>(json.ToString());
        this.SelfSeat.Money = playerShakeInfo.money;
        RewardPoolNumber.text = playerShakeInfo.poolCoin.ToString();
        // The push carries the change (modify) for one bet type, which is used as the button index
        // and added to the current own bet; the balance and pool text come straight from the
        // server.
        BetButtons[playerShakeInfo.type].SelfBetMoney += playerShakeInfo.modify;
        // Snapshotting after every confirmed bet makes the continue button repeat the latest total
        // per type; recording also disables continue for the rest of the round.
        RecordBetHistory();
        Utility.ReportPlayerBehavior(7, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// Shows the first-reward popup only when the balance named such a player; burstBanker is
    /// passed through to it.
    /// </summary>
    private void ShowFirstRewardPlayer(S_FirstRewardPlayer playerInfo, bool burstBanker)
    {
        if (playerInfo != null)
        {
            var firstReward = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.FirstRewardPlayer);
            firstReward.GetComponent<FirstRewardPlayer>().SetData(playerInfo, burstBanker);
        }
    }

    /// <summary>
    /// Only entries for the current banker and for this player change the seats; everyone else's
    /// results are ignored here.
    /// </summary>
    private IEnumerator ShowWinScore()
    {
        if (_balancePlayerInfo != null)
        {
            foreach (var player in _balancePlayerInfo)
            {
                if (player.uid == this.Master.UID)
                {
                    this.Master.Money = player.money;
                    this.Master.ShowPopupNumber(player.modify);
                }
                if (player.uid == Global.Instance.UID)
                {
                    this.SelfSeat.Money = player.money;
                    this.SelfSeat.ShowPopupNumber(player.modify);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Each player's result arrives as a separate push before or during the balance animation and
    /// is only collected here; ShowWinScore applies it.
    /// </summary>
    protected override void onShakeBalancePlayer(JsonObject json)
    {
        Debug.Log(json.ToString());
        var player = JsonConvert.DeserializeObject<S_SlotMachineBalancePlayer>(json.ToString());
        _balancePlayerInfo.Add(player);
    }

    /// <summary>
    /// Runs for the table's whole life. Decrementing before display means a LeftTime of 3 shows 2,
    /// 1, 0; values at or below zero show "0".
    /// </summary>
    private IEnumerator SecondTimerTick()
    {
        while (true)
        {
            LeftTime--;
            BetTimerText.text = (LeftTime <= 0) ? "0" : LeftTime.ToString();
            yield return new WaitForSeconds(1);
            // The wait label appears only while balancing with time still left; every other case
            // shows the bet label.
            if (this.Stage == StageEnum.GameBalance &&LeftTime > 0)
            {
                StatusText.text = Word.SlotWaitTime;
            }
            else
            {
                StatusText.text = Word.SlotBetTime;
            }
        }
    }


    /// <summary>
    /// 本次下注
    /// </summary>
    public void OnClickBetButton(int type)
    {
        // A zero bet level or a balance below the level asks the server for rescue funds instead
        // of betting. Example: money 800 at level 1000 goes to GetBrokenSafePay.
        long betMoney = this.SelfSeat.CurrentBetLevelMoney;
        if (betMoney == 0 || this.SelfSeat.Money < betMoney)
        {
            GetBrokenSafePay(true,true);
        }
        else
        {
            PlayerMulti(betMoney, type);
        }
    }

    protected override void onGetShakeOutCome(JsonObject json)
    {
        Debug.Log(json.ToString());
        // The outCome list replaces the history panel's contents in full.
        List<int> outCome = JsonConvert.DeserializeObject<List<int>>(json["outCome"].ToString());
        HistoryControl.SetData(outCome);
    }

    protected override void onPushMultiCache(JsonObject json)
    {
        // The push carries the table-wide total on the banker seat and per-type totals, where type
        // is the index into BetButtons.
        this.Master.TotleCoin = Convert.ToInt64(json["totalCoin"].ToString());
        List<S_MultiCacheInfo> serverPushMultiCacheInfos = JsonConvert.DeserializeObject<List<S_MultiCacheInfo>>(json["multiCache"].ToString());
        if (serverPushMultiCacheInfos != null)
        {
            foreach (var serverPushMultiCacheInfo in serverPushMultiCacheInfos)
            {
                BetButtons[serverPushMultiCacheInfo.type].TotleBetMoney = serverPushMultiCacheInfo.money;
            }
        }
    }

    public void OnClickNoSeatPlayerButton()
    {
        GetStandUsers();
    }
    /// <summary>
    /// 旁观者
    /// </summary>
    protected override void onGetStandUsers(JsonObject json)
    {
        Debug.Log(json.ToString());
        // userArray holds the listed observers and userCount the full number, which may differ.
        List<S_BullFightRoleInfo> outSide = JsonConvert.DeserializeObject<List<S_BullFightRoleInfo>>(json["userArray"].ToString());
        int total = Convert.ToInt32(json["userCount"].ToString());
        var trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotNoSeatPlayer);
        if (trans != null)
        {
            trans.GetComponent<SlotNoSeatPlayer>().SetData(outSide, total);
        }
    }

    protected void NetWorkStateChanged(NetWorkState state)
    {
        // Unity objects may only be touched on the main thread, so the handling is posted there
        // through UniRx's MainThreadDispatcher.
        MainThreadDispatcher.Post(() =>
        {
            if (state == NetWorkState.Disconnected)
            {
                Loading.Hidden();
                // Every branch disposes the connection before the dialog, so the only way on is a
                // scene change.
                ServerProxy.Dispose();
                // In this dialog, confirming goes to the main page and any other choice goes to
                // the login page.
                MessageBox.ShowDialog(Word.RequestTimeOut, MessageBox.StyleEnum.ReconnectOrReturn, isOK =>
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
                ServerProxy.Dispose();
                Loading.Hidden();
                MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, isOK =>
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
                MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, isOK =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
        });
    }

    public void Want2BeBanker(long money)
    {
        EnQueueBanker(money);
    }

    public void LeaveBankerQueue()
    {
        DeQueueBanker();
    }

    /// <summary>
    /// 庄家按钮点击
    /// </summary>
    public void OnBankerButtonClicked()
    {
        GetBankerQueue();
    }

    /// <summary>
    /// The same reply covers other banker-queue commands: error codes such as WITH_OUT_OP_TARGET
    /// produce leave-banker messages.
    /// </summary>
    protected override void OnEnQueueBankerCallBack(JsonObject json)
    {
        S_BankerCallBackPacketHeader serverPushErrorInfo = JsonConvert.DeserializeObject<S_BankerCallBackPacketHeader>(json.ToString());
        if (serverPushErrorInfo.error == true)
        {
            var content = string.Format(Word.UNKNOWN_ERROR, serverPushErrorInfo.code);
            switch ((ServerErrorCode)serverPushErrorInfo.code)
            {
                case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                    content = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case ServerErrorCode.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER:
                    content = Word.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER;
                    break;
                case ServerErrorCode.IN_QUEUE_ALREADY:
                    content = Word.IN_QUEUE_ALREADY;
                    break;
                case ServerErrorCode.NOT_ENOUGH_MONEY:
                    // For money and VIP errors, rule holds the required amount or level and is put
                    // into the message.
                    content = string.Format(Word.Not_enough_money_2Banker_Format, Utility.ConvertNumber2String(Mathf.FloorToInt((float)serverPushErrorInfo.rule)));
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    content = string.Format(Word.Vip_not_enough_2beBanker, Utility.ConvertNumber2String(serverPushErrorInfo.rule));
                    break;
                case ServerErrorCode.WITH_OUT_OP_TARGET:
                    content = Word.BULL_CAN_NOT_LEAVE_BANKER;
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    content = Word.BULL_BANKER_NOW_CAN_NOT_LEAVE;
                    break;
                // The anti-addiction case shows its own dialog and returns, so the generic OK
                // dialog below is skipped.
                case ServerErrorCode.ADDICITION_UPBANDER_PROTECT:
                    MessageBox.ShowDialog(Word.MINIGAME_UPBANKER_PROTECT, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {
                        if (isOK)
                        {
                            var addiction = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = true;
                        }
                    });
                    return;
            }
            MessageBox.ShowDialog(content, MessageBox.StyleEnum.OK);
        }
        else
        {
            // On success the queue dialog opened by onGetBankerQueue is closed. The behaviour
            // report is sent only for the onPlayerQueueBanker command.
            SlotMachineFactory.Instance.DeSpwan(BankerQueueDialog);
            Debug.Log(json);
            if (json["command"].ToString()=="onPlayerQueueBanker")
            {
                Utility.ReportPlayerBehavior(6, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
            }
        }
    }

    protected override void onGetBankerQueue(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_SlotBankerQueueInfo serverPushBankerQueue = JsonConvert.DeserializeObject<S_SlotBankerQueueInfo>(json.ToString());
        BankerQueueDialog = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotBankerQueue);

        // The current banker counts as already in the queue, so the dialog can offer leaving
        // instead of joining.
        bool selfInQueue = false;
        if (this.Master.UID == Global.Instance.UID)
        {
            selfInQueue = true;
        }
        else
        {
            foreach (S_BullFightRoleInfo user in serverPushBankerQueue.bankerQueue)
            {
                if (user.uid == Global.Instance.UID)
                {
                    selfInQueue = true;
                    break;
                }
            }
        }

        BankerQueueDialog.GetComponent<SlotBankerQueue>().SetData(serverPushBankerQueue, this.SelfSeat.Money, selfInQueue);
    }

    protected override void onSitDownChair(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_BullFightRoleInfo role = JsonConvert.DeserializeObject<S_BullFightRoleInfo>(json["role"].ToString());
        this.Master.PlayerTakeSeat(role);
        // Seat changes re-read the banker from Master, and the IsSelfMaster setter then enables or
        // disables the bet inputs.
        IsSelfMaster = this.Master.IsSelfMaster;
    }

    protected override void onLeaveUpChair(JsonObject json)
    {
        Debug.Log(json.ToString());
        this.Master.PlayerLeaveSeat();
        IsSelfMaster = this.Master.IsSelfMaster;
    }

    #region 聊天交谈

    /// <summary>
    /// Only failures are handled here, and they appear as a short-lived message rather than a
    /// dialog; success is left to the chat push.
    /// </summary>
    protected override void onTableMsgChatCallBack(JsonObject json)
    {
        S_CallBackPacketHeader serverPushErrorInfo = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (serverPushErrorInfo.error == true)
        {
            var content = string.Format(Word.UNKNOWN_ERROR, serverPushErrorInfo.code);
            switch ((ServerErrorCode)serverPushErrorInfo.code)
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
                    content = serverPushErrorInfo.msg;
                    break;
            }
            ShowMessageText(content);
        }
    }
    #endregion
    #endregion
    #region 倍投
    /// <summary>
    /// Same check as IsBetAlready: any button with a positive own bet.
    /// </summary>
    private bool HasBetAlready
    {
        get
        {
            foreach (var betButton in BetButtons)
            {
                if (betButton.SelfBetMoney > 0L)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// 记录下注历史 用于续投
    /// </summary>
    private void RecordBetHistory()
    {
        var betMoneys = new List<long>();
        foreach (var betButton in BetButtons)
        {
            betMoneys.Add(betButton.SelfBetMoney);
        }
        BetHistory = JsonConvert.SerializeObject(betMoneys);
        ContinueButton.interactable = false;
    }

    public void OnContinueButtonClicked()
    {
        ShakeMultiContinue(BetHistory);
    }
    /// <summary>
    /// When the reply's gameType flag is false, no quick-pay dialog is shown.
    /// </summary>
    protected override void onGetBrokenSafePay(JsonObject json)
    {
        var safePay = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        if (safePay.gameType == false)
        {
            return;
        }
        Transform trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.GoldQuickPay);
        trans.GetComponent<GoldQuickPay>().SetData(safePay);
    }

    protected override void OnShakeMultiContinueCallBack(JsonObject json)
    {
        S_CallBackPacketHeader serverPushErrorInfo = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Some codes handle themselves and return: low money asks for rescue funds, range and VIP
        // errors show brief text, addiction errors open their own dialog. Only the remaining codes
        // reach the OK dialog at the end.
        if (serverPushErrorInfo.error == true)
        {
            var content = string.Format(Word.UNKNOWN_ERROR, serverPushErrorInfo.code);
            switch ((ServerErrorCode)serverPushErrorInfo.code)
            {
                case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                    content = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    content = Word.PLAYER_NOT_LOGIN;
                    break;
                case ServerErrorCode.FA_MONEY_TOO_LESS:
                    GetBrokenSafePay(true,true);
                    return;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    content = Word.CanNotBetNow;
                    break;
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                case ServerErrorCode.FA_OUT_RANGE_PLAYER_RULE:
                    ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    return;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    ShowMessageText(serverPushErrorInfo.msg);
                    return;
                case ServerErrorCode.FA_ADDICTIOM_TIME_OUT:
                    // A playTime of 0 gives the generic tips; otherwise the played time goes into
                    // the timeout message.
                    string addictionTips = serverPushErrorInfo.playTime == 0 ? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, serverPushErrorInfo.playTime);
                    MessageBox.ShowDialog(addictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {
                        if (isOK)
                        {
                            var addiction = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = true;
                        }
                    });
                    return;
                case ServerErrorCode.FA_ADDICTIOM_IN_COME:
                    MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {
                        if (isOK)
                        {
                            var addiction = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = true;
                        }
                    });
                    return;
                case ServerErrorCode.CASION_VIP_TOO_LOW:
                    ShowMessageText(Word.VIP_TOO_LOW);
                    return;
            }
            MessageBox.ShowDialog(content, MessageBox.StyleEnum.OK);
        }
    }

    /// <summary>
    /// A repeated bet overwrites each button's own bet with the server's amounts instead of adding
    /// to it, and disables continue so it applies at most once per round.
    /// </summary>
    protected override void onPlayerShakeMultiContinue(JsonObject json)
    {
        var playerShakeMultiCache = JsonConvert.DeserializeObject<S_ShakeMultiContinueInfo>(json.ToString());
        if (playerShakeMultiCache != null)
        {
            ContinueButton.interactable = false;
            this.SelfSeat.Money = playerShakeMultiCache.money;
            for (int i = 0; i < playerShakeMultiCache.multiArray.Count; i++)
            {
                BetButtons[i].SelfBetMoney = playerShakeMultiCache.multiArray[i];
            }
        }
    }

    protected override void onPlayerColorReward(JsonObject json)
    {
        // Rewards pushed while another page is showing are dropped.
        if (SceneControler.CurrentPage != SceneControler.PageEnum.SlotMachine)
        {
            return;
        }
        StartCoroutine(LotteryReward(json));
    }

    private IEnumerator LotteryReward(JsonObject json)
    {
        var targetUID = Convert.ToInt32(json["uid"].ToString());
        var reward = Convert.ToInt64(json["total"].ToString());
        // For this player the reward is added to the global money, and raising the change event
        // updates SelfSeat through OnPlayerInfoChanged. A reward for the banker only changes the
        // banker seat.
        if (targetUID == Global.Instance.UID)
        {
            // 玩家收益即为净收益
            Global.Instance.PlayerInfo.money += reward;
            Global.Instance.OnPlayerInfoChanged();
            if (Lottery.IsActive == false)
            {
                // The camera is set on the loaded prefab before Instantiate, so the copy starts
                // with it. The animation runs only when Lottery is not active, and it is destroyed
                // once its coroutine finishes.
                GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
                winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
                GameObject winAnimation = GameObject.Instantiate(winAnimationPrefeb);
                yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show(Utility.ConvertNumber2String(reward)));
                GameObject.Destroy(winAnimation);
            }
        }
        else if (targetUID == this.Master.UID)
        {
            // 收益玩家为庄家
            this.Master.Money += reward;
        }
    }

    protected override void onWorldHornChat(JsonObject json)
    {
        HornChatInfo hornChatInfo = JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (hornChatInfo != null)
        {
            // Priority messages wait in the delay queue for their delayTime; all others go to the
            // loudspeaker at once.
            if (hornChatInfo.priority)
            {
                if (_hornDelayQueue == null)
                {
                    _hornDelayQueue = new List<HornChatInfo>();
                }
                _hornDelayQueue.Add(hornChatInfo);
            }
            else
            {
                LoudSpeakerInstance.PushMessage(hornChatInfo.message);
            }
        }
    }

    /// <summary>
    /// Each frame subtracts the frame time in milliseconds from every waiting message; a delayTime
    /// of 3000 reaches zero after about 3 seconds.
    /// </summary>
    private void CheckHornDelayQueue()
    {
        if (_hornDelayQueue != null && _hornDelayQueue.Count > 0)
        {
            foreach (var delayHorn in _hornDelayQueue)
            {
                delayHorn.delayTime -= (long)(Time.deltaTime * 1000);
            }
            // FindAll returns a separate list, so messages can be removed from the queue while
            // that list is looped over.
            var waitingForPushHornMsgs = _hornDelayQueue.FindAll(obj => obj.delayTime <= 0);
            foreach (var horn in waitingForPushHornMsgs)
            {
                LoudSpeakerInstance.PushMessage(horn.message);
                _hornDelayQueue.Remove(horn);
            }
        }
    }

    #endregion

    /// <summary>
    /// Three ticks one second apart, matching the 3-second countdown wait in YieldGameBalance.
    /// </summary>
    private IEnumerator PlayCountDownSound()
    {
        for (int i = 0; i < 3; i++)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.CountDown);
            yield return new WaitForSeconds(1);
        }
    }

    public void OnMasterHeaderClicked()
    {
        // The details dialog opens only when the banker seat holds a uid other than Invalid_UID.
        if(this.Master.UID != ConfigManager.GameConfig.Invalid_UID)
        {
            var trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotPlayerDetail);
            trans.GetComponent<SlotPlayerDetail>().Show(this.Master.Role);
        }
    }

    /// <summary>
    /// For this player the global money is set and the change event raised, which refreshes
    /// SelfSeat through OnPlayerInfoChanged; for the banker only the seat changes.
    /// </summary>
    protected override void onBullBalancePlayerOutSide(JsonObject json)
    {
        var player = JsonConvert.DeserializeObject<S_BullFightBalancePlayer>(json.ToString());
        if (player != null)
        {
            if (player.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = player.money;
                Global.Instance.OnPlayerInfoChanged();
            }
            else if (player.uid == this.Master.UID)
            {
                this.Master.Money = player.money;
            }
        }
    }
    public void OnReChargeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Dialogs are shown one after another: first-pay only on the day's first visit, then the
        // preferential recharge, then the shop.
        var dialogTypes = new List<SlotMachineFactory.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            dialogTypes.Add(SlotMachineFactory.PrefabTypeEnum.FirstPay);
        }
        dialogTypes.Add(SlotMachineFactory.PrefabTypeEnum.PreferentialRecharge);
        dialogTypes.Add(SlotMachineFactory.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(dialogTypes));
        Utility.ReportPlayerBehaviorNew(36, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// The message returns to the factory after two seconds; the delayed call is tied to the
    /// message object, not to this table.
    /// </summary>
    public void ShowMessageText(string message)
    {
        var trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.MessageText);
        trans.GetComponent<MessageText>().Show(message);
        LeanTween.delayedCall(trans.gameObject, 2f, () =>
        {
            SlotMachineFactory.Instance.DeSpwan(trans);
        }); 
    }

    public void OnQuestionButtonClick()
    {
        var dialog = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineRule);
    }

    public void OnSettingButtonClicked()
    {
        SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.Setting);
    }

    /// <summary>
    /// Only one rank list is open at a time; its close handler clears the field so the next click
    /// spawns a new one.
    /// </summary>
    public void OnSlotRankButtonClicked()
    {
        if (_rankList == null)
        {
            var rankListTrans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineRankList);
            _rankList = rankListTrans.GetComponent<SlotMachineRankList>();
            _rankList.CloseHandler = () => { _rankList = null; };
            Utility.ReportPlayerBehaviorNew(91, Global.Instance.PlayerInfo);
        }
    }

    protected override void onGetShakeRankList(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_BullFightRankItem> rankList = JsonConvert.DeserializeObject<List<S_BullFightRankItem>>(json["rankList"].ToString());
        // Rank data that arrives with no list open is ignored.
        if (_rankList != null)
        {
            _rankList.RefreshData(rankList);
        }
    }
    protected override void onTableMsgChat(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_BullFightChat tableMsgInfo = JsonConvert.DeserializeObject<S_BullFightChat>(json.ToString());
        // History stays at most MAX_MESSAGE_COUNT, newest first: with 20 stored, the oldest (last)
        // is dropped and the new one goes to index 0, still 20.
        if (_ChatHistory.Count >= MAX_MESSAGE_COUNT)
        {
            _ChatHistory.RemoveAt(_ChatHistory.Count - 1);
        }
        _ChatHistory.Insert(0, tableMsgInfo);
        // Messages whose sender uid is 10000 go into the history but get no bubble.
        if (tableMsgInfo.player.uid != 10000)
        {
            Transform messageBubble = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineChatPopup);
            // chairId 0 places the bubble at the banker's position; any other chair uses the
            // player position.
            messageBubble.transform.position = tableMsgInfo.chairId == 0 ? MasterChatPopupPosition.position : PlayerChatPopupPosition.position;
            messageBubble.GetComponent<BullFightChatPopup>().Show(tableMsgInfo.massage);
        }
    }
    public void OnTalkButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform chatRoom = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineChat);
        chatRoom.GetComponent<SlotMachineChat>().ShowHistory(_ChatHistory);
    }

    protected override void onPlayerSysReward(JsonObject json)
    {
        S_GlobalReward sysReward = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
        // The base class handles the reward first; this table only adds the banker seat's money
        // when the banker is the receiver.
        base.onPlayerSysReward(json);
        if(sysReward.uid == this.Master.UID){
            this.Master.Money = sysReward.money;
        }
    }

    protected override void onPlayerColorMulti(JsonObject json)
    {
        var playerColorMulti = JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
        // Only this player's own push changes the seat balance; pushes for others are ignored.
        if (playerColorMulti != null && playerColorMulti.uid == Global.Instance.UID)
        {
            this.SelfSeat.Money = playerColorMulti.money;
        }
    }

    protected override void onPlayerColorMultiContinue(JsonObject json)
    {
        var playerColorMultiContinue = JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
        if (playerColorMultiContinue != null && playerColorMultiContinue.uid == Global.Instance.UID)
        {
            this.SelfSeat.Money = playerColorMultiContinue.money;
        }
    }

    /// <summary>
    /// Waits each frame until the dialog closes. A loading timeout reported through
    /// CrazyLoadingTimeOutHandler ends the whole sequence, and a completed payment skips the
    /// remaining dialogs. Example: first-pay closed without paying, then paid in the preferential
    /// recharge, so the shop is never shown.
    /// </summary>
    public IEnumerator YeildShowPayDialog(List<SlotMachineFactory.PrefabTypeEnum> dialogTypes)
    {
        if (dialogTypes != null)
        {
            bool needBreak = false;
            foreach (var item in dialogTypes)
            {
                Transform trans = SlotMachineFactory.Instance.Spwan(item);
                DialogBase dialog = trans.GetComponent<DialogBase>();
                dialog.CrazyLoadingTimeOutHandler = () => { needBreak = true; };
                while (dialog.IsShowing)
                {
                    yield return null;
                }
                if (needBreak == true)
                {
                    yield break;
                }
                else
                {
                    if (dialog.HasPay == true)
                    {
                        break;
                    }
                }
            }
        }
    }

    public void OnSlotRewardPoolClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Asks the server for pool details; the reply opens the pool dialog in onGetShakePool.
        GetShakeRewardPool();
    }

    protected override void onGetShakePool(JsonObject json)
    {
        S_GetRewardPool serverPushShakePoolChange = JsonConvert.DeserializeObject<S_GetRewardPool>(json.ToString());
        Transform trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.RewardPoolInfomation);
        trans.GetComponent<SlotRewardPool>().SetData(serverPushShakePoolChange);
    }

    /// <summary>
    /// Shows the pool-win notice with the server's data whenever the push arrives, whatever the
    /// current stage.
    /// </summary>
    protected override void winningPrizePool(JsonObject json)
    {
        Debug.Log(json);
        S_SlotMachinePrizePool serverPushPrizePoolRewardNotice = JsonConvert.DeserializeObject<S_SlotMachinePrizePool>(json.ToString());
        Transform trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.SlotMachineReward);
        trans.GetComponent<SlotMachinePoolReward>().SetData(serverPushPrizePoolRewardNotice);
    }
    #endregion
}
