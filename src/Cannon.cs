/*
 * Runs one player seat in the fishing scene. It keeps that seat's role record, mirrors its gold,
 * diamonds, score and bullet counts onto an InfoBoard and, for the local player, onto the global
 * player info. It swaps cannon prefabs and platform sprites when the cannon type or level changes,
 * and it aims and fires. Fire computes an angle and PrepareSendBullet buffers a locally numbered
 * bullet while GameControler sends it. The bullet is then spawned either when Server_SendBullet
 * echoes it or when Update's CheckPrepareBullet finds it has waited past BulletPrepareMaxTime.
 * InitCannon must run first, because most members read the role record and the board it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cannon : MonoBehaviour
{

    public List<Sprite> CannonSprtes;
    /// <summary>
    /// Indexed by cannon type in the CannonType setter, and by bomb type minus one in bomb park
    /// mode.
    /// </summary>
    public List<Sprite> PlatformSprtes;
    /// <summary>
    /// Indexed the same way as PlatformSprtes, except that index 10 is used for type 0 once the max
    /// multiplier reaches 30, so the list needs at least eleven entries in that case.
    /// </summary>
    public List<GameObject> CannonPrefabs;

    /// <summary>
    /// InitCannonPrefab destroys every child of this object before it adds the new cannon, so it
    /// should hold nothing else.
    /// </summary>
    public GameObject ParentPointCannon;
    /// <summary>
    /// The current cannon instance; its rotation is carried over to the replacement so the aim does
    /// not jump when the prefab changes.
    /// </summary>
    private GameObject _Cannon;

    public Transform Gun;

    public Image Platform;

    /// <summary>
    /// Looked up by the name in FirePositionText inside each new prefab; DisplayFireAnimation does
    /// nothing while it is null.
    /// </summary>
    private Transform FirePosition;

    private readonly string FirePositionText = "FirePosition";
    /// <summary>
    /// Start point for locally predicted bullets; server echoes use FirePosition instead.
    /// </summary>
    public Transform BulletPositon;

    /// <summary>
    /// Anchor for the frozen text, notes and the guide arrow, which sits 50 units above it.
    /// </summary>
    public Transform TextPositiom;
    public GameObject RotaryTablePrefab;
    public Button IncreaseButton;
    public Button DecreaseButton;
    public Text LevelText;
    public GameObject ToolBar;
    public BankSafeButton BankWaiting;

    public static ulong BulletIDFactory;

    /// <summary>
    /// Counts down from ulong.MaxValue and is static, so every Cannon instance draws local bullet
    /// ids from one shared sequence.
    /// </summary>
    private static ulong _localBulletID = ulong.MaxValue;

    public Transform RotaryTablePosition;

    public GameObject GuessingFlag;
    public ParticleSystem GoldBuffFlag;
    public ParticleSystem DiamondBuffFlag;

    /// <summary>
    /// Bullets fired locally but not yet spawned, keyed by local bullet id; an entry leaves when
    /// the server echoes it or when its wait time runs out.
    /// </summary>
    private Dictionary<ulong, S_Bullet> _prepareBulletBuffer = new Dictionary<ulong, S_Bullet>();

    /// <summary>
    /// Time.time of the last prepared bullet; Fire only prepares another once more than
    /// BulletInterval has passed.
    /// </summary>
    private float _preTime = 0;

    /// <summary>
    /// Degrees applied to seats laid out Up, which turns the seat and its effects upside down.
    /// </summary>
    private const float UPCannonRotation = 180;

    public bool IsCrazy {
        get
        {
            return _isCrazy;
        }
        set
        {
            _isCrazy = value;
            if (value)
            {
                // Each true assignment schedules its own reset on this gameObject. If it is set
                // true at 0s and again at 5s, the first callback still turns it off at 10s rather
                // than 15s. The reset goes back through this setter with false, so it schedules
                // nothing new.
                LeanTween.delayedCall(gameObject, SurrendAnimaStyTime, () =>
                {
                    IsCrazy = false;
                });
            }
        }
    }

    /// <summary>
    /// Pooled bankruptcy effect; non-null means the effect is on screen, which keeps the Gold
    /// setter from spawning a second one.
    /// </summary>
    private Transform _Bankruptcy;

    private Transform _userDetail;

    private Transform _Note;
    private Transform _frozenText;
    private Transform _SurroundAnimation;
    private GameObject _rotaryTable;

    private bool _isCrazy;

    private const float FrozenTextStayTime = 3;
    private const float SurrendAnimaStyTime = 10;
    /// <summary>
    /// -1 means no level has been chosen yet, and the CurrentEnergyCannon getter then falls back to
    /// MaxEnergyCannon.
    /// </summary>
    private int _energyCannon = -1;

    /// <summary>
    /// True while the CheckRichEnough countdown runs; Fire returns early during that time.
    /// </summary>
    private bool _isCheckingRichEnough = false;

    private Transform _guidArrow;
    private GameObject _rewardAnimation;
    private Transform _messageText;
    /// <summary>
    /// The sudden reward buff in effect for this seat. CreateLocalBulletConfig turns it into a
    /// hitRewardType, and it is cleared when the buff time ends.
    /// </summary>
    private S_SuddenRewardInfo _energyBuffInfo;

    /// <summary>
    /// 炮台能量
    /// </summary>
    public Image EnergyImage;

    public GameObject EnergyCDObject;

    /// <summary>
    /// Bomb bullet icons, indexed by bomb type minus one.
    /// </summary>
    public List<Sprite> BombBullets;

    /// <summary>
    /// Reward prefabs indexed by the type passed to ShowBombParkReward, which checks the range.
    /// </summary>
    public List<GameObject> BombRewards;

    private GameObject _BombReward;

    private bool _isAutoFire;

    public bool IsAutoFire
    {
        get
        {
            return _isAutoFire;
        }
        set
        {
            // The board keeps its own copy of the flag; Update calls Fire every frame while this
            // is true.
            _isAutoFire = value;
            _board.IsAutoFire = value;
        }
    }

    public CannonLayoutEnum Layout
    {
        get
        {
            // Worked out from ChairID on every read, so it needs the role record.
            return SelfSeatCalibration.Instance.GetCannonLayoutByID(ChairID);
        }
    }

    public string NickName
    {
        // Empty until InitCannon stores a role.
        get { return _roleConfig == null ? string.Empty : _roleConfig.nickName; }
    }

    private bool _isMe;

    public bool IsMe
    {
        get
        {
            return _isMe;
        }
    }

    [HideInInspector]
    public InfoBoard _board;
    private S_Role _roleConfig;
    public S_Role RoleConfig
    {
        get { return _roleConfig; }
    }

    public int ChairID
    {
        get
        {
            // Reads the role record without a null check, so it is usable only after InitCannon.
            return _roleConfig.chairId;
        }
    }

    /// <summary>
    /// 钻石数量
    /// </summary>
    public long Diamond
    {
        get
        {
            return _roleConfig.jewel;
        }
        // The value is applied outside both PVP modes, or in either PVP mode only for the local
        // player's seat; diamonds for other seats in PVP are dropped.
        set
        {
            if ((GameControler.Instance.IsPVP == false && GameControler.Instance.IsGrandPVP == false) ||
                (GameControler.Instance.IsPVP && _isMe) ||
                (GameControler.Instance.IsGrandPVP && _isMe))
            {
                _board.DiamondNumber = value;

                // Compared before the next line overwrites the stored value. An increase opens the
                // unlock-cannon drawer and anything else only refreshes it, so moving this line
                // below the store would always take the refresh path.
                bool isDiffent = Diamond < value;
                _roleConfig.jewel = value;

                if (_isMe)
                {
                    if (isDiffent)
                        GameControler.Instance.OpenUnlockCannonDrawer();
                    else
                        GameControler.Instance.UpdateDrawerInfo();
                }

                if (IsMe)
                {
                    Global.Instance.PlayerInfo.jewel = _roleConfig.jewel = value;
                }
            }
        }
    }

    /// <summary>
    /// 金币数量
    /// </summary>
    public long Gold
    {
        get
        {
            return _roleConfig.gold;
        }
        // Applied outside both PVP modes, or in grand PVP only for the local seat; in regular PVP
        // gold is never written here.
        set
        {
            if ((GameControler.Instance.IsPVP == false && GameControler.Instance.IsGrandPVP == false) ||
                (GameControler.Instance.IsGrandPVP && _isMe))
            {
                // Negative values are clamped to 0 and the board's value is read back, so -50 is
                // stored as 0.
                _board.GoldNumber = value < 0 ? 0 : value;
                _roleConfig.gold = _board.GoldNumber;
                if (IsMe)
                {
                    Global.Instance.PlayerInfo.money = _roleConfig.gold;
                }

                // In grand PVP, gold below the current level's multiplier ends autofire and starts
                // the broken-safe payment. For example, a multiplier of 100 with 40 gold takes
                // this branch.
                if (GameControler.Instance.IsGrandPVP && _roleConfig.gold < ConfigManager.GetCannonMulti(CurrentEnergyCannon))
                {
                    IsAutoFire = false;
                    GameControler.Instance.GetBrokenSafePay(true, false);
                }
                else if (_roleConfig.gold <= 0)
                {
                    // Outside bomb park, zero gold spawns the bankruptcy effect once; it is
                    // removed by the branch below when gold becomes positive again.
                    if (!GameControler.Instance.IsBombPark && _Bankruptcy == null)
                    {
                        _Bankruptcy = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Bankruptcy);
                        _Bankruptcy.transform.position = transform.position;
                        TriggerBankrupcy();
                    }
                }
                else if (_Bankruptcy != null)
                {
                    FXFactory.Instance.DeSpwan(_Bankruptcy);
                    _Bankruptcy = null;
                    BankWaiting.Hidden();
                }
            }
        }
    }

    public long BombGold
    {
        get
        {
            return _roleConfig.gold;
        }
        // Uses the same gate and clamp as Gold and shares its stored field, but it updates the
        // bomb gold counter and skips all bankruptcy handling.
        set
        {
            if ((GameControler.Instance.IsPVP == false && GameControler.Instance.IsGrandPVP == false) ||
                (GameControler.Instance.IsGrandPVP && _isMe))
            {
                _board.BombGoldNumber = value < 0 ? 0 : value;
                _roleConfig.gold = _board.BombGoldNumber;
                if (IsMe)
                {
                    Global.Instance.PlayerInfo.money = _roleConfig.gold;
                }
            }
        }
    }

    private long _score;
    public long Score
    {
        get
        {
            return _score;
        }
        set
        {
            // In PVP the board's gold slot shows the score.
            if (GameControler.Instance.IsPVP)
            {
                _score = value;
                _board.GoldNumber = _score;
            }
            else
            {
                Debug.LogError("Use Score property but current mode is not pvp");
            }
        }
    }

    private long _bulletCount;
    public long BulletCount
    {
        get
        {
            return _bulletCount;
        }
        set
        {
            if (GameControler.Instance.IsPVP)
            {
                _bulletCount = value;
                // The local seat shows bullets on the PVP counter widget, and running out turns
                // autofire off; other seats show their bullets in the board's diamond slot.
                if (IsMe)
                {
                    if (BulletCountInfoBoard != null)
                        BulletCountInfoBoard.BulletCount = _bulletCount.ToString();
                    if (_bulletCount == 0)
                        IsAutoFire = false;
                }
                else
                {
                    _board.DiamondNumber = _bulletCount;
                }
            }
            else
            {
                Debug.LogError("Use BulletCount property but current mode is not pvp");
            }
        }
    }

    public long GrandScore
    {
        get { return _board.GrandScore; }
        set { _board.GrandScore = value; }
    }

    public long GrandBulletCount
    {
        get { return _board.GrandBulletCount; }
        set
        {
            // The balance check starts only when the count moves from a nonzero value to 0 for the
            // local seat in grand PVP. The comparison has to come before the assignment below.
            if (_board.GrandBulletCount != value && value == 0 && GameControler.Instance.IsGrandPVP && _isMe)
            {
                StartCoroutine(GameControler.Instance.CheckGrandBalance());
            }
            _board.GrandBulletCount = value;
        }
    }

    private PVPBulletCount _BulletCountInfoBoard;

    private PVPBulletCount BulletCountInfoBoard
    {
        get
        {
            // Found lazily by scene object name. Client chair 0 keeps the left counter and hides
            // the right one; any other chair does the reverse. If either object is missing the
            // field stays null and the search runs again on the next read.
            if (_BulletCountInfoBoard == null)
            {
                GameObject left = GameObject.Find("LeftBulletCount");
                GameObject right = GameObject.Find("RightBulletCount");
                int clientId = SelfSeatCalibration.Instance.GetClientChairID(ChairID);
                if (left != null && right != null)
                {
                    if (clientId == 0)
                    {
                        right.SetActive(false);
                        _BulletCountInfoBoard = left.GetComponent<PVPBulletCount>();
                    }
                    else
                    {
                        left.SetActive(false);
                        _BulletCountInfoBoard = right.GetComponent<PVPBulletCount>();
                    }

                }
            }
            return _BulletCountInfoBoard;
        }
    }



    /// <summary>
    /// Vip等级
    /// </summary>
    public int VIP
    {
        get
        {
            return _roleConfig.vip;
        }
        set
        {
            // Stored on the role record and the board, and mirrored into the global player info
            // for the local seat.
            _roleConfig.vip = value;
            _board.VIP = value;
            if (IsMe)
            {
                Global.Instance.PlayerInfo.vip_level = value;
            }
        }
    }

    public int Level
    {
        get
        {
            return _roleConfig.level;
        }
        set
        {
            // Stored on the role record only; nothing on screen changes.
            _roleConfig.level = value;
        }
    }

    public int CannonType
    {
        get
        {
            return _roleConfig.cannonType;
        }
        set
        {
            _roleConfig.cannonType = value;
            // Type 0 with a max multiplier of 30 or more uses platform sprite 0 but cannon prefab
            // 10. For example, type 0 at multiplier 50 loads prefab 10, while at multiplier 20 it
            // loads prefab 0.
            if (value == 0 && ConfigManager.GetCannonMulti(MaxEnergyCannon) >= 30) //金汤
            {
                Platform.sprite = PlatformSprtes[0];
                InitCannonPrefab(10);
            }
            else
            {
                Platform.sprite = PlatformSprtes[value];
                InitCannonPrefab(value);
            }
        }
    }

    private void InitCannonPrefab(int index)
    {
        // Destroy takes effect at the end of the frame, so the old cannon and the new one exist
        // together until then.
        foreach (Transform item in ParentPointCannon.transform)
        {
            Destroy(item.gameObject);
        }

        Quaternion origionRotation = _Cannon == null ? Quaternion.identity : _Cannon.transform.rotation;
        _Cannon = Instantiate(CannonPrefabs[index], ParentPointCannon.transform.position, origionRotation);
        _Cannon.transform.parent = ParentPointCannon.transform;
        // Looked up again because each prefab has its own fire point.
        FirePosition = VisualTreeHelper.FindChild(_Cannon.transform, FirePositionText);
    }

    /// <summary>
    /// 最大炮台能量
    /// </summary>
    public int MaxEnergyCannon
    {
        get
        {
            return _roleConfig.energyCannon;
        }
        set
        {
            // For the local seat, the unlock drawer hides once the multiplier reaches 10000 and
            // shows below that. The player may also be kicked from a low room, and the global
            // player info is updated and its change event raised.
            _roleConfig.energyCannon = value;
            //开启了解锁炮台后，判断是否收起解锁炮台抽屉
            if (_isMe)
            {
                if (UnLockCannonDrawer.Instance != null)
                {
                    if (ConfigManager.GetCannonMulti(value) >= 10000)
                        UnLockCannonDrawer.Instance.Hidden();
                    else
                        UnLockCannonDrawer.Instance.Show();
                }

                GameControler.Instance.CheckKickFromLowRoom(this);

                Global.Instance.PlayerInfo.energy = _roleConfig.energyCannon;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    /// <summary>
    /// 当前炮台能量
    /// </summary>
    public int CurrentEnergyCannon
    {
        get
        {
            // Lazily takes the max level the first time it is read before any assignment.
            if (_energyCannon < 0)
            {
                _energyCannon = MaxEnergyCannon;
            }
            return _energyCannon;
        }
        set
        {
            _energyCannon = value;

            // In bomb park the value is a one-based bomb type, so value 1 selects index 0 of the
            // sprite, prefab and icon lists. The value must therefore be at least 1.
            if (GameControler.Instance.IsBombPark)
            {
                Platform.sprite = PlatformSprtes[value - 1];
                InitCannonPrefab(value - 1);
                _board.BombBulletIcon.GetComponent<Image>().sprite = BombBullets[value - 1];
                if (IsMe)
                {
                    BoomParkControler.Controler.CurrentBombType = value;
                }

                if (ConfigManager.GameConfig.BombBulletMap.ContainsKey(value))
                {
                    // Shows the bomb type's mapped value, or nothing for an unmapped type.
                    LevelText.text = ConfigManager.GameConfig.BombBulletMap[value].ToString();
                }
                else
                {
                    LevelText.text = string.Empty;
                }
            }
            else
            {
                LevelText.text = ConfigManager.GetCannonMulti(value).ToString();
            }

            // Runs the CannonType setter again so the special prefab rule for multiplier 30 and
            // above is reapplied after the level changes.
            if (!GameControler.Instance.IsBombPark && ConfigManager.GetCannonMulti(MaxEnergyCannon) >= 30)
            {
                CannonType = CannonType;
            }
        }
    }

    private static ulong LocalBulletID
    {
        get
        {
            // Post-decrement: the first call returns ulong.MaxValue, the next returns
            // ulong.MaxValue - 1, and so on.
            ulong id = _localBulletID;
            _localBulletID--;
            return id;
        }
    }

    /// <summary>
    /// 切换炮台显示动画
    /// </summary>
    public void DisplaySwitchAnimation()
    {
        // Fires the Switch trigger on the current cannon's animator and plays the switch effect
        // and sound at the seat's position.
        _Cannon.GetComponentInChildren<Animator>().SetTrigger("Switch");
        Transform transform = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.FX_Switch);
        transform.position = this.transform.position;

        //播放换炮台动画时  播放换炮台音效

        SoundControler.Instance.PlaySound(SoundTypeEnum.Equipment);
    }

    /// <summary>
    /// 初始化炮台数据
    /// </summary>
    /// <param name="role"></param>
    /// <param name="board"></param>
    public void InitCannon(S_Role role, InfoBoard board)
    {
        // The role and board are stored first because every setter below reads them. Each mode
        // then seeds its values by assigning properties to themselves, so the setters push them to
        // the board. CannonType builds the prefab before LayoutCannon, which does nothing without
        // one. The final self-assignments of the energy levels run their side effects.
        _roleConfig = role;
        _isMe = role.uid == Global.Instance.UID;
        _board = board;
        _board.SetData(role.avatar, role.vip, _isMe);

        if (GameControler.Instance.IsPVP)
        {
            if (_isMe)
            {
                // Diamond is set only for the local seat here, because the Diamond setter ignores
                // other seats in PVP.
                _board.ReplaceBulletWithDiamond();
                Score = _roleConfig.score;
                BulletCount = _roleConfig.bulletCount;
                Diamond = _roleConfig.jewel;
            }
            else
            {
                Score = _roleConfig.score;
                BulletCount = _roleConfig.bulletCount;
            }
        }
        else if (GameControler.Instance.IsGrandPVP)
        {
            GrandScore = role.score;
            GrandBulletCount = role.bulletCount;
            Gold = _roleConfig.gold;
            Diamond = _roleConfig.jewel;
        }
        else if (GameControler.Instance.IsBombPark)
        {
            Gold = _roleConfig.gold;
            Diamond = _roleConfig.jewel;
            _board.BombBulletNumber = _roleConfig.count;
        }
        else
        {
            Gold = _roleConfig.gold;
            Diamond = _roleConfig.jewel;
        }

        CannonType = CannonType;
        LayoutCannon();
        // The level buttons are visible only on the local seat, and never in PVP.
        if (!GameControler.Instance.IsPVP)
        {
            IncreaseButton.gameObject.SetActive(_isMe);
            DecreaseButton.gameObject.SetActive(_isMe);
        }
        else
        {
            IncreaseButton.gameObject.SetActive(false);
            DecreaseButton.gameObject.SetActive(false);
        }

        MaxEnergyCannon = MaxEnergyCannon;
        CurrentEnergyCannon = CurrentEnergyCannon;

        ShowGuaidArrow();
    }

    private int GetBombSkillNum(int type)
    {
        // The type is shifted by one before indexing BombType, so type 0 looks up BombType[1]. The
        // method returns the count of the first bag item with that id, or 0 when there is no bag
        // or no match.
        type++;
        if (Global.Instance.BagInfo != null)
        {
            foreach (var item in Global.Instance.BagInfo)
            {
                if (item.id == ConfigManager.GameConfig.BombType[type])
                {
                    return item.count;
                }
            }

        }

        return 0;
    }

    /// <summary>
    /// Sets up a display-only cannon from the global player's cannon index and a given multiplier,
    /// without needing InitCannon.
    /// </summary>
    public void InitDisplayModel(int multi)
    {
        IncreaseButton.gameObject.SetActive(false);
        DecreaseButton.gameObject.SetActive(false);
        LevelText.text = multi.ToString();
        InitCannonPrefab(Global.Instance.PlayerInfo.cannon);
        Platform.sprite = PlatformSprtes[Global.Instance.PlayerInfo.cannon];
    }

    private void TriggerBankrupcy()
    {
        // Acts only for the local seat at exactly zero gold: autofire stops and the controller
        // runs its money check.
        if (Gold == 0 && _isMe)
        {

            IsAutoFire = false;
            GameControler.Instance.CheckMoney();
        }
    }

    /// <summary>
    /// Hides the board and returns each pooled effect this seat still holds; each pool call is
    /// skipped when FXFactory is already gone during teardown.
    /// </summary>
    private void OnDestroy()
    {
        if (_board != null)
        {
            _board.gameObject.SetActive(false);
        }
        if (_userDetail != null && FXFactory.Instance != null)
        {
            FXFactory.Instance.DeSpwan(_userDetail);
        }
        if (_Bankruptcy != null && FXFactory.Instance != null)
        {
            FXFactory.Instance.DeSpwan(_Bankruptcy);
            _Bankruptcy = null;
        }
        if (_frozenText != null && FXFactory.Instance != null)
        {
            FXFactory.Instance.DeSpwan(_frozenText);
            _frozenText = null;
        }
        if (_SurroundAnimation != null && FXFactory.Instance != null)
        {
            FXFactory.Instance.DeSpwan(_SurroundAnimation);
            _SurroundAnimation = null;
        }

        if (_rotaryTable != null)
        {
            Destroy(_rotaryTable);
            _rotaryTable = null;
        }

        HiddenGuaidArrow();
        HiddenNote();
    }

    /// <summary>
    /// 布局炮台朝向和UI位置
    /// </summary>
    private void LayoutCannon()
    {
        // With no cannon instance there is nothing to orient. Up seats rotate the whole seat 180
        // degrees and give the buff particles a start rotation of π so they match the turned seat.
        if (_Cannon == null)
            return;

        if (Layout == CannonLayoutEnum.Up)
        {
            Utility.SetRotation(transform, UPCannonRotation);
            GoldBuffFlag.startRotation = Mathf.PI;
            DiamondBuffFlag.startRotation = Mathf.PI;
        }
        else
        {
            GoldBuffFlag.startRotation = 0f;
            DiamondBuffFlag.startRotation = 0f;
        }
    }

    public void ShowRotaryTable(int Gold, string name)
    {
        // Any earlier rotary table is destroyed and replaced. The new one is parented to the
        // seat's parent and turned for Up seats, then moved under RootCanvas, which keeps its
        // world position.
        GameObject rootCanvas = GameObject.Find("RootCanvas");
        if (_rotaryTable != null)
        {
            Destroy(_rotaryTable);
        }

        _rotaryTable = Instantiate(RotaryTablePrefab, RotaryTablePosition.position, Quaternion.identity);
        _rotaryTable.transform.parent = base.gameObject.transform.parent;

        if (Layout == CannonLayoutEnum.Up)
        {
            Utility.SetRotation(_rotaryTable.transform, UPCannonRotation);
        }

        _rotaryTable.transform.SetParent(rootCanvas.transform);

        _rotaryTable.GetComponent<RotaryTable>().Show(Gold, name);
    }



    /// <summary>
    /// A null list or an out-of-range type shows nothing; otherwise the reward prefab appears under
    /// RootCanvas with the fish price as its text.
    /// </summary>
    public void ShowBombParkReward(int type, int fishprice)
    {
        if (BombRewards == null)
        {
            return;
        }

        if (type < 0 || type >= BombRewards.Count)
        {
            return;
        }

        GameObject rootCanvas = GameObject.Find("RootCanvas");
        _BombReward = Instantiate(BombRewards[type], rootCanvas.transform);
        SoundControler.Instance.PlaySound(SoundTypeEnum.BombBossMultiGold);
        VisualTreeHelper.FindChild<Text>(_BombReward.transform).text = fishprice.ToString();
    }

    private void Update()
    {
        // Firing every frame is allowed because Fire itself enforces BulletInterval.
        if (IsAutoFire)
        {
            Fire();
        }

        EventSystem eventSystem = EventSystem.current;
        if (eventSystem != null)
        {
            // Selecting the object named EventListener counts as a click elsewhere and collapses
            // the toolbar and detail panel.
            GameObject selectedGameObject = eventSystem.currentSelectedGameObject;
            if (selectedGameObject != null && selectedGameObject.transform.name == "EventListener")
            {
                HiddenStretchoutParts();
            }
        }

        CheckPrepareBullet();
    }

    public void PointPressedFire()
    {
        // For the local seat outside both PVP modes, zero gold takes the bankruptcy path instead
        // of firing.
        if (_isMe && GameControler.Instance.IsGrandPVP == false && GameControler.Instance.IsPVP == false && Gold == 0)
        {
            Debug.Log("brokensafe");
            TriggerBankrupcy();
        }
        else
        {
            Fire();
        }
    }

    public void Fire()
    {
        // While the lock guide shows, a fire press unlocks the next multiplier and shoots nothing.
        if (IsLockingGuaid)
        {
            GameControler.Instance.UnLockCannonMulti();
            IsLockingGuaid = false;
            return;
        }

        if (_isMe)
        {
            HiddenGuaidArrow();
        }

        if (_isCheckingRichEnough)
        {
            return;
        }

        // Outside PVP, gold below the level's multiplier blocks the shot. Grand PVP stops and asks
        // for the broken-safe payment; other modes start the countdown. The coroutine sets its
        // flag before its first yield, so later autofire frames stop at the check above.
        if (!GameControler.Instance.IsPVP && Gold < ConfigManager.GetCannonMulti(CurrentEnergyCannon))
        {
            if (GameControler.Instance.IsGrandPVP)
            {
                GameControler.Instance.StopFireOnLocking();
                Debug.Log("fire");
                GameControler.Instance.GetBrokenSafePay(true, false);
            }
            else
            {
                StartCoroutine(CheckRichEnough());
            }
            return;
        }

        // On a poor connection only the fire animation plays and no bullet is prepared.
        if (GameControler.Instance.IsHeighNetWorkQuality == false)
        {
            _Cannon.GetComponentInChildren<Animator>().SetTrigger("Fire");
            return;
        }

        if (_isMe && GameControler.Instance.IsGrandPVP && GrandBulletCount == 0)
            return;

        if (_isMe && GameControler.Instance.IsPVP && _bulletCount == 0)
            return;

        // Aims at the locked fish when there is one, otherwise at the pointer converted to world
        // space.
        Vector3 targetPosition = Vector3.zero;
        if (GameControler.Instance.TargetFish == null)
            targetPosition = Camera.main.ScreenToWorldPoint(EventListener.Instance.CurrentInputPos);
        else
            targetPosition = GameControler.Instance.TargetFish.transform.position;

        Vector3 direction = targetPosition - Gun.transform.position;
        direction.Normalize();
        // Vector3.Angle returns 0 to 180 from straight up, and it is negated for targets on the
        // right. A direction of (1,1) gives 45, which becomes -45.
        float angle = Vector3.Angle(Vector3.up, direction);
        if (direction.x > 0)
            angle = -angle;

        // Down seats are held to the upper half, -90 to 90. Up seats are held to 90..180 or
        // -180..-90, so 30 becomes 90, and exactly 0 takes the negative branch and becomes -90.
        if (Layout == CannonLayoutEnum.Down)
        {
            angle = Mathf.Clamp(angle, -90, 90);
        }
        else
        {
            angle = angle > 0 ? Mathf.Clamp(angle, 90, UPCannonRotation) : Mathf.Clamp(angle, -180, -90);
        }

        Utility.SetRotation(Gun.transform, angle);

        // Outside PVP, once the local bullet count reaches CacheMaxBulletCount only the animation
        // plays.
        if (BulletFactory.Instance.SelfBulletCount >= ConfigManager.GameConfig.CacheMaxBulletCount && !GameControler.Instance.IsPVP)
        {
            _Cannon.GetComponentInChildren<Animator>().SetTrigger("Fire");
            return;
        }

        if (Time.time - _preTime > ConfigManager.GameConfig.BulletInterval)
        {
            _preTime = Time.time;

            PrepareSendBullet(angle, targetPosition);

        }
    }

    /// <summary>
    /// 播放开炮动画
    /// </summary>
    private void DisplayFireAnimation()
    {
        // Plays the fire trigger and places a muzzle effect under the fire point, using the
        // cannon's rotation.
        if (_Cannon == null || FirePosition == null)
            return;

        _Cannon.GetComponentInChildren<Animator>().SetTrigger("Fire");

        GameObject obj = Instantiate(ResourcesManager.CannonFirePrefab, FirePosition.transform.position, _Cannon.transform.rotation);
        obj.transform.SetParent(FirePosition.transform);
    }

    private void CheckPrepareBullet()
    {
        // Expired ids are collected first because removing entries from a Dictionary while
        // enumerating it throws.
        List<ulong> preBulletIDList = new List<ulong>();
        foreach (var item in _prepareBulletBuffer)
        {
            // An entry expires once TimeStampManager.Now passes its createTime plus
            // BulletPrepareMaxTime; it is then spawned as a client bullet.
            if (TimeStampManager.Now > item.Value.createTime + ConfigManager.GameConfig.BulletPrepareMaxTime)
            {
                preBulletIDList.Add(item.Key);
            }
        }

        foreach (var item in preBulletIDList)
        {
            Client_SendBullet(_prepareBulletBuffer[item]);
            _prepareBulletBuffer.Remove(item);
        }
    }

    /// <summary>
    /// 预先发送子弹
    /// </summary>
    private void PrepareSendBullet(float angle, Vector3 targetPos)
    {
        // Target id 0 means no locked fish. The buffer keeps the local angle, while the angle sent
        // goes through seat calibration and then the client-to-server conversion. No bullet is
        // spawned here.
        int traID = GameControler.Instance.TargetFish == null ? 0 : GameControler.Instance.TargetFish.ActionConfig.ID;
        S_Bullet bulletConfig = CreateLocalBulletConfig(BulletPositon.position, angle, traID);
        _prepareBulletBuffer[bulletConfig.bulletId] = bulletConfig;
        angle = SelfSeatCalibration.Instance.CalibrateAngle(ChairID, angle);

        angle = ScreenCalibration.CalibratAngleClent2Server(angle, ChairID);
        GameControler.Instance.Fire(angle, bulletConfig.bulletId, traID);
    }

    private void Client_SendBullet(S_Bullet bulletConfig)
    {
        DisplayFireAnimation();
        // The true flag marks a locally created bullet, unlike the false used for server bullets.
        BulletActionConfig actionConfig = new BulletActionConfig(bulletConfig, true);
        BulletFactory.Instance.Spwan(actionConfig);
    }

    ///<summary>
    ///有人发送的子弹，在自己客户端生成
    ///</summary>
    public void Server_SendBullet(S_Bullet bulletConfig, long money)
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Fire);
        // Spawns bullets from other seats, and the local seat's own bullets while they are still
        // buffered, meaning the echo arrived before the timeout.
        if (_isMe == false || _prepareBulletBuffer.ContainsKey(bulletConfig.bulletId))
        {
            // The server angle is converted back to client space and calibrated for this seat, and
            // the spawn point and time are replaced with local values.
            float serverAngle = ScreenCalibration.CalibratAngleServer2Client(bulletConfig.rotation, bulletConfig.chairId);
            serverAngle = SelfSeatCalibration.Instance.CalibrateAngle(ChairID, serverAngle);
            bulletConfig.rotation = serverAngle;

            DisplayFireAnimation();
            Utility.SetRotation(Gun.transform, bulletConfig.rotation);
            bulletConfig.createTime = TimeStampManager.Now;
            bulletConfig.position = new Point(FirePosition.transform.position.x, FirePosition.transform.position.y);
            BulletActionConfig actionConfig = new BulletActionConfig(bulletConfig, false);
            BulletFactory.Instance.Spwan(actionConfig);

            if (_prepareBulletBuffer.ContainsKey(bulletConfig.bulletId))
                _prepareBulletBuffer.Remove(bulletConfig.bulletId);
        }
        else
        {
            // Own bullet already spawned by the timeout: the live bullet is renamed from its local
            // id to the server's Id instead of being spawned again.
            ulong oldBulletID = bulletConfig.bulletId;
            Bullet bullet = BulletFactory.Instance.GetBullet(oldBulletID);
            if (bullet != null)
            {
                BulletFactory.Instance.ResetID(oldBulletID, bulletConfig.Id);
            }
        }

        // The money field updates BulletCount in PVP and Gold otherwise.
        if (GameControler.Instance.IsPVP)
        {
            BulletCount = money;
        }
        else
        {
            Gold = money;
        }
    }

    public void Server_SendBulletError(S_SendBulletResult result)
    {
        if (result.error)
        {
            switch (result.code)
            {
                // Resets the bullet's id to 0 and sets gold to 0, which runs the Gold setter's
                // bankruptcy handling.
                case 11003:
                    BulletFactory.Instance.ResetID(result.bulletId, 0);
                    Gold = 0;
                    break;
                case 11004:
                    break;
                case 11016: //无子弹
                    if (_isMe && GameControler.Instance.IsGrandPVP)
                    {
                        // Goes through the setter, so it starts the grand balance check when the
                        // count was nonzero before.
                        this.GrandBulletCount = 0;
                    }
                    break;
                default:
                    break;
            }
        }
    }



    /// <summary>
    /// 鱼开局发射子弹
    /// </summary>
    /// <param name="bulletConfig"></param>
    public void Server_InitBullet(S_Bullet bulletConfig)
    {
        // Spawned directly as a server bullet, with no buffering or angle conversion.
        BulletActionConfig actionConfig = new BulletActionConfig(bulletConfig, false);
        BulletFactory.Instance.Spwan(actionConfig);
    }

    /// <summary>
    /// 点击炮台，显示炮台房间弹出菜单；
    /// 点击其他人的炮台，显示玩家个人信息
    /// </summary>
    public void OnClickCannon()
    {
        // While the lock guide shows, the click only unlocks. Otherwise the local seat toggles its
        // toolbar, and in bomb park also resets the lock state. Another seat opens a user info
        // dialog. Autofire is turned off in both cases.
        if (IsLockingGuaid)
        {
            GameControler.Instance.UnLockCannonMulti();
            IsLockingGuaid = false;
            return;

        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (_isMe)
        {
            ToolBar.SetActive(!ToolBar.activeSelf);

            if (GameControler.Instance.IsBombPark)
            {
                BoomParkControler.Controler.ResetLockControlerState();
            }
        }
        else
        {
            Transform dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UserInfo);
            dialog.GetComponent<UserInfo>().SetData(_roleConfig.uid, ChairID, true);
        }

        IsAutoFire = false;
    }

    public void ShowDetailInfo()
    {
        // Opens the self-info dialog for the local seat and the plain user info dialog for others.
        Transform dialog = null;
        if (_isMe)
        {
            dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SelfUserInfo);
            dialog.GetComponent<SelfUserInfo>().SetData(_roleConfig.uid, ChairID, true);
        }
        else
        {
            dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UserInfo);
            dialog.GetComponent<UserInfo>().SetData(_roleConfig.uid, ChairID, true);
        }
    }

    public void OnClickIncreaseButton()
    {
        // At the max level with a multiplier below 10000, the first click previews the next level
        // through the lock guide instead of raising the level. A second click while the guide
        // shows only hides it.
        if (CurrentEnergyCannon == MaxEnergyCannon && !IsLockingGuaid && ConfigManager.GetCannonMulti(CurrentEnergyCannon) < 10000)
        {
            IsLockingGuaid = true;
            return;
        }

        if (IsLockingGuaid)
        {
            IsLockingGuaid = false;
            return;
        }

        GameControler.Instance.IncreaseCannonLevel();
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
    }

    public void OnClickDecreaseButton()
    {
        // A click while the lock guide shows only dismisses it.
        if (IsLockingGuaid)
        {
            IsLockingGuaid = false;
            return;
        }

        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        GameControler.Instance.DecreaseCannonLevel();
    }

    public void OnClickAutoFire()
    {
        // Autofire needs the player's isAutoFire flag; without it the gift dialog opens.
        if (Global.Instance.PlayerInfo == null || Global.Instance.PlayerInfo.isAutoFire == false)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NobleGift);
            return;
        }

        // Outside PVP, zero gold goes to the bankruptcy path instead of toggling.
        if (Gold == 0 && !GameControler.Instance.IsPVP)
        {
            TriggerBankrupcy();
            return;
        }

        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        IsAutoFire = !IsAutoFire;
        ToolBar.SetActive(false);
        GameContext gameContext = Global.Instance.Context as GameContext;
        if (gameContext != null && SceneControler.CurrentPage == SceneControler.PageEnum.GamePage)
        {
            // Room types other than 1 to 3 keep this first default.
            GameConfig.EventType eventType = GameConfig.EventType.Fishing1AutoFire;
            switch (gameContext.RoomType)
            {
                case 1:
                    eventType = GameConfig.EventType.Fishing1AutoFire;
                    break;
                case 2:
                    eventType = GameConfig.EventType.Fishing2AutoFire;
                    break;
                case 3:
                    eventType = GameConfig.EventType.Fishing3AutoFire;
                    break;
                default:
                    break;
            }

            Utility.ReportPlayerBehavior((int)eventType, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
        {
            Utility.ReportPlayerBehaviorNew(82, Global.Instance.PlayerInfo);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame)
        {
            Utility.ReportPlayerBehaviorNew(81, Global.Instance.PlayerInfo);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP)
        {
            Utility.ReportPlayerBehaviorNew(83, Global.Instance.PlayerInfo);
        }
    }

    public void OnClickChangeButton()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        GameControler.Instance.ShowEquipment();
        ToolBar.SetActive(false);
        // Reported as the room 1 event unless the game page's room type is 2 or 3.
        GameConfig.EventType eventType = GameConfig.EventType.Fishing1ChangeGun;
        if (SceneControler.CurrentPage == SceneControler.PageEnum.GamePage)
        {
            GameContext gameContext = Global.Instance.Context as GameContext;
            if (gameContext != null)
            {
                switch (gameContext.RoomType)
                {
                    case 1:
                        eventType = GameConfig.EventType.Fishing1ChangeGun;
                        break;
                    case 2:
                        eventType = GameConfig.EventType.Fishing2ChangeGun;
                        break;
                    case 3:
                        eventType = GameConfig.EventType.Fishing3ChangeGun;
                        break;
                    default:
                        break;
                }
            }

            Utility.ReportPlayerBehavior((int)eventType, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
        {
            Utility.ReportPlayerBehaviorNew(75, Global.Instance.PlayerInfo);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame)
        {
            Utility.ReportPlayerBehaviorNew(73, Global.Instance.PlayerInfo);
        }
        else if (SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP)
        {
            Utility.ReportPlayerBehaviorNew(76, Global.Instance.PlayerInfo);
        }
    }

    public void OnClickChatButton()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Chat opens only from the local seat with a chat panel; the toolbar closes either way.
        if (_isMe && _board.ChatPanl != null)
            _board.ChatPanl.IsOpenChat = true;
        ToolBar.SetActive(false);
    }

    /// <summary>
    /// Closes the toolbar and returns the detail panel to the pool, if either is showing.
    /// </summary>
    private void HiddenStretchoutParts()
    {
        if (ToolBar.activeSelf)
        {
            ToolBar.SetActive(false);
        }

        if (_userDetail != null)
        {
            FXFactory.Instance.DeSpwan(_userDetail);
            _userDetail = null;
        }
    }

    #region message

    public void ShowFrozenText()
    {
        // Any current frozen text is returned before a new one is spawned, and each copy is
        // despawned after FrozenTextStayTime seconds.
        if (_frozenText != null)
        {
            FXFactory.Instance.DeSpwan(_frozenText);
            _frozenText = null;
        }

        _frozenText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.FrozenText);
        _frozenText.position = TextPositiom.position;

        LeanTween.delayedCall(gameObject, FrozenTextStayTime, () =>
        {
            FXFactory.Instance.DeSpwan(_frozenText);
        });
    }

    public void ShowSurroundAnimation()
    {
        // Replaces any current effect and removes it after SurrendAnimaStyTime seconds, which is
        // the same span IsCrazy lasts.
        if (_SurroundAnimation != null)
        {
            FXFactory.Instance.DeSpwan(_SurroundAnimation);
            _SurroundAnimation = null;
        }

        _SurroundAnimation = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.SurroundAnimation);
        _SurroundAnimation.transform.position = transform.position;
        LeanTween.delayedCall(gameObject, SurrendAnimaStyTime, () =>
        {
            if (_SurroundAnimation != null)
            {
                FXFactory.Instance.DeSpwan(_SurroundAnimation);
                _SurroundAnimation = null;
            }
        });
    }

    private S_Bullet CreateLocalBulletConfig(Vector3 position, float rotation, int targetID)
    {
        S_Bullet bulletConfig = new S_Bullet();
        // Id 0 marks a bullet the server has not numbered yet; Server_SendBullet later renames it
        // to the server's Id.
        bulletConfig.Id = 0;
        bulletConfig.bulletId = LocalBulletID;
        bulletConfig.chairId = ChairID;
        bulletConfig.cannonType = CannonType;
        bulletConfig.energyCannon = CurrentEnergyCannon;
        bulletConfig.position = new Point(position.x, position.y);
        bulletConfig.rotation = rotation;
        bulletConfig.targetId = targetID;
        bulletConfig.type = IsCrazy ? ConfigManager.GameConfig.CrazyBulletType : 0;
        bulletConfig.createTime = TimeStampManager.Now;

        if (_energyBuffInfo != null)
        {
            // Gold buff type 0 becomes hitRewardType 1 and diamond buff type 1 becomes 2; any
            // other buff type leaves the default.
            if (_energyBuffInfo.rewardType == 0)
            {
                bulletConfig.hitRewardType = 1;
            }
            else if (_energyBuffInfo.rewardType == 1)
            {
                bulletConfig.hitRewardType = 2;
            }
        }

        return bulletConfig;
    }

    public void ShowNote(string word)
    {
        // The previous note is cleared first, and the new one is despawned after 2 seconds.
        HiddenNote();
        _Note = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
        _Note.transform.position = TextPositiom.position;

        _Note.GetComponent<MessageText>().Show(word);

        LeanTween.delayedCall(gameObject, 2f, () =>
        {
            if (_Note != null)
            {
                FXFactory.Instance.DeSpwan(_Note);
                _Note = null;
            }
        });
    }

    public void HiddenNote()
    {
        if (_Note != null)
        {
            // Stops tweens attached to the note's own object before it goes back to the pool.
            LeanTween.cancel(_Note.gameObject);
            FXFactory.Instance.DeSpwan(_Note);
            _Note = null;
        }
    }

    IEnumerator CheckRichEnough()
    {
        // Only the local seat counts down, and it stops at once if gold has already become enough.
        if (!_isMe)
            yield break;

        if (Gold >= ConfigManager.GetCannonMulti(CurrentEnergyCannon))
            yield break;

        _isCheckingRichEnough = true;


        Transform messageText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
        messageText.position = transform.position;

        // Shows 3, 2 and 1, one second apart, so the level changes about three seconds after the
        // shortfall.
        for (int times = 3; times >= 1; times--)
        {
            messageText.GetComponent<MessageText>().Show(string.Format(Word.ChangeMultiOnGoldNotEnough, times));
            yield return new WaitForSeconds(1);
        }

        FXFactory.Instance.DeSpwan(messageText);

        int cannon = CurrentEnergyCannon;
        // Searches down from the current level, including level 0, for the first affordable
        // multiplier and keeps the current level if none is found. With 120 gold, multiplier 500
        // at level 5 and 100 at level 2, and no affordable level in between, it picks level 2.
        for (int i = CurrentEnergyCannon; i >= 0; i--)
        {
            if (Gold >= ConfigManager.GetCannonMulti(i))
            {
                cannon = i;
                break;
            }
        }

        GameControler.Instance.ChangeChairCannon(CannonType, cannon);

        _isCheckingRichEnough = false;
    }

    public void BankruptcyReward(long reward)
    {
        DisplayGoldRewardAnimation(string.Format(Word.BankruptcyReward, reward));
    }

    public void UnLockEnergyReward(long reward)
    {
        // Formats the multiplier of the stored level and the reward amount.
        DisplayGoldRewardAnimation(string.Format(Word.UnLockReward, ConfigManager.GetCannonMulti(_energyCannon), reward));
    }

    private void DisplayGoldRewardAnimation(string rewardText)
    {
        if (_rewardAnimation != null)
        {
            // The old reward's delayed cleanup is tied to its object, so cancelling it keeps that
            // callback from clearing the new message and animation.
            LeanTween.cancel(_rewardAnimation.gameObject);
            GameObject.Destroy(_rewardAnimation);
        }

        if (_messageText != null)
        {
            FXFactory.Instance.DeSpwan(_messageText);
            _messageText = null;
        }

        _messageText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.MessageText);
        _messageText.transform.position = this.transform.position;

        // Placed at the seat's x position and at y 0.
        _rewardAnimation = Instantiate(ResourcesManager.RewardPrefab, new Vector2(this.transform.position.x, 0), Quaternion.identity);
        SoundControler.Instance.PlaySound(SoundTypeEnum.Glod);
        if (_messageText != null)
        {
            _messageText.GetComponent<MessageText>().Show(rewardText);
        }

        // Everything is removed after 3 seconds.
        LeanTween.delayedCall(_rewardAnimation.gameObject, 3f, () =>
        {
            FXFactory.Instance.DeSpwan(_messageText);
            _messageText = null;
            GameObject.Destroy(_rewardAnimation);
            _rewardAnimation = null;
        });
    }

    #endregion

    private void ShowGuaidArrow()
    {
        // Shown only inside a GameContext and only for the local seat, 50 units above the text
        // anchor, and turned for Up seats.
        GameContext gameContext = Global.Instance.Context as GameContext;
        if (gameContext == null)
            return;

        if (_isMe)
        {
            _guidArrow = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.GuaidArrow);
            _guidArrow.position = TextPositiom.position + new Vector3(0, 50, 0);
            if (Layout == CannonLayoutEnum.Up)
            {
                Utility.SetRotation(_guidArrow, UPCannonRotation);
            }
        }
    }

    private void HiddenGuaidArrow()
    {
        // Returned to the pool only while active.
        if (_guidArrow != null && _guidArrow.gameObject.activeSelf)
        {
            FXFactory.Instance.DeSpwan(_guidArrow);
            _guidArrow = null;
        }
    }

    public bool IsLockingGuaid
    {
        get
        {
            return _isLockingGuaid;
        }
        set
        {
            // Ignored for other seats, and a repeat of the same value does nothing.
            if (!_isMe)
                return;

            if (_isLockingGuaid != value)
            {
                _isLockingGuaid = value;

                if (_isLockingGuaid)
                {
                    _lockGuaid = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.LockGuaid);
                    _lockGuaid.transform.SetParent(transform, false);
                    _lockGuaid.transform.localPosition = Vector2.zero;
                    // While locked, the level text previews the multiplier of the next level above
                    // the max.
                    LevelText.text = ConfigManager.GetCannonMulti(MaxEnergyCannon + 1).ToString();
                }
                else
                {
                    FXFactory.Instance.DeSpwan(_lockGuaid);
                    _lockGuaid = null;
                    // Unlocking restores the max level's multiplier text.
                    LevelText.text = ConfigManager.GetCannonMulti(MaxEnergyCannon).ToString();
                }
            }
        }
    }

    private bool _isLockingGuaid;
    private Transform _lockGuaid;

    public void ShowChatMessage(string message)
    {
        Transform transform = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.ChatContent);

        // Parented without keeping its world position, then given the rotary anchor's world
        // position as its local position.
        transform.SetParent(GameControler.Instance.DialogParent, false);
        transform.localPosition = RotaryTablePosition.position;

        transform.GetComponent<ChatContent>().Show(message);
    }

    public void ShowBankWaiting()
    {
        // Shown only for the local seat outside bomb park.
        if (GameControler.Instance.IsBombPark == false && _isMe)
        {
            BankWaiting.Show();
        }
    }

    //重置炮台等级
    public void ResetCannonEnergy()
    {
        // Searches down from the max level for the highest affordable multiplier and falls back to
        // level 0.
        int canon = 0;
        for (int i = MaxEnergyCannon; i >= 0; i--)
        {
            if (Gold >= ConfigManager.GetCannonMulti(i))
            {
                canon = i;
                break;
            }
        }
        //改变炮弹
        GameControler.Instance.ChangeChairCannon(CannonType, canon);
    }

    public void DisplayChangeCannonNote(ServerErrorCode err)
    {
        // A max multiplier of 1000 or more switches to the max level; anything lower shows a note
        // instead.
        if (ConfigManager.GetCannonMulti(MaxEnergyCannon) >= 1000)
        {
            GameControler.Instance.ChangeChairCannon(CannonType, MaxEnergyCannon);
        }
        else
        {
            ShowNote(Word.GrandCompetitive_ChangeChairCannon);
        }
    }

    public void UpdateCannonBufferInfo(S_SuddenRewardInfo info)
    {
        // Buffs for other players are ignored.
        if (info == null || RoleConfig == null)
        {
            return;
        }

        if (info.uid != RoleConfig.uid)
        {
            return;
        }

        if (info.rewardType == 0)
        {
            _energyBuffInfo = info;
            GoldBuffFlag.gameObject.SetActive(true);
            // rewardTime is in milliseconds, so 5000 hides the flag after 5 seconds. This delayed
            // call is not tied to the gameObject.
            LeanTween.delayedCall(info.rewardTime/1000.0f, ()=>
            {
                GoldBuffFlag.gameObject.SetActive(false);
                _energyBuffInfo = null;
            });
        }
        else if (info.rewardType == 1)
        {
            _energyBuffInfo = info;
            DiamondBuffFlag.gameObject.SetActive(true);
            LeanTween.delayedCall(info.rewardTime / 1000.0f, () =>
            {
                DiamondBuffFlag.gameObject.SetActive(false);
                _energyBuffInfo = null;
            });
        }

    }

    public void OnChangeCannonTypeClick(int type)
    {
        //向左
        int newType = 0;
        // Type 0 steps the bomb type left and type 1 steps it right, keeping it within 1 to 5.
        if (type == 0)
        {
            if (BoomParkControler.Controler.CurrentBombType > 1)
            {
                newType = (BoomParkControler.Controler.CurrentBombType - 1);
                BoomParkControler.Controler.OnChangeBombType(newType);
            }
        }//向右
        else if (type == 1)
        {
            if (BoomParkControler.Controler.CurrentBombType < 5)
            {
                newType = (BoomParkControler.Controler.CurrentBombType + 1);
                BoomParkControler.Controler.OnChangeBombType(newType);
            }
        }
    }
}
