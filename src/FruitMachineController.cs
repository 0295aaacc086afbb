/*
 * Runs a fruit-machine mini game: the player stacks chips on BetItems, a round request goes to the
 * server, and the reply is played back as a marquee spin plus any special-award animation before
 * the win is shown as Reward. Two balances are kept. RealMoney follows the server's figure, while
 * Money is the displayed balance; it drops locally as chips are placed and snaps back to RealMoney
 * whenever State is set to Default. The State and Reward setters carry most side effects, turning
 * the bet, compare and start buttons on or off, so the order of assignments in the coroutines
 * matters. After a win the player can collect it, gamble it in a big/small dice comparison, or let
 * hang-up mode restart rounds on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Pomelo.DotNetClient;
using SimpleJson;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class FruitMachineController : WorldBehaviour
{
    /// <summary>
    /// Marquee labels indexed by position 0–23, matching the 24 slots that History.PreIndex is
    /// drawn from. RecordHistoryList uses normalId as the index when a round has no special award.
    /// </summary>
    private readonly string[] names = new[]
    {
        "橘子", "铃铛", "BARx50",
        "BARx100", "苹果", "苹果x2", "芒果", "西瓜", "西瓜x2",
        "Luck", "苹果", "橘子x2", "橘子",
        "铃铛", "77x2", "77", "苹果", "芒果x2", "芒果",
        "星星", "星星x2", "LUCK", "苹果", "铃铛x2"
    };

    /// <summary>
    /// Titles indexed by SpecialType value: EatPoints = 0 picks the first entry and CatTransformed
    /// = 8 the ninth, so the array has to keep the enum's order.
    /// </summary>
    private readonly string[] SpecialName = new[]
    {
        "通吃", "大三元", "小四喜", "小三元", "开火车",
        "小满贯", "大满贯", "送灯", "小猫变身"
    };

    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null while no machine is loaded.
    /// </summary>
    public static FruitMachineController Instance;

    public Button ChangeMultiButton;

    public List<Sprite> NormalMultiSprite;
    public List<Sprite> PressMultiSprite;

    public Button StartButton;

    public List<Sprite> NormalStartSprite;
    public List<Sprite> PressStartSprite;
    public SetNumberTools SelfMoney;
    public SetNumberTools RewardMoney;

    /// <summary>
    /// Coin value of one chip, taken from config.multi; every chip count is multiplied by it to get
    /// money. It stays zero until the config callback arrives.
    /// </summary>
    private int OneMultiMoney;

    /// <summary>
    /// 最多下注次数
    /// </summary>

    public readonly int LimitBetCount = 100;

    /// <summary>
    /// 移动金额的步长
    /// </summary>
    public readonly int MoveOnceCount = 10000;

    /// <summary>
    /// Chooses between the table and main-page server requests, and decides how quitting leaves the
    /// screen.
    /// </summary>
    private bool IsinTable { get; set; }
    private SceneControler.PageEnum PreScene { get; set; }

    //马车
    public FruitMarqueeControl marqueeControl;

    //比倍 赔付的值
    public Text GuessFirst;

    public Text GuessSecond;
    public FruitMachineHistory History;
    public GameObject DarkMask;
    public List<SetNumberTools> BetItems;
    private const int LightItemCount = 5;
    private const int ShortLightItemCount = 1;
    private const float SpaceTime = 0.02f;

    public GameObject LuckNunWin;
    public GameObject LuckNunLoss;
    public ChangeButtonState BetButtonState;
    public ChangeButtonState CompareButtonState;
    public LampController LampState;
    public GameObject _Parent;
    /// <summary>
    /// Null until onGetFruitsConfig runs; the bet and start handlers return early while it is null.
    /// </summary>
    private S_FruitMachineConfig config;
    private int curmulti;

    /// <summary>
    /// Chips added per bet click. The setter looks the value up in MultiList and uses index % 5 to
    /// pick the button sprites, so the value must be one of MultiList's entries and both sprite
    /// lists need five entries. Every assignment also plays a click sound.
    /// </summary>
    public int CurMulti
    {
        get { return curmulti; }
        set
        {
            curmulti = value;
            var index = MultiList.IndexOf(value);
            ChangeMultiButton.GetComponent<Image>().sprite = NormalMultiSprite[index % 5];
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = PressMultiSprite[index % 5];
            ChangeMultiButton.spriteState = spriteState;
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        }
    }

    private FruitMachineController.StartBtnState StartState;

    /// <summary>
    /// The enum value is the sprite index: Start uses entry 0, GetScore entry 1 and HangUp entry 2
    /// of both sprite lists. The pressed sprite also serves as the disabled sprite.
    /// </summary>
    public FruitMachineController.StartBtnState StartButtonStae
    {
        get { return StartState; }
        set
        {
            StartState = value;
            StartButton.GetComponent<Image>().sprite = NormalStartSprite[(int)value];
            SpriteState spriteState = new SpriteState();
            spriteState.pressedSprite = PressStartSprite[(int)value];
            spriteState.disabledSprite = PressStartSprite[(int)value];
            StartButton.spriteState = spriteState;
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        }
    }

    public enum StartBtnState
    {
        Start,
        GetScore,
        HangUp
    }

    private List<int> multiList;
    /// <summary>
    /// Chip steps cycled by OnChangeMultiClick, in the order 1, 5, 10, 20, 100.
    /// </summary>
    public List<int> MultiList = new List<int> { 1, 5, 10, 20, 100 };
    private Coroutine InitCoroutine;

    private List<HistoryInfo> history = new List<HistoryInfo>();

    /// <summary>
    /// Recreates the list if it was set to null, so callers never get null.
    /// </summary>
    public List<HistoryInfo> Historys
    {
        get
        {
            if (null == history)
            {
                history = new List<HistoryInfo>();
            }

            return history;
        }
        set { history = value; }
    }

    private long _money;

    /// <summary>
    /// Displayed balance. An unchanged value is ignored, so the counter animation is only
    /// retargeted on a real change.
    /// </summary>
    public long Money
    {
        get { return _money; }
        set
        {
            if (_money == value)
            {
                return;
            }

            _money = value;
            if (null != SelfMoney)
            {
                SelfMoney.SetTargetNumber(value);
            }
        }
    }

    /// <summary>
    /// Balance as last reported by the server or PlayerInfo. Money is reset to it on State =
    /// Default and when winnings are collected.
    /// </summary>
    private long realmoney;

    public long RealMoney
    {
        get { return realmoney; }
        set { realmoney = value; }
    }

    private long _reward;

    /// <summary>
    /// Pending winnings not yet added to Money. TriggerEffect runs only when the new value is
    /// larger than the old one, so that comparison happens before _reward is overwritten. The
    /// compare button is enabled only outside hang-up, outside GameStart and Compare, and with a
    /// positive reward, so callers set State before Reward. StartBalance sets Complete first, which
    /// lets a win of 3000 enable comparison at once.
    /// </summary>
    public long Reward
    {
        get { return _reward; }
        set
        {
            if (value > _reward)
            {
                RewardMoney.TriggerEffect();
            }

            _reward = value;
            RewardMoney.SetTargetNumber(_reward);

            if (value > 0 && !HangUp)
            {
                StartButtonStae = StartBtnState.GetScore;
            }

            // Reward was just assigned, so this branch runs when the GetScore button is left with
            // nothing to collect.
            if (StartButtonStae == StartBtnState.GetScore && Reward <= 0)
            {
                marqueeControl.SetFruitHight();
            }

            if (HangUp)
            {
                CompareButtonState.SetState(false);
            }
            else
            {
                CompareButtonState.SetState(this.State != GameState.GameStart && State != GameState.Compare && Reward > 0);
            }
        }
    }

    private bool hangup;

    /// <summary>
    /// Turning hang-up on disables the bet and compare buttons and shows the HangUp start sprite.
    /// Turning it off only restores the Start sprite and leaves the buttons as they were.
    /// </summary>
    public bool HangUp
    {
        get { return hangup; }
        set
        {
            hangup = value;
            if (value)
            {
                BetButtonState.SetState(false);
                CompareButtonState.SetState(false);
            }

            if (value)
            {
                StartButtonStae = StartBtnState.HangUp;
            }
            else
            {
                StartButtonStae = StartBtnState.Start;
            }
        }
    }

    private Transform MiniCatEffect { get; set; }

    /// <summary>
    /// Handlers are removed with -= before += so a repeated Start does not attach them twice.
    /// Random.Range with ints excludes the upper bound, so the initial marquee position is 0–23.
    /// </summary>
    private void Start()
    {
        Application.targetFrameRate = ConfigManager.GameConfig.targetHighFrameRate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Instance = this;
        RegisterEvent();
        SoundControler.Instance.PlaySound(SoundTypeEnum.Fruit_Main);
        RealMoney = Global.Instance.PlayerInfo.money;
        Money = RealMoney;
        Reward = 0;
        History.PreIndex = Random.Range(0, 24);
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
        // Requests the config; until onGetFruitsConfig answers, config stays null and betting is
        // blocked.
        GetFruitMachineConfig();
        InitCoroutine = StartCoroutine(InitAnimation());
    }

    /// <summary>
    /// Intro show: slam lamps, a grand-slam marquee run for about five seconds, then the board goes
    /// dark with the starting slot selected. OnBetButtonClick can stop this early, and it then
    /// repeats the last two steps itself.
    /// </summary>
    private IEnumerator InitAnimation()
    {
        LampState.SetLampState(LampController.LampState.SlamLamp);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(marqueeControl.TriggerGrandSlam());
        yield return new WaitForSeconds(5f);
        marqueeControl.OnDarkLightFunc();
        LampState.CloseLamp();
        marqueeControl.MarqueeItems[History.PreIndex].SetSeletedState(0);
    }

    /// <summary>
    /// Records whether the machine is opened inside a table. The flag also routes server calls and
    /// decides how quitting works.
    /// </summary>
    public void SetPreInfo(bool isRoom)
    {
        IsinTable = isRoom;
        SoundControler.Instance.IsFishingMiniGame = true;
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    private void ResetState()
    {
        // Returns the board to its idle look. It clears the comparison, reward and special type,
        // restores Money from realmoney (undoing chips deducted locally) and re-enables betting.
        // It runs every time State is set to Default, including repeat assignments.
        // StopAllCoroutines at the end also halts the intro, a running balance playback and the
        // cat animation.
        MaxCompareMoney = 0;
        LuckNunWin.SetActive(false);
        LuckNunLoss.SetActive(false);
        GuessFirst.text = 0.ToString();
        GuessSecond.text = 0.ToString();
        RewardType = SpecialType.Normal;
        Reward = 0;
        Money = realmoney;
        LampState.CloseLamp();
        if (!HangUp)
        {
            StartButtonStae = StartBtnState.Start;
        }

        if (MiniCatEffect != null)
        {
            FriutMachineFactory.Instance.DeSpawn(MiniCatEffect);
        }

        if (!BetButtonState.IsAble)
        {
            BetButtonState.SetState(true);
        }

        // The cat animation made the landing slot's icon transparent. History.PreIndex was set to
        // that slot at the end of StartBalance, so this restores the icon's alpha.
        if (CatCoroutine != null)
        {
            Transform icon = VisualTreeHelper.FindChild(marqueeControl.MarqueeItems[History.PreIndex].transform, "Icon");
            icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            CatCoroutine = null;
        }

        StopAllCoroutines();
    }

    /// <summary>
    /// Applies the change in PlayerInfo.money to the display as a delta; for example, 1000 to 1500
    /// adds 500 to Money. realmoney always follows. Money is left alone during a spin or
    /// comparison, because those coroutines set the balance themselves.
    /// </summary>
    private void OnPlayerInfoChanged()
    {
        long modifymoney = Global.Instance.PlayerInfo.money - realmoney;
        realmoney = Global.Instance.PlayerInfo.money;
        if (State != GameState.Compare && State != GameState.GameStart)
        {
            Money += modifymoney;
        }
    }

    public enum GameState
    {
        /// <summary>
        /// 默认状态
        /// </summary>
        Default,

        /// <summary>
        /// 下注状态
        /// </summary>
        Bet,

        /// <summary>
        /// 开始状态
        /// </summary>
        GameStart,

        /// <summary>
        /// 游戏结束
        /// </summary>
        Complete,

        /// <summary>
        /// 比倍
        /// </summary>
        Compare
    }

    public enum SpecialType
    {
        Normal = -1,

        /// <summary>
        /// 通吃
        /// </summary>
        EatPoints,

        /// <summary>
        /// 三倍双
        /// </summary>
        TripleDouble,

        /// <summary>
        /// 小四喜
        /// </summary>
        SmallfourXi,

        /// <summary>
        /// 小三元
        /// </summary>
        SmallTernary,

        /// <summary>
        /// 开火车
        /// </summary>
        RunningTrain,

        /// <summary>
        /// 小满灌
        /// </summary>
        LittleSlam,

        /// <summary>
        /// 大满灌
        /// </summary>
        grandSlam,

        /// <summary>
        /// 送灯
        /// </summary>
        SendLamp,

        /// <summary>
        /// 小猫变身
        /// </summary>
        CatTransformed
    }

    private SpecialType rewardtype = SpecialType.Normal;

    /// <summary>
    /// Needs at least one chip on the board. Switching hang-up on while idle, betting or finished
    /// starts a round right away with isHangUp true, so that start does not cancel hang-up again.
    /// </summary>
    public void OnHangUpClick()
    {
        if (!CheckIsBet)
        {
            return;
        }

        HangUp = !HangUp;
        if (HangUp && (State == GameState.Default || State == GameState.Bet || State == GameState.Complete))
        {
            OnClickGameStart(true);
        }

        if (HangUp)
        {
            // 用户行为上报
            Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineHangUp, Global.Instance.PlayerInfo);
        }
    }

    /// <summary>
    /// Stores the per-chip value and resets the chip step to MultiList[0], which is 1, when the
    /// config has no error flag.
    /// </summary>
    protected override void onGetFruitsConfig(JsonObject json)
    {
        config = JsonConvert.DeserializeObject<S_FruitMachineConfig>(json.ToString());

        if (!config.error)
        {
            OneMultiMoney = config.multi;

            CurMulti = MultiList[0];
        }
    }

    /// <summary>
    /// Ignored while betting is disabled. Steps to the next entry and wraps: 100 at index 4 goes to
    /// index 5 % 5 = 0, which is 1.
    /// </summary>
    public void OnChangeMultiClick()
    {
        if (!BetButtonState.IsAble)
        {
            return;
        }

        if (null != MultiList)
        {
            var index = MultiList.IndexOf(CurMulti);
            index++;
            CurMulti = MultiList[index % MultiList.Count];
        }
    }

    /// <summary>
    /// Starts a spin or collects a pending reward. The level gate blocks only players who are below
    /// both the VIP minimum and the normal minimum. A manual press (isHangUp false) cancels
    /// hang-up. In Complete with a reward, the press collects it: Money is set to realmoney and
    /// Reward to 0. Without hang-up the method stops there; with hang-up it goes on into a new
    /// round.
    /// </summary>
    public void OnClickGameStart(bool isHangUp)
    {
        if (null == config)
        {
            return;
        }

        if (Global.Instance.PlayerInfo.vip_level < config.miniVipLevel && Global.Instance.PlayerInfo.level < config.miniLevel)
        {
            string msg = string.Format(Word.FruitBet_LimitLevel, config.miniVipLevel, config.miniLevel);
            ShowMessageText(msg);
            return;
        }

        if (!isHangUp && HangUp)
        {
            HangUp = !HangUp;
        }

        if (State == GameState.GameStart || State == GameState.Compare)
        {
            return;
        }

        if (State == GameState.Complete)
        {
            if (Reward > 0)
            {
                Money = realmoney;
                Reward = 0;
                if (!HangUp)
                {
                    State = GameState.Default;
                    return;
                }
            }

            State = GameState.Default;
        }

        // ResetState leaves BetItems untouched, so chips from the previous round are reused here.
        if (!CheckIsBet)
        {
            ShowMessageText(Word.NotBetYet);
            return;
        }

        // Total chips on all items; for example, 5 and 10 give 15, which costs 1500 at a chip
        // value of 100.
        int multy = 0;
        foreach (var item in BetItems)
        {
            multy += (int)item.CurValue;
        }

        // When the chips were placed by hand this round, OnBetButtonClick already checked and
        // deducted their cost. The check and deduction here therefore only apply to repeated or
        // hang-up rounds. IsSelfBet is cleared when State reaches Complete.
        if (HangUp || !IsSelfBet)
        {
            if (!CheckMoneyIsEnough(multy))
            {
                GetBrokenSafePay(true, true);
                HangUp = false;
                State = GameState.Default;
                return;
            }
        }

        if (!IsSelfBet)
        {
            Money -= multy * OneMultiMoney;
        }

        LampState.CloseLamp();

        // Chip counts in BetItems order form the request payload; the reply arrives in
        // onPlayerCheckResult.
        List<int> pointlist = new List<int>();
        foreach (var item in BetItems)
        {
            pointlist.Add((int)item.CurValue);
        }

        if (IsinTable)
        {
            //桌面 水果机
            OnFruitMachineTableBalance(pointlist);
        }
        else
        {
            //主界面 水果机
            OnFruitMachineBalance(pointlist);
        }

        // GameStart disables betting and blocks further start, compare and bet clicks until the
        // reply has been played back or has failed.
        State = GameState.GameStart;
    }

    /// <summary>
    /// Money value of the chips on the board, used as the bet figure in the history; 0 when nothing
    /// is placed.
    /// </summary>
    private long GetCurBetMoney()
    {
        int nums = 0;
        foreach (var item in BetItems)
        {
            nums += (int)item.CurValue;
        }

        if (nums > 0)
        {
            return nums * OneMultiMoney;
        }

        return 0;
    }

    /// <summary>
    /// Slot targets collected across the point-to-point animations of one special award, passed in
    /// full to the last SpecialDisplay call.
    /// </summary>
    private List<int> indexs = new List<int>();

    /// <summary>
    /// On code 200 the reply is played back by StartBalance. On any other code, hang-up stops and
    /// State = Default restores Money to realmoney, undoing the local chip deduction. The code then
    /// picks a reaction: 9004 opens the broken-safe payment, 40409 shows the server's msg, 1016 and
    /// 1017 show an addiction dialog, and unlisted codes appear in a generic error.
    /// </summary>
    protected override void onPlayerCheckResult(JsonObject json)
    {
        Debug.Log(json);
        S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (head.code == 200)
        {
            S_FruitMachineReslut result =
                JsonConvert.DeserializeObject<S_FruitMachineReslut>(json["result"].ToString());


            StartCoroutine(StartBalance(result));
        }
        else
        {
            if (HangUp)
            {
                HangUp = false;
            }

            State = GameState.Default;
            string msg = string.Empty;
            GenericDelegate<bool> callback = null;
            switch (head.code)
            {
                case 9004:
                    GetBrokenSafePay(true, true);
                    break;
                case 40409:
                    this.ShowMessageText(json["msg"].ToString());
                    break;
                case 11009:
                    this.ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    break;
                case 1016:
                    // A playTime of 0 selects the plain tips text; otherwise the time is formatted
                    // into the message.
                    string forceTime = head.playTime == 0 ? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, head.playTime);
                    MessageBox.ShowDialog(forceTime, MessageBox.StyleEnum.AddictionOrCancel, isOK =>
                    {
                        if (isOK)
                        {
                            FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.Addiction);
                            // false || !IsinTable evaluates to !IsinTable, so the flag is set only
                            // outside a table.
                            Global.Instance.NeedAddictionRealName = false || !IsinTable;
                        }
                    });
                    break;
                case 1017:
                    MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, isOK =>
                    {
                        if (isOK)
                        {
                            FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.Addiction);
                            Global.Instance.NeedAddictionRealName = false || !IsinTable;
                        }
                    });
                    break;
                default:
                    ShowMessageText(string.Format(Word.UNKNOWN_ERROR, head.code));
                    break;
            }
        }
    }


    /// <summary>
    /// Plays back a round in a fixed order. First the marquee spins to normalId. For a special
    /// award, its banner, music and one animation per config follow. Only then is money updated.
    /// Reward is cast to int from userModifyMoney, and MaxCompareMoney becomes twice the win; for
    /// example, 3000 gives 6000 for AddDouble. History.PreIndex moves to the landing slot so the
    /// next spin starts there.
    /// </summary>
    private IEnumerator StartBalance(S_FruitMachineReslut result)
    {
        State = GameState.GameStart;
        marqueeControl.OnDarkLightFunc();
        RewardType = (SpecialType)result.specialType;
        // True for specialType 1–7. The values 0 (EatPoints), 8 (CatTransformed) and -1 (Normal)
        // pass false to the spin.
        bool istype = result.specialType > 0 && result.specialType != 8;
        yield return StartCoroutine(marqueeControl.Display(History.PreIndex, result.normalId, result.normalProfit,
            istype));
        if (RewardType != SpecialType.Normal)
        {
            yield return StartCoroutine(DisplayAnimation(RewardType));
            // Configs carrying LightPoint go to LighUpTargetPoint; the others run SpecialDisplay
            // in sequence. Only the last SpecialDisplay gets the collected End targets plus
            // normalId; earlier ones get an empty list. specialProfit[i] is read by config index,
            // so it must hold one entry per config.
            List<FruitAnimationConfig> animations = CreateAnimationConfigs(result);
            PlaySpecialMusic(RewardType);
            if (animations.Count > 0)
            {
                indexs.Clear();
                for (int i = 0; i < animations.Count; i++)
                {
                    if (null != animations[i].LightPoint && animations[i].LightPoint.Count > 0)
                    {
                        yield return StartCoroutine(marqueeControl.LighUpTargetPoint(animations[i].LightPoint,
                            result.normalId,
                            result.specialProfit, RewardType == SpecialType.grandSlam));
                    }
                    else
                    {
                        indexs.Add(animations[i].End);
                        if (i == animations.Count - 1)
                        {
                            indexs.Add(result.normalId);
                            yield return StartCoroutine(marqueeControl.SpecialDisplay(animations[i], indexs,
                                result.userModifyMoney, result.specialProfit[i]));
                        }
                        else
                        {
                            yield return StartCoroutine(marqueeControl.SpecialDisplay(animations[i],
                                new List<int>(), result.userModifyMoney, result.specialProfit[i]));
                        }
                    }
                }
            }
            else if (RewardType == SpecialType.CatTransformed)
            {
                // CatTransformed builds no configs, so it is handled here. The coroutine handle
                // lets ResetState restore the slot icon if the animation is cut short.
                CatCoroutine = StartCoroutine(SmallCatDisplay(result));
                yield return CatCoroutine;
            }
        }

        // Complete is set before Reward so the Reward setter sees a finished round and can enable
        // the compare button.
        State = GameState.Complete;
        Reward = (int)result.userModifyMoney;
        RealMoney = result.money;
        MaxCompareMoney = Reward * 2;
        if (Reward > 0)
        {
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_CoinRolling);
        }

        History.PreIndex = result.normalId;

        bool isWin = Reward > 0;
        // Special awards set their own lamp in DisplayAnimation; only a plain win switches to the
        // default lamp.
        if (RewardType == SpecialType.Normal && isWin) LampState.SetLampState(LampController.LampState.DefaultLamp);
        SoundControler.Instance.PlayMiniGameRoomSound(isWin ? SoundTypeEnum.Fruit_WIN_ALERT : SoundTypeEnum.Fruit_OVER_ALERT);

        // DisplayAnimation silenced the background music for the slams, so the main track is
        // restarted here.
        if (RewardType == SpecialType.grandSlam || RewardType == SpecialType.LittleSlam)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Fruit_Main);
        }

        History.AddHistory(result.normalId, (int)RewardType);
        // Passes the rewardtype field, which holds the same value as RewardType: -1 picks a slot
        // name, and 0–8 pick a special title.
        RecordHistoryList(result.normalId, (int)rewardtype, GetCurBetMoney(), result.userModifyMoney, false);
        // In hang-up, after a one-second pause, State = Default resets the board while keeping the
        // chips on BetItems, and the next round starts with those same chips.
        if (HangUp)
        {
            yield return new WaitForSeconds(1);
            State = GameState.Default;
            OnClickGameStart(true);
        }

        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineStartButton, Global.Instance.PlayerInfo);
    }

    Coroutine CatCoroutine { get; set; }

    /// <summary>
    /// Hides the landing slot's icon by setting zero alpha and parents a cat effect at the slot's
    /// origin. When SetSpriteRenderer returns false, the effect is despawned at once and the icon
    /// stays hidden until ResetState. The 1.25-second wait sets the playback length either way.
    /// </summary>
    IEnumerator SmallCatDisplay(S_FruitMachineReslut result)
    {
        Transform icon = VisualTreeHelper.FindChild(marqueeControl.MarqueeItems[result.normalId].transform, "Icon");
        icon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        MiniCatEffect = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.MiniCatTransform);
        MiniCatEffect.parent = marqueeControl.MarqueeItems[result.normalId].transform;
        MiniCatEffect.localPosition = Vector3.zero;

        bool changeflag = MiniCatEffect.GetComponent<MiniCatTransForm>().SetSpriteRenderer(result.normalId);

        if (!changeflag)
        {
            FriutMachineFactory.Instance.DeSpawn(MiniCatEffect);
            MiniCatEffect = null;
        }

        yield return new WaitForSeconds(1.25f);
    }

    /// <summary>
    /// Only six award types have a second theme here; EatPoints, SendLamp and CatTransformed play
    /// nothing.
    /// </summary>
    void PlaySpecialMusic(SpecialType rewardType)
    {
        switch (rewardType)
        {
            case SpecialType.RunningTrain:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_RunningTrain_S);
                break;
            case SpecialType.SmallTernary:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_XSY_S);
                break;
            case SpecialType.SmallfourXi:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_DSX_S);
                break;
            case SpecialType.TripleDouble:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_DSY_S);
                break;
            case SpecialType.grandSlam:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_DMG_S);
                break;
            case SpecialType.LittleSlam:
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_XMG_S);
                break;
        }
    }

    /// <summary>
    /// The title is chosen in order: comparison first, then a special title when specialId is 0 or
    /// more, else the slot name. Profit is score minus bet; for example, bet 1500 and score 4000
    /// give 2500. The size check runs before Add, so the list grows to 21 entries and then drops
    /// the oldest for each new one.
    /// </summary>
    void RecordHistoryList(int id, int specialId, long bet, long score, bool isCompare)
    {
        string title = string.Empty;
        if (isCompare)
        {
            title = "比倍";
        }
        else if (specialId >= 0)
        {
            title = SpecialName[specialId];
        }
        else
        {
            title = names[id];
        }

        DateTime time0 = DateTime.Now;
        // Month-day and hour-minute only; entries carry no year.
        String strDateLine = time0.ToString("MM-dd HH:mm");
        HistoryInfo item = new HistoryInfo(title, bet, score, score - bet, RealMoney, strDateLine);
        if (Historys.Count > 20)
        {
            Historys.RemoveAt(0);
        }

        Historys.Add(item);
    }

    /// <summary>
    /// EatPoints shows no banner. Other types start from the SendLamp prefab, sprite 0 and the
    /// default lamp, and each case overrides these. RunningTrain and SmallTernary reuse the Ternary
    /// prefab with sprites 2 and 1, and TripleDouble uses it with 0. The banner stays up for 2
    /// seconds before it is despawned.
    /// </summary>
    IEnumerator DisplayAnimation(SpecialType type)
    {
        if (type == SpecialType.EatPoints)
        {
            yield break;
        }

        FriutMachineFactory.PrefabTypeEnum prefabType = FriutMachineFactory.PrefabTypeEnum.SendLamp;
        int target = 0;
        LampController.LampState state = LampController.LampState.DefaultLamp;
        switch (type)
        {
            case SpecialType.RunningTrain:
                prefabType = FriutMachineFactory.PrefabTypeEnum.Ternary;
                target = 2;
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Special_Train);
                break;
            case SpecialType.SmallfourXi:
                prefabType = FriutMachineFactory.PrefabTypeEnum.SmallFourXi;
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Special_DSX);
                break;
            case SpecialType.TripleDouble:
                state = LampController.LampState.SpecialLamp;
                prefabType = FriutMachineFactory.PrefabTypeEnum.Ternary;
                target = 0;
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Special_DSY);
                break;
            case SpecialType.SmallTernary:
                prefabType = FriutMachineFactory.PrefabTypeEnum.Ternary;
                target = 1;
                SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_Special_XSY);
                break;
            case SpecialType.LittleSlam:
                state = LampController.LampState.SlamLamp;
                prefabType = FriutMachineFactory.PrefabTypeEnum.GrandSlam;
                target = 0;
                // The slams go through PlaySound and mute the background first; StartBalance
                // restarts Fruit_Main after them.
                SoundControler.Instance.PlaySound(SoundTypeEnum.NoBGM);
                SoundControler.Instance.PlaySound(SoundTypeEnum.Fruit_Special_XMG);
                break;
            case SpecialType.grandSlam:
                state = LampController.LampState.SlamLamp;
                prefabType = FriutMachineFactory.PrefabTypeEnum.BigSlam;
                target = 0;
                SoundControler.Instance.PlaySound(SoundTypeEnum.NoBGM);
                SoundControler.Instance.PlaySound(SoundTypeEnum.Fruit_Special_DMG);
                break;
            case SpecialType.CatTransformed:
                prefabType = FriutMachineFactory.PrefabTypeEnum.CatTransFormed;
                break;
            case SpecialType.SendLamp:
                state = LampController.LampState.SpecialLamp;
                prefabType = FriutMachineFactory.PrefabTypeEnum.SendLamp;
                break;
        }

        LampState.SetLampState(state);
        Transform trans = FriutMachineFactory.Instance.Spawn(prefabType);
        trans.GetComponent<ChangeEffectSprite>().SetSprite(target);
        yield return new WaitForSeconds(2.0f);
        FriutMachineFactory.Instance.DeSpawn(trans);
    }

    /// <summary>
    /// 值成特殊玩法动画的集合
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    public List<FruitAnimationConfig> CreateAnimationConfigs(S_FruitMachineReslut result)
    {
        // Cases follow SpecialType values. Types 1–3 chain point to point, each segment starting
        // at the previous target: normalId 3 with specialIds [7, 12] gives 3→7 and 7→12. Types 4
        // and 6 make one config carrying all specialIds. Types 5 and 7 make one config per id
        // starting from normalId, with the third argument true for even i and false for odd i.
        // Types 0 and 8 yield an empty list.
        List<FruitAnimationConfig> temp = new List<FruitAnimationConfig>();
        FruitAnimationConfig temp_animationconfig = null;
        switch (result.specialType)
        {
            case 0:
                break;
            case 1:
            case 2:
            case 3:
                //小四喜 小三元 三倍双 点对点

                for (int i = 0; i < result.specialIds.Count; i++)
                {
                    int start = i == 0 ? result.normalId : result.specialIds[i - 1];

                    temp_animationconfig = new FruitAnimationConfig(start, result.specialIds[i],
                        true, 5,
                        true, null, true);
                    temp.Add(temp_animationconfig);
                }

                break;
            case 8:
                break;
            case 6:
                temp_animationconfig = new FruitAnimationConfig(result.normalId, 0, true, 0,
                    true, result.specialIds, true);

                temp.Add(temp_animationconfig);
                break;
            case 4:
                temp_animationconfig = new FruitAnimationConfig(result.normalId, 0, true, 0, true,
                    result.specialIds, true);
                temp.Add(temp_animationconfig);

                break;
            case 5:
                for (int i = 0; i < result.specialIds.Count; i++)
                {
                    temp_animationconfig = new FruitAnimationConfig(result.normalId, result.specialIds[i],
                        (i + 1) % 2 == 1,
                        5, true, null, true);
                    temp.Add(temp_animationconfig);
                }

                break;
            case 7:
                for (int i = 0; i < result.specialIds.Count; i++)
                {
                    temp_animationconfig = new FruitAnimationConfig(result.normalId, result.specialIds[i],
                        (i + 1) % 2 == 1, 1, true,
                        null, true);
                    temp.Add(temp_animationconfig);
                }

                break;
        }

        return temp;
    }

    public SpecialType RewardType
    {
        get { return rewardtype; }
        set { rewardtype = value; }
    }

    /// <summary>
    /// 检查金币是否足够, true为足够
    /// </summary>
    /// <returns></returns>
    public bool CheckMoneyIsEnough(int MultiCount)
    {
        // Compares against the displayed Money, which already has hand-placed chips deducted. For
        // example, 15 chips at 100 need 1500, so a Money of 1499 fails.
        int needmoney = MultiCount * OneMultiMoney;
        if (needmoney > Money)
        {
            //金币不足
            return false;
        }

        return true;
    }


    /// <summary>
    /// True when any item holds a chip; empty BetItems give false.
    /// </summary>
    private bool CheckIsBet
    {
        get
        {
            bool flag = false;
            foreach (var item in BetItems)
            {
                if (item.CurValue > 0)
                {
                    flag = true;
                }
            }

            return flag;
        }
    }


    private GameState _state;

    /// <summary>
    /// Each assignment runs its case's side effects even if the value is unchanged; Default runs
    /// ResetState. Complete clears IsSelfBet so the next round pays for its chips in
    /// OnClickGameStart, and it re-enables betting only outside hang-up.
    /// </summary>
    public GameState State
    {
        get { return _state; }
        set
        {
            _state = value;
            switch (value)
            {
                case GameState.Default:
                    ResetState();
                    break;
                case GameState.GameStart:
                    BetButtonState.SetState(false);
                    break;
                case GameState.Complete:
                    IsSelfBet = false;
                    if (!HangUp)
                    {
                        BetButtonState.SetState(true);
                    }

                    break;
                case GameState.Compare:
                    BetButtonState.SetState(false);
                    break;
                case GameState.Bet:
                    BetButtonState.SetUnFlash();
                    break;
            }
        }
    }

    /// <summary>
    /// 显示消息
    /// </summary>
    /// <param name="message"></param>
    public void ShowMessageText(string message)
    {
        // The message object is despawned after 2 seconds by a LeanTween call bound to it.
        Transform messageText = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.MessageText);
        messageText.GetComponent<MessageText>().Show(message);
        LeanTween.delayedCall(messageText.gameObject, 2, () => { FriutMachineFactory.Instance.DeSpawn(messageText); });
    }

    /// <summary>
    /// Adds CurMulti chips to BetItems[index]. A bet click outside the Bet state first sets Default
    /// and then Bet, which resets the board, and zeroes every item, so old chips are not kept. The
    /// click also cuts the intro animation short.
    /// </summary>
    public void OnBetButtonClick(int index)
    {
        if (null == config)
        {
            return;
        }

        if (Global.Instance.PlayerInfo.vip_level < config.miniVipLevel && Global.Instance.PlayerInfo.level < config.miniLevel)
        {
            string msg = string.Format(Word.FruitBet_LimitLevel, config.miniVipLevel, config.miniLevel);
            ShowMessageText(msg);
            return;
        }

        if (State == GameState.GameStart || State == GameState.Compare)
        {
            return;
        }

        if (State != GameState.Bet)
        {
            State = GameState.Default;
            State = GameState.Bet;
            foreach (var item in BetItems)
            {
                item.SetTargetNumber(0);
            }
        }

        if (null != InitCoroutine)
        {
            StopCoroutine(InitCoroutine);
            InitCoroutine = null;
            marqueeControl.OnDarkLightFunc();
            marqueeControl.MarqueeItems[History.PreIndex].SetSeletedState(0);
        }

        LampState.CloseLamp();

        // Affordability is checked before the limits; a failed check opens the broken-safe
        // payment.
        if (CheckMoneyIsEnough(CurMulti))
        {
            // The sound member is looked up by the name "Fruit_" plus the index, so each item
            // index needs a matching SoundTypeEnum member or Enum.Parse throws.
            SoundTypeEnum soundType = (SoundTypeEnum)Enum.Parse(typeof(SoundTypeEnum), "Fruit_" + index);
            SoundControler.Instance.PlayMiniGameRoomSound(soundType);
            SetNumberTools bateItem = BetItems[index];
            // First a per-item cap in money against config.maxMulti, then a cap of LimitBetCount
            // chips. For example, 95 chips plus a step of 10 gives 105, which is over 100 and is
            // refused.
            if ((bateItem.CurValue + CurMulti) * OneMultiMoney > config.maxMulti)
            {
                ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                return;
            }

            if (bateItem.CurValue + CurMulti > LimitBetCount)
            {
                string msg = string.Format(Word.FruitBet_Limit, config.betsMax);
                ShowMessageText(msg);
                return;
            }

            // Money drops at once; for example, a step of 5 at 100 per chip takes 500. ResetState
            // restores Money to realmoney if the round is cancelled.
            bateItem.SetTargetNumber(bateItem.CurValue + CurMulti);
            Money = Money - CurMulti * OneMultiMoney;
            if (!IsSelfBet)
                IsSelfBet = !IsSelfBet;
        }
        else
        {
            GetBrokenSafePay(true, true);
        }
    }

    /// <summary>
    /// 释放下注
    /// </summary>
    public void OnReleaseBetClick()
    {
        // Setting Default below restores Money to realmoney, refunding the chips deducted on
        // screen.
        if (!BetButtonState)
        {
            return;
        }

        foreach (var item in BetItems)
        {
            item.SetTargetNumber(0);
        }

        State = GameState.Default;
        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineCancelBet, Global.Instance.PlayerInfo);
    }

    public void OnSettingClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.Setting);
        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineSetting, Global.Instance.PlayerInfo);
    }

    public void OnRuleClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.FruitMachineRule);
        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineRule, Global.Instance.PlayerInfo);
    }

    public void OnOpenHistoryClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        Transform transform = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.FruitHistory);
        transform.GetComponent<FruitHistory>().SetData(Historys);
        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineHistory, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Esc leaves the game, and priority horn messages are aged every frame.
    /// </summary>
    private void Update()
    {
        if (Utility.IsPressedEscKey)
        {
            OnQuitButtonClick();
        }
        
        CheckHornDelayQueue();
    }

    /// <summary>
    /// On the standalone page, a scene transition returns to the main page. Inside a table, the
    /// whole machine object is destroyed and the table's music resumes.
    /// </summary>
    public void OnQuitButtonClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        if (SceneControler.CurrentPage == SceneControler.PageEnum.FruitMachine && !IsinTable)
        {
            Transform trans = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.SceneTransition);
            trans.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
        }
        else
        {
            Destroy(_Parent);
            SoundControler.Instance.IsFishingMiniGame = false;
            if (GameControler.Instance != null)
            {
                GameControler.Instance.OnPlayMusic();
            }
        }

        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineQuit, Global.Instance.PlayerInfo);
    }


    /// <summary>
    /// Set on the first hand-placed chip of a round and cleared at Complete. It tells
    /// OnClickGameStart whether chip costs were already deducted.
    /// </summary>
    private bool IsSelfBet;

    #region 比倍

    /// <summary>
    /// Gambles the whole pending Reward on big or small. It needs a positive reward and no spin or
    /// comparison in progress. Compare disables betting and blocks further clicks until the reply
    /// arrives.
    /// </summary>
    public void Go2CheckCompare(bool isbig)
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        if (State == GameState.GameStart || State == GameState.Compare)
        {
            return;
        }

        if (Reward <= 0)
        {
            return;
        }

        State = GameState.Compare;
        LuckNunWin.SetActive(false);
        LuckNunLoss.SetActive(false);
        if (IsinTable)
        {
            OnFruitMachineTableComparison(isbig, Reward);
        }
        else
        {
            OnFruitMachineComparison(isbig, Reward);
        }
    }

    /// <summary>
    /// A failed comparison returns to Complete and keeps Reward, so it can still be collected or
    /// gambled again.
    /// </summary>
    protected override void onCompareDice(JsonObject json)
    {
        FruitGuessResult result = JsonConvert.DeserializeObject<FruitGuessResult>(json.ToString());

        if (result.code == 200)
        {
            StartCoroutine(CompareAnimation(result));
        }
        else
        {
            State = GameState.Complete;
            string msg = string.Empty;
            switch (result.code)
            {
                case 500:
                    msg = Word.FetchDataErrorTryAgain;
                    break;
                case 40404:
                    msg = Word.FA_ERROR_PARAMSL;
                    break;
                case 9013:
                    msg = Word.PLAYER_NOT_LOGIN;
                    break;
                case 9012:
                    msg = Word.FruitCompareLimit;
                    break;
                default:
                    msg = string.Format(Word.UNKNOWN_ERROR, result.code);
                    break;
            }

            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK, null);
        }
    }

    /// <summary>
    /// 比倍动画
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    private IEnumerator CompareAnimation(FruitGuessResult result)
    {
        // Flickers random digits every SpaceTime (0.02 s) until the accumulated time passes 1,
        // about 50 steps, then shows the dice: dice 37 shows 7 first and 3 second. Complete is set
        // before Reward changes so the setter can re-enable comparison. realmoney is updated
        // directly, leaving Money for the collect step.
        bool loop = true;
        float DurTime = 0;
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_DigitalJumping);
        while (loop)
        {
            DurTime += SpaceTime;
            if (DurTime <= 1)
            {
                GuessFirst.text = Random.Range(0, 10).ToString();
                GuessSecond.text = Random.Range(0, 10).ToString();
                yield return new WaitForSeconds(SpaceTime);
            }
            else
            {
                loop = false;
            }
        }

        int first = result.dice % 10;
        int second = result.dice / 10;
        GuessFirst.text = first.ToString();
        GuessSecond.text = second.ToString();
        yield return new WaitForSeconds(0.5f);
        State = GameState.Complete;
        realmoney = result.money;
        // modifyMoney is added to the pending reward; for example, 2000 plus 2000 gives 4000, and
        // MaxCompareMoney becomes 8000.
        Reward += result.modifyMoney;
        MaxCompareMoney = Reward * 2;
        if (Reward <= 0)
        {
            StartButtonStae = StartBtnState.Start;
        }
        else
        {
            SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Fruit_CoinRolling);
        }

        LuckNunLoss.SetActive(!result.winFlag);
        LuckNunWin.SetActive(result.winFlag);
        // The bet is the reward before this comparison and the score is the reward after it: 2000
        // and 4000 in the example above.
        RecordHistoryList(0, 0, Reward - result.modifyMoney, Reward, true);
    }

    #endregion

    #region 领取 

    /// <summary>
    /// 将分数压入余
    /// </summary>
    public void OnMove2SelfMoney()
    {
        // Collects winnings in steps and is ignored during comparison or while the compare button
        // is off. Below MoveOnceCount (10000), the whole reward goes and Money resyncs to
        // RealMoney. Otherwise half moves per call: 25000 gives halfvalue 12500, leaving Reward at
        // 12500. The next call halves 12500 again, and the one after that collects the remaining
        // 6250.
        if (State == GameState.Compare || !CompareButtonState.IsAble || Reward <= 0)
        {
            return;
        }

        if (Reward < MoveOnceCount)
        {
            Reward = 0;
            Money = RealMoney;
            StartButtonStae = StartBtnState.Start;
        }
        else
        {
            int halfvalue = (int)(Reward * 0.5f);
            Reward -= halfvalue;
            Money += halfvalue;
        }
    }

    /// <summary>
    /// Ceiling for AddDouble. It is set to twice Reward whenever a spin or comparison settles and
    /// is zeroed by ResetState.
    /// </summary>
    private long MaxCompareMoney { get; set; }

    /// <summary>
    /// Raises Reward to MaxCompareMoney when Money is at least Reward, paying the difference out of
    /// Money. For example, Reward 3000, cap 6000 and Money 10000 give Money 7000 and Reward 6000. A
    /// second press then hits the cap and shows the limit message.
    /// </summary>
    public void AddDouble()
    {
        if (State == GameState.Compare || !CompareButtonState.IsAble)
        {
            return;
        }

        bool a = Money >= Reward;
        if (a)
        {
            if (Reward >= MaxCompareMoney)
            {
                ShowMessageText(Word.FruitDoubleLimit);
                return;
            }
            else
            {
                Money -= MaxCompareMoney - Reward;
                Reward = MaxCompareMoney;
            }
        }
    }



    #endregion

    /// <summary>
    /// Priority horn messages waiting out their delay; the list is created on first use.
    /// </summary>
    List<HornChatInfo> _hornDelayQueue;

    public LoudSpeaker LoudSpeakerInstance;

    /// <summary>
    /// Non-priority messages go to the speaker at once. Priority ones wait in the queue until
    /// CheckHornDelayQueue has counted their delayTime down.
    /// </summary>
    protected override void onWorldHornChat(JsonObject json)
    {
        HornChatInfo info = JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (null != info)
        {
            if (info.priority)
            {
                if (null == _hornDelayQueue)
                {
                    _hornDelayQueue = new List<HornChatInfo>();
                }

                _hornDelayQueue.Add(info);
            }
            else
            {
                LoudSpeakerInstance.PushMessage(info.message);
            }
        }
    }

    /// <summary>
    /// delayTime is in milliseconds and drops by the truncated frame time on each Update: 3000 ms
    /// at 60 fps falls by 16 per frame and fires after about 3 seconds. FindAll builds a separate
    /// list, so removing from the queue while walking that list is allowed.
    /// </summary>
    private void CheckHornDelayQueue()
    {
        if (null != _hornDelayQueue && _hornDelayQueue.Count > 0)
        {
            foreach (var info in _hornDelayQueue)
            {
                info.delayTime -= (long)(Time.deltaTime * 1000);
            }

            var readyList = _hornDelayQueue.FindAll(obj => { return obj.delayTime <= 0; });
            foreach (var info in readyList)
            {
                LoudSpeakerInstance.PushMessage(info.message);
                _hornDelayQueue.Remove(info);
            }
        }
    }

    /// <summary>
    /// Opens up to three purchase dialogs in turn: first-pay only on dayFirst, then the offer, then
    /// the shop. Context is set to gold before they appear.
    /// </summary>
    public void onShopClick()
    {
        SoundControler.Instance.PlayMiniGameRoomSound(SoundTypeEnum.Click);
        List<FriutMachineFactory.PrefabTypeEnum> pop = new List<FriutMachineFactory.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            pop.Add(FriutMachineFactory.PrefabTypeEnum.FirstPay);
        }

        pop.Add(FriutMachineFactory.PrefabTypeEnum.PreferentialRecharge);
        pop.Add(FriutMachineFactory.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(pop));
        // 用户行为上报
        Utility.ReportPlayerBehaviorNew(ReportBehavior.FruitMachineCharge, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Shows each dialog and waits until it closes before showing the next. The sequence stops
    /// after a dialog reports HasPay or fires its loading timeout handler.
    /// </summary>
    private IEnumerator YeildShowPayDialog(List<FriutMachineFactory.PrefabTypeEnum> dialogTypes)
    {
        if (null != dialogTypes)
        {
            bool needBreak = false;
            foreach (var type in dialogTypes)
            {
                var trans = FriutMachineFactory.Instance.Spawn(type);
                DialogBase dlg = trans.GetComponent<DialogBase>();

                dlg.CrazyLoadingTimeOutHandler = () => { needBreak = true; };

                while (dlg.IsShowing)
                {
                    yield return null;
                }

                if (needBreak)
                {
                    break;
                }

                // 是否有弹过支付弹窗
                if (dlg.HasPay)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the quick pay panel only when the reply's gameType flag is true.
    /// </summary>
    protected override void onGetBrokenSafePay(JsonObject json)
    {
        S_BorkenSafePayInfo info = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        if (!info.gameType)
        {
            return;
        }

        var trans = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.GoldQuickPay);
        trans.GetComponent<GoldQuickPay>().SetData(info);
    }

    /// <summary>
    /// Restores the normal frame rate that Start raised and detaches the network handler.
    /// </summary>
    private void OnDestroy()
    {
        InitCoroutine = null;
        Instance = null;
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;

        SoundControler.Instance.BeforeAudioClip = null;
    }

    /// <summary>
    /// Handled through MainThreadDispatcher.Post so the dialogs and scene changes run on Unity's
    /// main thread. Each handled state first disposes the connection and hides the loading view.
    /// Both kick states offer only the login screen.
    /// </summary>
    private void NetWorkStateChanged(NetWorkState state)
    {
        MainThreadDispatcher.Post(() =>
        {
            // A lost connection is dropped and the player picks the main page or the login
            // screen.
            if (state == NetWorkState.Disconnected)
            {
                //等待重连超时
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
            else if (state == NetWorkState.Kick)
            {
                //被踢下线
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
                //被服务器踢下线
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
}
