/*
 * Runs one slot-machine screen from spin request to score collection. A start press checks the
 * balance against nine times the current multiplier and calls GetWaterSlotData. When
 * onCheckWaterMarginBox delivers the result into _data, the Go coroutine scrolls the cards,
 * highlights the winning lines, animates the cards and then waits for the score to be collected.
 * CurrentState is the shared flag gating every press (Completed → Start → GotScore → Receiving →
 * Completed), and its setter rewrites the buttons for each state. Hang-up mode re-enters
 * StartAction after each round. Other server pushes adjust the balance, queue delayed horn
 * messages or react to lost connections, and popups come from WaterSlotDialog or MessageBox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using UniRx;
using Pomelo.DotNetClient;
using Newtonsoft.Json;
using SimpleJson;

public class WaterSlotControler : WorldBehaviour
{
    /// <summary>
    /// Assigned in Start and cleared in OnDestroy, so it is non-null only while this screen exists.
    /// </summary>
    public static WaterSlotControler Instance = null;
    public Transform GridTransform;
    public GameObject InstructionsPrefab;
    /// <summary>
    /// ClientSlotItems get random types in Init and drive the scroll and appear animation.
    /// ServerSlotItems receive the server's card types by position and are indexed by the server's
    /// line indexArray values, so their order must match the server's card positions.
    /// </summary>
    public List<WaterSlotItem> ClientSlotItems;
    public List<WaterSlotItem> ServerSlotItems;
    public LineTypeDot DotControler;
    public GameObject ButtonsPanel;
    public Text MultiText;
    public Text BettingText;
    public Text ProgressText;
    public Image ProgressImage;
    public Text GoldText;
    public GameObject BettingButton;
    public GameObject HungUpButton;
    public GameObject StartButton;
    public GameObject WaterSlotDetail;
    public Sprite StartNormalSprite;
    public Sprite StopSprite;
    public Sprite GetScoreSprite;
    public Sprite NormalMultiSprite;
    public Sprite DisableMultiSprite;
    public Sprite StartWordSprite;
    public Sprite GoodLuckSprite;
    public ScoreNumber Score;
    public GameObject HangUpFX;
    public Image SoundImage;
    public Sprite SoundEnableSprite;
    public Sprite SoundDisableSprite;
    public Button HalfTimeBetButton;
    public Button OneTimeBetButton;
    public Button DoubleTimeBetButton;

    /// <summary>
    /// ScrollStayTime is the seconds each scroll and each line highlight stays; ItemAppearSpaceTime
    /// is the gap between items appearing; GetScoreTime is the length of the score count-down
    /// tween.
    /// </summary>
    private const float ScrollStayTime = 1.0f;
    private const float ItemAppearSpaceTime = 0.15f;
    private const float GetScoreTime = 2f;

    /// <summary>
    /// Line objects spawned by Display_Result; they stay until the Completed state despawns and
    /// clears them.
    /// </summary>
    private List<Transform> Lines = new List<Transform>();
    /// <summary>
    /// Music volume saved in Start before muting, and restored by OnReturnButtonClicked.
    /// </summary>
    private float _soundVolumn = 1f;
    private bool _isMute;
    /// <summary>
    /// Multiplier steps, ascending; Init picks the largest one the balance covers.
    /// </summary>
    private List<int> MultiChips;
    /// <summary>
    /// Priority horn messages waiting for their delayTime to run out; created on first use, so it
    /// can be null.
    /// </summary>
    private List<HornChatInfo> _hornDelayQueue;
    public bool IsMute
    {
        get
        {
            return _isMute;
        }
        set
        {
            _isMute = value;
            // The flag only gates PlaySound; music volume is left as Start set it.
            SoundImage.sprite = value ? SoundDisableSprite : SoundEnableSprite;
        }
    }

    private bool _isHangUp;
    public bool IsHangUp
    {
        get
        {
            return _isHangUp;
        }
        set
        {
            _isHangUp = value;
            HangUpFX.SetActive(value);
        }
    }

    private bool _isExpand;
    public bool IsExpand
    {
        get
        {
            return _isExpand;
        }
        set
        {
            _isExpand = value;
            ButtonsPanel.gameObject.SetActive(_isExpand);
        }
    }

    public WaterSlotControler()
    {
        MultiChips = new List<int> { 100, 1000, 5000, 10000, 50000, 100000 };
        // The field is assigned directly, bypassing the setter, which would touch UI references
        // not yet assigned during construction; starting in Completed lets the first start press
        // through.
        _currentState = StateEnum.Completed;
    }
    
    private enum StateEnum
    {
        Start,
        GotScore,
        Receiving,
        Completed
    }

    private WaterSlotGameData _data;
    private StateEnum _currentState;
    /// <summary>
    /// Every assignment, even of the same value, re-runs that state's UI changes, and assigning
    /// GotScore can start another action.
    /// </summary>
    private StateEnum CurrentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            _currentState = value;
            switch (value)
            {
                case WaterSlotControler.StateEnum.Start:
                    // Both buttons are disabled for the whole spin, so a second press cannot send
                    // another request.
                    StartButton.GetComponent<Image>().sprite = StopSprite;
                    BettingButton.GetComponent<Image>().sprite = DisableMultiSprite;
                    StartButton.GetComponent<Button>().enabled = false;
                    BettingButton.GetComponent<Button>().enabled = false;
                    ProgressText.gameObject.SetActive(false);
                    ProgressImage.gameObject.SetActive(true);
                    ProgressImage.sprite = GoodLuckSprite;
                    IsDiceBetButtonEnable = false;
                    break;
                case WaterSlotControler.StateEnum.GotScore:
                    StartButton.GetComponent<Image>().sprite = GetScoreSprite;
                    StartButton.GetComponent<Button>().enabled = true;
                    ProgressText.gameObject.SetActive(true);
                    ProgressImage.gameObject.SetActive(false);
                    // Reads _data, so _data must be set before GotScore is assigned.
                    ProgressText.text = string.Format(Word.WATER_WIN, _data.result.coin);
                    // _currentState is already GotScore here, so in hang-up mode StartAction goes
                    // straight to DisplayScore and collects the win.
                    if (IsHangUp) 
                    {
                        StartAction();
                    }
                    IsDiceBetButtonEnable = false;
                    break;
                case WaterSlotControler.StateEnum.Completed:
                    StartButton.GetComponent<Image>().sprite = StartNormalSprite;
                    BettingButton.GetComponent<Image>().sprite = NormalMultiSprite;
                    StartButton.GetComponent<Button>().enabled = true;
                    BettingButton.GetComponent<Button>().enabled = true;
                    DotControler.EnableAllDot();
                    foreach (var item in Lines)
                    {
                        WaterSlotFactory.Insance.DeSpwan(item);
                    }
                    Lines.Clear();
                    Score.gameObject.SetActive(false);
                    ProgressText.gameObject.SetActive(false);
                    ProgressImage.gameObject.SetActive(true);
                    ProgressImage.sprite = StartWordSprite;
                    // Card states are reset only after a winning round; _data is still null before
                    // the first spin.
                    if (_data != null && _data.result.lines.Count != 0)
                    {
                        foreach (var item in ServerSlotItems)
                        {
                            item.State = WaterCardStateEnum.Normal;
                        }
                    }
                    IsDiceBetButtonEnable = false;
                    break;
                // The start button stays enabled from GotScore, but StartAction ignores presses in
                // Receiving.
                case WaterSlotControler.StateEnum.Receiving:
                    IsDiceBetButtonEnable = false;
                    break;
                default:
                    break;
            }
        }
    }


    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Instance = this;
        RegisterEvent();
        // Music is muted for this screen; OnReturnButtonClicked restores the saved volume.
        _soundVolumn = SoundControler.Instance.MusicVolumn;
        SoundControler.Instance.SetMusicVolumn(0f);
        CurrentMoney = Global.Instance.PlayerInfo.money;
        Init();
        PlaySound(SoundTypeEnum.Win);
        // Removing before adding leaves a single subscription even if the handler was already
        // attached.
        ServerProxy.NetWorkStateChangeEvent -= new Action<NetWorkState>(this.NetWorkStateChanged);
        ServerProxy.NetWorkStateChangeEvent += new Action<NetWorkState>(this.NetWorkStateChanged);
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;
        IsDiceBetButtonEnable = false;
        Utility.ReportPlayerBehavior(Global.PlayerBehavior.LogTypeEnum.UserEnterGame,
            Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    void Update()
    {
        if (Utility.IsPressedEscKey)
        {
            OnReturnButtonClicked();
        }

        // While the left button is held, a 2D raycast at the pointer closes the multiplier panel
        // unless the hit collider is named ExpandPanel or MultiButton, so presses inside the panel
        // keep it open.
        if (Input.GetMouseButton(0))
        {
            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 mousePostion = new Vector2(pos.x, pos.y);
            var hit = Physics2D.Raycast(mousePostion, Vector2.zero);
            if (hit.collider == null || (hit.collider.transform.name != "ExpandPanel" && hit.collider.transform.name != "MultiButton"))
            {
                this.IsExpand = false;
            }
        }
        // Horn delays are counted down once per frame.
        CheckHornDelayQueue();
    }

    private void OnPlayerInfoChanged()
    {
        // Keeps the gold label in step when player info changes elsewhere.
        CurrentMoney = Global.Instance.PlayerInfo.money;
    }

    void OnDestroy()
    {
        base.Dispose();
        Instance = null;
        // Removes the same two handlers Start attached.
        ServerProxy.NetWorkStateChangeEvent -= new Action<NetWorkState>(this.NetWorkStateChanged);
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
    }

    public int CurrentMulti
    {
        get
        {
            return _currentMulti;
        }
        set
        {
            _currentMulti = value;
            MultiText.text = Utility.ConvertNumber2String(value);
            // The bet shown is nine times the multiplier, the same amount StartAction checks; a
            // multiplier of 1000 passes 9000. Setting it also collapses the multiplier panel.
            BettingText.text = Utility.ConvertNumber2String(9 * value);
            IsExpand = false;
        }
    }

    private int _currentMulti;
    private long _currentMoney;
    private long CurrentMoney
    {
        get
        {
            return _currentMoney;
        }
        set
        {
            _currentMoney = value;
            // Writes through to the shared PlayerInfo, so each balance change here updates it too.
            Global.Instance.PlayerInfo.money = value;
            GoldText.text = value.ToString();
        }
    }

    public void Init()
    {
        foreach (var item in ClientSlotItems)
        {
            // Range(1,10) with integers excludes 10, giving types 1 to 9.
            item.CardType = UnityEngine.Random.Range(1,10);
            item.State = WaterCardStateEnum.Init;
        }
        // Picks the largest chip not above balance / 100, falling back to 1000. Balance 250000
        // gives 2500, so 1000; balance 12000000 gives 120000, so 100000; balance 5000 gives 50, no
        // chip fits and 1000 stays.
        this.CurrentMulti = 1000;
        var tempMoney = CurrentMoney / 100L;
        for (int i = MultiChips.Count - 1; i >= 0; i--)
        {
            if (tempMoney >= MultiChips[i])
            {
                this.CurrentMulti = MultiChips[i];
                break;
            }
        }
    }

    public void OnStartButtonClicked()
    {
        // Manual presses do nothing in hang-up mode, because the round chain calls StartAction
        // itself.
        if (!IsHangUp)
        {
            StartAction();
        }
    }

    /// <summary>
    /// Completed starts a spin if the balance covers multiplier × 9 (multiplier 1000 needs 9000),
    /// otherwise opens GoldQuickPay and stays Completed. GotScore collects the win. Other states
    /// ignore the call.
    /// </summary>
    private void StartAction()
    {
        if (CurrentState == StateEnum.Completed)
        {
            if (CurrentMoney < CurrentMulti * 9)
            {
                WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.GoldQuickPay);
            }
            else
            {
                GetWaterSlotData(CurrentMulti);
                // Locks the buttons before the reply arrives; WaterSlotBeginCallBack returns to
                // Completed on an error.
                CurrentState = StateEnum.Start;
            }
        }
        else if(CurrentState == StateEnum.GotScore)
        {
            DisplayScore();
        }
    }

    private void DisplayScore()
    {
        CurrentState = StateEnum.Receiving;
        // Captured after onCheckWaterMarginBox already deducted the wager.
        var money = CurrentMoney;
        if (_data.result.lines.Count != 0)
        {
            // Counts v from coin down to 0 over GetScoreTime; each step credits coin − v to the
            // captured balance. With coin 5000 and balance 10000, at v = 2000 the counter shows
            // 2000 and the balance 13000. On completion the server's final money replaces the
            // balance and the state returns to Completed, which releases Display_Result.
            LeanTween.value(gameObject, v =>
            {
                Score.ShowNumber((int)v);
                CurrentMoney = money + (long)(_data.result.coin - v);
            }, _data.result.coin, 0, GetScoreTime)
                .setEase(LeanTweenType.easeOutQuad)
                .onComplete = () =>
                {
                    CurrentState = StateEnum.Completed;
                    CurrentMoney = _data.money;
                };
        }

        // With no winning lines nothing is credited and the state stays Receiving until Go sets
        // Completed.
        if (_data.result.lines.Count != 0)
        {
            PlaySound(SoundTypeEnum.GetScore);
        }
    }

    public void OnHangUpButtonClicked()
    {
        // Turning hang-up on while idle starts a round at once; turning it off lets the current
        // round finish, and Go then stops chaining.
        IsHangUp = !IsHangUp;
        if (IsHangUp && CurrentState == StateEnum.Completed)
        {
            StartAction();
        }
    }

    public void ShowInstructions()
    {
        WaterSlotDetail.SetActive(true);
    }

    public void HiddenInstructions()
    {
        WaterSlotDetail.SetActive(false);
    }

    public void OnPayButtonClicked()
    {

    }

    public void OnMuteButtonClicked()
    {
        IsMute = !IsMute;
    }

    public void OnReturnButtonClicked()
    {
        // Hang-up is cleared first so a running round does not chain another spin before the scene
        // changes.
        IsHangUp = false;
        SoundControler.Instance.SetMusicVolumn(_soundVolumn);
        Dispose();
        Transform tran = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.SceneTransition);
        tran.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
    }

    public void ChangeBettingMulti()
    {
        IsExpand = !IsExpand;
    }

    public void ChangeMulti(int multi)
    {
        this.CurrentMulti = multi;
    }

    /// <summary>
    /// Runs one round after the server reply. Display_Result blocks until the score is collected or
    /// the dice balance completes; Completed is then set again, and in hang-up mode the next spin
    /// starts after one second.
    /// </summary>
    IEnumerator Go(WaterSlotGameData data)
    {
        CurrentState = StateEnum.Start;
        yield return StartCoroutine(Display_RandomScroll(data.result.cards));
        yield return StartCoroutine(Display_Line(data.result.lines));
        yield return StartCoroutine(Display_CardAnimation(data.result.lines));
        CurrentState = StateEnum.GotScore;
        yield return StartCoroutine(Display_Result(data.result.lines));
        CurrentState = StateEnum.Completed;
        if (IsHangUp)
        {
            yield return new WaitForSeconds(1f);
            StartAction();
        }
    }

    public IEnumerator Display_RandomScroll(List<int> cards)
    {
        PlaySound(SoundTypeEnum.Sha);
        for (int i = 0; i < cards.Count; i++)
        {
            // Copies server card types by position; cards must not hold more entries than
            // ServerSlotItems.
            ServerSlotItems[i].CardType = cards[i];
        }
        foreach (var item in ClientSlotItems)
        {
            item.State = WaterCardStateEnum.RandomScroll;
        }
        yield return new WaitForSeconds(ScrollStayTime);

        // Items appear one after another, ItemAppearSpaceTime apart, so N items take N × 0.15 s
        // after the one-second scroll.
        foreach (var item in ClientSlotItems)
        {
            item.State = WaterCardStateEnum.Appear;
            yield return new WaitForSeconds(ItemAppearSpaceTime);
        }
    }

    public IEnumerator Display_Line(List<WaterSlotLine> lines)
    {
        // Clears selection from the previous round before marking this round's lines.
        foreach (var item in ServerSlotItems)
        {
            item.IsSelected = false;
        }
        foreach (var line in lines)
        {
            Transform lineInstance = WaterSlotFactory.Insance.SpwanLine(line.lineId);
            // A card on several lines ends with the count of the last line that marks it.
            foreach (var index in line.indexArray)
            {
                this.ServerSlotItems[index].IsSelected = true;
                this.ServerSlotItems[index].LineItemsCount = line.indexArray.Count;
                this.ServerSlotItems[index].State = WaterCardStateEnum.BeChosen;
            }
            PlaySound(SoundTypeEnum.Connecting);
            // Each line is shown alone for one second before its graphic is despawned, so this
            // phase lasts one second per line.
            yield return new WaitForSeconds(ScrollStayTime);
            WaterSlotFactory.Insance.DeSpwan(lineInstance);
        }
    }

    public IEnumerator Display_CardAnimation(List<WaterSlotLine> lines)
    {
        int maxSoundType = -1;
        foreach (var line in lines)
        {
            if (line.indexArray.Count != 0)
            {
                int type = 0;
                int wildCount = 0;
                foreach (var item in line.indexArray)
                {
                    if (ServerSlotItems[item].CardType == 9)
                    {
                        wildCount++;
                    }
                    else
                    {
                        type = ServerSlotItems[item].CardType;
                    }
                }
                if (wildCount == line.indexArray.Count && type == 0)
                {
                    maxSoundType = 9;
                }
                else if (type > maxSoundType)
                {
                    maxSoundType = type;
                }
            }
        }

        // Every card animates even with no lines, but the sound and two-second wait happen only
        // when lines exist.
        foreach (var item in this.ServerSlotItems)
        {
            item.State = WaterCardStateEnum.DisplayAnimation;
        }

        if (lines.Count > 0)
        {
            PlayAnimationSound(maxSoundType);
            yield return new WaitForSeconds(2f);
        }
    }

    private void PlayAnimationSound(int cardType)
    {
        // Types 1 to 3 share one sound; -1 or any other value plays nothing.
        switch (cardType)
        {
            case 1:
                PlaySound(SoundTypeEnum.Iron);
                break;
            case 2:
                PlaySound(SoundTypeEnum.Iron);
                break;
            case 3:
                PlaySound(SoundTypeEnum.Iron);
                break;
            case 4:
                PlaySound(SoundTypeEnum.LuZhiShen);
                break;
            case 5:
                PlaySound(SoundTypeEnum.LinChong);
                break;
            case 6:
                PlaySound(SoundTypeEnum.SongJiang);
                break;
            case 7:
                PlaySound(SoundTypeEnum.TiTianXingDao);
                break;
            case 8:
                PlaySound(SoundTypeEnum.ZhongYiTang);
                break;
            case 9:
                PlaySound(SoundTypeEnum.ShuiHuZhuan);
                break;
            default:
                break;
        }
    }

    public IEnumerator Display_Result(List<WaterSlotLine> lines)
    {
        // Lines spawned here are kept in Lines so the Completed state can despawn them.
        Lines.Clear();
        // Only the winning lines' dots stay lit; the Completed state re-enables all dots.
        this.DotControler.DisableAllDot();
        foreach (var line in lines)
        {
            Transform lineInstance = WaterSlotFactory.Insance.SpwanLine(line.lineId);
            Lines.Add(lineInstance);
            this.DotControler.EnableDot(line.lineId);
        }
        foreach (var item in this.ServerSlotItems)
        {
            if (lines.Count != 0)
            {
                item.State = WaterCardStateEnum.ShowResult;
            }
        }
        if (lines.Count != 0)
        {
            if (!IsHangUp)
            {
                IsDiceBetButtonEnable = true;
                // The doubling button is usable only when the win is below the current balance.
                this.DoubleTimeBetButton.interactable = _data.result.coin < CurrentMoney;
            }
            this.Score.ShowNumber(_data.result.coin);
            // Waits frame by frame until DisplayScore or OnDiceBalanceCompleted sets Completed.
            while (CurrentState != StateEnum.Completed)
            {
                yield return null;
            }
        }
        else
        {
            // A losing round returns at once, so Go moves straight to Completed.
            IsDiceBetButtonEnable = false;
        }
    }

    protected override void onCheckWaterMarginBox(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        _data = JsonConvert.DeserializeObject<WaterSlotGameData>(json.ToString());
        // The wager leaves the shown balance before the round plays; the final server money is
        // applied when the score is collected.
        CurrentMoney -= _data.wager;
        if (_data != null)
        {
            StartCoroutine(Go(_data));
        }
        Utility.ReportPlayerBehavior(Global.PlayerBehavior.LogTypeEnum.UserEnterSlotGame,
            Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void WaterSlotBeginCallBack(SimpleJson.JsonObject json)
    {
        var header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Only error replies are acted on here.
        if (header.error)
        {
            // These error codes open a payment or addiction dialog. Every refusal returns the
            // state to Completed so the player can spin again.
            if (header.code == 1013)
            {
                WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.VIPQuickPay);
            }
            else if(header.code == 9004)
            {
                WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.GoldQuickPay);
            }
            else if (header.code == 1016)
            {
                // A playTime of zero shows the general tips; otherwise the time is formatted into
                // the message.
                string tips = header.playTime == 0 ? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, header.playTime);
                MessageBox.ShowDialog(tips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                {
                    if (isOK)
                    {
                        WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.Addiction);
                    }
                });
            }
            else if (header.code == 1017)
            {
                MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                {
                    if (isOK)
                    {
                        WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.Addiction);
                    }
                });
            }
            else
            {
                string message = string.Empty;
                switch ((ServerErrorCode)header.code)
                {
                    case ServerErrorCode.FA_ERROR_PARAMS:
                        message = Word.FA_ERROR_PARAMSL;
                        break;
                    case ServerErrorCode.NOT_ENOUGH_MONEY:
                        message = Word.NOT_ENOUGH_MONEY;
                        break;
                    case ServerErrorCode.FAIL:
                        message = Word.FAIL;
                        break;
                    case ServerErrorCode.PLAYER_NOT_LOGIN:
                        message = Word.PLAYER_NOT_LOGIN;
                        break;
                    default:
                        break;
                }
                MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, null);
            }
            CurrentState = StateEnum.Completed;
        }
    }

    private void PlaySound(SoundTypeEnum sound)
    {
        // Game sounds pass through here so mute applies; the recharge click calls SoundControler
        // directly.
        if (!IsMute)
        {
            SoundControler.Instance.PlaySound(sound);
        }
    }

    protected override void onPlayerColorReward(SimpleJson.JsonObject json)
    {
        StartCoroutine(LotteryReward(json));
    }

    private IEnumerator LotteryReward(SimpleJson.JsonObject json) 
    {
        // uid and total arrive as JSON values and are parsed through their string form.
        int uid = Convert.ToInt32(json["uid"].ToString());
        long reward = Convert.ToInt64(json["total"].ToString());
        // The win animation plays only for this player while the lottery is active. The reward is
        // added to the balance whenever it is this player's.
        if (uid == Global.Instance.UID && Lottery.IsActive)
        {
            GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
            // The camera is set on the loaded asset before instantiating, so the copy inherits it;
            // the copy is destroyed once Show finishes.
            winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
            GameObject winAnimation = GameObject.Instantiate(winAnimationPrefeb);
            yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show(Utility.ConvertNumber2String(reward)));
            GameObject.Destroy(winAnimation);
        }
        if (uid == Global.Instance.UID)
        {
            this.CurrentMoney += reward;
        }
    }

    private void NetWorkStateChanged(Pomelo.DotNetClient.NetWorkState state)
    {
        // Network events can arrive off the main thread, so handling is posted to UniRx's
        // MainThreadDispatcher before touching UI. Each of the three handled states disposes the
        // proxy, hides loading and shows a dialog; other states are ignored.
        MainThreadDispatcher.Post(() =>
        {
            if (state == NetWorkState.Disconnected)
            {
                ServerProxy.Dispose();
                Loading.Hidden();
                Debug.LogError(string.Format("NetWorkStateChanged currstate is {0}", state));
                // After a disconnect the player chooses between the main page and login; both kick
                // cases lead only to login, on OK.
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
                ServerProxy.Dispose();
                Debug.LogError(string.Format("NetWorkStateChanged current state is {0}", state));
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

    protected override void onWorldHornChat(SimpleJson.JsonObject json)
    {
        HornChatInfo info = JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (info != null)
        {
            // Priority messages wait in the queue for their delay; others go to the loud speaker
            // at once.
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
                LoudSpeaker.Instance.SetPosition(ConfigManager.GameConfig.WaterSlotLoudSpeakerPosition);
                LoudSpeaker.Instance.PushMessage(info.message);
            }
        }
    }

    private void CheckHornDelayQueue()
    {
        if (_hornDelayQueue != null && _hornDelayQueue.Count > 0)
        {
            foreach (var item in _hornDelayQueue)
            {
                // delayTime is in milliseconds: each frame subtracts frame time × 1000, so 3000 at
                // 60 fps expires after about 180 frames.
                item.delayTime -= (long)(Time.deltaTime * 1000);
            }
            // Due items are gathered first and removed afterwards, because removing from the list
            // while iterating it would throw.
            List<HornChatInfo> infoList = _hornDelayQueue.FindAll(obj => obj.delayTime <= 0);
            foreach (var item in infoList)
            {
                LoudSpeaker.Instance.SetPosition(ConfigManager.GameConfig.WaterSlotLoudSpeakerPosition);
                LoudSpeaker.Instance.PushMessage(item.message);
                _hornDelayQueue.Remove(item);
            }
        }
    }

    public void OnDiceBetButtonClicked(int type) 
    {
        // Opening the dice stops auto-play; the dice dialog gets this controller and reports back
        // through OnDiceBalanceCompleted.
        IsHangUp = false;
        Transform tran = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.WaterDice);
        tran.gameObject.GetComponent<WaterSlotDice>().SetData(type, this);
    }

    /// <summary>
    /// Write-only; the three dice bet buttons are always shown or hidden together.
    /// </summary>
    private bool IsDiceBetButtonEnable
    {
        set
        {
            HalfTimeBetButton.gameObject.SetActive(value);
            OneTimeBetButton.gameObject.SetActive(value);
            DoubleTimeBetButton.gameObject.SetActive(value);
        }
    }

    public void OnDiceBalanceCompleted(long money)
    {
        CurrentMoney = money;
        // Ending the round from the dice side releases the wait in Display_Result.
        CurrentState = StateEnum.Completed;
    }

    public void OnWaterSlotHistoryButtonClicked()
    {
        GetWaterSlotRank();
    }

    protected override void GetWaterSlotRankCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // The rank list is read from rewardList only on success; an error opens nothing.
        if (!header.error)
        {
            List<S_WaterSlotRankItemInfo> list = JsonConvert.DeserializeObject<List<S_WaterSlotRankItemInfo>>(json["rewardList"].ToString());
            Transform waterSlotRankTran = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.WaterSlotRank);
            waterSlotRankTran.GetComponent<WaterSlotRank>().SetData(list);
        }
    }

    protected override void onPlayerColorMulti(SimpleJson.JsonObject json)
    {
        PlayerColorMulti msg = JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
        // Pushes for other players are ignored.
        if (msg != null && msg.uid == Global.Instance.UID)
        {
            CurrentMoney = msg.money;
        }
    }

    protected override void onPlayerColorMultiContinue(SimpleJson.JsonObject json)
    {
        S_PlayerColorMultiContinue msg = JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
        // Pushes for other players are ignored.
        if (msg != null && msg.uid == Global.Instance.UID)
        {
            CurrentMoney = msg.money;
        }
    }

    public void OnRechargeButtonClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        List<WaterSlotDialog.PrefabTypeEnum> dialogTypes = new List<WaterSlotDialog.PrefabTypeEnum>();

        // 普通玩家充值界面
        if (Global.Instance.PlayerInfo.dayFirst)
        {
            // 首充
            dialogTypes.Add(WaterSlotDialog.PrefabTypeEnum.FirstPay);
        }
        // Dialog order is FirstPay when dayFirst is set, then PreferentialRecharge, then Shop; the
        // shop context is set to gold before any is shown.
        dialogTypes.Add(WaterSlotDialog.PrefabTypeEnum.PreferentialRecharge);
        dialogTypes.Add(WaterSlotDialog.PrefabTypeEnum.Shop);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        StartCoroutine(YeildShowPayDialog(dialogTypes));
    }

    /// <summary>
    /// Shows the dialogs one at a time, waiting while each is showing. It stops after a dialog
    /// reports HasPay or its CrazyLoading timeout handler sets needBreak; otherwise it moves to the
    /// next.
    /// </summary>
    public IEnumerator YeildShowPayDialog(List<WaterSlotDialog.PrefabTypeEnum> dialogTypes) 
    {
        if (dialogTypes != null)
        {
            bool needBreak = false;
            foreach (var item in dialogTypes)
            {
                Transform trans = WaterSlotDialog.Instance.Spwan(item);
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

    public void ShowMessageText(string message)
    {
        Transform messageText = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.MessageText);
        messageText.GetComponent<MessageText>().Show(message);
        // The delayed call is bound to the message's gameObject and despawns it after two seconds.
        LeanTween.delayedCall(messageText.gameObject, 2f, () =>
        {
            WaterSlotDialog.Instance.DeSpwan(messageText);
        });
    }
}

public class WaterSlotLine
{
    public int lineId;
    /// <summary>
    /// Positions into ServerSlotItems that make up this line.
    /// </summary>
    public List<int> indexArray;
}

public class WaterSlotResult
{
    public List<WaterSlotLine> lines;
    public List<int> cards;
    public long multi;
    /// <summary>
    /// Win amount shown in the progress text and counted down by DisplayScore.
    /// </summary>
    public long coin;
    public bool allIn;
}

public class WaterSlotGameData
{
    /// <summary>
    /// wager is deducted when the result arrives; money is the final balance applied after the
    /// score is collected.
    /// </summary>
    public long wager;
    public long money;
    public WaterSlotResult result;
}
