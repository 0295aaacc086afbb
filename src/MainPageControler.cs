/*
 * Runs the game's main lobby screen. It shows the player's data in the top bar and buttons, and it
 * moves between the lobby, the fishing-room chooser, the gold-mode panel and the competitive panel
 * through the PageState setter. Server replies and pushes arrive through overridden callbacks of
 * the WorldBehaviour base. Those callbacks update shared state in Global.Instance (player info,
 * table config, carousel config, flags) and then refresh the UI. On Start the page either enters
 * the world again, or re-registers its handlers and re-requests its data after returning from
 * another scene. Jump turns numeric codes from the server, quick start and guide flows into button
 * handlers, and coroutines queue popups so they open one after another.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Pomelo.DotNetClient;
using UniRx;
using Newtonsoft.Json;
using SimpleJson;
using Spine;
using Spine.Unity;

/// <summary>
/// 主界面控制器
/// </summary>
public class MainPageControler : WorldBehaviour
{
    #region Fields

    #region PublicFields

    /// <summary>
    /// 用于播放世界消息
    /// </summary>
    public RBWarLoudSpeaker MainPageLoudSpeaker;

    /// <summary>
    /// Fishing-room cover flow. It is shown only in the Fish and NotOpen states, Start routes its
    /// item clicks to EnterRoom, and RefreshCoverFlowState sets its three enterable flags.
    /// </summary>
    public CoverFlow ConverFlowControl;
    /// <summary>
    /// Only the Fish state shows this and only the Normal state hides it; the other states leave it
    /// as it was.
    /// </summary>
    public IslandControler islandControler;

    /// <summary>
    /// Background cover flow, shown only in the BoomGlod state and hidden by Normal, Fish and
    /// CompetitiveEntrance.
    /// </summary>
    public GameObject BGConverFlowControl;

    /// <summary>
    /// Panel holding CompetitiveEnterItems. It is shown only in the CompetitiveEntrance state.
    /// </summary>
    public GameObject CompetiveEntrancePanel;

    public Text GoldText;

    public Text DiamonText;

    public Text NickText;

    public Text LevelText;

    public Image AvatarImage;

    /// <summary>
    /// Driven only by the UnReadMailCount setter, which hides it when the clamped count is 0.
    /// </summary>
    public GameObject MailRedDot;

    /// <summary>
    /// Shows the clamped unread count, so it never reads more than "99".
    /// </summary>
    public Text MailRedDotText;

    public GameObject BindAccountButton;

    /// <summary>
    /// 弹窗父类
    /// </summary>
    public Transform DialogParent;

    /// <summary>
    /// 好友红点
    /// </summary>
    public GameObject FriendRedDot;

    /// <summary>
    /// 首次充值按钮
    /// </summary>
    public GameObject FirstPayButton;

    /// <summary>
    /// vip相关
    /// </summary>
    public GameObject VIPFrame;

    /// <summary>
    /// Written by OnPlayerInfoChanged whenever VIPFrame is assigned, even while the frame is hidden
    /// for VIP level 0.
    /// </summary>
    public Text VIPText;

    /// <summary>
    /// 主菜单
    /// </summary>
    public GameObject MainPageCenter;

    /// <summary>
    /// 卡布转换按钮
    /// </summary>
    public GameObject ConvertShopButton;

    /// <summary>
    /// 节日活动
    /// </summary>
    public GameObject Event;

    /// <summary>
    /// 按钮组
    /// </summary>
    public GameObject Buttons;

    /// <summary>
    /// Always shown or hidden together through the IsCasionEntranceVisiable setter.
    /// </summary>
    public List<GameObject> CasinoEntrances;

    /// <summary>
    /// 实名认证按钮
    /// </summary>
    public GameObject RealNameButton;

    /// <summary>
    /// 娱乐城实例
    /// </summary>
    private Transform _casinoEntrance;

    #endregion

    #region PrivateFields

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Jump reaches the page through it for several cases.
    /// </summary>
    public static MainPageControler Instance;

    /// <summary>
    /// InitCarousel adds its children. OnActivityButtonClicked reads its CurrentIndex to pick the
    /// activity id to open.
    /// </summary>
    public Carousel CarouselControl;

    /// <summary>
    /// InitCarousel instantiates one copy per entry in Global.Instance.CarouselConfigInfo.
    /// </summary>
    public GameObject CarouselItemPrefab;

    /// <summary>
    /// Hidden while the casino entrance dialog is open and shown again by OnCasionEntranceClosed.
    /// </summary>
    public GameObject TopCanvas;

    /// <summary>
    /// Analytics account created in AfterEnterWorld. Because it is static it outlives a scene
    /// reload, and OnPlayerInfoChanged pushes level and nickname to it only when it is non-null.
    /// </summary>
    private static TDGAAccount account;

    /// <summary>
    /// AfterEnterWorld stores the server's rank-open flag in Global but hides this button in every
    /// case.
    /// </summary>
    public GameObject RankButton;

    /// <summary>
    /// Awake gives it MiniGameTextSprite when Global.Instance.IsOpen is true and TaskTextSprite
    /// otherwise, then resizes it to the sprite.
    /// </summary>
    public Image MiniGmaeText;

    public Sprite MiniGameTextSprite;

    public Sprite TaskTextSprite;

    /// <summary>
    /// 明日礼包按钮
    /// </summary>
    public Transform TomorrowGiftButton;

    /// <summary>
    /// 每日充值按钮
    /// </summary>
    public Transform DailyRechargeButton;

    /// <summary>
    /// 超级转盘钮
    /// </summary>
    public Transform SuperLuckyDrawRechargeButton;

    /// <summary>
    /// Gets its table config from SetGameEntrance, and Go2GoldFingerRoom asks it whether entry is
    /// allowed.
    /// </summary>
    public BombGoldEntrance GoldFingerEntrance;

    /// <summary>
    /// Gets its table config from SetGameEntrance, and Go2BoomHappyGameRoom asks it whether entry
    /// is allowed.
    /// </summary>
    public BombGoldEntrance BombParkEntrance;

    /// <summary>
    /// Screen modes handled by the PageState setter. Normal is the lobby, Fish the room chooser,
    /// BoomGlod the gold-mode panel, and CompetitiveEntrance the competitive panel.
    /// </summary>
    private enum PageStateEnum
    {
        Normal,
        Fish,
        NotOpen,
        BoomGlod,
        CompetitiveEntrance,
    }

    public enum RoomTypeEnum
    {
        Low,
        Normal,
        Heigh,
    }

    /// <summary>
    /// Backing field for PageState. Writing it directly skips every panel change the setter makes.
    /// </summary>
    private PageStateEnum _pageState;

    /// <summary>
    /// 快速开始索引
    /// </summary>
    public GenericDelegate QuickEntryDelegate = null;

    /// <summary>
    /// Delay in seconds that LeanTween.delayedCall waits before several click handlers act.
    /// </summary>
    private const float CLICK_DELAY_TIME = 0.3f;

    /// <summary>
    /// onGetPvPConfig fills these by index. The handlers then check index 0 for quick competitive,
    /// 1 for grand and 2 for PK, so at least three must be assigned.
    /// </summary>
    public List<CompetitiveItems> CompetitiveEnterItems;

    /// <summary>
    /// Shown by the Normal and NotOpen states and hidden by the others.
    /// </summary>
    public GameObject SettingObject;

    /// <summary>
    /// Back button shown in every state except Normal and NotOpen. Quite, reached from it or from
    /// the Esc key, returns to Normal.
    /// </summary>
    public GameObject QuitButton;

    /// <summary>
    /// Hidden only by the CompetitiveEntrance state. Normal and NotOpen show it again.
    /// </summary>
    public GameObject TopBar;

    /// <summary>
    /// Gold-mode background effect, on only in the BoomGlod state.
    /// </summary>
    public GameObject BombGoldBGEffect;

    /// <summary>
    /// Start and AfterEnterWorld attach RefreshGlobalTips to it, onSysQuestRewardTo invokes it, and
    /// OnDestroy detaches it.
    /// </summary>
    public GenericDelegate GlobalTipsDelegate = null;

    /// <summary>
    /// Created on first read of GlobalTip.
    /// </summary>
    private GlobalTipsControl tipsControl;

    /// <summary>
    /// 任务按钮
    /// </summary>
    public GameObject TaskButton;

    /// <summary>
    /// Active only when Global.Instance.IsOpen is true, set once in Awake. This is a different
    /// object from TaskButton, which RefreshGlobalTips toggles.
    /// </summary>
    public GameObject TaskButtonObj;

    /// <summary>
    /// Shows the pending task reward count whenever RefreshGlobalTips finds it above 0.
    /// </summary>
    public Text TaskCount;

    /// <summary>
    /// Its GiftTimer gets the limited-recharge countdown from player info in onGetPlayerInfo.
    /// </summary>
    public GameObject LimitCountDownText;

    /// <summary>
    /// Its GiftTimer gets the tomorrow-gift countdown from player info in onGetPlayerInfo.
    /// </summary>
    public GameObject TomorrowCountDownText;

    /// <summary>
    /// OnDisplayNewbieGuide activates it and passes the guide step to its NewbieGuideController.
    /// </summary>
    public GameObject NewbieGuideCanvas;
    /// <summary>
    /// 游戏防沉迷
    /// </summary>
    public GameObject AddictionButton;

    /// <summary>
    /// Shown only when the server's pay info enables the timer offer and the paid gift is not
    /// active.
    /// </summary>
    public GameObject LimitedRechargeButton;

    /// <summary>
    /// The Normal state toggles it off and on so it re-enables even when it is already active.
    /// </summary>
    public GameObject SceneCould;

    public GameObject PreferentialRechargeButton;

    #endregion

    #endregion
    #region Properties

    /// <summary>
    /// Never returns null, because the first read creates the GlobalTipsControl and caches it in
    /// tipsControl.
    /// </summary>
    public GlobalTipsControl GlobalTip
    {
        get
        {
            if (tipsControl == null)
            {
                tipsControl = new GlobalTipsControl();
            }
            return tipsControl;
        }
    }

    /// <summary>
    /// Holds the playTips value from the last sign-in notification handled by onSignInNotify.
    /// </summary>
    public int TargetTip { get; set; }
    /// <summary>
    /// 娱乐城入口是否可见
    /// </summary>
    bool IsCasionEntranceVisiable
    {
        // Write-only property that applies the value to every entry of CasinoEntrances.
        set
        {
            foreach (var item in CasinoEntrances)
            {
                item.SetActive(value);
            }
        }
    }

    /// <summary>
    /// 界面状态切换
    /// </summary>
    PageStateEnum PageState
    {
        get { return _pageState; }
        // Each branch sets only the objects it lists, so anything it leaves out keeps the state
        // set before. For example, NotOpen leaves BGConverFlowControl and CompetiveEntrancePanel
        // untouched, and only Normal and Fish change islandControler.
        set
        {
            // Stored before the branches run, so code reached from a branch already sees the new
            // state.
            _pageState = value;
            if (_pageState == PageStateEnum.Normal)
            {
                // Deactivating first means the next SetActive(true) runs Unity's disable and
                // enable callbacks again, instead of doing nothing because the object is already
                // active.
                if (SceneCould.activeSelf)
                {
                    SceneCould.SetActive(false);
                }
                SceneCould.SetActive(true);
                Buttons.SetActive(true);
                MainPageCenter.SetActive(true);
                ConverFlowControl.gameObject.SetActive(false);
                IsCasionEntranceVisiable = true;
                // The convert-shop button appears in the lobby only when Global.Instance.IsOpen is
                // true; every other state hides it.
                ConvertShopButton.SetActive(Global.Instance.IsOpen);
                BGConverFlowControl.SetActive(false);
                CompetiveEntrancePanel.SetActive(false);
                SettingObject.SetActive(true);
                QuitButton.SetActive(false);
                TopBar.SetActive(true);
                BombGoldBGEffect.SetActive(false);
                islandControler.gameObject.SetActive(false);
            }
            else if (_pageState == PageStateEnum.Fish)
            {
                Buttons.SetActive(false);
                MainPageCenter.SetActive(false);
                ConverFlowControl.gameObject.SetActive(true);
                islandControler.gameObject.SetActive(true);
                // Moves the cover flow to the highest room the player may enter. GetCanEnterRoom
                // returns 0 when none qualifies.
                ConverFlowControl.Move2CanEnterRoom(GetCanEnterRoom());
                BGConverFlowControl.SetActive(false);
                CompetiveEntrancePanel.SetActive(false);
                // Recomputes the three room flags so items the player cannot enter show that
                // before any click.
                RefreshCoverFlowState();
                IsCasionEntranceVisiable = false;
                ConvertShopButton.SetActive(false);
                SettingObject.SetActive(false);
                QuitButton.SetActive(true);
                BombGoldBGEffect.SetActive(false);
            }
            else if (_pageState == PageStateEnum.NotOpen)
            {
                Buttons.SetActive(true);
                MainPageCenter.SetActive(true);
                ConverFlowControl.gameObject.SetActive(true);
                // NotOpen keeps the lobby buttons and also shows the cover flow, but hides the
                // casino entrances and the convert shop.
                RefreshCoverFlowState();
                IsCasionEntranceVisiable = false;
                ConvertShopButton.SetActive(false);
                SettingObject.SetActive(true);
                QuitButton.SetActive(false);
                TopBar.SetActive(true);
                BombGoldBGEffect.SetActive(false);
            }
            else if (_pageState == PageStateEnum.BoomGlod)
            {
                Buttons.SetActive(false);
                MainPageCenter.SetActive(false);
                ConverFlowControl.gameObject.SetActive(false);
                CompetiveEntrancePanel.SetActive(false);
                // BoomGlod shows the background cover flow and its effect in place of the room
                // chooser.
                BGConverFlowControl.SetActive(true);
                IsCasionEntranceVisiable = false;
                ConvertShopButton.SetActive(false);
                SettingObject.SetActive(false);
                QuitButton.SetActive(true);
                BombGoldBGEffect.SetActive(true);
            }
            else if (_pageState == PageStateEnum.CompetitiveEntrance)
            {
                Buttons.SetActive(false);
                // The competitive state keeps MainPageCenter visible but hides Buttons and TopBar.
                MainPageCenter.SetActive(true);
                ConverFlowControl.gameObject.SetActive(false);
                BGConverFlowControl.SetActive(false);
                CompetiveEntrancePanel.SetActive(true);
                IsCasionEntranceVisiable = false;
                ConvertShopButton.SetActive(false);
                SettingObject.SetActive(false);
                QuitButton.SetActive(true);
                TopBar.SetActive(false);
                BombGoldBGEffect.SetActive(false);
            }
        }
    }

    #endregion

    #region Methods

    //返回主界面时采取逆序进入场景
    private int OnSeletedCenterIsland()
    {
        // Tries room types 3, 2 and 1 in that order with no dialogs and returns the first allowed,
        // or 0. For example, a player who lacks the gold for room 3 but meets room 2's minimum
        // gets 2.
        for (int i = 3; i > 0; --i)
        {
            if (CheckCanEnterRoom(i, false))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 加载主页面组件
    /// </summary>
    void Awake()
    {
        // Re-enables queued sign-in popups on each load. onRewardPlayerLootInfo turns them off for
        // the rest of the scene.
        _isDisPlayOneByOne = true;

        //加载独立配置
        Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;
        // Starts a coroutine that refreshes cannon configuration.
        StartCoroutine(ConfigManager.UpdateCannonConfig());
        Instance = this;
        // Clears the PvP table chosen on an earlier visit; onGetPvPRoomConfig sets it again when a
        // reply holds a PvP table.
        Global.Instance.SelectedPVPConfig = null;
        // The festival event object stays hidden for one second after load. The delayed call is
        // bound to this object.
        Event.SetActive(false);

        LeanTween.delayedCall(gameObject, 1, () =>
        {
            Event.SetActive(true);
        });

        //加载首页状态
        PageState = PageStateEnum.Normal;
        //加载引导跳转配置
        if (Global.GuideJump == null)
        {
            // Loaded once and kept in the static Global.GuideJump, so later loads of this scene
            // reuse it.
            Global.GuideJump = Resources.Load<JumpItemManager>("GuideConfig/NewbieGuide") as JumpItemManager;
        }

        // SetNativeSize resizes the image to the chosen sprite's own pixel size, because the two
        // sprites can differ in size.
        MiniGmaeText.sprite = Global.Instance.IsOpen ? MiniGameTextSprite : TaskTextSprite;
        MiniGmaeText.SetNativeSize();

        TaskButtonObj.SetActive(Global.Instance.IsOpen);
    }

    /// <summary>
    /// Write-only. Assigning it updates both the mail red dot and Global.Instance.UnReadMailCount.
    /// </summary>
    public int UnReadMailCount
    {
        set
        {
            // For example, 150 shows "99" and -3 becomes 0, which hides the dot.
            value = Mathf.Clamp(value, 0, 99);

            if (value > 0)
            {
                MailRedDot.SetActive(true);
                MailRedDotText.text = value.ToString();
            }
            else
            {
                MailRedDot.SetActive(false);
            }

            // The clamped value is written back, so Global holds at most 99 after this setter
            // runs.
            Global.Instance.UnReadMailCount = value;
        }
    }

    void Start()
    {
        //设置屏幕常亮
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //如果不是从游戏返回主界面，就重连
        if (!ServerProxy.IsServerAvailiable || SceneControler.PrePage == SceneControler.PageEnum.NotSet || SceneControler.PrePage == SceneControler.PageEnum.MainPage)
        {
            // First load, a dropped connection, or a reload from the main page itself starts a
            // full world entry and fetches the loading tips.
            StartCoroutine(UpdateLoadingTips());
            EnterWorld();
        }
        else
        {
            // Returning from another scene with the connection still up. Handlers are removed
            // before being added, so running this twice leaves a single subscription each.
            RegisterEvent();
            ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
            ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;

            Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
            Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;

            GlobalTipsDelegate -= RefreshGlobalTips;
            GlobalTipsDelegate += RefreshGlobalTips;

            //快速开始入口

            GetTableConfig();

            // Re-requests player info. onGetPlayerInfo hides the Loading overlay shown below.
            GetPlayerInfo();

            GetGiftPaidContents();

            Loading.Show();

            Debug.Log(SceneControler.PrePage.ToString());

            //只有从鱼场景、国庆活动、能源站、金手指、乐园都可以实现跳转
            if (SceneControler.PrePage == SceneControler.PageEnum.GamePage
|| SceneControler.PrePage == SceneControler.PageEnum.GrandPVP
|| SceneControler.PrePage == SceneControler.PageEnum.PVPGame
|| SceneControler.PrePage == SceneControler.PageEnum.GolderFinger
|| SceneControler.PrePage == SceneControler.PageEnum.BoomHappyGame)
            {
                // Only these game scenes ask the server for a follow-up jump, which
                // onGetPageJumpFlagCallBack handles.
                GetPageJumpFlag();
            }
            // A noble reward still pending from sign-in is requested again. onPlayerNobleReward
            // clears the flag once it arrives.
            if (Global.Instance.isNeedNobleReward)
            {
                PlayerNobleReward();
            }
        }

        // Runs the cached count through the setter so the red dot matches it on every load.
        UnReadMailCount = Global.Instance.UnReadMailCount;

        // Cover-flow item clicks pass the room type as a string to EnterRoom.
        ConverFlowControl.ClickItem = EnterRoom;

        ConverFlowControl.ClickItem = EnterRoom;

        // Fills the top bar at once from whatever player info is cached, before any server reply
        // arrives.
        OnPlayerInfoChanged();
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);

        StartCoroutine(InitCarousel());

        //直接进入特殊游戏距离后，直接弹出实名认证
        if (SceneControler.PrePage == SceneControler.PageEnum.BullFight
            || SceneControler.PrePage == SceneControler.PageEnum.Dice
            || SceneControler.PrePage == SceneControler.PageEnum.Lottery
            || SceneControler.PrePage == SceneControler.PageEnum.SlotMachine
            || SceneControler.PrePage == SceneControler.PageEnum.WaterSlotMachine
                || SceneControler.PrePage == SceneControler.PageEnum.RBWar
                || SceneControler.PrePage == SceneControler.PageEnum.CenterWar
                || SceneControler.PrePage == SceneControler.PageEnum.FruitMachine)
        {
            // After one of these mini-game scenes, a pending real-name requirement opens jump 23
            // (OnRealNameButtonClicked) and clears the flag. Otherwise the casino entrance reopens
            // without the click delay.
            if (Global.Instance.NeedAddictionRealName)
            {
                Jump(23);
                Global.Instance.NeedAddictionRealName = false;
            }
            else
            {
                ShowCasinoEntrance(false);
            }
        }
    }

    /// <summary>
    /// Only the first matching branch runs: a pending real-name check first, then the competitive
    /// advice flag (jump 18), and only then the server's own flag. Both local flags are cleared
    /// once used.
    /// </summary>
    protected override void onGetPageJumpFlagCallBack(JsonObject json)
    {
        Debug.Log(json);
        if (Global.Instance.NeedAddictionRealName)
        {
            Jump(23);
            Global.Instance.NeedAddictionRealName = false;
        }
        else if (Global.Instance.AdivceCompetitive)
        {
            Jump(18);
            Global.Instance.AdivceCompetitive = false;
        }
        else
        {
            S_CallBackPacketHeader callBack = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
            if (callBack.error)
            {
                // Error code 40409 is the only error that shows the server's message; every other
                // error code is ignored.
                if (callBack.code == 40409)
                {
                    MessageBox.ShowDialog(callBack.msg, MessageBox.StyleEnum.OK);
                }
            }
            else
            {
                // Type 1 treats flag as a Jump code. Any other type passes flag to
                // OnDisplayNewbieGuide as a guide step, where 0 does nothing.
                int flag = System.Convert.ToInt32(json["flag"].ToString());
                //1.请求1004超级转盘，2.请求1001优惠月卡，3，请求完成新手引导，4.请求金钻转盘，5.开启每日签到弹窗，6介绍气炮，7.开启首冲弹窗
                int type = System.Convert.ToInt32(json["type"].ToString());
                if (type == 1)
                {
                    Jump(flag);
                }
                else
                {
                    OnDisplayNewbieGuide(flag);
                }
            }
        }
    }

    void Update()
    {
        // Esc or back goes up a level only when no dialog is open. In the Normal state Quite does
        // nothing.
        if (Utility.IsPressedEscKey && DialogFactory.Instance.DialogStack.Count == 0)
        {
            Quite();
        }
    }

    #region PomeloCallbacks

    protected override void AfterEnterWorld(S_Player player)
    {
        Utility.PushRecordEvent(Word.EnterWorldSuccess);
        Debug.Log("AfterEnterWorld");
        Global.Instance.PlayerInfo = player;
        // Keeps only the bits set both locally and by the server. For example, local 1011 AND
        // server 0110 gives 0010. onGetPlayerInfo instead replaces the mask outright.
        Global.Instance.MiniMask = Global.Instance.MiniMask & player.miniMask;
        GetPlayerInfo();
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;

        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;

        GlobalTipsDelegate -= RefreshGlobalTips;
        GlobalTipsDelegate += RefreshGlobalTips;

        // Stored in the static field so OnPlayerInfoChanged can keep the account's level and name
        // current.
        account = TDGAAccount.SetAccount(Global.Instance.UID.ToString());
        /////临时放到这边，理论上接收的消息应该是其他人物的等级和vip等级
        account.SetGameServer("1");
        OnPlayerInfoChanged();
        GetTableConfig();
        GetGiftPaidContents();
        if (RankButton != null)
        {
            // The rank flag is kept in Global, but the button itself is hidden.
            Global.Instance.IsRankButtonVisiable = player.rankOpen;
            RankButton.SetActive(false);
        }

        PayOrderChecker.Instance.Check();

        if (Global.Instance.IsComFomLoginPage)
        {
            Global.Instance.IsComFomLoginPage = false;
        }

        // Table config may already be cached from an earlier entry, so the room flags are
        // refreshed with the new player data.
        RefreshCoverFlowState();

        GlobalNewsController.Instance.InitNews();
        try
        {
            // The analytics account in Global is recreated only when the uid changed or none
            // exists yet. Its age field is filled with the player's cannon value.
            if (Global.Instance.TalkingDataCurrentUID != player.uid.ToString() || Global.Instance.TalkingDataAccount == null)
            {
                Global.Instance.TalkingDataAccount = TDGAAccount.SetAccount(player.uid.ToString());
            }
            if (Global.Instance.TalkingDataAccount != null)
            {
                Global.Instance.TalkingDataAccount.SetAccountName(player.nickname);
                Global.Instance.TalkingDataAccount.SetLevel(player.level);
                Global.Instance.TalkingDataAccount.SetAge(player.cannon);
            }
        }
        catch (Exception e)
        {
            // The exception is reported and then rethrown, so the behaviour report and user id
            // below are skipped when this block fails.
            BuglyAgent.ReportException(e, Word.ReportTDBugly);
            throw;
        }


        // Sends behaviour event 140 with uid, VIP level, energy truncated to int, and level.
        Utility.ReportPlayerBehavior(140, player.uid, player.vip_level, (int)player.energy, player.level);

        // Tags later crash reports with the player's uid.
        BuglyAgent.SetUserId(Global.Instance.PlayerInfo.uid.ToString());
    }

    protected override void onGetPlayerInfo(JsonObject json)
    {
        Debug.Log(json);
        // Hides the Loading overlay opened in Start's return-from-game branch.
        Loading.Hidden();
        S_Player player = JsonConvert.DeserializeObject<S_Player>(json["player"].ToString());
        Global.Instance.PlayerInfo = player;
        // Unlike AfterEnterWorld, this overwrites the local mask with the server's mask.
        Global.Instance.MiniMask = player.miniMask;
        // Raises the player-info change so OnPlayerInfoChanged refreshes every bound UI element.
        Global.Instance.OnPlayerInfoChanged();

        // Runs after player info is stored. It shows a reward only when the last scene was a PvP
        // game.
        PVPbalanceReward();
        // Starts the tomorrow-gift and limited-recharge countdowns from the server's next times.
        TomorrowCountDownText.GetComponent<GiftTimer>().SetCountdownTimer(player.tomorrowNextTime);
        LimitCountDownText.GetComponent<GiftTimer>().SetCountdownTimer(player.timerPayNextTime);
        Global.Instance.IsdayPlayFirst = player.dayPlayFirst;
    }

    /// <summary>
    /// 查看是否显示新手引导
    /// </summary>
    public void OnDisplayNewbieGuide(int tips, bool isSecond = false)
    {
        //该死的引导屏蔽其它界面
        if (tips == 0)
        {
            // A step of 0 means no guide, so no dialog is closed and the guide canvas stays as it
            // was.
            return;
        }

        // Closes every open dialog not tagged "Guide" so the guide sits on top. The stack is
        // copied with ToArray because closing can change it during the loop.
        if (DialogFactory.Instance != null && DialogFactory.Instance.DialogStack.Count > 0)
        {
            foreach (Transform trans in DialogFactory.Instance.DialogStack.ToArray())
            {
                if (trans != null && trans.tag != "Guide")
                {
                    trans.SendMessage("Close");
                }
            }
        }

        NewbieGuideCanvas.SetActive(true);
        // The guide controller receives the step and whether this is a second pass.
        NewbieGuideCanvas.GetComponent<NewbieGuideController>().OnDisplayTargetGuide(tips, isSecond);
    }


    private void PVPbalanceReward()
    {
        // Reward shows only when a positive nullable balance exists and the player came from a PvP
        // game. For example, 500 shows one gold drop of 500, while null, 0 or negative shows
        // nothing.
        if (Global.Instance.PVPBalanceReward != null && Global.Instance.PVPBalanceReward > 0 && SceneControler.PrePage == SceneControler.PageEnum.PVPGame)
        {
            List<DropItem> listItems = new List<DropItem>();
            if (Global.Instance.PVPBalanceReward.Value != 0)
            {
                listItems.Add(new DropItem()
                {
                    id = ConfigManager.GameConfig.GoldDropID,
                    count = (int)Global.Instance.PVPBalanceReward.Value,
                });
            }
            // The reward canvas prefab is loaded and instantiated fresh on each call.
            GameObject rewardCanvas = Resources.Load("UI/RewardCanvas") as GameObject;
            var ui = GameObject.Instantiate(rewardCanvas, Vector3.zero, Quaternion.identity);
            ui.GetComponent<RewardCanvas>().SetData(listItems);
        }
        // Always cleared, so a balance is shown at most once, and a balance left over from any
        // other scene is discarded.
        Global.Instance.PVPBalanceReward = null;
    }


    /// <summary>
    /// Each UI reference is checked for null before use, so pages missing some of these objects
    /// still refresh the rest.
    /// </summary>
    private void OnPlayerInfoChanged()
    {
        if (Global.Instance != null && Global.Instance.PlayerInfo != null)
        {
            if (account != null)
            {
                account.SetLevel(Global.Instance.PlayerInfo.level);
            }
            if (Global.Instance.PlayerInfo.nickname != null)
            {
                if (account != null)
                {
                    account.SetAccountName(Global.Instance.PlayerInfo.nickname.ToString());
                }
            }



            if (null != GoldText)
            {
                GoldText.text = Global.Instance.PlayerInfo.money.ToString();
            }

            if (null != DiamonText)
            {
                DiamonText.text = Global.Instance.PlayerInfo.jewel.ToString();
            }

            if (null != NickText)
            {
                NickText.text = Global.Instance.PlayerInfo.nickname;
            }

            if (null != AvatarImage)
            {
                // The avatar is fetched asynchronously and set on AvatarImage once it arrives.
                AsyncImageDownload.CreateSingleton().SetAsyncImage(Global.Instance.PlayerInfo.avatar, AvatarImage);
            }

            if (null != FirstPayButton)
            {
                // The first-pay button follows the player's dayFirst flag.
                FirstPayButton.SetActive(Global.Instance.PlayerInfo.dayFirst);
            }

            if (null != LevelText)
            {
                // For example, level 12 shows as "LV.12".
                LevelText.text = string.Format("LV.{0}", Global.Instance.PlayerInfo.level);
            }

            if (null != VIPFrame)
            {
                // The VIP frame appears only for a level above 0.
                VIPFrame.SetActive(Global.Instance.PlayerInfo.vip_level > 0);
                VIPText.text = Global.Instance.PlayerInfo.vip_level.ToString();
            }
            //实名认证按钮
            if (null != RealNameButton)
            {
                // The real-name button stays visible until the player is marked newAuthPlayer.
                RealNameButton.SetActive((!Global.Instance.PlayerInfo.newAuthPlayer));
            }
            //明日礼包按钮
            if (null != TomorrowGiftButton)
            {
                // Tomorrow state 0 hides the gift button, 1 shows it without the red dot, and 2
                // shows it with the red dot. Any other value leaves the button as it was. The
                // button needs a child named "RedDot".
                switch ((Global.Instance.PlayerInfo.tomorrow))
                {
                    case 0:
                        TomorrowGiftButton.gameObject.SetActive(false);
                        break;
                    case 1:
                        TomorrowGiftButton.gameObject.SetActive(true);
                        VisualTreeHelper.FindChild(TomorrowGiftButton, "RedDot").gameObject.SetActive(false);
                        break;
                    case 2:
                        TomorrowGiftButton.gameObject.SetActive(true);
                        VisualTreeHelper.FindChild(TomorrowGiftButton, "RedDot").gameObject.SetActive(true);
                        break;
                    default:
                        //本身隐藏
                        break;
                }
            }
            //股东礼包
            if (null != GiftCollectionButton)
            {
                // Shown when pay info exists and the paid gift is active. The daily, limited and
                // super draw buttons below are hidden in that case.
                GiftCollectionButton.SetActive(Global.Instance.PlayerInfo.payOpenInfo != null && Global.Instance.PlayerInfo.payOpenInfo.paidGift);
            }
            //每日充值
            if (null != DailyRechargeButton)
            {
                DailyRechargeButton.gameObject.SetActive(Global.Instance.PlayerInfo.payOpenInfo != null && Global.Instance.PlayerInfo.payOpenInfo.upDaily && (!Global.Instance.PlayerInfo.payOpenInfo.paidGift));
            }
            //限时豪礼
            if (null != LimitedRechargeButton)
            {
                LimitedRechargeButton.gameObject.SetActive(Global.Instance.PlayerInfo.payOpenInfo != null && Global.Instance.PlayerInfo.payOpenInfo.timerPay && (!Global.Instance.PlayerInfo.payOpenInfo.paidGift));
            }
            //超级转盘
            if (null != SuperLuckyDrawRechargeButton && Global.Instance.PlayerInfo.payOpenInfo != null)
            {
                // Writes the super-draw flag back into pay info from VIP level. For example, VIP 0
                // gives false and hides the button, while VIP 3 without the paid gift shows it.
                Global.Instance.PlayerInfo.payOpenInfo.SuperLuckyDraw = Global.Instance.PlayerInfo.vip_level >= 1;
                SuperLuckyDrawRechargeButton.gameObject.SetActive((Global.Instance.PlayerInfo.vip_level >= 1) && (!Global.Instance.PlayerInfo.payOpenInfo.paidGift));
            }
            //豪爽钻相关
            SetGameEntrance();
            //刷新娱乐城判断条件
            if (this._casinoEntrance != null && this._casinoEntrance.gameObject.GetComponent<CasinoEntrance>() != null)
            {
                // Re-checks the open casino entrance's conditions against the new player data.
                this._casinoEntrance.gameObject.GetComponent<CasinoEntrance>().Refresh();
            }
            //游戏防沉迷
            if (AddictionButton != null)
            {
                // The anti-addiction button follows the player's isPlcPlayer flag.
                AddictionButton.SetActive(Global.Instance.PlayerInfo.isPlcPlayer);
            }

        }
    }

    void OnDestroy()
    {
        // The static reference is cleared and global handlers are detached, so events after a
        // scene change never reach this destroyed page.
        Instance = null;
        Dispose();
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        GlobalTipsDelegate -= RefreshGlobalTips;
    }

    /// <summary>
    /// 点击进入房间
    /// </summary>
    public void EnterRoom(string roomType)
    {
        // Room entry stops quietly when the network is unreachable.
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        // Without table config no room can be checked. Pressing OK reloads the main page, which
        // requests the config again.
        if (Global.Instance.TableConfig == null)
        {
            MessageBox.ShowDialog(Word.FetchDataErrorTryAgain, MessageBox.StyleEnum.OK, (isok) =>
            {
                if (isok)
                {
                    SceneControler.Go2MainPage();
                }
            });
            return;
        }
        //验证消息合法性
        int room = Convert.ToInt32(roomType);
        // On success the room type travels to the loading scene in Global.Instance.Context.
        if (CheckCanEnterRoom(room))
        {
            GameContext context = new GameContext();
            context.RoomType = room;
            Global.Instance.Context = context;
            SceneControler.Go2GameLoading();
        }
    }

    /// <summary>
    /// Requires player info and table config, then reads the config at list position roomType,
    /// which must be a valid index. Every room needs energy at or above minMulti. Room 1 also
    /// rejects energy above maxMulti, and room 3 also needs money at or above minGold. For example,
    /// energy 50 against room 1's max of 20 returns false and shows the beginner-room message.
    /// </summary>
    bool CheckCanEnterRoom(int roomType, bool needShowDialog = true)
    {
        if (Global.Instance.PlayerInfo == null)
        {
            return false;
        }
        if (Global.Instance.TableConfig == null)
        {
            return false;
        }
        // Energy is truncated to int, so 19.9 counts as 19 against minMulti.
        int canonLevel = (int)Global.Instance.PlayerInfo.energy;

        // This indexes by list position, not by the config's id field; GetTableConfigByID matches
        // by id.
        S_TableConfig config = Global.Instance.TableConfig[roomType];

        if (canonLevel < config.minMulti)
        {
            if (needShowDialog)
            {
                // The dialog shows the cannon multiple that ConfigManager maps from the room's
                // minMulti.
                MessageBox.ShowDialog(string.Format(Word.CAN_NOT_ENTER_HEIGH_MULTI_ROOM, ConfigManager.GetCannonMulti(config.minMulti)), MessageBox.StyleEnum.OK);
            }
            return false;
        }
        else
        {
            if (roomType == 1)
            {
                if (canonLevel > config.maxMulti)
                {
                    if (needShowDialog)
                    {
                        MessageBox.ShowDialog(Word.CAN_NOT_ENTER_FRESHROOM, MessageBox.StyleEnum.OK);
                    }
                    return false;
                }
            }
            else if (roomType == 3)
            {
                if (Global.Instance.PlayerInfo.money < config.minGold)
                {
                    if (needShowDialog)
                    {
                        MessageBox.ShowDialog(Word.CanNotEnterHeighRoom, MessageBox.StyleEnum.OK);
                    }
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same pattern as the other Show methods: check the network, play the click sound, then spawn
    /// the dialog through DialogFactory.
    /// </summary>
    public void ShowBag()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Bag);
    }

    public void ShowRankList()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GlobalRank);
    }

    public void ShowMail()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Mail);
    }

    public void ShowActivity()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ActivityNotice);
        // The activity dialog opens on its notice tab.
        trans.GetComponent<ActivityNotice>().Page = ActivityNotice.TabType.Notice;
    }

    public void ShowVIP()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Context carries the shop tab here. It is set before the Shop dialog is spawned.
        Global.Instance.Context = Global.ShopBarType.VIP;
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
    }

    public void ShowUserInfo()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        if (Global.Instance == null || Global.Instance.PlayerInfo == null)
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Players not yet marked newAuthPlayer get the licence check instead of their profile.
        if (!Global.Instance.PlayerInfo.newAuthPlayer)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CheckUserLisence);
        }
        else
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UserDetailInfo);
        }
        Utility.ReportPlayerBehaviorNew(23, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Queues FirstPay when dayFirst is set, then PreferentialRecharge, then the gold Shop.
    /// YeildShowPayDialog opens them in turn and stops after a payment or a loading timeout. For
    /// example, with dayFirst set, a purchase in FirstPay skips the other two dialogs.
    /// </summary>
    public void ShowGoldShop()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        List<DialogFactory.PrefabTypeEnum> list = new List<DialogFactory.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)//币商城是充值界面
        {
            list.Add(DialogFactory.PrefabTypeEnum.FirstPay);
        }
        list.Add(DialogFactory.PrefabTypeEnum.PreferentialRecharge);
        // Set before the coroutine starts, so the Shop dialog spawned last opens on the gold tab.
        Global.Instance.Context = Global.ShopBarType.GOLD;
        list.Add(DialogFactory.PrefabTypeEnum.Shop);
        StartCoroutine(YeildShowPayDialog(list));
    }

    /// <summary>
    /// Same queue as ShowGoldShop, ending at the diamond tab of the Shop.
    /// </summary>
    public void ShowDiamonShop()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        List<DialogFactory.PrefabTypeEnum> list = new List<DialogFactory.PrefabTypeEnum>();
        if (Global.Instance.PlayerInfo.dayFirst)//币商城是充值界面
        {
            list.Add(DialogFactory.PrefabTypeEnum.FirstPay);
        }
        list.Add(DialogFactory.PrefabTypeEnum.PreferentialRecharge);
        Global.Instance.Context = Global.ShopBarType.DIAMOND;
        list.Add(DialogFactory.PrefabTypeEnum.Shop);
        StartCoroutine(YeildShowPayDialog(list));
    }

    public void ShowSetting()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Setting);
        Utility.ReportPlayerBehaviorNew(15, Global.Instance.PlayerInfo);
    }

    public void Quite()
    {
        // Only the chooser, gold-mode and competitive states return to the lobby. Normal and
        // NotOpen are left as they are.
        if (PageState == PageStateEnum.Fish || PageState == PageStateEnum.BoomGlod || PageState == PageStateEnum.CompetitiveEntrance)
        {
            PageState = PageStateEnum.Normal;
        }
    }

    #region 请求获取内容

    public void OnPrivateRoomClicked()
    {
        // Asks for the private-room PvP config. onGetPvPRoomConfig then decides which dialog to
        // open.
        GetPvPRoomConfig(ConfigManager.GameConfig.PrivateRoomConfigType);
        Utility.ReportPlayerBehavior(31, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);

    }

    protected override void onWorldHornChat(JsonObject json)
    {
        // The pushed world message is queued on the lobby loudspeaker.
        MainPageLoudSpeaker.PushMessage(json["message"].ToString());
    }

    /// <summary>
    /// 网络断开时
    /// </summary>
    /// <param name="state"></param>
    private void NetWorkStateChanged(NetWorkState state)
    {
        // Network events may be raised off Unity's main thread, so UniRx's MainThreadDispatcher
        // runs the handling there, where Unity objects may be touched.
        MainThreadDispatcher.Post(() =>
        {
            // On disconnect the proxy is disposed. Reconnect reloads the main page, and the other
            // choice returns to login.
            if (state == NetWorkState.Disconnected)
            {
                Loading.Hidden();

                ServerProxy.Dispose();

                Debug.LogError(string.Format("NetWorkStateChanged currstate is {0}", state));

                MessageBox.ShowDialog(Word.RequestTimeOut,
                    MessageBox.StyleEnum.ReconnectOrReturn, isOK =>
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
                Debug.LogError(string.Format("NetWorkStateChanged current state is {0}", state));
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

    /// <summary>
    /// True after Awake. onRewardPlayerLootInfo sets it to false, after which onSignInNotify
    /// ignores notifications for the rest of the scene.
    /// </summary>
    private bool _isDisPlayOneByOne = true;

    protected override void onSignInNotify(JsonObject json)
    {
        if (!_isDisPlayOneByOne)
        {
            return;
        }

        Debug.Log(json.ToString());
        S_SinInNobleNotify signInNobleNotify = JsonConvert.DeserializeObject<S_SinInNobleNotify>(json.ToString());
        // Notifications marked as a request are ignored before any global flag is updated.
        if (signInNobleNotify.request == true)
        {
            return;
        }
        Global.Instance.IsNoble = signInNobleNotify.isNoble;
        Global.Instance.isNeedNobleReward = signInNobleNotify.needNobleReward;
        Global.Instance.IsDiscount = signInNobleNotify.isDiscount;
        TargetTip = signInNobleNotify.playTips;

        // Queued popups first, then either the noble reward or the guide step.
        StartCoroutine(ShowPromptOneByOne(signInNobleNotify));
    }

    protected override void onPlayerNobleReward(JsonObject json)
    {
        //领取贵族奖励之后，不再显示奖励框
        Global.Instance.isNeedNobleReward = false;

        DropInfo dropInfo = JsonConvert.DeserializeObject<DropInfo>(json["reward"].ToString());
        // These are the new totals. The callback assigns them rather than adding them.
        var money = System.Convert.ToInt64(json["money"].ToString());
        var jewel = System.Convert.ToInt64(json["jewel"].ToString());
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LevelUpReward);
        S_LevelUpReward reWard = new S_LevelUpReward();
        reWard.reward = dropInfo;
        // The dialog parent blocks input during the reward animation. The callback restores
        // pass-through and a transparent backdrop only when no other animated dialog is open.
        DialogParent.GetComponent<GUIRayIgnore>().Isignore = false;
        trans.GetComponent<LevelUpReward>().Show(reWard, AvatarImage.transform.position, () =>
        {
            Color tmp = DialogParent.GetComponent<Image>().color;
            if (IsBlackImageIgnore)
            {
                DialogParent.GetComponent<Image>().color = new Color(tmp.r, tmp.g, tmp.b, 0);
                DialogParent.GetComponent<GUIRayIgnore>().Isignore = true;
            }
            Global.Instance.PlayerInfo.money = money;

            Global.Instance.PlayerInfo.jewel = jewel;

            Global.Instance.OnPlayerInfoChanged();

            //等级升级奖励之后，弹出实名认证奖励
            if (!Global.Instance.PlayerInfo.authPhone && Global.Instance.PlayerInfo.payAuthFlag)
            {
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);

            }
        });
    }
    /// <summary>
    /// 无灰色界面
    /// </summary>
    bool IsBlackImageIgnore
    {
        // True when no active child of DialogParent other than this page has a
        // DialogOpenAnimation, that is, when no other animated dialog is showing.
        get
        {
            for (int i = 0; i < DialogParent.transform.childCount; i++)
            {
                var child = DialogParent.transform.GetChild(i);
                if (child.gameObject.activeSelf && child != transform && child.GetComponent<DialogOpenAnimation>() != null)
                {
                    return false;
                }
            }
            return true;
        }
    }

    protected override void onGetTableConfig(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Replaces the whole table config list, and CheckCanEnterRoom indexes it by position.
        Global.Instance.TableConfig = JsonConvert.DeserializeObject<List<S_TableConfig>>(json["tableConfig"].ToString());

        // The cover flow moves only after the new config is stored, because GetCanEnterRoom reads
        // it.
        ConverFlowControl.Move2CanEnterRoom(GetCanEnterRoom());

        //判断能源站是否可以跳转
        if (json.ContainsKey("fastDoor"))
        {
            // Updated only when the key is present; otherwise the earlier value stays.
            Global.Instance.fastDoor = System.Convert.ToBoolean(json["fastDoor"].ToString());
        }
        RefreshCoverFlowState();
        //金手指和金钻转盘设置
        SetGameEntrance();

        // Quick-entry callbacks run last, after config, room flags and entrances are all updated.
        if (QuickEntryDelegate != null)
        {
            QuickEntryDelegate();
        }
    }

    /// <summary>
    /// Returns early until both table config and player info exist.
    /// </summary>
    void SetGameEntrance()
    {
        if (Global.Instance.TableConfig == null)
        {
            return;
        }

        if (Global.Instance.PlayerInfo == null)
        {
            return;
        }

        // A null config is passed on as it is when no entry has the configured id.
        S_TableConfig tableConfig = GetTableConfigByID(ConfigManager.GameConfig.GoldFingerTableConfigID);
        GoldFingerEntrance.SetData(tableConfig);
        S_TableConfig tableConfig2 = GetTableConfigByID(ConfigManager.GameConfig.HappyBombTableConfigID);
        BombParkEntrance.SetData(tableConfig2);
    }

    /// <summary>
    /// Linear search that returns the first config whose id matches, or null when none matches or
    /// no config is loaded.
    /// </summary>
    S_TableConfig GetTableConfigByID(int id)
    {
        if (Global.Instance.TableConfig != null)
        {
            foreach (var item in Global.Instance.TableConfig)
            {
                if (item.id == id)
                {
                    return item;
                }
            }
        }

        return null;
    }

    protected override void onCheckQuickStartGame(JsonObject json)
    {
        Debug.Log(json);
        int flag = System.Convert.ToInt32(json["flag"].ToString());
        // Only a positive flag is a jump; 0 or below is ignored.
        if (flag > 0)
        {
            Jump(flag);
        }
    }

    public void QuicklyStart()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);

        int tmpjmp = 0;
        // Maps the stored quick-start index to a jump code and hands it to onCheckQuickStartJump.
        // For example, index 7 sends 4, and any index not listed sends 1.
        switch (Global.Instance.QuickStartIndex)
        {
            case 7:
                tmpjmp = 4;//exchange to 捕鱼主题 7-process 4-outside
                break;
            case 14:
                tmpjmp = 29;//exchange to PK场 14
                break;
            case 15:
                tmpjmp = 22;//exchange to 乐园 15-process 22
                break;
            case 4:
                tmpjmp = 21;//exchange to 金手指 4-process 21
                break;
            case 13:
                tmpjmp = 8;//exchange to 抢庄 13-process 8
                break;
            case 6:
                tmpjmp = 3;//exchange to 转盘 6-process 3
                break;
            case 16:
                tmpjmp = 31;//exchange to 快乐十倍炮 16-process 31
                break;
            case 12:
                tmpjmp = 9;//exchange to 双龙戏4 12-process 9
                break;
            case 10:
                tmpjmp = 18;//exchange to 竞技场 10-process 18
                break;
            case 11:
                tmpjmp = 7;//exchange to 老虎机 11-process 7
                break;
            default:
                tmpjmp = 1;//default exchange to 海底场
                break;
        }
        if (tmpjmp != 0)
        {
            onCheckQuickStartJump(tmpjmp);
        }
        // The behaviour report is sent whatever the index was.
        Utility.ReportPlayerBehavior(134, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    public void Go2FishingClick()
    {
        // After the click delay, enters the highest room allowed, trying 3, 2, 1. If none
        // qualifies nothing happens and no dialog appears.
        LeanTween.delayedCall(gameObject, CLICK_DELAY_TIME, () =>
        {
            if (!Utility.CheckNetWorkReachability())
            {
                return;
            }

            //from high,to low
            for (int i = 3; i > 0; --i)
            {
                if (CheckCanEnterRoom(i, false))
                {
                    GameContext context = new GameContext();

                    context.RoomType = i;
                    Global.Instance.Context = context;

                    SceneControler.Go2GameLoading();

                    break;
                }
            }
        });
    }

    /// <summary>
    /// Tries room types 3, 2 and 1 with no dialogs and returns the first allowed, or 0 when none
    /// is.
    /// </summary>
    public int GetCanEnterRoom()
    {
        for (int i = 3; i > 0; --i)
        {
            if (CheckCanEnterRoom(i, false))
            {
                return i;
            }
        }

        return 0;
    }

    #endregion


    /// <summary>
    /// 按钮点击函数
    /// </summary>
    public void OnForgingClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Forging);
    }

    /// <summary>
    /// 按钮点击函数
    /// </summary>
    public void ShowNobelGift()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NobleGift);
    }

    public void ShowFirstPay()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.FirstPay);
    }

    public void ShowConverter()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
    }

    public void ShowBindAccount()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.BindAccount);
    }

    protected override void onSysMailReceived(JsonObject json)
    {
        Debug.Log(string.Format("onSysMailReceived count :{0}", json["count"].ToString()));
        // The raw count is stored and then passed through the setter, which clamps it and writes
        // it back.
        Global.Instance.UnReadMailCount = Convert.ToInt32(json["count"].ToString());
        UnReadMailCount = Global.Instance.UnReadMailCount;
    }

    public void OnSignInButtonClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.WeeklySignIn);
        Utility.ReportPlayerBehaviorNew(18, Global.Instance.PlayerInfo);
    }

    public void ShowFriend()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Friend);
    }

    public void ShowPawn()
    {
        // The dialog opens only when the MiniMask bit at SendGiftOffset is set. For example,
        // offset 3 with mask 1000 opens it, while mask 0111 returns silently.
        bool IsClose = (Global.Instance.MiniMask & (1 << ConfigManager.GameConfig.SendGiftOffset)) != 0;
        if (!IsClose)
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Pawn);
    }

    public void ShowMainpageShare()
    {
        // Clears any earlier ShareUrl, so ShareToWechatCallback asks for a reward only if ShareUrl
        // is set again after this point.
        if (!string.IsNullOrEmpty(ShareUrl))
        {
            ShareUrl = string.Empty;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ShowWay);
        Utility.ReportPlayerBehaviorNew(19, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Static, so a value set here survives a scene reload.
    /// </summary>
    public static string ShareUrl = string.Empty;

    public void ShareToWechatCallback(string shareback)
    {
        // Only these three result strings are handled. Success asks for the share reward after OK,
        // and any other string does nothing.
        if ("Success".Equals(shareback))
        {
            MessageBox.ShowDialog(Word.ShareSuccessful, MessageBox.StyleEnum.OK, (isOk) =>
            {
                if (!string.IsNullOrEmpty(ShareUrl) && isOk)
                {
                    GetShareToWechatReward(ShareUrl);
                }
            });
        }
        else if ("CANCLE".Equals(shareback))
        {
            MessageBox.ShowDialog(Word.ShareFail, MessageBox.StyleEnum.OK);
        }
        else if ("IsNotWeChat".Equals(shareback))
        {
            MessageBox.ShowDialog(Word.UnstallWechatToShare, MessageBox.StyleEnum.OK);
        }
    }

    #region---邮箱、好友、社交系统

    public override void onSysSocialNotify(JsonObject json)
    {
        Debug.Log(json.ToString());
        // The friend red dot shows when either offline messages or new social requests are
        // flagged.
        Global.Instance.hasOfflineMessage = Convert.ToBoolean(json["hasOfflineMessage"].ToString());
        Global.Instance.hasNewSocial = Convert.ToBoolean(json["hasNewSocial"].ToString());
        FriendRedDot.SetActive(Global.Instance.hasOfflineMessage || Global.Instance.hasNewSocial);
    }

    protected override void onSocialMessage(JsonObject json)
    {
        // Any incoming message turns the dot on without changing the stored flags.
        FriendRedDot.SetActive(true);
    }

    protected override void onSocialInvitationMessage(JsonObject json)
    {
        FriendRedDot.SetActive(true);
    }

    protected override void onRequestSocialByUid(JsonObject json)
    {
        Debug.Log(json.ToString());
        Global.Instance.hasNewSocial = true;
        FriendRedDot.SetActive(Global.Instance.hasNewSocial);
    }
    /// <summary>
    /// Null leaves the stored flag unchanged. For example, (false, null) with hasNewSocial already
    /// true keeps the dot on.
    /// </summary>
    public void onSysSocialNotify(bool? hasOfflineMessage, bool? hasNewSocial)
    {
        if (hasOfflineMessage.HasValue)
        {
            Global.Instance.hasOfflineMessage = hasOfflineMessage.Value;
        }
        if (hasNewSocial.HasValue)
        {
            Global.Instance.hasNewSocial = hasNewSocial.Value;
        }
        FriendRedDot.SetActive(Global.Instance.hasOfflineMessage || Global.Instance.hasNewSocial);
    }

    #endregion

    #region----外部喇叭
    public void OnLoudSpeakerButtonClick()
    {
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LoudSpeakerSender);
    }
    #endregion

    #region---幸运奖励
    protected override void onPlayerColorReward(JsonObject json)
    {
        // Color rewards that arrive while another scene is current are not shown.
        if (SceneControler.CurrentPage == SceneControler.PageEnum.MainPage)
        {
            StartCoroutine(LotteryReward(json));
        }
    }

    IEnumerator LotteryReward(JsonObject json)
    {
        // The color reward is added to the local money, and the win animation plays, only when
        // the reward is this player's.
        var uid = Convert.ToInt32(json["uid"].ToString());
        var reward = Convert.ToInt64(json["total"].ToString());
        if (uid == Global.Instance.UID)
        {
            // The camera is set on the loaded prefab before Instantiate, so the copy starts with
            // it.
            GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
            winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
            GameObject winAnimation = Instantiate(winAnimationPrefeb);
            // Money is added only after the animation coroutine finishes and the object is
            // destroyed. For example, total 5000 on 10000 gives 15000, then the UI refreshes.
            yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show(Utility.ConvertNumber2String(reward)));
            Destroy(winAnimation);
            Global.Instance.PlayerInfo.money += reward;
            Global.Instance.OnPlayerInfoChanged();
        }

    }

    #endregion
    #region---娱乐城

    public void OnClickCasionoEntrance()
    {
        Utility.PushRecordEvent(Word.OpenMiniGamePage);
        ShowCasinoEntrance(true);
    }

    public void ShowCasinoEntrance(bool isAnimationShow)
    {
        // When Global.Instance.IsOpen is false, the Task dialog opens in place of the casino.
        if (!Global.Instance.IsOpen)
        {
            OnClickCDKButton();
            return;
        }

        if (isAnimationShow)
        {
            // The animated path waits the click delay before hiding the lobby. Both paths hand the
            // spawned dialog a handler that restores the lobby.
            LeanTween.delayedCall(gameObject, CLICK_DELAY_TIME, () =>
            {
                TopCanvas.SetActive(false);
                Buttons.SetActive(false);
                IsCasionEntranceVisiable = false;

                _casinoEntrance = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CasinoEntrance);
                //娱乐城完全弹出之后才回调关闭面板
                _casinoEntrance.GetComponent<DialogBase>().CrazyLoadingTimeOutHandler = () => { OnCasionEntranceClosed(); };
            });
        }
        else
        {
            TopCanvas.SetActive(false);
            Buttons.SetActive(false);
            IsCasionEntranceVisiable = false;

            _casinoEntrance = DialogFactory.Instance.Spwan(
                DialogFactory.PrefabTypeEnum.CasinoEntrance);
            //娱乐城完全弹出之后才回调关闭面板
            _casinoEntrance.GetComponent<DialogBase>().CrazyLoadingTimeOutHandler = () => { OnCasionEntranceClosed(); };
        }
    }

    public void OnCasionEntranceClosed()
    {
        // Restores what ShowCasinoEntrance hid and drops the reference, so OnPlayerInfoChanged
        // stops refreshing the dialog.
        IsCasionEntranceVisiable = true;
        TopCanvas.SetActive(true);
        Buttons.SetActive(true);
        _casinoEntrance = null;
    }

    public void OnLotteryClicked()
    {
        // Each game button sends its entrance id. CheckEntranceCallBack then reads the id as
        // S_EntranceEnum and opens the matching scene.
        CheckEntrance(1);
    }

    public void OnBullFightClicked()
    {
        CheckEntrance(2);
    }

    public void OnClickDice()
    {
        CheckEntrance(3);
    }
    public void OnClickWaterSlotMachine()
    {
        CheckEntrance(4);
    }

    public void OnClickSlotMachine()
    {
        CheckEntrance(5);
    }

    public void OnClickRBWar()
    {
        CheckEntrance(6);
    }

    public void OnClickCenterWar()
    {
        CheckEntrance(11);
    }

    public void OnClickFruitMachine()
    {
        CheckEntrance(12);
    }


    #endregion


    #region---竞技场相关

    public void OnClickCompetitive()
    {
        // The state changes at once, and onGetPvPConfig fills the entry items when the reply
        // arrives.
        GetPVPConfig();
        PageState = PageStateEnum.CompetitiveEntrance;
        Utility.ReportPlayerBehaviorNew(24, Global.Instance.PlayerInfo);
    }

    protected override void onGetPvPConfig(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_OpenConfigItem> listOpenConfig = JsonConvert.DeserializeObject<List<S_OpenConfigItem>>(json["openConfig"].ToString());
        if (listOpenConfig != null)
        {
            // Configs pair with items by index and stop at the shorter list. For example, 4
            // configs and 3 items fill 3.
            for (int i = 0; i < listOpenConfig.Count && i < CompetitiveEnterItems.Count; ++i)
            {
                CompetitiveEnterItems[i].SetData(listOpenConfig[i]);
            }
        }

    }

    public void ShowGrandCompetitive()
    {
        // Item 1 decides whether the grand competition is open now. The dialog opens after the
        // click delay, but the report is sent at once.
        if (!CompetitiveEnterItems[1].CheckCanEnter())
        {
            MessageBox.ShowDialog(Word.CurrentTimeNotOpen, MessageBox.StyleEnum.OK);
        }
        else
        {
            LeanTween.delayedCall(CLICK_DELAY_TIME, () =>
            {
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitive);
            });

            Utility.ReportPlayerBehavior(25, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    #endregion

    #region 捕鱼

    public void OnClickFishing()
    {
        Utility.PushRecordEvent(Word.ClickFishingBtn);
        // The state change waits the click delay.
        LeanTween.delayedCall(gameObject, CLICK_DELAY_TIME, () =>
        {
            PageState = PageStateEnum.Fish;
        });
    }

    #endregion

    #region 捕金
    public void OnClickBoomGlodFishing()
    {
        // The state change is delayed, but the behaviour report is sent at once.
        LeanTween.delayedCall(gameObject, CLICK_DELAY_TIME, () =>
        {
            PageState = PageStateEnum.BoomGlod;
        });

        Utility.ReportPlayerBehaviorNew(25, Global.Instance.PlayerInfo);
    }

    #endregion

    #region 

    protected override void onGetPvPRoomConfig(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_PVPTabConfigItem> listPVPItem = JsonConvert.DeserializeObject<List<S_PVPTabConfigItem>>(json["tableConfig"].ToString());
        if (listPVPItem != null)
        {
            // A table flagged isPvP wins at once: it is stored and the game loads without any
            // dialog.
            foreach (var item in listPVPItem)
            {
                if (item.isPvP == true)
                {
                    Global.Instance.SelectedPVPConfig = item;
                    SceneControler.Go2GameLoading();
                    return;
                }
            }
        }

        // Starts as quick competitive. A PK entry wins at once, and a private-room entry counts
        // only if no PK entry follows it. For example, [Private, PK] gives PK, [Private] gives
        // private, and neither gives quick.
        int typeConfig = ConfigManager.GameConfig.QuickCompetitiveConfigType;

        if (listPVPItem != null)
        {
            foreach (var item in listPVPItem)
            {
                if (item.type == ConfigManager.GameConfig.PKCompetitiveConfigType)
                {
                    typeConfig = ConfigManager.GameConfig.PKCompetitiveConfigType;
                    break;
                }
                else if (item.type == ConfigManager.GameConfig.PrivateRoomConfigType)
                {
                    typeConfig = ConfigManager.GameConfig.PrivateRoomConfigType;
                }
            }
        }

        // The chosen type decides which dialog opens, and the quick and PK dialogs receive the
        // full list.
        if (typeConfig == ConfigManager.GameConfig.QuickCompetitiveConfigType)
        {
            Transform competitPanel = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Competitive);
            Competitive competitive = competitPanel.gameObject.GetComponent<Competitive>();
            competitive.SetData(listPVPItem);
        }
        else if (typeConfig == ConfigManager.GameConfig.PKCompetitiveConfigType)
        {
            Transform panel = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PKEntrance);
            PKEntrance pkentrance = panel.gameObject.GetComponent<PKEntrance>();
            pkentrance.SetData(listPVPItem);
        }
        else if (typeConfig == ConfigManager.GameConfig.PrivateRoomConfigType)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PrivateRoom);
        }
    }

    #endregion

    #region---检查入口

    protected override void CheckEntranceCallBack(JsonObject json)
    {
        Debug.Log(json);
        S_CallBackPacketHeader callBack = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (callBack.error)
        {
            // Each known error shows its own dialog; codes not listed here are silent. For the
            // gold shortage case, pressing OK opens the gold shop queue.
            switch ((ServerErrorCode)callBack.code)
            {
                case ServerErrorCode.NOT_ENOUGH_MONEY:
                    MessageBox.ShowDialog(Word.TooPoorOnGold, MessageBox.StyleEnum.OK, (ojbk) =>
                    {
                        if (ojbk)
                        {
                            ShowGoldShop();
                        }
                    });
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    // A VIP level that is too low opens the quick VIP purchase dialog instead of a
                    // message.
                    Transform transfrom = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.VIPQuickPay);
                    break;
                case ServerErrorCode.YOU_LEVEL_TOO_LOW:
                    MessageBox.ShowDialog(Word.YOU_LEVEL_TOO_LOW, MessageBox.StyleEnum.OK, null);
                    break;
                case ServerErrorCode.NOT_ENOUGH_JEWEL:
                    MessageBox.ShowDialog(Word.TooPoorOnDiamond, MessageBox.StyleEnum.OK);
                    break;
                case ServerErrorCode.YOU_ARE_ON_PVP_LOCK_STATUS:
                    MessageBox.ShowDialog(Word.YOU_ARE_ON_PVP_LOCK_STATUS, MessageBox.StyleEnum.OK);
                    break;
                case ServerErrorCode.MINI_GAME_CLOSE:
                    MessageBox.ShowDialog(Word.FunctionInValide, MessageBox.StyleEnum.OK);

                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    MessageBox.ShowDialog(callBack.msg, MessageBox.StyleEnum.OK);
                    break;


                default:

                    break;
            }
        }
        else
        {
            // The id echoed by the server picks the scene. The Dice case does nothing, and Lottery
            // also sets the shop tab to diamond first.
            int id = System.Convert.ToInt32(json["id"].ToString());
            //跳转下一个场景

            switch ((S_EntranceEnum)id)
            {
                case S_EntranceEnum.Lottery:
                    Global.Instance.Context = Global.ShopBarType.DIAMOND;
                    Transform lotteryTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    lotteryTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.Lottery);
                    break;
                case S_EntranceEnum.Hundred:
                    Transform bullFightTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    bullFightTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.BullFight);
                    break;
                case S_EntranceEnum.Dice:
                    break;
                case S_EntranceEnum.Go2WaterSlotMachine:
                    Transform waterSlotMachineTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    waterSlotMachineTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.WaterSlotMachine);
                    break;
                case S_EntranceEnum.SlotMachine:
                    Transform slotMachineTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    slotMachineTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.SlotMachine);
                    break;
                case S_EntranceEnum.RBWar:
                    Transform rbWarTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    rbWarTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.RBWar);
                    break;
                case S_EntranceEnum.CenterWar:
                    Transform centerWarTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    centerWarTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.CenterWar);
                    break;
                case S_EntranceEnum.FruitMachine:
                    Transform fruitMachineTransition = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SceneTransition);
                    fruitMachineTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.FruitMachine);
                    break;
                default:
                    break;
            }
        }
    }

    #endregion
    /// <summary>
    /// 实名制认证按钮
    /// </summary>
    public void OnRealNameButtonClicked()
    {
        // Always opens the licence check, whatever the player's current auth state.
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CheckUserLisence);
        Utility.ReportPlayerBehavior(133, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
        (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    public void OnActivityButtonClicked()
    {
        Debug.Log(string.Format("Current index {0}", CarouselControl.CurrentIndex));
        int id = 0;
        // Falls back to id 0 when carousel config is missing or the carousel's index is out of
        // range.
        if (Global.Instance.CarouselConfigInfo != null
&& CarouselControl.CurrentIndex >= 0
&& CarouselControl.CurrentIndex < Global.Instance.CarouselConfigInfo.Count
&& Global.Instance.CarouselConfigInfo[CarouselControl.CurrentIndex] != null)
        {
            id = Global.Instance.CarouselConfigInfo[CarouselControl.CurrentIndex].id;
        }

        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ActivityNotice);
        trans.GetComponent<ActivityNotice>().Page = ActivityNotice.TabType.Activity;
        // The page is set before the id, so the activity tab opens on the chosen activity.
        trans.GetComponent<ActivityNotice>().SetActivityID(id);
        Utility.ReportPlayerBehaviorNew(14, Global.Instance.PlayerInfo);
    }

    IEnumerator InitCarousel()
    {
        // Downloads the activity config only once per session. On a download error the carousel
        // stays empty for this load.
        if (Global.Instance.ActivityConfigInfo == null)
        {
            WWW www = new WWW(ConfigManager.GameConfig.GetActivityConfigURL);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }

            var configInfo = JsonConvert.DeserializeObject<List<S_ActivityConfigItem>>(www.text);
            Debug.Log(www.text);
            if (configInfo != null)
            {
                Global.Instance.ActivityConfigInfo = configInfo;
                Global.Instance.CarouselConfigInfo = new List<S_ActivityConfigItem>();
                foreach (var item in configInfo)
                {
                    // Skips inactive entries and those whose end time is missing, unparseable or
                    // already past.
                    if (item.activated == 0 || IsTimeOverdue(item.endTime))//combine two situations
                    {
                        continue;
                    }
                    Global.Instance.CarouselConfigInfo.Add(item);
                }
            }
        }

        if (Global.Instance.CarouselConfigInfo != null)
        {
            // A single entry is duplicated so the carousel has two items, for example [A] becomes
            // [A, A]. The change is made to the shared list, so later loads see two entries and do
            // not add more.
            if (Global.Instance.CarouselConfigInfo.Count == 1)
            {
                Global.Instance.CarouselConfigInfo.Add(Global.Instance.CarouselConfigInfo[0]);
            }

            foreach (var item in Global.Instance.CarouselConfigInfo)
            {
                GameObject carouselItem = GameObject.Instantiate(CarouselItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                CarouselControl.AddChild(carouselItem.GetComponent<RectTransform>());

                if (carouselItem != null)
                {
                    // Each item's image downloads asynchronously, with a callback that always
                    // returns true.
                    AsyncImageDownload.CreateSingleton().SetAsyncImage(item.smallUrl, carouselItem.GetComponent<Image>(), (string url) => { return true; }, false);
                }
            }
        }
    }
    /// <summary>
    /// 特惠充值按钮响应
    /// </summary>
    public void OnPreferentialRechargeButtonClicked()
    {
        //优惠月卡  
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PreferentialRecharge);
    }

    /// <summary>
    /// Returns the first open dialog whose name contains "CasinoEntrance", or null.
    /// </summary>
    Transform GetCasinoisOpen()
    {
        if (DialogFactory.Instance.DialogStack.Count > 0)
        {
            foreach (var item in DialogFactory.Instance.DialogStack)
            {
                if (item.name.Contains("CasinoEntrance"))
                {
                    return item;
                }
            }
        }
        return null;
    }

    IEnumerator ShowPromptOneByOne(S_SinInNobleNotify notify)
    {
        List<DialogFactory.PrefabTypeEnum> signInNobleNotifies = new List<DialogFactory.PrefabTypeEnum>();
        // Queues the weekly sign-in when the server says it is needed, and the activity notice
        // when IsOpen is true.
        if (notify.isNeed)
        {
            signInNobleNotifies.Add(DialogFactory.PrefabTypeEnum.WeeklySignIn);
        }
        if (Global.Instance.IsOpen)
        {
            signInNobleNotifies.Add(DialogFactory.PrefabTypeEnum.ActivityNotice);
        }
        // True only when a casino dialog is open and at least one prompt is queued. The casino is
        // then closed first and reopened after the prompts.
        bool hasCasino = GetCasinoisOpen() != null && signInNobleNotifies != null && signInNobleNotifies.Count > 0;
        if (hasCasino)
        {
            OnCasionEntranceClosed();
            DialogFactory.Instance.DeSpwan(GetCasinoisOpen());
        }
        yield return StartCoroutine(YieldShowDialog(signInNobleNotifies, hasCasino));

        // Runs after the queued dialogs close, or after the activity notice jumps elsewhere.
        if (notify.needNobleReward)
        {
            PlayerNobleReward();
        }
        else
        {
            OnDisplayNewbieGuide(notify.playTips);
        }

    }

    /// <summary>
    /// Opens each dialog and waits frame by frame until it stops showing. A jump out of the
    /// activity notice ends the queue, and the casino is then not reopened.
    /// </summary>
    IEnumerator YieldShowDialog(List<DialogFactory.PrefabTypeEnum> dialogTypes, bool hasCasino)
    {
        if (dialogTypes != null)
        {
            bool needContine = true;
            foreach (var item in dialogTypes)
            {
                Transform transRule = DialogFactory.Instance.Spwan(item);
                DialogBase dialog = transRule.GetComponent<DialogBase>();
                ActivityNotice activity = transRule.GetComponent<ActivityNotice>();
                if (activity != null)
                {
                    activity.Page = ActivityNotice.TabType.Activity;
                    activity.Jump2OtherPageHandler = () => { needContine = false; };
                }
                while (dialog.IsShowing)
                {
                    yield return null;
                }
                if (needContine == false)
                {
                    yield break;
                }
            }
            if (hasCasino)
            {
                ShowCasinoEntrance(true);
            }
        }
    }

    public bool IsTimeOverdue(string endTime)
    {
        // An empty end time counts as expired, and so does one that fails to parse, after the
        // exception is logged.
        if (string.IsNullOrEmpty(endTime))
        {
            return true;
        }

        try
        {
            DateTime timeEnd = DateTime.Parse(endTime);
            // Only a strictly earlier time counts as past, so an end time equal to now is still
            // valid.
            if (timeEnd.CompareTo(DateTime.Now) == -1)
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return true;
        }
        return false;
    }

    public void OnClickCDKButton()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Task);
    }

    #region 跳转项的点击事件
    public void RefreshCoverFlowState()
    {
        // Uses the configured room type values and shows no dialogs, only setting what the cover
        // flow marks as enterable.
        ConverFlowControl.CanEnterNovice = CheckCanEnterRoom(ConfigManager.GameConfig.LowRoomType, false);
        ConverFlowControl.CanEnterIntermediate = CheckCanEnterRoom(ConfigManager.GameConfig.MiddleRoomType, false);
        ConverFlowControl.CanEnterSenior = CheckCanEnterRoom(ConfigManager.GameConfig.HighRoomType, false);
    }

    public void Go2GoldFingerRoom()
    {
        // The entrance component decides access. On success the gold-finger room type goes to the
        // loading scene.
        if (GoldFingerEntrance.CheckCanEnter())
        {
            GameContext context = new GameContext();
            context.RoomType = ConfigManager.GameConfig.GoldFingerRoomType;
            Global.Instance.Context = context;
            SceneControler.Go2GameLoading();
        }
    }

    public void Go2BoomHappyGameRoom()
    {
        // The report is sent only when entry is allowed.
        if (BombParkEntrance.CheckCanEnter())
        {
            GameContext context = new GameContext();
            context.RoomType = ConfigManager.GameConfig.HappyBombRoomType;
            Global.Instance.Context = context;
            SceneControler.Go2GameLoading();
            Utility.ReportPlayerBehaviorNew(26, Global.Instance.PlayerInfo);
        }
    }

    public void OnClickQuicklyCompetitive()
    {
        // Item 0 is the quick competitive entry. When it is open, onGetPvPRoomConfig handles the
        // reply.
        if (!CompetitiveEnterItems[0].CheckCanEnter())
        {
            MessageBox.ShowDialog(Word.CurrentTimeNotOpen, MessageBox.StyleEnum.OK);
        }
        else
        {
            GetPvPRoomConfig(ConfigManager.GameConfig.QuickCompetitiveConfigType);
            Utility.ReportPlayerBehavior(20, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }

    }

    public void OnPKEntranceButtonClick()
    {
        // Item 2 is the PK entry.
        if (!CompetitiveEnterItems[2].CheckCanEnter())
        {
            MessageBox.ShowDialog(Word.CurrentTimeNotOpen, MessageBox.StyleEnum.OK);
        }
        else
        {
            GetPvPRoomConfig(ConfigManager.GameConfig.PKCompetitiveConfigType);
            Utility.ReportPlayerBehavior(28, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    /// <summary>
    /// 点击每日充值按钮
    /// </summary>
    public void OnDailyRechargeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.DailyRecharge);
        Utility.ReportPlayerBehaviorNew(22, Global.Instance.PlayerInfo);
    }

    public void OnTomorrowGiftButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.TomorrowGift);
        Utility.ReportPlayerBehaviorNew(29, Global.Instance.PlayerInfo);
    }

    public void OnSuperLuckydrawRechargeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SuperLuckydrawRecharge);
        Utility.ReportPlayerBehaviorNew(27, Global.Instance.PlayerInfo);
    }

    public void OnLimitedRechargeButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LimitedRecharge);
        Utility.ReportPlayerBehaviorNew(28, Global.Instance.PlayerInfo);
    }

    public IEnumerator YeildShowPayDialog(List<DialogFactory.PrefabTypeEnum> dialogTypes)
    {
        if (dialogTypes != null)
        {
            // needBreak is set when a dialog's loading times out, and the queue also stops after
            // any dialog reports a payment.
            bool needBreak = false;
            foreach (var item in dialogTypes)
            {
                Transform trans = DialogFactory.Instance.Spwan(item);
                Debug.Log(string.Format("Show Dialog {0}", trans.name));
                DialogBase dialog = trans.GetComponent<DialogBase>();
                // The handler is attached right after spawning so it can catch a timeout raised
                // while the dialog is open.
                dialog.CrazyLoadingTimeOutHandler = () => { needBreak = true; };
                while (dialog.IsShowing)
                {
                    yield return null;
                }
                if (needBreak)
                {
                    //网络故障了
                    break;
                }
                if (dialog.HasPay)
                {
                    break;
                }
            }
        }
    }

    IEnumerator UpdateLoadingTips()
    {
        WWW www = new WWW(ConfigManager.GameConfig.LoadingTipsPath);
        yield return www;

        // On a download error, or a null or empty list, the earlier tips are kept.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            yield break;
        }

        var tips = JsonConvert.DeserializeObject<List<string>>(www.text);

        if (tips != null && tips.Count != 0)
        {
            Global.Instance.LoadingTips = tips;
        }
    }

    #endregion

    protected override void onRewardPlayerLootInfo(JsonObject json)
    {
        //弹窗排队
        _isDisPlayOneByOne = false;
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GiftPackage);
        // The gift dialog receives the dialog parent, the avatar as its target, and the backdrop
        // state as it is at this moment.
        trans.GetComponent<NewRoleGift>().SetData(json, DialogParent, AvatarImage.transform, IsBlackImageIgnore);
    }
    public void OnBombGoldRuleButtonClick()
    {
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.BombGoldRule);
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Utility.ReportPlayerBehaviorNew(26, Global.Instance.PlayerInfo);
    }

    #region 引导玩家界面跳转

    /// <summary>
    /// 
    /// </summary>
    /// <param name="jump"></param>
    public void Jump(int jump)
    {
        //根据跳转的步骤打开界面
        switch (jump)
        {
            // Cases 1 to 22 are handled directly. For other codes, a code inside the configured
            // preferential range opens that dialog, and only codes outside the range reach the
            // inner switch. Unknown codes are logged.
            case 2:
                ShowGoldShop();
                break;
            case 1:
                Go2FishingClick();
                break;
            case 3:
                OnBullFightClicked();
                break;
            case 4:
                OnLotteryClicked();
                break;
            case 6:
                OnClickWaterSlotMachine();
                break;
            case 7:
                OnClickSlotMachine();
                break;
            case 10:
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ShowWay);
                break;
            case 11:
                OnActivityButtonClicked();
                break;
            case 12:
                ShowRankList();
                break;
            case 13:
                ShowBag();
                break;
            case 14:
                ShowMail();
                break;
            case 15:
                ShowFriend();
                break;
            case 16:
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Task);
                break;
            case 17:
                ShowVIP();
                break;
            case 8:
                OnClickRBWar();
                break;
            case 9:
                // Cases 9, 18, 19 and 20 switch to the competitive state first, then open the
                // sub-entry one second later. The delay gives GetPVPConfig's reply a chance to
                // fill the entry items these checks read.
                OnClickCompetitive();
                LeanTween.delayedCall(1f, () =>
                {
                    DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitive);
                });
                break;
            case 18://根据任务跳转去到竞技场
                OnClickCompetitive();
                LeanTween.delayedCall(1f, () =>
                {
                    OnClickQuicklyCompetitive();
                });
                break;
            case 19://请求经济受网络影响较大允许一定等待
                OnClickCompetitive();
                LeanTween.delayedCall(1f, () =>
                {
                    OnPrivateRoomClicked();
                });
                break;
            case 20:
                Instance.OnClickCompetitive();
                LeanTween.delayedCall(1f, () => { OnPKEntranceButtonClick(); });
                //点击pk场
                break;
            case 21:////enter the gold-finger
                // Cases 21 and 22 switch to gold mode, which itself waits the click delay, then
                // enter the room after one second.
                Instance.OnClickBoomGlodFishing();
                LeanTween.delayedCall(1f, () =>
                {
                    Go2GoldFingerRoom();
                });
                break;
            case 22:
                Instance.OnClickBoomGlodFishing();
                LeanTween.delayedCall(1f, () =>
                {
                    Go2BoomHappyGameRoom();
                });
                break;
            default:
                // With a range like 1001 to 1010, code 1004 opens the preferential dialog and
                // never reaches case 1004 below.
                if (jump >= ConfigManager.GameConfig.PreferentialRechargeStartID && jump <= ConfigManager.GameConfig.PreferentialRechargeEndID)
                {
                    DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PreferentialRecharge);
                }
                else
                {
                    switch (jump)
                    {
                        case 1004:
                            OnSuperLuckydrawRechargeButtonClicked();
                            break;
                        case 23:
                            OnRealNameButtonClicked();
                            break;
                        case 24:
                            ShowUserInfo();
                            break;
                        case 25:
                            OnSignInButtonClick();
                            break;
                        case 26:
                            OnDailyRechargeButtonClicked();
                            break;
                        case 27:
                            ShowFirstPay();
                            break;
                        case 28:
                            OnLimitedRechargeButtonClicked();
                            break;
                        case 29:
                            OnClickCenterWar();
                            break;
                        case 30:
                            OnClickCasionoEntrance();
                            break;
                        case 31:
                            // Code 31 only switches to gold mode without entering a room.
                            Instance.OnClickBoomGlodFishing();
                            break;
                        case 1000://贵族类型
                            ShowNobelGift();
                            break;
                        case 1002:
                            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RechargeLuckyDraw);
                            break;
                        case 1001:
                            OnPreferentialRechargeButtonClicked();
                            //跳转到优惠月卡
                            break;
                        case 1003:
                            ShowConverter();
                            break;
                        default:
                            Debug.Log(string.Format("Unknown jump {0}", jump));
                            break;
                    }
                }
                break;
        }
    }
    #endregion


    protected override void onSysQuestRewardTo(JsonObject json)
    {
        // Stores the reward tips, then fires the delegate so RefreshGlobalTips updates the task
        // button.
        TaskRewardTips tip = JsonConvert.DeserializeObject<TaskRewardTips>(json.ToString());
        GlobalTip.TaskRewardTips = tip;
        if (GlobalTipsDelegate != null)
        {
            GlobalTipsDelegate();
        }
    }

    /// <summary>
    /// 游戏防沉迷
    /// </summary>
    public void OnAddictionButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Addiction);
        Utility.ReportPlayerBehaviorNew(11, Global.Instance.PlayerInfo);
    }
    /// <summary>
    /// 在线客服入口
    /// </summary>
    public void OnOnlineCustomerClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);


        // The camera is set on the loaded prefab, then the customer-service webview opens with the
        // player's uid and nickname.
        GameObject customerCanvas = Resources.Load("UI/CustomerCanvas") as GameObject;
        customerCanvas.GetComponent<Canvas>().worldCamera = Camera.main;
        GameObject canvasObj = Instantiate(customerCanvas, Vector3.zero, Quaternion.identity);
        canvasObj.GetComponent<OnlineCustomer>().OnStartLoadWebview(Global.Instance.PlayerInfo.uid, Global.Instance.PlayerInfo.nickname);
        Utility.ReportPlayerBehaviorNew(94, Global.Instance.PlayerInfo);
    }

    #region 全局tips提示代码
    private void RefreshGlobalTips()
    {
        if (GlobalTip == null) { return; }
        // A positive count shows the task button with that number; 0 or below hides it.
        if (GlobalTip.TaskRewardTips.count > 0)
        {
            TaskButton.SetActive(true);
            TaskCount.text = GlobalTip.TaskRewardTips.count.ToString();
        }
        else
        {
            TaskButton.SetActive(false);
        }
    }
    #endregion

    protected override void onGetGiftPaidContents(JsonObject json)
    {
        Debug.Log(json);
        GetGiftContentSort callBack = JsonConvert.DeserializeObject<GetGiftContentSort>(json.ToString());
        // Gift sort data is replaced only on success, so an error keeps the earlier data.
        if (!callBack.error)
        {
            Global.Instance.GiftSort = callBack.giftPaidContentData;
        }
    }

    /// <summary>
    /// OnPlayerInfoChanged shows this only while pay info marks the paid gift active.
    /// </summary>
    public GameObject GiftCollectionButton;

    public void OnGiftCollectionButtonClick()
    {
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ActivityNotice);
        // The activity dialog opens on its gift tab.
        trans.GetComponent<ActivityNotice>().Page = ActivityNotice.TabType.Gift;
    }
    #endregion
    #endregion
}
