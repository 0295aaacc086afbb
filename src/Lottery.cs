/*
 * Runs a lottery dialog in which the player bets on six numbered types, watches a countdown, and
 * sees each round's draw animated, plus a small entry button that shows time until the next draw
 * and opens the dialog. Lottery polls round state every second, sends bets and repeat bets through
 * a request chosen by the current scene page, and updates balance and per-type bets only from
 * server pushes for this player's uid. At round end the server's draw starts the reveal animation,
 * and the finished round's bets are saved for the continue button. A reward push is stored first
 * and credited only after the win animation. The plain classes at the end are filled from server
 * JSON by Newtonsoft.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Several server requests used here, such as GetEveryColorInfo, LotteryBetInRoom and
/// GetBrokenSafePay, are not defined in this class. Server pushes arrive through the overridden
/// on... methods.
/// </summary>
public class Lottery : DialogBase
{
    /// <summary>
    /// Set true in Start and false in OnDestroy, so it reflects whether a Lottery has started and
    /// not yet been destroyed.
    /// </summary>
    public static bool IsActive = false;

    /// <summary>
    /// Drives the three-step draw animation in RandomShow: zoom out, random show of the drawn type,
    /// zoom in.
    /// </summary>
    public RandomCard Card;
    public Text MyGoldText;
    public Text CurrentBetText;
    public Text PreRewardText;
    public Text CurrentPeopleAccountText;
    public Text CurrentBetAccountText;
    /// <summary>
    /// Indexed by the zero-based draw result, both in RandomShow and from info.lastCard, to mark
    /// the last winning target.
    /// </summary>
    public List<LotteryTarget> Targets;
    /// <summary>
    /// The server's colorMulti and multiArray lists are copied starting at their index 1 into
    /// DisplayNumbers[0], so slot 0 of those lists is never shown.
    /// </summary>
    public List<DisplayNumber> DisplayNumbers;//index 0 對應桌遊的1
    public Text CountDownText;
    public Button ChangeMultiButton;
    public Button ContinueButton;
    public List<Sprite> ChangeMultiBtn_NormalSprites;
    public List<Sprite> ChangeMultiBtn_PressedSprites;
    /// <summary>
    /// The three multipliers the change button cycles through. A multiplier's position in this list
    /// also picks its normal and pressed sprites, so both sprite lists must follow this order.
    /// </summary>
    List<int> MultiArray = new List<int>() { 1, 5, 10 };
    /// <summary>
    /// Non-null only between a reward push for this player and the end of the next RandomShow that
    /// reaches its reward check, which credits it and clears it.
    /// </summary>
    private long? _reward;
    private bool _isInRoom;
    private GameObject _winAnimation;

    public RBWarLoudSpeaker LoudSpeakerInsance;

    public SceneControler.PageEnum StayInPageType { get { return _stayInPageType; } set { _stayInPageType = value; } }
    SceneControler.PageEnum PreScene { get; set; }
    bool IsInTable { get; set; }
    /// <summary>
    /// True while the draw animation runs. Bets, continue and polling are all skipped during that
    /// time so the reveal is not overwritten.
    /// </summary>
    bool IsRandowmShowing;
    SceneControler.PageEnum _stayInPageType;

    /// <summary>
    /// Created lazily for priority horn messages. Each entry's delayTime counts down in
    /// milliseconds, once per frame, in CheckHornDelayQueue.
    /// </summary>
    List<HornChatInfo> _hornDelayQueue;
    /// <summary>
    /// Indexed by bet type minus one, so it covers types 1 to 6.
    /// </summary>
    List<SoundTypeEnum> BetSounds = new List<SoundTypeEnum>() { SoundTypeEnum.Lottery_1, SoundTypeEnum.Lottery_2, SoundTypeEnum.Lottery_3, SoundTypeEnum.Lottery_4, SoundTypeEnum.Lottery_5, SoundTypeEnum.Lottery_6 };

    long _currentMoney;
    /// <summary>
    /// Every assignment also rewrites the gold label, so local balance and display never drift
    /// apart.
    /// </summary>
    private long CurrentMoney
    {
        get { return _currentMoney; }
        set
        {
            _currentMoney = value;
            MyGoldText.text = _currentMoney.ToString();
        }
    }
    long _currentBet;
    /// <summary>
    /// Same pattern as CurrentMoney, for the total bet label.
    /// </summary>
    private long CurrentBet
    {
        get { return _currentBet; }
        set
        {
            _currentBet = value;
            CurrentBetText.text = _currentBet.ToString();
        }
    }

    /// <summary>
    /// Stored in PlayerPrefs, so the chosen multiplier survives restarts; 1 is returned when
    /// nothing is saved.
    /// </summary>
    private int LotteryCurrentMulti
    {
        get { return PlayerPrefs.GetInt("LotteryCurrentMulti", 1); }
        set
        {
            // The setter looks the value up in MultiArray and uses that position for the saved
            // value and both sprites. For example, 5 gives position 1, saves 5 and shows sprite 1.
            var index = MultiArray.IndexOf(value);
            var multiValue = MultiArray[index % 3];
            PlayerPrefs.SetInt("LotteryCurrentMulti", multiValue);
            ChangeMultiButton.GetComponent<Image>().sprite = ChangeMultiBtn_NormalSprites[index];
            ChangeMultiButton.spriteState = new SpriteState
            {
                pressedSprite = ChangeMultiBtn_PressedSprites[index]
            };
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        }
    }
    List<int> _lotteryBetHistory;
    /// <summary>
    /// Created on first read so RecordBetHistory can Clear and Add without a null check.
    /// </summary>
    List<int> Lottery_BetHistory
    {
        get
        {
            if (_lotteryBetHistory == null)
            {
                _lotteryBetHistory = new List<int>();
            }
            return _lotteryBetHistory;
        }
        set
        {
            _lotteryBetHistory = value;
        }
    }
    /// <summary>
    /// Reads the backing field directly so that checking never creates the list. It is true only if
    /// some recorded bet is non-zero: [0,0,3,0,0,0] gives true, while all zeros or no record gives
    /// false. It enables ContinueButton.
    /// </summary>
    bool HasBetHistory
    {
        get
        {
            if (_lotteryBetHistory == null)
            {
                return false;
            }
            bool hasData = false;
            foreach (var item in _lotteryBetHistory)
            {
                if (item != 0)
                {
                    hasData = true;
                    break;
                }
            }
            return hasData;
        }
    }

    /// <summary>
    /// Saves the clip that was playing before the lottery music so OnReturnButtonClicked can
    /// restore it. It then registers events and starts polling.
    /// </summary>
    void Start()
    {
        IsActive = true;
        Instance = this;
        Screen.sleepTimeout = -1;//長亮
        SoundControler.Instance.BeforeAudioClip = SoundControler.Instance.transform.GetComponent<AudioSource>().clip;
        SoundControler.Instance.PlaySound(SoundTypeEnum.EveryTimeHappy);
        RegisterEvent();
        StartCoroutine(UpdatePageInfo());
        // Reads the saved multiplier and writes it back only to run the setter, which puts the
        // matching sprites on the button; this also plays a click sound.
        LotteryCurrentMulti = LotteryCurrentMulti;
        CurrentMoney = Global.Instance.PlayerInfo.money;
        // Removing before adding keeps the handler registered once even if Start runs after
        // another subscription.
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
        ContinueButton.interactable = HasBetHistory;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
        Utility.ReportPlayerBehavior(ReportBehavior.LotteryBert_1, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary>
    /// IsInTable decides in OnReturnButtonClicked whether returning leaves for the main page or
    /// just closes this overlay.
    /// </summary>
    public void SetPreScene(bool isroom)
    {
        IsInTable = isroom;
        SoundControler.Instance.IsFishingMiniGame = true;
    }

    /// <summary>
    /// Undoes the subscriptions made in Start. BeforeAudioClip is cleared so that no later return
    /// restores a clip belonging to this dialog.
    /// </summary>
    void OnDestroy()
    {
        IsActive = false;
        Instance = null;
        Dispose();
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        SoundControler.Instance.BeforeAudioClip = null;
    }

    /// <summary>
    /// The horn queue is ticked every frame because its delays are counted down in frame time.
    /// </summary>
    void Update()
    {
        CheckHornDelayQueue();
        if (Utility.IsPressedEscKey)
        {
            OnReturnButtonClicked();
        }
    }

    /// <summary>
    /// _isInRoom is later used to decide whether an addiction prompt sets NeedAddictionRealName.
    /// The info request gives fresh data without waiting for the one-second poll.
    /// </summary>
    public void SetData(bool isInRoom)
    {
        _isInRoom = isInRoom;
        GetEveryColorInfo();
    }

    public static Lottery Instance;

    /// <summary>
    /// Same remove-then-add pattern as Start. Both paths may subscribe, and the removal keeps it to
    /// a single handler.
    /// </summary>
    protected override void OnCreate()
    {
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
    }

    protected override void OnDispose()
    {
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
    }

    void OnPlayerInfoChanged()
    {
        CurrentMoney = Global.Instance.PlayerInfo.money;
    }

    /// <summary>
    /// 1 → 5 → 10
    /// </summary>
    public void OnChangeMultiButtonClicked()
    {
        // A saved value outside 1, 5 and 10 hits the default branch and is left unchanged.
        switch (LotteryCurrentMulti)
        {
            case 1:
                LotteryCurrentMulti = 5;
                break;
            case 5:
                LotteryCurrentMulti = 10;
                break;
            case 10:
                LotteryCurrentMulti = 1;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Queues the first-pay dialog only when dayFirst is set, then preferential recharge and the
    /// shop. YeildShowPayDialog shows them one after another.
    /// </summary>
    public void OnReChargeButtonClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        var dialogTypes = new List<LotteryDialog.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            dialogTypes.Add(LotteryDialog.PrefabTypeEnum.FirstPay);
        }
        dialogTypes.Add(LotteryDialog.PrefabTypeEnum.PreferentialRecharge);
        dialogTypes.Add(LotteryDialog.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(dialogTypes));
        Utility.ReportPlayerBehaviorNew(ReportBehavior.Lottery_PayStart, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// type is the zero-based button index, and the server bet type is type + 1. Four pages share
    /// LotteryBetInRoom, three have their own request, and every other page, including the
    /// lottery's own page, bets out of room. Balance and numbers are not changed here; they change
    /// only in onPlayerColorMulti.
    /// </summary>
    public void OnBetButtonClicked(int type)
    {
        if (IsRandowmShowing)
        {
            return;
        }
        switch (SceneControler.CurrentPage)
        {
            case SceneControler.PageEnum.PVPGame://BigWar
            case SceneControler.PageEnum.GrandPVP:
                LotteryBetInRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.GamePage://寶箱玩法
                LotteryBetInRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.BoomHappyGame://BrandFish
                LotteryBetInRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.GolderFinger://GFF
                LotteryBetInRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.BullFight:
                LotteryBetBullFightRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.RBWar:
                LotteryBetRBWarRoom(type + 1, LotteryCurrentMulti);
                break;
            case SceneControler.PageEnum.SlotMachine:
                LotteryBetSlotMachineRoom(type + 1, LotteryCurrentMulti);
                break;
            default:
                LotteryBetOutOfRoom(type + 1, LotteryCurrentMulti);
                break;
        }
    }

    public void OnTrendButtonClicked()
    {
        LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.LotteryTrend);
    }

    public void OnRankListButtonClicked()
    {//该页要统计数量
        LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.LotteryRankList);
        Utility.ReportPlayerBehaviorNew(ReportBehavior.Lottery_ReadRankingRank, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Sends last round's per-type bets as a JSON array in DisplayNumbers order, such as
    /// [0,2,0,0,5,0], through the request matching the current page.
    /// </summary>
    public void OnContinueButtonClicked()
    {
        if (IsRandowmShowing)
        {
            return;
        }
        if (HasBetHistory)
        {
            var followBetInfo = Newtonsoft.Json.JsonConvert.SerializeObject(Lottery_BetHistory);
            switch (SceneControler.CurrentPage)
            {
                case SceneControler.PageEnum.PVPGame://BigWar
                case SceneControler.PageEnum.GrandPVP:
                    ContinueBetInRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.GamePage://寶箱玩法
                    ContinueBetInRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.BoomHappyGame://BrandFish
                    ContinueBetInRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.GolderFinger://GFF
                    ContinueBetInRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.BullFight:
                    ContinueBetBullFightRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.RBWar:
                    ContinueBetRBWarRoom(followBetInfo);
                    break;
                case SceneControler.PageEnum.SlotMachine:
                    ContinueBetSlotMachineRoom(followBetInfo);
                    break;
                default:
                    ContinueBetOutOfRoom(followBetInfo);
                    break;
            }
        }
    }

    /// <summary>
    /// type is the zero-based drawn index. The flag is raised first so polling and bets pause. Old
    /// highlights are cleared before the card animations run in sequence, and the winner is marked
    /// only after the card settles.
    /// </summary>
    public IEnumerator RandomShow(int type)
    {
        IsRandowmShowing = true;
        foreach (var item in Targets)
        {
            item.ZoomIn();
            item.IsLastReward = false;
        }
        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(Card.ZoomOut());
        yield return StartCoroutine(Card.RandomShow(type));
        yield return StartCoroutine(Card.ZoomIn());
        Targets[type].IsLastReward = true;
        foreach (var item in Targets)
        {
            item.ZoomOut();
        }
        yield return new WaitForSeconds(0.3f);
        if (_reward != null)
        {
            // The camera is set on the loaded prefab before Instantiate so the copy starts with
            // it.
            GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
            winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
            _winAnimation = Instantiate(winAnimationPrefeb);
            yield return StartCoroutine(_winAnimation.GetComponent<LotteryWinAnimation>().Show(_reward.Value.ToString()));
            Destroy(_winAnimation);
            // Credited only after the win animation ends, then cleared so the same reward cannot
            // be added twice.
            CurrentMoney += _reward.Value;
            _reward = null;
            _winAnimation = null;
        }
        IsRandowmShowing = false;
    }

    /// <summary>
    /// When the lottery is its own page and was not opened from a table, it transitions to the main
    /// page and drops any win animation still alive. Otherwise it is an overlay: it destroys itself
    /// and resumes the background clip saved in Start.
    /// </summary>
    public void OnReturnButtonClicked()
    {
        if (SceneControler.CurrentPage == SceneControler.PageEnum.Lottery && IsInTable == false)
        {
            Transform obj = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.SceneTransition);
            obj.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
            if (_winAnimation != null)
            {
                Destroy(_winAnimation);
                _winAnimation = null;
            }
        }
        else
        {
            SoundControler.Instance.IsFishingMiniGame = false;
            Destroy(gameObject);
            if (SoundControler.Instance.BeforeAudioClip != null)
            {
                var obj = SoundControler.Instance.transform;
                obj.GetComponent<AudioSource>().clip = SoundControler.Instance.BeforeAudioClip;
                obj.GetComponent<AudioSource>().Play();
                SoundControler.Instance.BeforeAudioClip = null;
            }
        }

    }

    /// <summary>
    /// Requests round state once per second for as long as the component lives, skipping requests
    /// while the reveal runs.
    /// </summary>
    private IEnumerator UpdatePageInfo()
    {
        while (true)
        {
            if (!IsRandowmShowing)
            {
                GetEveryColorInfo();
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Labels refresh on every reply. Per-type bets, CurrentBet and the countdown are seeded only
    /// while CountDownText is still empty, that is before any countdown tick has written to it;
    /// afterwards pushes keep them current.
    /// </summary>
    protected override void onGetEveryColorInfo(JsonObject json)
    {
        if (IsRandowmShowing)
        {
            return;
        }
        var info = Newtonsoft.Json.JsonConvert.DeserializeObject<LotteryRoomInfo>(json["everyCache"].ToString());
        if (info != null)
        {
            PreRewardText.text = Utility.ConvertNumber2String(info.lastCoin);
            CurrentPeopleAccountText.text = info.userCount.ToString();
            CurrentBetAccountText.text = Utility.ConvertNumber2String(info.colorCoin);
            // Only sets the flag; clearing other targets' flags happens in RandomShow.
            Targets[info.lastCard].IsLastReward = true;

            if (string.IsNullOrEmpty(CountDownText.text))
            {
                int tempBet = 0;
                // Starts at 1, so colorMulti[0] is ignored. For example, [x,1,0,2,0,0,0] shows 1
                // and 2 in slots 0 and 2, and CurrentBet becomes 3 * 20000 = 60000.
                for (int i = 1; i < info.colorMulti.Count; i++)
                {
                    DisplayNumbers[i - 1].Number = info.colorMulti[i];
                    tempBet += info.colorMulti[i];
                }
                CurrentBet = tempBet * 20000;
                CountDown(info.timer);
            }
        }
    }

    /// <summary>
    /// time is in milliseconds. The tween runs from time to 0 over time/1000 seconds, so 15000
    /// counts from 15 to 0. The earlier tween is cancelled first so two countdowns do not write the
    /// same label.
    /// </summary>
    private void CountDown(int time)
    {
        LeanTween.cancel(CountDownText.gameObject);
        LeanTween.value(CountDownText.gameObject, v =>
        {
            // v is milliseconds, and flooring v/1000 shows whole seconds, so 14999 shows 14.
            CountDownText.text = string.Format(Word.LotteryCountDown, Mathf.FloorToInt(v / 1000));
        }, time, 0, time / 1000f);
    }

    /// <summary>
    /// Handles round end. RecordBetHistory must run before the numbers are zeroed; in the other
    /// order the history would be all zeros and continue would stay disabled.
    /// </summary>
    protected override void onColorBalance(JsonObject json)
    {
        int last = Convert.ToInt32(json["lastCard"].ToString());
        int time = Convert.ToInt32(json["timer"].ToString());
        StartCoroutine(RandomShow(last));
        CountDown(time);
        RecordBetHistory();
        foreach (var item in DisplayNumbers)
        {
            item.Number = 0;
        }
        CurrentBet = 0;
        ContinueButton.interactable = HasBetHistory;
    }

    /// <summary>
    /// Stores only this player's reward. RandomShow credits it after the win animation.
    /// </summary>
    protected override void onPlayerColorReward(JsonObject json)
    {
        int uidReward = Convert.ToInt32(json["uid"].ToString());
        if (uidReward == Global.Instance.UID)
        {
            _reward = Convert.ToInt64(json["total"].ToString());
        }
    }

    /// <summary>
    /// The push arrives for every bettor and only this uid's push is applied. money replaces the
    /// local balance, modify is added to the bet total, and the type's shown number is replaced by
    /// multi, not added to. Continue is disabled after a manual bet.
    /// </summary>
    protected override void onPlayerColorMulti(JsonObject json)
    {
        PlayerColorMulti pcm = Newtonsoft.Json.JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
        if (pcm.uid == Global.Instance.UID)
        {
            SoundControler.Instance.PlayMiniGameRoomSound(BetSounds[pcm.type - 1]);
            CurrentMoney = pcm.money;
            CurrentBet += pcm.modify;
            ContinueButton.interactable = false;
            DisplayNumbers[pcm.type - 1].Number = pcm.multi;
            Utility.ReportPlayerBehavior(ReportBehavior.LotteryBert_2, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    /// <summary>
    /// History index i holds type i + 1, the same layout OnContinueButtonClicked serializes.
    /// </summary>
    private void RecordBetHistory()
    {
        Lottery_BetHistory.Clear();
        foreach (var item in DisplayNumbers)
        {
            Lottery_BetHistory.Add(item.Number);
        }
    }

    /// <summary>
    /// 广播接口
    /// </summary>
    /// <param name="json"></param>
    protected override void onWorldHornChat(JsonObject json)
    {
        // Priority messages wait in the queue until their delay runs out. All others go to the
        // loudspeaker at once.
        var info = Newtonsoft.Json.JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (info != null)
        {
            if (info.priority)
            {
                if (_hornDelayQueue == null)
                {
                    _hornDelayQueue = new List<HornChatInfo>();
                }
                _hornDelayQueue.Add(info);
            }
            else
            {
                LoudSpeakerInsance.PushMessage(info.message);
            }
        }
    }

    /// <summary>
    /// Due items are collected with FindAll before any are removed, because removing from the list
    /// inside its own foreach would throw.
    /// </summary>
    private void CheckHornDelayQueue()
    {
        if (_hornDelayQueue != null && _hornDelayQueue.Count > 0)
        {
            foreach (var item in _hornDelayQueue)
            {
                // deltaTime is in seconds, so it is scaled to milliseconds. At 60 fps a delay of
                // 3000 reaches zero after about 180 frames.
                item.delayTime -= (long)(Time.deltaTime * 1000);
            }

            var triggerHorns = _hornDelayQueue.FindAll(obj => obj.delayTime <= 0);
            foreach (var item in triggerHorns)
            {
                LoudSpeakerInsance.PushMessage(item.message);
                _hornDelayQueue.Remove(item);
            }
        }
    }

    /// <summary>
    /// Only error replies are handled. Gold and VIP shortfalls open pay dialogs, and the two
    /// addiction codes offer the addiction dialog. Any other code shows a message that starts as
    /// the generic unknown-error text with the code and is replaced for the listed codes.
    /// </summary>
    protected override void LotteryBetCallBack(JsonObject json)
    {
        S_CallBackPacketHeader result = Newtonsoft.Json.JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (result.error)
        {
            if (result.code == (int)ServerErrorCode.GOLD_NOT_ENOUGH)
            {
                GetBrokenSafePay(true, true);
            }
            else if (result.code == (int)ServerErrorCode.VIP_IS_NOT_ENOUGH)
            {
                LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.VIPQuickPay);
            }
            else if (result.code == (int)ServerErrorCode.PLAYER_ADDITION_MINORS)
            {
                MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                {
                    if (isOK)
                    {
                        LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.Addiction);
                        // Equals !_isInRoom, so real-name is flagged only when the lottery was not
                        // opened in a room.
                        Global.Instance.NeedAddictionRealName = true && (!_isInRoom);
                    }
                });
            }
            else if (result.code == (int)ServerErrorCode.PLAYER_ADDITION_VISITOR)
            {
                // A playTime of 0 falls back to the generic addiction tip; otherwise playTime is
                // formatted into the time-out text.
                var tipText = result.playTime == 0 ? Word.AddictionTips : String.Format(Word.MiniGameAddictionTimeOut, result.playTime);
                MessageBox.ShowDialog(tipText, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                {
                    if (isOK)
                    {
                        LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.Addiction);
                        Global.Instance.NeedAddictionRealName = true && (!_isInRoom);
                    }
                });
            }
            else
            {
                string msg = string.Format(Word.UNKNOWN_ERROR, result.code);

                switch ((ServerErrorCode)result.code)
                {
                    case (ServerErrorCode.FA_ERROR_PARAMS):
                        msg = Word.FA_ERROR_PARAMSL;
                        break;
                    case ServerErrorCode.PLAYER_NOT_LOGIN:
                        msg = Word.PLAYER_NOT_LOGIN;
                        break;
                    case ServerErrorCode.FA_YOU_CAN_NOT_MAX:
                        msg = Word.FA_YOU_CAN_NOT_MAX;
                        break;
                    case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                        // This code is the one case where the server's own text is shown.
                        msg = result.msg;
                        break;
                    default:
                        break;
                }
                MessageBox.ShowDialog(msg);
            }
        }
    }

    /// <summary>
    /// Applies a repeat bet for this player. multiArray follows colorMulti's layout, so its index 0
    /// is skipped.
    /// </summary>
    protected override void onPlayerColorMultiContinue(JsonObject json)
    {
        S_PlayerColorMultiContinue pcmc = Newtonsoft.Json.JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
        if (pcmc.uid == Global.Instance.UID)
        {
            CurrentMoney = pcmc.money;
            CurrentBet += pcmc.modify;
            ContinueButton.interactable = false;
            for (int i = 1; i < pcmc.multiArray.Count; i++)
            {
                DisplayNumbers[i - 1].Number = pcmc.multiArray[i];
            }
        }
    }

    /// <summary>
    /// All three handled states dispose the proxy and hide loading before asking the player.
    /// Disconnected offers main page or login, while both kick states offer only login. Other
    /// states are ignored.
    /// </summary>
    private void NetWorkStateChanged(Pomelo.DotNetClient.NetWorkState state)
    {
        UniRx.MainThreadDispatcher.Post(() =>
        {
            if (state == Pomelo.DotNetClient.NetWorkState.Disconnected)
            {
                // A lost connection tears down the proxy and hides loading before asking
                // the player where to go. The Post moves the handler onto Unity's main thread,
                // because these events may arrive on a socket thread.
                ServerProxy.Dispose();
                Loading.Hidden();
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
            else if (state == Pomelo.DotNetClient.NetWorkState.Kick)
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
            else if (state == Pomelo.DotNetClient.NetWorkState.KickByServer)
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

    /// <summary>
    /// Shows each dialog in turn and waits until it closes. It stops early when the player has paid
    /// or when the dialog's loading time-out handler has fired. A null list ends at once.
    /// </summary>
    public IEnumerator YeildShowPayDialog(List<LotteryDialog.PrefabTypeEnum> dialogTypes)
    {
        if (dialogTypes == null)
        {
            yield break;
        }
        bool needBreak = false;
        foreach (var item in dialogTypes)
        {
            var trans = LotteryDialog.Instance.Spwan(item);
            var dialog = trans.GetComponent<DialogBase>();
            // The delegate captures needBreak, so a time-out raised while the dialog shows is seen
            // after the wait loop.
            dialog.CrazyLoadingTimeOutHandler = delegate ()
            {
                needBreak = true;
            };
            while (dialog.IsShowing)
            {
                yield return null;
            }
            if (needBreak)
            {
                yield break;
            }
            if (dialog.HasPay)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// Replies with gameType false are ignored. Otherwise the quick-pay dialog is spawned and given
    /// the reply.
    /// </summary>
    protected override void onGetBrokenSafePay(JsonObject json)
    {
        S_BorkenSafePayInfo info = Newtonsoft.Json.JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        if (!info.gameType)
        {
            return;
        }
        var messageText = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.GoldQuickPay);
        messageText.GetComponent<GoldQuickPay>().SetData(info);
    }

    /// <summary>
    /// The delayed call is tied to the message's own object, and the message is despawned after 2
    /// seconds.
    /// </summary>
    public void ShowMessageText(string message)
    {
        var messageText = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.MessageText);
        messageText.GetComponent<MessageText>().Show(message);
        LeanTween.delayedCall(messageText.gameObject, 2, () =>
        {
            LotteryDialog.Instance.DeSpwan(messageText);
        });
    }

}

/// <summary>
/// Entry button that shows mm:ss until the next draw and opens the Lottery prefab.
/// </summary>
public class LotteryButton : WorldBehaviour
{
    public Text LotteryText;

    /// <summary>
    /// LotteryCountDownTime is seconds left. A timestamp of -1 means the countdown has not started
    /// yet.
    /// </summary>
    private float LotteryCountDownTime;
    private float LotteryCountDownTimeStamp = -1;

    // Use this for initialization
    void Start()
    {
        RegisterEvent();
        GetEveryColorInfo();
    }

    void OnDestroy()
    {
        Dispose();
    }

    protected override void onGetEveryColorInfo(JsonObject json)
    {
        var info = Newtonsoft.Json.JsonConvert.DeserializeObject<LotteryRoomInfo>(json["everyCache"].ToString());
        if (info != null)
        {
            // The server timer is in milliseconds, so 90500 becomes 90.5 seconds.
            LotteryCountDownTime = info.timer / 1000.0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        LotteryCountDown();
    }


    /// <summary>
    /// Uses realtimeSinceStartup, so timeScale does not slow it. Each frame subtracts the time
    /// elapsed since the previous frame. For example, 90.5 shows "01:30". On the first call the
    /// stamp is set to now, so nothing is subtracted.
    /// </summary>
    void LotteryCountDown()
    {
        if (LotteryCountDownTimeStamp <= 0)
        {
            LotteryCountDownTimeStamp = Time.realtimeSinceStartup;
        }

        float countDown = Time.realtimeSinceStartup - LotteryCountDownTimeStamp;
        float realTime = LotteryCountDownTime - countDown;

        if (realTime > 0)
        {
            LotteryText.text = string.Format("{0:d2}:{1:d2}", (int)realTime / 60, (int)realTime % 60);
        }
        else
        {
            LotteryText.text = string.Format("{0:d2}:{1:d2}", 0, 0);
            // Remaining time is stored even when negative, so this is true only on the frame that
            // crosses zero, and one refresh is requested per expiry.
            if (LotteryCountDownTime > 0 && realTime <= 0)
            {
                GetEveryColorInfo();
            }
        }
        LotteryCountDownTime = realTime;
        LotteryCountDownTimeStamp = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Opens the lottery only when the noble gate passes, loading the prefab from Resources and
    /// setting its camera before instantiating.
    /// </summary>
    public void OnLotteryButtonClicked()
    {
        if (!CheckNobileGift())
        {
            return;
        }
        GameObject lottrery = Resources.Load("Lottery") as GameObject;
        lottrery.GetComponent<Canvas>().worldCamera = Camera.main;
        GameObject lotteryInstance = Instantiate(lottrery, Vector3.zero, Quaternion.identity) as GameObject;
    }


    /// <summary>
    /// Passes when vip_level is at least CasinoVIPLimit. Otherwise it spawns a VIP quick-pay dialog
    /// on every factory that currently exists and returns false.
    /// </summary>
    bool CheckVIP()
    {
        if (Global.Instance.PlayerInfo.vip_level >= Global.Instance.CasinoVIPLimit)
        {
            return true;
        }

        if (BullFightFactory.Instance != null)
        {
            BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.VIPQuickPay);
        }

        if (LotteryDialog.Instance != null)
        {
            LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.VIPQuickPay);
        }

        if (SlotMachineFactory.Instance != null)
        {
            SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.VIPQuickPay);
        }

        if (RBWarFactory.Instance != null)
        {
            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.VIPQuickPay);
        }
        if (CenterWarFactory.Instance != null)
        {
            CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.VIPQuickPay);
        }

        if (DialogFactory.Instance != null)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.VIPQuickPay);
        }
        return false;
    }

    /// <summary>
    /// Passes for nobles or when IsAnyDoorWork is false. Otherwise every existing factory spawns
    /// its noble gift dialog and the click is refused.
    /// </summary>
    bool CheckNobileGift()
    {
        if (Global.Instance.PlayerInfo.isNoble || !IsAnyDoorWork)
        {
            return true;
        }
        if (BullFightFactory.Instance != null)
        {
            BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.NobleGift);
        }
        if (LotteryDialog.Instance != null)
        {
            LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.NobleGift);
        }
        if (SlotMachineFactory.Instance != null)
        {
            SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.NobleGift);
        }
        if (RBWarFactory.Instance != null)
        {
            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.NobleGift);
        }
        if (CenterWarFactory.Instance != null)
        {
            CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.NobleGift);
        }
        if (DialogFactory.Instance != null)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NobleGift);
        }
        return false;
    }

    /// <summary>
    /// Asks Utility only for the five listed pages. Any other page gives false, so the noble gate
    /// passes there.
    /// </summary>
    bool IsAnyDoorWork
    {
        get
        {
            bool isAnyDoorWork = false;
            if (SceneControler.CurrentPage == SceneControler.PageEnum.BullFight)
            {
                isAnyDoorWork = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.Bullfight);
            }
            else if (SceneControler.CurrentPage == SceneControler.PageEnum.SlotMachine)
            {
                isAnyDoorWork = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.SlotMachine);
            }
            else if (SceneControler.CurrentPage == SceneControler.PageEnum.WaterSlotMachine)
            {
                isAnyDoorWork = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.WaterSlotMachine);
            }
            else if (SceneControler.CurrentPage == SceneControler.PageEnum.RBWar)
            {
                isAnyDoorWork = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.RBWar);
            }
            else if (SceneControler.CurrentPage == SceneControler.PageEnum.CenterWar)
            {
                isAnyDoorWork = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.CenterWar);
            }
            return isAnyDoorWork;
        }
    }

    /// <summary>
    /// Empty overrides, so these notifications have no effect on the button.
    /// </summary>
    protected override void onShakeBalancePlayer(JsonObject json) { }
    protected override void onBullBalancePlayerOutSide(JsonObject json) { }
    protected override void onDiceBalancePlayer(JsonObject json) { }
    protected override void onPlayerSysReward(JsonObject json) { }
    protected override void onBlackBalancePlayer(JsonObject json) { }
    protected override void onMiniBalancePlayer(JsonObject json) { }
    protected override void onWorldWarningNotify(JsonObject json) { }
    protected override void onSysMailReceived(JsonObject json) { }

}

/// <summary>
/// Filled from the everyCache JSON. timer is in milliseconds, lastCard indexes Targets, and
/// colorMulti's index 0 is not read by this code.
/// </summary>
public class LotteryRoomInfo
{
    public long lastCoin;
    public int lastCard;
    public List<int> colorMulti;
    public long colorCoin;
    public int userCount;
    public int timer;
}

public class S_LotteryRankItem
{
    public string nickname;
    public long total;
    public int rank;
}

/// <summary>
/// type is the one-based bet type. modify is the change added to CurrentBet, money is the new
/// balance, and multi is the new shown number for that type.
/// </summary>
public class PlayerColorMulti
{
    public int uid;
    public long modify;
    public long money;
    public int type;
    public int multi;
}

/// <summary>
/// multiArray has colorMulti's layout, with readers starting at index 1.
/// </summary>
public class S_PlayerColorMultiContinue
{
    public int uid;
    public long modify;
    public long money;
    public List<int> multiArray;
}
