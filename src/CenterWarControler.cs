/*
 * Runs the client screen for a round-based betting mini-game. Server pushes arrive through
 * handlers overridden from CenterWarBehavior, are read with Newtonsoft.Json, and move the screen
 * through start, balance and rest phases via UpdateGameStatus. That method shares state with the
 * phase coroutines: the LeftTime countdown, the fight animation instance and the pooled box and
 * balance panels. It also shares the current phase with UpdateMultiButtons, which decides from
 * phase and money which bet buttons work. A bet goes out from OnChipButtonClicked, and its reply
 * plays a chip flight and refreshes money and level. Update ticks the countdown and releases
 * delayed priority horn messages every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen controller exposed through the static Instance, which Awake sets and OnDestroy clears;
/// Start subscribes to network and player events and enters the room.
/// </summary>
public class CenterWarControler : CenterWarBehavior 
{
    /// <summary>
    /// Chooses between the two bet requests, and between a full scene change and destroying only
    /// this object when leaving; SetPreInfo sets it.
    /// </summary>
    public bool IsInRoom { get; set; }

    /// <summary>
    /// Realtime sample from the previous Update; the starting -1 (any value &lt;= 0) makes the
    /// first frame sample the current time, so the first delta is zero.
    /// </summary>
    private float TimeStamp = -1;

    public Transform ChipFlyEndPosition;
    public List<Transform> ChipButtons;
    public Transform FloatNumberFromPosition;
    public Transform TitleLevelUpPosition;

    public CharacterSnapShot CharacterControler;

    public Transform GameFightPosition;
    public CenterWarPlayerInfo PlayerInfoControler;

    public CenterWarSideBar SiderBar;

    /// <summary>
    /// Bet amount for each chip button index: it is sent with the bet, shown as the floating number
    /// and compared with money to enable the button. Index i must match MultiButtons[i] and
    /// ChipButtons[i], and UpdateMultiButtons loops over these five entries, so MultiButtons needs
    /// at least five.
    /// </summary>
    public static readonly List<int> TypeMultiMap = new List<int>()
    {
        10000,
        100000,
        500000,
        1000000,
        10000000
    };

    public List<CenterWarMultiButton> MultiButtons;

    public CenterWarForceRank ForceRankControl;

    public GameObject GameFightPrefab;
    /// <summary>
    /// Fight animation created at the start phase, played by GameBalance and destroyed at rest or
    /// at the next start.
    /// </summary>
    GameObject _GameFightInstance;
    public Transform GameFightAnimationParent;
    public CenterWarResourceBox ResourceBox;
    public CenterWarPlayerMultiRecord PlayerMultiRecord;

    public Transform ChatPopupPosition;

    /// <summary>
    /// Balance result for the local player only, stored by onMiniBalancePlayer, applied at the end
    /// of GameBalance and cleared on entering rest.
    /// </summary>
    private S_CenterWarBalancePlayerInfo _balancePlayerInfo;

    public static CenterWarControler Instance;

    public Image GameStatusImage;
    public Text GameStatusText;
    public Sprite ReadyFightSprite;
    public Sprite ResetSprite;
    public Sprite TransParentSprite;

    public LoudSpeaker LoudSpeakerInstance;

    private Coroutine BalanceCoroutine;
    private Coroutine GameStartCoroutine;

    /// <summary>
    /// Pooled panels spawned by GameBalance; non-null means shown. Each phase change despawns and
    /// nulls them, so a coroutine stopped mid-way leaves none on screen.
    /// </summary>
    private Transform _centerWarBox, _centerWarBalance;
    /// <summary>
    /// Countdown in seconds, set by UpdateGameStatus from the millisecond timer and decreased by
    /// Update.
    /// </summary>
    private float LeftTime = 0;
    /// <summary>
    /// Priority horn messages waiting out their delayTime in milliseconds; created on the first
    /// such message.
    /// </summary>
    private List<HornChatInfo> _hornDelayQueue;

    private const int MAX_MESSAGE_COUNT = 20;
    /// <summary>
    /// Chat history kept newest first and capped at MAX_MESSAGE_COUNT entries by onTableMsgChat.
    /// </summary>
    List<S_BullFightChat> _ChatHistory = new List<S_BullFightChat>();
    /// <summary>
    /// Current phase; bets are accepted and chip buttons enabled only while it is GameStart.
    /// </summary>
    CenterWarGameStatusEnum _gameStatus;
    public List<Canvas> CanvasLayer;

    private void Awake()
    {
        CenterWarControler.Instance = this;
    }

    /// <summary>
    /// Write-only: assigns the given camera to every canvas in CanvasLayer.
    /// </summary>
    public Camera GameCamera
    {
        set
        {
            foreach (Canvas item in CanvasLayer)
            {
                item.GetComponent<Canvas>().worldCamera = value;
            }
        }
    }

    void Start()
    {
        // Removing before adding keeps this handler from being attached twice.
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
        // The reply to EnterRoom arrives in OnEnterRoomCallBack, which sets up the phase and pool.
        EnterRoom();
        RegisterEvent();
        RegistCenterWarChat();

        this.PlayerInfoControler.Avatar = Global.Instance.PlayerInfo.avatar;
        this.PlayerInfoControler.Money = Global.Instance.PlayerInfo.money;
        this.PlayerInfoControler.NickName = Global.Instance.PlayerInfo.nickname;
        this.PlayerInfoControler.VIP = Global.Instance.PlayerInfo.vip_level;

        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
    }

    /// <summary>
    /// Uses realtimeSinceStartup, so the countdown ignores Time.timeScale. Example: LeftTime 10 and
    /// a 0.5 s frame give 9.5, shown as "9". Once it reaches 0 or less the text is cleared and the
    /// status image turns transparent.
    /// </summary>
    void Update()
    {
        if (TimeStamp <= 0)
        {
            TimeStamp = Time.realtimeSinceStartup;
        }

        float deltaTime = Time.realtimeSinceStartup - TimeStamp;
        if (LeftTime > 0)
        {
            LeftTime -= deltaTime;
            this.GameStatusText.text = string.Format("{0}", (int)LeftTime);
        }
        else
        {
            this.GameStatusText.text = string.Empty;
            this.GameStatusImage.sprite = this.TransParentSprite;
        }
        TimeStamp = Time.realtimeSinceStartup;
        // Unlike the countdown, the horn queue is advanced with scaled Time.deltaTime.
        CheckHornDelayQueue();
    }

    /// <summary>
    /// Detaches the static event handlers so they no longer reach this object, and cancels tweens
    /// bound to this object, such as the delayed leave call.
    /// </summary>
    void OnDestroy()
    {
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        UnRegistCenterWarChat();
        Dispose();
        CenterWarControler.Instance = null;
        LeanTween.cancel(this.gameObject);
        SoundControler.Instance.BeforeAudioClip = null;
    }

    void OnPlayerInfoChanged()
    {
        this.PlayerInfoControler.Money = Global.Instance.PlayerInfo.money;
    }

    /// <summary>
    /// Entry point for every phase change. The server timer is in milliseconds and is floored to
    /// whole seconds, so 15800 becomes 15. _gameStatus is set before UpdateMultiButtons so the
    /// buttons follow the new phase. Each case stops all coroutines first, which ends any running
    /// YeildGameStart or GameBalance.
    /// </summary>
    void UpdateGameStatus(CenterWarGameStatusEnum status, int timer)
    {
        _gameStatus = status;
        UpdateMultiButtons();

        timer = Mathf.FloorToInt(timer / 1000.0f);
        switch (status)
        {
            // New round: clears the last round's visuals, resets the character and rank, opens the
            // side bar, starts the countdown, spawns a new fight animation and shows the pool box
            // at zero.
            case CenterWarGameStatusEnum.GameStart:
                StopAllCoroutines();
                if (_GameFightInstance != null)
                {
                    Destroy(_GameFightInstance);
                }
                if(_centerWarBox != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBox);
                    _centerWarBox = null;
                }
                if(_centerWarBalance != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBalance);
                    _centerWarBalance = null;
                }

                CharacterControler.Reset();
                ForceRankControl.SetData(null);   
                
                SiderBar.IsOpen = true;
                GameStatusImage.sprite = ReadyFightSprite;
                LeftTime = timer;

                _GameFightInstance = Instantiate(GameFightPrefab);
                // SetParent keeps world position by default, and the next line then places the
                // animation at GameFightPosition in world space.
                _GameFightInstance.transform.SetParent(GameFightAnimationParent);
                _GameFightInstance.transform.position = GameFightPosition.position;
                ResourceBox.gameObject.SetActive(true);
                ResourceBox.Money = 0;

                break;
            // Keeps the fight animation, because the GameBalance coroutine started right after
            // this call plays it; LeftTime is left as it is here.
            case CenterWarGameStatusEnum.GameBalance:
                StopAllCoroutines();
                if (_centerWarBox != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBox);
                    _centerWarBox = null;
                }
                if (_centerWarBalance != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBalance);
                    _centerWarBalance = null;
                }

                SiderBar.IsOpen = false;
                ResourceBox.gameObject.SetActive(false);
                this.UpdateMultiButtons();
                break;
            // Full teardown between rounds: resets sound, sprite and countdown, and clears the
            // balance record, bet record and rank display.
            case CenterWarGameStatusEnum.GameRest:
                StopAllCoroutines();
                if (_GameFightInstance != null)
                {
                    Destroy(_GameFightInstance);
                }
                if (_centerWarBox != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBox);
                    _centerWarBox = null;
                }
                if (_centerWarBalance != null)
                {
                    CenterWarFactory.Instance.DeSpwan(this._centerWarBalance);
                    _centerWarBalance = null;
                }

                SiderBar.IsOpen = false;
                ResourceBox.gameObject.SetActive(false);
                SoundControler.Instance.PlaySound(SoundTypeEnum.CenterWarRestBGM);
                GameStatusImage.sprite = ResetSprite;
                LeftTime = timer;
                _balancePlayerInfo = null;
                
                if(_GameFightInstance != null)
                {
                    Destroy(_GameFightInstance);
                    _GameFightInstance = null;
                }

                PlayerMultiRecord.Clear();

                ForceRankControl.SetData(null);   
                
                break;
        }
    }

    private void Clear()
    {

    }

    /// <summary>
    /// On error the code picks a message, defaulting to UNKNOWN_ERROR formatted with the code, and
    /// leaves the room whichever button closes the dialog. On success it reads "table": "gameStart"
    /// resumes the start phase with the remaining timer, and "gameBalance" goes straight to rest,
    /// skipping the animation for a late joiner. Any other status leaves the phase unchanged. The
    /// pool total and the player's level and bet are then restored.
    /// </summary>
    protected override void OnEnterRoomCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (packetHeader.error)
        {
            string error = string.Format(Word.UNKNOWN_ERROR, packetHeader.code);
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    error = Word.FA_USER_NOT_EXIST;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    error = Word.FA_CAN_NOT_ENTER_ROOM;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    error = packetHeader.msg;
                    break;
            }
            MessageBox.ShowDialog(error, MessageBox.StyleEnum.OK, (bool isOK) =>
                {
                    OnLeaveRoomCallBack();
                });
        }
        else
        {
            S_CenterWarRoomCache roomInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarRoomCache>(json["table"].ToString());
            if (roomInfo.gameStatus == "gameStart")
            {
                SoundControler.Instance.PlaySound(SoundTypeEnum.CenterWarMultiBGM);
                UpdateGameStatus(CenterWarGameStatusEnum.GameStart, roomInfo.timer);               
            }
            else if(roomInfo.gameStatus == "gameBalance")
            {
                UpdateGameStatus(CenterWarGameStatusEnum.GameRest, roomInfo.timer);
            }
            this.ResourceBox.Money = roomInfo.userMulti;
            if (this.CharacterControler != null)
            {
                this.CharacterControler.Level = roomInfo.warLevel;
                S_PlayerMultiInfo multiInfo = new S_PlayerMultiInfo();
                multiInfo.uid = Global.Instance.UID;
                multiInfo.totalMulti = roomInfo.userMulti;
                multiInfo.multi = roomInfo.warCoin;
                this.CharacterControler.UpdateValue(multiInfo);
            }
        }

        // Runs on both the error and the success path.
        Utility.ReportPlayerBehavior(16, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// Balance records may be sent for any player; only the local player's is kept for GameBalance
    /// to apply.
    /// </summary>
    protected override void onMiniBalancePlayer(SimpleJson.JsonObject json)
    {
        S_CenterWarBalancePlayerInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarBalancePlayerInfo>(json.ToString());
        if ( info != null && info.uid == Global.Instance.UID)
        {
            _balancePlayerInfo = info;
        }
    }

    protected override void onGameStart(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CenterWarStartInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarStartInfo>(json.ToString());

        GameStartCoroutine = StartCoroutine(YeildGameStart(info));
    }

    /// <summary>
    /// Shows the start intro for 1.6 s, then subtracts the real elapsed time from the server timer.
    /// Example: timer 20000 ms and 1600 ms elapsed give 18400, which UpdateGameStatus floors to 18
    /// s.
    /// </summary>
    IEnumerator YeildGameStart(S_CenterWarStartInfo info)
    {

        SoundControler.Instance.PlaySound(SoundTypeEnum.CenterWarMultiBGM);

        System.DateTime preTime = System.DateTime.Now;
        CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.GameStart);
        yield return new WaitForSeconds(1.6f);

        float leftTime = info.timer - (long)(System.DateTime.Now - preTime).TotalMilliseconds;

        UpdateGameStatus(CenterWarGameStatusEnum.GameStart, Mathf.FloorToInt(leftTime));
    }

    /// <summary>
    /// A pool of zero means no bet was placed this round, so the fight and balance animation is
    /// skipped and rest starts with the server timer. Otherwise the balance phase starts and
    /// GameBalance later moves to rest itself.
    /// </summary>
    protected override void onGameBalance(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CenterWarBalanceInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarBalanceInfo>(json.ToString());

        if(this.ResourceBox.Money == 0)
        {
            UpdateGameStatus(CenterWarGameStatusEnum.GameRest, info.timer);
        }
        else
        {
            UpdateGameStatus(CenterWarGameStatusEnum.GameBalance, 0);
            BalanceCoroutine = StartCoroutine(GameBalance(info));
        }
    }

    /// <summary>
    /// Every rank entry is given the current pool total before display.
    /// </summary>
    protected override void onGameRefreshRank(SimpleJson.JsonObject json)
    {
        List<S_CenterWarRankArrayItem> rankArray = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_CenterWarRankArrayItem>>(json["rankArray"].ToString());
        foreach (S_CenterWarRankArrayItem info in rankArray)
        {
            info.totle = this.ResourceBox.Money;
        }
        this.ForceRankControl.SetData(rankArray);   
    }

    public void OnRankButtonClicked()
    {
        GetRankList();
        Utility.ReportPlayerBehaviorNew(UserActionEnumV2.MiniGame_RankingListOpen, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Entries get 1-based positions in the order received.
    /// </summary>
    protected override void OnGetRankListCallBack(SimpleJson.JsonObject json)
    {
        S_CallBackPacketHeader packetHeader = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!packetHeader.error)
        {
            S_CenterWarRankInfo rankInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarRankInfo>(json.ToString());
            List<S_CenterWarRankItem> rankList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_CenterWarRankItem>>(json["rankList"].ToString());
            for (int index = 0;index<rankList.Count;index++)
            {
                rankList[index].index = index + 1;
            }
            Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarRank);
            trans.GetComponent<CenterWarRank>().SetData(rankList, rankInfo.rank, rankInfo.score);
        }
        Debug.Log(json.ToString());
    }

    public void OnRuleButtonClicked()
    {
        CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarRule);
    }

    /// <summary>
    /// Sends the leave request, then after 1 s runs the leave handling locally; the delayed call is
    /// bound to this object, so OnDestroy cancels it.
    /// </summary>
    public void OnReturnButtonClicked()
    {
        LeaveRoom();
        LeanTween.delayedCall(this.gameObject, 1.0f, delegate()
            {
                OnLeaveRoomCallBack();
            });
    }

    public void OnLinePlayerButtonClicked()
    {
        GetOnLineUserList();
    }

    protected override void OnGetOnLineUserCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!packetHeader.error)
        {
            List<S_CenterWarOnLinePlayer> onlineList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_CenterWarOnLinePlayer>>(json["rankList"].ToString());
            Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarOnLinePlayers);
            // onlineCount is read as text and converted to an int.
            trans.GetComponent<CenterWarOnLinePlayers>().SetData(onlineList, System.Convert.ToInt32(json["onlineCount"].ToString()));
        }
    }

    public void OnRewardRecordButtonClicked()
    {
        GetWarOutCome();
    }

    protected override void onGetWarOutCome(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_CenterWarOutComeItem> outComeList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<S_CenterWarOutComeItem>>(json["outCome"].ToString());
        S_CenterWarOutComeWar single = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarOutComeWar>(json["minRate"].ToString());
        Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.RewardRecord);
        trans.GetComponent<RewardRecord>().SetData(outComeList, single);
    }

    public void OnChatButtonClicked()
    {
        Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarChat);
        trans.GetComponent<CenterWarChat>().ShowHistory(this._ChatHistory);
    }

    protected override void OnChatCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (packetHeader.error)
        {
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    ShowMessageText(Word.VIP_LEVEL_TOO_LOW_TO_TALK);
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    ShowMessageText(string.Format(Word.PleaseWaitSceondToTalk, packetHeader.second));
                    break;
                case ServerErrorCode.FA_SYSTEM_ERROR_MESSAGE:
                    this.ShowMessageText(json["message"].ToString());
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    ShowMessageText(json["msg"].ToString());
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    ShowMessageText(Word.VIP_LEVEL_TOO_LOW_TO_TALK);
                    break;
                case ServerErrorCode.YOU_LEVEL_TOO_LOW:
                    ShowMessageText(Word.YOU_LEVEL_TOO_LOW_FOR_TALK);
                    break;
            }
        }
    }

    /// <summary>
    /// type indexes MultiButtons, TypeMultiMap and ChipButtons, so it must be 0 to 4. Clicks
    /// outside the start phase are ignored. A disabled button, one the player cannot afford, opens
    /// the safe-pay offer instead of betting.
    /// </summary>
    public void OnChipButtonClicked(int type)
    {
        if (_gameStatus == CenterWarGameStatusEnum.GameStart)
        {
            if (this.MultiButtons[type].IsEnable)
            {
                this.MultiButtons[type].OnDisplayerClickEffect();
                if (!IsInRoom)
                {
                    CenterWarPlayerMulti(type, TypeMultiMap[type]);
                }
                else
                {
                    this.CenterWarPlayerMultiInRoom(type, TypeMultiMap[type]);
                }
            }
            else
            {
                this.GetBrokenSafePay(true, true);
            }
        }
    }

    protected override void onGetBrokenSafePay(SimpleJson.JsonObject json)
    {
        // Nothing is shown when gameType is false.
        S_BorkenSafePayInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        if (!info.gameType)
        {
            return;
        }
        Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.GoldQuickPay);
        trans.GetComponent<GoldQuickPay>().SetData(info);
    }

    /// <summary>
    /// Errors become toasts or dialogs; too little money opens the safe-pay offer. Both addiction
    /// codes offer a dialog whose OK opens the Addiction prefab and sets NeedAddictionRealName only
    /// when not in room; a playTime of 0 shows the generic tip. On success the chip flies, money is
    /// updated, and the buttons are refreshed so a chip the player can no longer afford turns off.
    /// </summary>
    protected override void OnPlayerMiniMultiCallBack(SimpleJson.JsonObject json, int type)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader packetHeader = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (packetHeader.error)
        {
            switch ((ServerErrorCode)packetHeader.code)
            {
                case ServerErrorCode.FA_ERROR_PARAMS:
                    this.ShowMessageText(Word.FA_ERROR_PARAMSL);
                    break;
                case ServerErrorCode.CASION_VIP_TOO_LOW:
                    ShowMessageText(Word.VIP_TOO_LOW);
                    break;
                case ServerErrorCode.FA_MONEY_TOO_LESS:
                    this.GetBrokenSafePay(true, true);
                    break;
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    ShowMessageText(Word.PLAYER_NOT_LOGIN);
                    break;
                case ServerErrorCode.CRAZY_MULTI_TYPE_ERROR:
                    ShowMessageText(Word.CRAZY_MULTI_TYPE_ERROR);
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    ShowMessageText(Word.CanNotBetNow);
                    break;
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    this.ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    this.ShowMessageText(packetHeader.msg);
                    break;
                case ServerErrorCode.FA_ADDICTIOM_TIME_OUT:
                    string str1 = packetHeader.playTime == 0? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, packetHeader.playTime);
                    MessageBox.ShowDialog(str1, MessageBox.StyleEnum.AddictionOrCancel, delegate(bool isOK)
                        {
                            if (isOK)
                            {
                                CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.Addiction);
                                Global.Instance.NeedAddictionRealName = IsInRoom ? false : true;
                            }
                        });
                    break;
                case ServerErrorCode.FA_ADDICTIOM_IN_COME:
                    MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, delegate(bool isOK)
                        {
                            if (isOK)
                            {
                                CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.Addiction);
                                Global.Instance.NeedAddictionRealName = IsInRoom ? false : true;
                            }
                        });
                    break;
            }
        }
        else
        {
            FlyChip(type);
            S_PlayerMultiCallBackInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_PlayerMultiCallBackInfo>(json.ToString());
            this.PlayerInfoControler.Money = info.money;
            this.UpdateMultiButtons();
            this.CharacterControler.Level = info.multiLevel;
            Utility.ReportPlayerBehavior(17, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    /// <summary>
    /// Sets the pool total that onGameBalance checks for zero and that onGameRefreshRank copies
    /// into rank entries.
    /// </summary>
    protected override void onPlayerMiniMulti(SimpleJson.JsonObject json)
    {
        S_PlayerMultiInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_PlayerMultiInfo>(json.ToString());
        this.CharacterControler.UpdateValue(info);
        this.ResourceBox.Money = info.totalMulti;
    }

    /// <summary>
    /// Casts type straight to PrefabTypeEnum, so the first enum values must be the chip-flight
    /// prefabs in button order. The floating amount appears only when the flight completes.
    /// </summary>
    void FlyChip(int type)
    {

        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.CenterWarChipFly);

        Transform trans = null;
        trans = CenterWarFactory.Instance.Spwan((CenterWarFactory.PrefabTypeEnum)(type));
        trans.GetComponent<CenterWarChipFly>().Fly(this.ChipButtons[type].position, this.ChipFlyEndPosition.position);
        trans.GetComponent<CenterWarChipFly>().FlyCompletedHandler = delegate
        {
            Transform floatTrans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarFloatNumber);
            floatTrans.GetComponent<CenterWarFloatNumber>().Fly(CenterWarControler.TypeMultiMap[type], this.FloatNumberFromPosition.position);
        };
    }

    // 游戏结束流程
    public IEnumerator GameBalance(S_CenterWarBalanceInfo info)
    {
        // Timeline: 1.6 s intro, 8 s fight, 1 s, 2 s box open, 3 s winner text, about 15.6 s plus
        // frame time. The remaining rest time is the server timer minus that. Example: 30000 ms
        // minus about 15600 leaves 14400, floored to 14 s.
        System.DateTime preTime = System.DateTime.Now;
        SoundControler.Instance.PlaySound(SoundTypeEnum.CenterWarCombatBGM);
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.CenterWarFight);
        Transform newFight = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.NewFight);
        yield return new WaitForSeconds(1.6f);

        ResourceBox.gameObject.SetActive(false);

        // Relies on the animation instance created in the start phase.
        _GameFightInstance.GetComponent<GameFightAnimation>().Fight();
        yield return new WaitForSeconds(8.0f);
        
        Destroy(_GameFightInstance);
        _GameFightInstance = null;
      
        this._centerWarBox = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarBox);
        yield return new WaitForSeconds(1.0f);
        SoundControler.Instance.PlaySound(SoundTypeEnum.NoBGM);
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.CenterWarBoxOpen);

        yield return new WaitForSeconds(2.0f);
        CenterWarFactory.Instance.DeSpwan(this._centerWarBox);
        _centerWarBox = null;

        _centerWarBalance = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarBalance);
        Text winText = VisualTreeHelper.FindChild(_centerWarBalance, "WinText").GetComponent<Text>();
        winText.text = string.Format(Word.CenterWarBigWinner, info.War.nickname, Utility.ConvertDouble2Percent(info.War.percent), Utility.ConvertNumber2String(info.War.total));

        yield return new WaitForSeconds(3.0f);
        CenterWarFactory.Instance.DeSpwan(this._centerWarBalance);
        _centerWarBalance = null;

        float leftTime = info.timer - (long)(System.DateTime.Now - preTime).TotalMilliseconds;

        // Applies the balance money only if the local player's record arrived, comparing it with
        // PlayerInfo.uid.
        if (_balancePlayerInfo != null && _balancePlayerInfo.uid == Global.Instance.PlayerInfo.uid)
        {
            this.PlayerInfoControler.Money = _balancePlayerInfo.money;
            this.UpdateMultiButtons();
        }


        this.UpdateGameStatus(CenterWarGameStatusEnum.GameRest, Mathf.FloorToInt(leftTime));
    }

    /// <summary>
    /// Example: money 600000 enables the 10000, 100000 and 500000 buttons and disables the 1000000
    /// and 10000000 ones. Outside the start phase every button is off.
    /// </summary>
    void UpdateMultiButtons()
    {
        if (_gameStatus == CenterWarGameStatusEnum.GameStart)
        {
            // 更新可用筹码按钮
            for (int i = 0; i < CenterWarControler.TypeMultiMap.Count; i++)
            {

                this.MultiButtons[i].IsEnable = (PlayerInfoControler.Money >= TypeMultiMap[i]) ? true : false;
            }
        }
        else
        {
            foreach (CenterWarMultiButton button in this.MultiButtons)
            {
                button.IsEnable = false;
            }
        }
    }

    /// <summary>
    /// Bet updates are passed to the bet record list as they arrive.
    /// </summary>
    protected override void onGameRefreshMulti(SimpleJson.JsonObject json)
    {
        S_CenterWarRefreshMulti info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CenterWarRefreshMulti>(json.ToString());
        PlayerMultiRecord.PushMessage(info);
    }

    /// <summary>
    /// 监听网络状态处理函数
    /// </summary>
    protected void NetWorkStateChanged(Pomelo.DotNetClient.NetWorkState state)
    {
        UniRx.MainThreadDispatcher.Post(() =>
            {
                if (state == Pomelo.DotNetClient.NetWorkState.Disconnected)
                {
                    Loading.Hidden();
                    ServerProxy.Dispose();
                    MessageBox.ShowDialog(Word.RequestTimeOut, MessageBox.StyleEnum.ReconnectOrReturn, (bool isOK) =>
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
                else if (state == Pomelo.DotNetClient.NetWorkState.Kick)
                {
                    ServerProxy.Dispose();
                    Loading.Hidden();
                    MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, (bool isOK) =>
                        {
                            if (isOK)
                            {
                                SceneControler.Go2Login();
                            }
                        });
                }
                else if (state == Pomelo.DotNetClient.NetWorkState.KickByServer)
                {
                    ServerProxy.Dispose();
                    Loading.Hidden();
                    MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, (bool isOK) =>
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
    /// newChairId is copied into chairId before storing. When the history holds 20 entries the
    /// oldest (last) is dropped, and the newest is put in front. A popup then shows the message at
    /// ChatPopupPosition.
    /// </summary>
    protected override void onTableMsgChat(SimpleJson.JsonObject json)
    {
        S_BullFightChat info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_BullFightChat>(json.ToString());
        info.chairId = info.newChairId;
        if (this._ChatHistory.Count >= MAX_MESSAGE_COUNT)
        {
            this._ChatHistory.RemoveAt(this._ChatHistory.Count - 1);
        }
        this._ChatHistory.Insert(0, info);

        Transform popTrans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.CenterWarPopup);

        popTrans.transform.position = this.ChatPopupPosition.position;
        popTrans.GetComponent<BullFightChatPopup>().Show(info.massage);
    }

    /// <summary>
    /// The toast is despawned after 2 s by a delayed call bound to the toast itself.
    /// </summary>
    public void ShowMessageText(string message)
    {
        Transform messageText = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.MessageText);
        messageText.GetComponent<MessageText>().Show(message);
        LeanTween.delayedCall(messageText.gameObject, 2.0f, delegate()
            {
                CenterWarFactory.Instance.DeSpwan(messageText);
            });
    }
    /// <summary>
    /// this != null uses Unity's equality, so a callback reaching a destroyed controller does
    /// nothing. Not in room: pending tweens are cancelled and a scene transition goes to the main
    /// page. In room: only this object is destroyed, the fishing mini-game flag is cleared and the
    /// host game's music resumes if its controller exists.
    /// </summary>
    protected override void OnLeaveRoomCallBack(SimpleJson.JsonObject json = null)
    {
        if (this != null)
        {
            if (!IsInRoom)
            {
                Debug.Log("CenterWar leave room");
                Transform trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.SceneTransition);
                LeanTween.cancel(this.gameObject);
                if(trans != null)
                {
                    trans.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
                }
            }
            else
            {
                Destroy(this.gameObject);
                SoundControler.Instance.IsFishingMiniGame = false;
                if(GameControler.Instance != null)
                {
                    GameControler.Instance.OnPlayMusic();
                }
            }
        }
    }

    /// <summary>
    /// Priority messages wait in the delay queue; others go to the loudspeaker at once.
    /// </summary>
    protected override void onWorldHornChat(SimpleJson.JsonObject json)
    {
        HornChatInfo hornChat = Newtonsoft.Json.JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (hornChat != null)
        {
            if (hornChat.priority)
            {
                if (_hornDelayQueue == null)
                {
                    _hornDelayQueue = new List<HornChatInfo>();
                }

                _hornDelayQueue.Add(hornChat);
            }
            else
            {
                this.LoudSpeakerInstance.PushMessage(hornChat.message);
            }
        }
    }

    /// <summary>
    /// Sets the in-room mode and marks the fishing mini-game sound flag, which the in-room leave
    /// path clears again.
    /// </summary>
    public void SetPreInfo(bool isroom)
    {
        this.IsInRoom = isroom;
        SoundControler.Instance.IsFishingMiniGame = true;
    }

    /// <summary>
    /// Every queued message loses this frame's milliseconds; a delay of 3000 ms lasts about 180
    /// frames at 60 fps. Due messages are collected by FindAll into a separate list first, so
    /// removing them does not change the list being enumerated.
    /// </summary>
    void CheckHornDelayQueue()
    {
        if (_hornDelayQueue != null && _hornDelayQueue.Count > 0)
        {
            foreach (HornChatInfo horn in _hornDelayQueue)
            {
                horn.delayTime -= (long)(Time.deltaTime * 1000.0f);
            }

            List<HornChatInfo> needPopup = _hornDelayQueue.FindAll((HornChatInfo obj) =>
                {
                    return obj.delayTime <= 0;
                });

            foreach (var horn in needPopup)
            {
                this.LoudSpeakerInstance.PushMessage(horn.message);
                _hornDelayQueue.Remove(horn);
            }
        }
    }

    #region 充值
    /// <summary>
    /// Builds the dialog chain: first-pay only on the day's first visit, then the discount
    /// recharge, then the shop opened on the gold tab.
    /// </summary>
    public void OnRechargeButtonClicked()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);

        List<CenterWarFactory.PrefabTypeEnum> list = new List<CenterWarFactory.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            list.Add(CenterWarFactory.PrefabTypeEnum.FirstPay);
        }
        list.Add(CenterWarFactory.PrefabTypeEnum.PreferentialRecharge);
        list.Add(CenterWarFactory.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(list));
        Utility.ReportPlayerBehaviorNew(UserActionEnumV2.MiniGameRoomShopButtom, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Shows the dialogs one at a time, checking each frame until the current one closes. The chain
    /// stops after a loading timeout or a payment and continues otherwise; a null list shows
    /// nothing.
    /// </summary>
    public IEnumerator YeildShowPayDialog(List<CenterWarFactory.PrefabTypeEnum> dialogTypes)
    {
        if (dialogTypes != null)
        {
            bool needBreak = false;
            foreach (CenterWarFactory.PrefabTypeEnum item in dialogTypes)
            {
                Transform trans = CenterWarFactory.Instance.Spwan(item);
                DialogBase dialog = trans.GetComponent<DialogBase>();
                dialog.CrazyLoadingTimeOutHandler = () =>
                    {
                        needBreak = true;
                    };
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
    #endregion

    /// <summary>
    /// Money broadcasts are applied only when they are for the local player.
    /// </summary>
    protected override void onPlayerColorMulti(SimpleJson.JsonObject json)
    {
        PlayerColorMulti cmd = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
        if (cmd != null && cmd.uid == Global.Instance.UID)
        {
            this.PlayerInfoControler.Money = cmd.money;
        }
    }

    protected override void onPlayerColorMultiContinue(SimpleJson.JsonObject json)
    {
        S_PlayerColorMultiContinue cmd = Newtonsoft.Json.JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
        if (cmd != null && cmd.uid == Global.Instance.UID)
        {
            this.PlayerInfoControler.Money = cmd.money;
        }
    }
}
