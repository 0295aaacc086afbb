/*
 * Runs the client side of a bull-fight betting table in Unity. It reacts to server pushes and
 * request replies from the base class: it seats players, tracks bets on the four doors, and plays
 * the coin and card animations. The CurrentState setter drives the round. Joining mid-round enters
 * Waiting, onGameStart enters GameStart, and onGameBalance starts a coroutine that deals and
 * reveals cards, moves coins pool→banker→pool→winners, shows rewards and ends in Rest. Shared
 * state links the handlers: door bet counters, _heroCache (reset at GameStart and at each
 * bet-cache push), and _balancePlayers (filled per player, consumed after the balance animation).
 * Start must run before any message arrives, because it sets Instance, registers handlers and
 * sends Enter.
 */
#undef UNITY_ASSERTIONS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Pomelo.DotNetClient;
using SimpleJson;
using UniRx;
using Newtonsoft.Json;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Newtonsoft.Json.Linq; 

public class BullFight : BullFightBehaver
{
    /// <summary>
    /// Chair lookups treat any negative id as having no seat; GetPlayerByChairId returns null for
    /// it.
    /// </summary>
    public static readonly int InvalidChairID = -1;

    public Transform TalkTransform;

    public List<SeatPlayer> SeatPlayers;
    public List<Door> Doors;

    public static BullFight Instance;

    public Transform NoChairSeat;

    public SelfSeat Self;
    public Text StateMessage;
    public Master MasterSeat;

    public Text PoolText;
    public LoudSpeaker LoudSpeakerInstance;

    public GameObject DropBox;

    public Sprite HeaderPlaceHolder;

    /// <summary>
    /// Keyed by uid, so a second result for the same player replaces the first; filled by
    /// onBullBalancePlayer and read then cleared by ShowPupUpNumber at the end of the balance
    /// animation.
    /// </summary>
    private Dictionary<int,S_BullFightBalancePlayer> _balancePlayers = new Dictionary<int,S_BullFightBalancePlayer>();


    /// <summary>
    /// Chair id 9 stands for players without a seat: their coins fly to or from NoChairSeat, their
    /// chat pops at TalkTransform, and row 9 of the balance scene carries their winnings.
    /// </summary>
    private const int NoSeatChairID = 9;
    /// <summary>
    /// Chair 0 is the banker; it is also index 0 in the balance scene rows and in cardFace.
    /// </summary>
    private const int MasterChaidID = 0;

    //发玩牌停一会再翻开
    private const float OpenCardTime = 1f;
    private const int NoSeatSceneIndex = 9;
    private const int Master2PoolGoldCount = 10;

    //牛牛聊天最大条数
    private const int MAX_MESSAGE_COUNT = 20;


    //走马灯索引
    private const int HitWinnerChairID = 1;
    private const int ScoreWinnerChairID = 5;

    //牛牛的5张牌
    private const int CardCount = 5;

    /// <summary>
    /// A round runs GameStart (betting) → Balance (reveal and payout) → Rest. Waiting is used only
    /// when the player joins while no betting is open.
    /// </summary>
    private enum StateEnum : int
    {
        GameStart,
        Balance,
        Rest,
        Waiting,
    }

    /// <summary>
    /// Milliseconds as sent by the server; the GameStart countdown turns it into whole seconds.
    /// </summary>
    private long GameStartTime;
    /// <summary>
    /// Seconds, used by the Rest and Waiting countdowns.
    /// </summary>
    private float LeftTime;

    private long _pool;
    /// <summary>
    /// The setter keeps PoolText in step with the value; OnClickRewardPool passes PoolText.text to
    /// the pool dialog, so the text is the shared copy.
    /// </summary>
    private long Pool
    {
        get
        {
            return _pool;
        }
        set
        {
            _pool = value;
            PoolText.text = value.ToString();
        }
    }

    private StateEnum _currentState;
    /// <summary>
    /// The setter runs its side effects every time it is assigned, even with the same value, so
    /// assigning it twice repeats CleanDesk and restarts the countdown.
    /// </summary>
    private StateEnum CurrentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            // Cancels any countdown tween still writing StateMessage, so two countdowns never
            // overwrite each other's text.
            LeanTween.cancel(StateMessage.gameObject);

            switch (value)
            {
                case StateEnum.GameStart:
                    Self.BetMoney = 0;
                    // For example, a timer of 15500 ms gives 15.5, floored to 15. The tween then
                    // counts 15→0 over 15 seconds, and each frame shows the floored value.
                    float totleTime = Mathf.FloorToInt((float)GameStartTime/1000f);

                    LeanTween.value(StateMessage.gameObject, (v) =>
                    {
                        if(Self.IsSelfMaster)
                        {
                            StateMessage.text = string.Format(Word.WaitOtherBet,Mathf.FloorToInt(v));
                        }
                        else
                        {
                            StateMessage.text = string.Format(Word.PleaseBet,Mathf.FloorToInt(v));
                        }
                    },totleTime,0f,totleTime);
                    // CleanDesk also calls StopAllCoroutines, so entering GameStart stops any
                    // balance, lottery or pay-dialog coroutine still running on this behaviour.
                    CleanDesk();

                    foreach (var door in Doors)
                    {
                        door.IsFrozen = false;
                    }

                    //次牌时，去除所有筹码显示效果，解锁押注按钮
                    Self.UpdateMultiButtonState();

					//开始下注时，初始化推荐位缓存
					_heroCache = new BullFightHeroCache();

                    break;
                case StateEnum.Balance:
                    // The Balance entry shows a fixed message with no countdown.
                    StateMessage.text = Word.BullFightBalancing;

                    Self.DisableAllMultiButtons();

                    foreach (var door in Doors)
                    {
                        door.IsFrozen = true;
                    }

                    break;
                case StateEnum.Rest:
                    // Rest is set at the end of YieldGameBalance, so this CleanDesk clears the
                    // revealed cards and coins before the rest countdown starts.
                    CleanDesk();

                    Self.DisableAllMultiButtons();

                    foreach (var door in Doors)
                    {
                        door.IsFrozen = true;
                    }

                    // Counts LeftTime down to zero over LeftTime seconds; LeftTime must be set
                    // before the state is assigned.
                    LeanTween.value(StateMessage.gameObject, (v) => 
                    {
                        StateMessage.text = string.Format(Word.BullFightRest,Mathf.FloorToInt(v));
                    },LeftTime,0,LeftTime);

                    break;
                case StateEnum.Waiting:

                    foreach (var door in Doors)
                    {
                        door.IsFrozen = true;
                    }

                    Self.DisableAllMultiButtons();


                    // Waiting shows its countdown on a separately spawned MessageText rather than
                    // StateMessage. The tween belongs to that object, so the cancel at the top of
                    // this setter does not stop it, and the message despawns itself when the tween
                    // completes.
                    Transform tempMsgObj = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.MessageText);
                    MessageText tempMessageText = tempMsgObj.GetComponent<MessageText>();

                    LeanTween.value(tempMsgObj.gameObject,(v)=>
                        {
                            tempMessageText.Show(string.Format(Word.BullFightWaitingNextRound,Mathf.FloorToInt(v)));
                        }
                        ,LeftTime,0,LeftTime).onComplete = ()=>{BullFightFactory.Instance.DeSpwan(tempMsgObj);};
                    break;
            }

            // The value is stored only after the side effects, and UpDataFellowBankerButtonState
            // reads CurrentState, so that call must stay after this assignment.
            _currentState = value;

            UpDataFellowBankerButtonState();
        }
    }

    #region 重写进入牛牛场景相关操作，比如坐下，离座，牌局进度
    /// <summary>
    /// Handles the reply to Enter. On error it shows a dialog whose button exits the table.
    /// Otherwise it rebuilds the table: own seat from the local profile, the banker, regular
    /// chairs, hero seats, pool, door bets and red packets. It then picks the state from the table
    /// status.
    /// </summary>
    protected override void OnEnterRoomCallBack(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());

        S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (head.error)
        {
            string message = string.Format(Word.UNKNOWN_ERROR,head.code);

			// The default text carries the raw error code; only the listed codes get their own
			// wording, and the server-message code shows head.msg verbatim.
			switch((ServerErrorCode)head.code)
			{
			case ServerErrorCode.FA_USER_NOT_EXIST:
				message = Word.BULL_FA_USER_NOT_EXIST;
				break;
			case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
				message = Word.BULL_FA_CAN_NOT_ENTER_ROOM;
				break;
			case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
				message = head.msg;
				break;
			}

			MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK,(v)=>
				{
					Exit();
				});	

            return;
        }

        S_BullFightTable table = JsonConvert.DeserializeObject<S_BullFightTable>(json["table"].ToString());

        // The player's own seat is built from the locally held profile, not from the table data.
        S_BullFightRoleInfo self = new S_BullFightRoleInfo()
            {
                uid = Global.Instance.UID,
                nickName = Global.Instance.PlayerInfo.nickname,
                vip = Global.Instance.PlayerInfo.vip_level,
                money = Global.Instance.PlayerInfo.money
            };

        Self.PlayerTakeSeat(self);

        if (table != null)
        {
            if (table.role != null)
            {
                foreach (var item in table.role)
                {
                    if (item.chairId == MasterChaidID)
                    {
                        // If the player is the current banker, the bet buttons are refreshed at
                        // once so the banker cannot bet.
                        if(item.uid == Self.RoleInfo.uid)
                        {
                            Self.IsSelfMaster = true;
                            Self.UpdateMultiButtonState();
                        }
                        MasterSeat.PlayerTakeSeat(item);
                    }
                    else if (item.chairId != 1 && item.chairId != 5)
                    {
                        // Hero chairs are skipped here because pointRole below fills them; every
                        // other chair id indexes SeatPlayers directly.
                        SeatPlayers[item.chairId].PlayerTakeSeat(item);
                    }
                }
            }

            Pool = table.pool;

            if (!MasterSeat.HasBeenTaken)
            {
                // An empty banker chair is shown as the system banker rather than left blank.
                MasterSeat.SystemPlayerTakeSeat();
            }

            //显示场景中的赢家
            if (table.pointRole != null)
            {
                if (table.pointRole.hasHitWinner)
                {
                    // The hero record's chair id is overwritten with the fixed hero chair before
                    // seating, so the seat carries its own index.
                    table.pointRole.hitWinner.chairId = HitWinnerChairID;
                    SeatPlayers[HitWinnerChairID].PlayerTakeSeat(table.pointRole.hitWinner);
                }

                if (table.pointRole.hasScoWinner)
                {
                    table.pointRole.scoWinner.chairId = ScoreWinnerChairID;
                    SeatPlayers[ScoreWinnerChairID].PlayerTakeSeat(table.pointRole.scoWinner);
                }
            }
        }

        if (table.status == "gameStart")
        {
            // While betting is open the timer means time left to bet. Each door i restores the
            // table total and the player's own bet from entry i of tableMulti and selfMulti.
            GameStartTime = table.timer;
            CurrentState = StateEnum.GameStart;

            for (int i = 0; i < Doors.Count; i ++)
            {
                Doors[i].Init(table.tableMulti[i],table.selfMulti[i]);
            }
        }
        else
        {
            // In any other status the timer is the wait until the next round, converted to
            // seconds; e.g. 8000 ms gives an 8-second Waiting countdown.
            LeftTime = (float)table.timer/1000f;
            CurrentState = StateEnum.Waiting;
        }

        // Kept for the red-packet dialog opened by OnRedPacketButtonClicked.
        _redPacketAmount = table.redPacket;

        MasterSeat.AddBankerFellower(table.follow);

        Utility.ReportPlayerBehavior((int)BehaviorType.EnterRoom_Casino,Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }
    #endregion

    #region onle 玩家坐下

    protected override void onSitDownChair(SimpleJson.JsonObject json)
    {
        // Sit-down broadcasts for hero chairs are ignored; those seats are filled only through
        // onBullRefreshHero.
        S_BullFightRoleInfo role = JsonConvert.DeserializeObject<S_BullFightRoleInfo>(json["role"].ToString());

		if (role.chairId == HitWinnerChairID ||  role.chairId == ScoreWinnerChairID)
			return;

        SitDownChairByRole(role);
    }

    private void SitDownChairByRole(S_BullFightRoleInfo role)
    {
        // Shared by the sit-down broadcast and onBullRefreshHero. Chair 0 goes to the banker seat
        // and also marks the player as banker if the uid is their own. Every other chair id
        // indexes SeatPlayers without a range check.
        if (role != null)
        {
            if (role.chairId == MasterChaidID)
            {
                MasterSeat.PlayerTakeSeat(role);
                if (role.uid == Self.RoleInfo.uid)
                {
                    Self.IsSelfMaster = true;
                    Self.UpdateMultiButtonState();
                }
            }
            else
            {
                SeatPlayers[role.chairId].PlayerTakeSeat(role);
            }
        }
    }

    #endregion

    #region 玩家离开上届位置

    protected override void onLeaveUpChair(SimpleJson.JsonObject json)
    {
        //Role Leave Message:{"action":"onLeaveUpChair","chairId":"3"}

        int tChairID = Convert.ToInt32(json["chairId"].ToString());

        // The chair id arrives as text in the message, hence the parse. Hero chairs are ignored
        // here because onBullClearHero empties them.
        if (tChairID == HitWinnerChairID || tChairID == ScoreWinnerChairID)
        {
            return;
        }


        SeatPlayer tPlayer = GetPlayerByChairId(tChairID);
        if (tPlayer != null)
        {
            if (tChairID == MasterChaidID)
            {
                // When the banker leaves, the player's own banker flag is dropped if the seat was
                // theirs, and the chair reverts to the system banker instead of becoming empty.
                if (MasterSeat.RoleInfo != null  && MasterSeat.RoleInfo.uid == Self.RoleInfo.uid)
                {
                    Self.IsSelfMaster = false;
                }
                MasterSeat.SystemPlayerTakeSeat();
            }
            else
            {
                tPlayer.PlayerLeaveSeat();
            }
        }
    }

    #endregion

    #region  玩家点击头像弹上
    public void OnClickSeat(SeatPlayer player)
    {
        // Clicking a seat chooses one of these actions. A hero seat requests that hero's details.
        // Your own seat asks to leave it. Another player's seat opens their profile. An empty seat
        // asks to sit unless you already sit elsewhere.
        if (player == null)
        {
            return;
        }

        int? iChairID = GetChairIDBySeat(player);
        if (iChairID.HasValue)
        {
            //英雄标识
            if (iChairID == HitWinnerChairID || iChairID == ScoreWinnerChairID)
            {
                // The "hit"/"sco" flag matches the flag onBullRefreshHero uses to choose between
                // chair 1 and chair 5.
                GetHeroInfo((iChairID.Value == HitWinnerChairID) ? "hit" : "sco");
                return;
            }

            if (player.HasBeenTaken)
            {
                if (player.RoleInfo.uid == Global.Instance.UID)
                {
                    LeaveSeat(iChairID.Value);
                }

                else
                {
                    GetPlayerInfo(player.RoleInfo.uid);
                }
            }

            else 
            {
                if (IsSelfOnDesk)
                {
                    ShowPupupTextOnChairID(iChairID.Value, Word.BULL_ON_DESK_ALREADY);
                }
                else
                {
                    TakeSeat(iChairID.Value);
                }
            }
        }
    }
    protected override void onGetPlayerInfo(JsonObject json)
    {
        S_Player player = JsonConvert.DeserializeObject<S_Player>(json["player"].ToString());

        Transform trans = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightPlayerDetail);
        trans.GetComponent<BullFightPlayerDetail>().Show(player);
    }
    #endregion

    #region 单方面请求坐下
    
    protected override void onTakeSeatCallBack(SimpleJson.JsonObject json)
    {
        // Only failures are handled. A successful request changes no seat here; seats are filled
        // in onSitDownChair. Each error text pops up at the chair that was requested.
        UnityEngine.Debug.Log(json.ToString());
        S_TakeSeatCallBack result = JsonConvert.DeserializeObject<S_TakeSeatCallBack>(json.ToString());

        if (result.error)
        {
            if (result.code == (int)ServerErrorCode.YOU_ARE_POOR_GIVE_UP_THE_CHANCE)
            {
                string txt = string.Format(Word.TakeSeatMoneyRule, BullFightUtility.ConvertNumber2String(result.rule));
                ShowPupupTextOnChairID(result.chairId, txt);
            }

            else if (result.code == (int)ServerErrorCode.FA_OUT_RANGE_ROOM_RULE)
            {
                string txt = string.Format(Word.TakeSeatVIPRule, result.rule);
                ShowPupupTextOnChairID(result.chairId, txt);
            }

            else if (result.code == (int)ServerErrorCode.ROLE_MUTIL_MONEY_TOO_MUCH)
            {
                // The allowed bet amount is read straight from the raw message because the
                // callback type does not carry it.
                int roleMutil = Convert.ToInt32(json["roleMulti"].ToString());
                string txt = string.Format(Word.YOU_CAN_NOT_MULTI_ENOUGH, Utility.ConvertNumber2String(roleMutil));
                ShowPupupTextOnChairID(result.chairId, txt);
            }
        }
    }
    #endregion

    #region 下注

    protected override void onPlayerBullMulti(SimpleJson.JsonObject json)
    {
        UnityEngine.Debug.Log(json.ToString());
        // Only the player's own bets are animated here; other players' bets are drawn in batches
        // by onPushMultiCache.
        S_BullFightMulti multi = JsonConvert.DeserializeObject<S_BullFightMulti>(json.ToString());

        if (multi.uid != Global.Instance.UID)
        {
            return;
        }

        // The coin count comes from the bet size through GetCoinNum; e.g. a 50000 bet flies 2
        // coins.
        CoinFlyManager.Instance.MoveFromSeat2Pool(Self.Location,Doors[multi.type].transform.position,GetCoinNum(multi.modify),Doors[multi.type].GoldPool);

        Doors[multi.type].SelfMulti += multi.modify;
        //集中飞权值
        Doors[multi.type].TotleMulti += multi.modify;

        // MultiOnCurrentStage counts own bets since the last cache push; onPushMultiCache
        // subtracts or resets it so these coins are not flown a second time.
        Doors[multi.type].MultiOnCurrentStage += multi.modify;
        // Abs keeps BetMoney growing even if a modify is negative; BetMoney is subtracted from
        // Money when the banker-queue dialog shows the money still free.
        Self.BetMoney += (long)Mathf.Abs(multi.modify);

        Self.Money = multi.money;
        Self.UpdateMultiButtonState();

        // The balance is copied to every other seat that shows this uid, so a player seated at the
        // table sees the same money on both seats.
        foreach (var player in GetPlayersByUID(Global.Instance.UID))
        {
            if ((player == Self) || (player == null))
            {
                continue;
            }

            player.Money = multi.money;
        }

        Utility.ReportPlayerBehavior((int)BehaviorType.BetGold,Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);

    }

    protected override void onGetBrokenSafePay(SimpleJson.JsonObject json)
    {
		S_BorkenSafePayInfo info = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());

        // Pushes meant for another game type are ignored.
        if (!info.gameType)
			return;
        
		Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.GoldQuickPay);
		GoldQuickPay quickPay = root.GetComponent<GoldQuickPay>();
        quickPay.SetData(info);
    }
            

    protected override void onPlayerBullMultiCallBack(JsonObject json)
    {
        // Reports failed bets. Low money opens the broken-safe payment, too low a VIP level opens
        // the VIP shop, and the play-time limits offer real-name registration. The other listed
        // codes show a short message, and codes not listed are silently dropped.
        S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (head.error)
        {
            switch ((ServerErrorCode)head.code)
            {
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    ShowMessageText(Word.PLAYER_NOT_LOGIN);
                    break;

                case ServerErrorCode.FA_MONEY_TOO_LESS:
					GetBrokenSafePay(true, true);
                    break;
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    ShowMessageText(Word.FA_OUT_RANGE_ROOM_RULE);
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    ShowMessageText(Word.CanNotBetNow);
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    ShowMessageText(Word.FA_ERROR_PARAMSL);
                    break;
                case ServerErrorCode.CASION_VIP_TOO_LOW:
                    BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.VIPQuickPay);
                    break;
                case ServerErrorCode.FA_ADDICTIOM_TIME_OUT:
                    {
                        // A playTime of 0 falls back to the generic tip; otherwise the limit in
                        // play time is formatted into the message.
                        string message = (head.playTime == 0) ? Word.AddictionTips : string.Format(Word.MiniGameAddictionTimeOut, head.playTime);

                        MessageBox.ShowDialog(message, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                        {
                            if (isOK)
                            {
                                BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Addiction);
                                Global.Instance.NeedAddictionRealName = true;
                            }
                        });
                        break;
                    }

                case ServerErrorCode.FA_ADDICTIOM_IN_COME:
                    {
                        MessageBox.ShowDialog(Word.AddictionTips, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                        {
                            if (isOK)
                            {
                                BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Addiction);
                                Global.Instance.NeedAddictionRealName = true;
                            }
                        });
                        break;
                    }

                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    {
                        ShowMessageText(head.msg);
                        break;
                    }

            }
        }
    }

    protected override void onPushMultiCache(JsonObject json)
    {
        // Applies one batch of everyone's bets since the last push. Hero bets recorded in the
        // meantime are flown first and the cache is replaced, so the next period starts empty.
        // This relies on _heroCache having been created when the state entered GameStart.
        List<S_MultiCache> caches = JsonConvert.DeserializeObject<List<S_MultiCache>>(json["multiCache"].ToString());

        HandleHeroCache(_heroCache.HitCache);
        HandleHeroCache(_heroCache.ScoreCache);
        _heroCache = new BullFightHeroCache();

        foreach(var cache in caches)
        {
            long tempMulti = 0;
            Transform tempLocationTransform = null;

            if (IsChiardIDBelong2Self(cache.chairId))
            {
                // Own entries only sync money and reset the stage counter, because
                // onPlayerBullMulti already flew those coins.
                Self.Money = cache.money;
                Doors[cache.type].MultiOnCurrentStage = 0;
                continue;
            }

            if (cache.chairId == NoSeatChairID || cache.chairId == 1 || cache.chairId == 5)
            {
                // Unseated entries and the hero chairs 1 and 5 fly from the NoChairSeat spot
                // rather than from a seat, and their seat money is not updated here.
                tempMulti = cache.modify;
                // Only the unseated entry carries the player's own stage bets, and only while the
                // player is not seated. The deduction is reset per door once applied.
                if (cache.chairId == NoSeatChairID && !IsSelfOnDesk)
                {
                    // E.g. the player, unseated, bet 3000 on door 2 since the last push while the
                    // unseated entry for door 2 says 10000: 7000 is added to the door total and
                    // one coin flies.
                    tempMulti -= Doors[cache.type].MultiOnCurrentStage;
                    Doors[cache.type].MultiOnCurrentStage = 0;
                }
                tempLocationTransform = NoChairSeat.transform;
            }
            else
            {
                tempMulti = cache.modify;
                tempLocationTransform = SeatPlayers[cache.chairId].transform;
                // Regular seats fly from their own position and take the server's balance.
                SeatPlayers[cache.chairId].Money = cache.money;
            }

            // Zero or negative amounts neither animate nor change the door total.
            if (tempMulti > 0)
            {
                Doors[cache.type].TotleMulti += tempMulti;
                CoinFlyManager.Instance.MoveFromSeat2Pool(tempLocationTransform.position,Doors[cache.type].transform.position,GetCoinNum(tempMulti),Doors[cache.type].GoldPool);
            }
        }

    }

	private void HandleHeroCache(List<S_MultiCache> Caches)
	{
		// Flies each cached hero bet from its chair to the door and syncs that seat's money,
		// skipping the player's own chair; unlike onPushMultiCache it leaves TotleMulti unchanged.
		foreach (var cache in Caches)
		{
			if (IsChiardIDBelong2Self (cache.chairId))
				continue;

			long tempMulti = cache.modify;
			Transform tempLocationTransform = SeatPlayers [cache.chairId].transform;

			SeatPlayers [cache.chairId].Money = cache.money;

			if (tempMulti > 0)
			{
				CoinFlyManager.Instance.MoveFromSeat2Pool(tempLocationTransform.position, Doors[cache.type].transform.position, GetCoinNum(tempMulti), Doors[cache.type].GoldPool);
			}
		}
	}

    #endregion

    #region 游戏开始
    protected override void onGameStart(SimpleJson.JsonObject json)
    {
        // The timer is stored before the state change because the GameStart setter reads
        // GameStartTime for its countdown.
        S_BullFightGameStart info = JsonConvert.DeserializeObject<S_BullFightGameStart>(json.ToString());
        GameStartTime = info.timer;
        CurrentState = StateEnum.GameStart;
    }

    private IEnumerator SendCard()
    {
        // Deals five face-down cards one by one. It relies on the enum order, so the five card
        // prefabs must follow Card1 in sequence. With 0.3 s between cards plus a 0.5 s pause,
        // dealing takes 2 s. BackCards holds the cards so YieldGameBalance can remove one per
        // revealed hand.
        BackCards.Clear();

        for (int i = 0; i < CardCount; i ++)
        {
            Transform cards = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Card1 + i);
            BackCards.Add(cards);

            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.5f);
    }

    private  List<Transform> BackCards = new List<Transform>();

    private void CleanDesk()
    {
        // Hides the banker's and doors' cards, disposes every coin and card, stops every coroutine
        // on this behaviour and clears the banker's followers. Both GameStart and Rest call it.
        MasterSeat.Hidden();

        foreach (var door in Doors)
        {
            door.Hidden();
        }

        BullFightFactory.Instance.DisposeAllCoin();
        BullFightFactory.Instance.DisposeAllCards();

        StopAllCoroutines();

        MasterSeat.ClearAllFellower();
    }

    #endregion

    #region 游戏结果

    protected override void onGameBalance(JsonObject json)
    {
        // Runs as a coroutine so the whole reveal and payout plays in order across frames.
        StartCoroutine(YieldGameBalance(json));
    }

    private IEnumerator YieldGameBalance(JsonObject json)
    {
        // Entering Balance freezes the doors and bet buttons before anything is shown.
        CurrentState = StateEnum.Balance;

        // The start time is kept so the rest countdown can subtract how long the animations took.
        DateTime preTime = DateTime.Now;

        LeanTween.cancel(StateMessage.gameObject);
        StateMessage.text = string.Empty;
        S_BullFightGameBalance info = JsonConvert.DeserializeObject<S_BullFightGameBalance>(json.ToString());

		#region 大银行的牌局没有scene，但需要判断中奖或者获赔，服务器给了 scene_N
		if (info.sceneN == null)
		{
			// When sceneN is missing, scene is used in its place so the payout code always reads
			// one field.
			info.sceneN = info.scene;
		}
		#endregion 

        // Row 0 is the banker's result per door: a positive value means the banker takes that
        // door's coins, a negative value means the banker pays it.
        List<long> masterBalance = info.sceneN[0];

        yield return StartCoroutine(SendCard());

        // cardFace[0] is the banker's hand and cardFace[i] belongs to door i-1; each reveal
        // removes the matching face-down card and waits one second. It needs no more than five
        // hands, because only five back cards exist.
        for (int i = 0; i < info.cardFace.Count; i ++)
        {
            BullFightFactory.Instance.DeSpwan(BackCards[i]);

            if (i == 0)
            {
                MasterSeat.Show(info.cardFace[i]);
            }
            else
            {
                Doors[i - 1].Show(info.cardFace[i]);
            }

            yield return new WaitForSeconds(OpenCardTime);
        }

        // The order matters. Won doors are emptied toward the banker first, then the banker pays
        // the losing doors, and only then is each remaining pool split among the winners.
        yield return StartCoroutine(MoveGoldFromPool2Master(masterBalance));
        yield return StartCoroutine(MoveGoldFromMaster2Pool(masterBalance));
        yield return StartCoroutine(MoveGoldFromPool2Seat(info.sceneN));

        yield return StartCoroutine(ShowSpecialReward(info.special));

        yield return StartCoroutine(ShowPupUpNumber());

        // The pool total is updated only after every animation, so it does not change while coins
        // are still flying.
        Pool = info.pool;

        // E.g. a 20000 ms timer with 12.4 s of animation leaves (20000 - 12400)/1000 = 7.6 s of
        // rest.
        LeftTime = (float)(info.timer - (long)(DateTime.Now - preTime).TotalMilliseconds)/1000f;

        CurrentState = StateEnum.Rest;
    }

    private IEnumerator ShowSpecialReward(long reward)
    {
        // The 2.5 s wait is fixed regardless of how long the animation coroutine runs, and the
        // object is destroyed afterwards.
        if (reward > 0)
        {
			GameObject specialReward = (GameObject)GameObject.Instantiate(SpecialRewardPrefab, Vector3.zero, Quaternion.identity);
			StartCoroutine(specialReward.GetComponent<LotteryWinAnimation>().Show (BullFightUtility.ConvertNumber2String (reward)));
			yield return new WaitForSeconds(2.5f);
			GameObject.Destroy (specialReward);
        }
    }
    
	public GameObject SpecialRewardPrefab;

    private IEnumerator MoveGoldFromPool2Master(List<long> info)
    {
        // Sends each won door's coins to the banker and waits for the longest flight, since the
        // flights run at once. Entry i maps to Doors[i].
        float maxTime = 0f;

        for (int i = 0; i < info.Count; i ++)
        {
            if (info[i] > 0)
            {
                float tempTime = CoinFlyManager.Instance.MoveFromPool2Seat(Doors[i].GoldPool,MasterSeat.LocationTransform.position);

                if (tempTime > maxTime)
                {
                    maxTime = tempTime;
                }
            }            
        }

        yield return new WaitForSeconds(maxTime);
    }

    private IEnumerator MoveGoldFromMaster2Pool(List<long> info)
    {
        float maxTime = 0f;

        for (int i = 0;i < info.Count; i ++)
        {
            if (info[i] < 0)
            {
                //莊輸錢到pool
                float tempTime = CoinFlyManager.Instance.MoveFromSeat2Pool(MasterSeat.Location,Doors[i].transform.position,(ulong)Doors[i].GoldPool.Count,Doors[i].GoldPool);

                if (tempTime > maxTime)
                {
                    maxTime = tempTime;
                }
            }
        }

        yield return new WaitForSeconds(maxTime);

    }

    //将pool的钱，根据海选手下的钱对应分配
    private IEnumerator MoveGoldFromPool2Seat(List<List<long>> scene)
    {
        // For each door, the pool is split among the winning chairs in proportion to their
        // winnings. moneyOnDoor first sums the winnings of every non-banker row for that door, and
        // every row must have at least four entries. The door count of four is fixed here.
        float maxTime = 0f;

        List<long> moneyOnDoor = new List<long>()
        {
            0,0,0,0
        };

        for (int i = 0; i < moneyOnDoor.Count; i ++)
        {
            for (int j = 1; j < scene.Count; j ++)
            {
                moneyOnDoor[i] += scene[j][i];
            }
        }

        for (int i = 0; i < 4; i ++)
        {
            // The coin count is taken once per door before any split, so every share is a
            // proportion of the original pool even as coins are removed.
            int goldCount = Doors[i].GoldPool.Count;
            for (int j = 1; j < scene.Count; j ++)
            {
                if (scene[j][i] > 0)
                {
                    Vector3 targetPosition = Vector3.zero;
                    List<GameObject> partOfGoldPool = null;

                    if (j == NoSeatChairID)
                    {
                        // The unseated row sends coins only for the player's own share, and only
                        // while they sit nowhere. Coins won by other unseated players stay in the
                        // pool and go with the leftovers to NoChairSeat.
                        if (!IsSelfOnDesk)
                        {
                            if (Doors[i].SelfWinMoney > 0)
                            {
                                targetPosition = Self.Location;
                                partOfGoldPool = GetPartOfGoldPool(Doors[i].SelfWinMoney, moneyOnDoor[i], goldCount, Doors[i].GoldPool);
                            }
                        } 
                    }
                    else 
                    {
                        if (IsChiardIDBelong2Self(j))
                        {
                            // A chair the player occupies pays into the player's own seat position
                            // instead of the chair's.
                            targetPosition = Self.Location;
                        }
                        else
                        {
                            targetPosition = SeatPlayers[j].transform.position;
                        }

                        partOfGoldPool = GetPartOfGoldPool(scene[j][i],moneyOnDoor[i],goldCount,Doors[i].GoldPool);
                    }

                    if (partOfGoldPool != null)
                    {
						float tempTime = CoinFlyManager.Instance.MoveFromPool2Seat(partOfGoldPool,targetPosition);
						maxTime = (tempTime > maxTime) ? tempTime : maxTime;
                    }
                }
            }

            // Any coins still in the door's pool after every winner's share fly to the
            // unseated spot.
            if (Doors[i].GoldPool.Count > 0)
            {
                float tempTime = CoinFlyManager.Instance.MoveFromPool2Seat(Doors[i].GoldPool,NoChairSeat.position);
                maxTime = (tempTime > maxTime) ? tempTime : maxTime;
            }
        }

        yield return new WaitForSeconds(maxTime);
    }

    private List<GameObject> GetPartOfGoldPool(long seatMoney,float totleMoney,int goldCount,List<GameObject> pool)
    {
        // Removes and returns this seat's share from the front of the pool. E.g. 30000 out of
        // 120000 with 20 coins rounds to 5 coins. The result is at least one coin and never more
        // than what is left. totleMoney is a float, so the ratio is not truncated to zero.
        List<GameObject> result = new List<GameObject>();

        int take = Mathf.RoundToInt((seatMoney / totleMoney) * goldCount);

        take = Mathf.Min(Mathf.Max(take,1),pool.Count);

        result.AddRange(pool.GetRange(0,take));

        // Removing the taken coins keeps later winners and the leftover step from reusing them.
        pool.RemoveRange(0,take);

        return result;
    }
    #endregion

    #region 游戏结束玩家的结果

    protected override void onBullBalancePlayer(JsonObject json)
    {
        S_BullFightBalancePlayer balancePlayer = JsonConvert.DeserializeObject<S_BullFightBalancePlayer>(json.ToString());

        // Results are only stored here; they are shown after the payout animation in
        // ShowPupUpNumber.
        _balancePlayers[balancePlayer.uid] = balancePlayer;
    }

    private IEnumerator ShowPupUpNumber()
    {
        // Shows the stored result over each seat whose player has one, and sets that seat's money
        // from it. Empty seats and players without a result are skipped. After two seconds the
        // results are cleared so they cannot carry into the next round.
        foreach (var item in SeatPlayers)
        {
            if(item == null )
            {
                continue;
            }

            if (item.RoleInfo == null)
            {
                continue;
            }

            if(!_balancePlayers.ContainsKey(item.RoleInfo.uid))
            {
                continue;
            }

            S_BullFightBalancePlayer bullFightBalancePlayer = _balancePlayers[item.RoleInfo.uid];

            if (bullFightBalancePlayer == null)
            {
                continue;
            }

            item.ShowPopupNumber(bullFightBalancePlayer.coin);

            item.Money = bullFightBalancePlayer.money;

        }

        yield return new WaitForSeconds(2);

        _balancePlayers.Clear();
    }

    #endregion

    public void Want2BeBanker(long money)
    {
        EnterBankerQueue(money);
    }

    #region 切换到上庄列表界面
    public void OnBankerButtonClicked()
    {
        GetBanksQueue();
    }

    protected override void onGetBankerQueue(SimpleJson.JsonObject json)
    {
        // The dialog is kept in BankerQueueDialog so a successful queue reply can close it.
        List<S_BullFightRoleInfo> list = JsonConvert.DeserializeObject<List<S_BullFightRoleInfo>>(json["bankerQueue"].ToString());

        BankerQueueDialog = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BankerQueue);

        //是否需要显示‘下庄’按钮
        bool isMasterActive = false;

        // The dialog's leave option is enabled when the player is the banker or already in the
        // queue.
        if (MasterSeat.RoleInfo.uid == Self.RoleInfo.uid)
        {
            isMasterActive = true;
        }

        else
        {
            foreach (var item in list)
            {
                if (item.uid == Self.RoleInfo.uid)
                {
                    isMasterActive = true;
                    break;
                }
            }
        }

        // Money still free is money minus this round's bets; e.g. 500000 with 120000 bet passes
        // 380000.
        BankerQueueDialog.GetComponent<BankerQueue>().SetData(list,Self.Money - Self.BetMoney,isMasterActive);
    }


    protected override void onEnterBankerQueueCallBack(SimpleJson.JsonObject json)
    {
        UnityEngine.Debug.Log(json);

        // Error codes map to their own text, falling back to the code. The play-time protection
        // code shows its own dialog and returns before the generic one.
        S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (head.error)
        {
            string message = string.Format(Word.UNKNOWN_ERROR,head.code);

			switch ((ServerErrorCode)head.code)
			{
			case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
				message = Word.FA_HAVE_NO_TYPE_IN_SESSION;
				break;
			case ServerErrorCode.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER:
				message = Word.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER;
				break;
			case ServerErrorCode.IN_QUEUE_ALREADY:
				message = Word.IN_QUEUE_ALREADY;
				break;
			case ServerErrorCode.NOT_ENOUGH_MONEY:
				message = Word.Not_enough_money_2Banker;
				break;
			case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
				message = Word.Vip_not_enough_2beBanker;
				break;
			case ServerErrorCode.WITH_OUT_OP_TARGET:
				message = Word.BULL_CAN_NOT_LEAVE_BANKER;
				break;
			case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
				message = Word.BULL_BANKER_NOW_CAN_NOT_LEAVE;
				break;
			case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
				message = head.msg;
				break;
            case ServerErrorCode.ADDICITION_UPBANDER_PROTECT:
                message = Word.MINIGAME_UPBANKER_PROTECT;
                MessageBox.ShowDialog(message, MessageBox.StyleEnum.AddictionOrCancel, (isOK) =>
                    {if (isOK) {BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Addiction);Global.Instance.NeedAddictionRealName = true;}});
                return;
			}


            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK);
        }

        else
        {
            // On success the queue dialog closes. Only a reply whose command is
            // onPlayerQueueBanker reports the banker behaviour.
            BullFightFactory.Instance.DeSpwan(BankerQueueDialog);
            if (!string.IsNullOrEmpty(json["command"].ToString()) && json["command"].ToString() == "onPlayerQueueBanker")
        	{
            Utility.ReportPlayerBehavior((int)BehaviorType.BankerTime,Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        	}

        }
    }
    #endregion

    #region 离开，跳转到主页
    public void OnQuite()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);

        // Leaving needs confirmation only when the player has a bet on a door this round or is the
        // banker.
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


    public void Exit()
    {
        // The scene change is scheduled for one second later, whether or not the server replies.
        // OnLeaveTableCallBack cancels all tweens on this object, so a reply that arrives first
        // also cancels this pending call.
        LeanTween.delayedCall(gameObject, 1.00f, () => { OnLeaveTableCallBack(); });
        LeaveRoom();
    }

    protected override void OnLeaveTableCallBack(SimpleJson.JsonObject json = null)
    {
        // Unity's overloaded equality makes a destroyed behaviour compare equal to null, so a late
        // call after the scene is gone does nothing.
        if (this != null)
        {
            Debug.Log("Bullfight leave room");
            Transform tempTransition = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.SceneTransition);
            LeanTween.cancel(gameObject);
            if(tempTransition != null)
            {
                tempTransition.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.MainPage);
            }

        }

    }
    #endregion

    #region 切换到趋势页面

    public void OnTrendButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        GetTrend();
    }

    protected override void onGetBullOutCome(SimpleJson.JsonObject json)
    {

        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Trend);
        // Each inner list of flags is one round of the trend record, passed straight to the trend
        // view.
        List<List<bool>> outCome = JsonConvert.DeserializeObject<List<List<bool>>>(json["outCome"].ToString());
        root.GetComponent<BullfightTrend>().SetData(outCome);
    }
    #endregion

    #region 聊天
    public void Talk(string message)
    {
        TableChat(message,true);
    }

    protected override void onTableMsgChatCallBack(JsonObject json)
    {
        S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        // Error codes without a listed case are dropped without a message.
        if (head.error)
        {
            switch ((ServerErrorCode)head.code)
            {
                case ServerErrorCode.FA_OUT_RANGE_ROOM_RULE:
                    ShowMessageText(Word.VIP_LEVEL_TOO_LOW_TO_TALK);
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                    ShowMessageText(Word.PleaseTalkLater);
                    break;
                case ServerErrorCode.FA_SYSTEM_ERROR_MESSAGE:
                    ShowMessageText(json["message"].ToString());
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    ShowMessageText(head.msg);
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    ShowMessageText(Word.VIP_LEVEL_TOO_LOW_TO_TALK);
                    break;
                case ServerErrorCode.YOU_LEVEL_TOO_LOW:
                    ShowMessageText(Word.YOU_LEVEL_TOO_LOW_FOR_TALK);
                    break;
                default:
                    break;
            }
        }
    }

    protected override void onTableMsgChat(JsonObject json)
    {
        UnityEngine.Debug.Log(json);
        S_BullFightChat info = JsonConvert.DeserializeObject<S_BullFightChat>(json.ToString());

        // The newer chair id replaces chairId before the history entry and the popup use it.
        info.chairId = info.newChairId;

        // History is newest-first and capped at 20: at the cap the oldest entry (the last one) is
        // dropped before the new one goes to the front.
        if (_ChatHistory.Count >= MAX_MESSAGE_COUNT)
        {
            _ChatHistory.RemoveAt(_ChatHistory.Count - 1);
        }
        _ChatHistory.Insert(0, info);

        ShowPupupTextOnChairID(info.chairId,info.massage);

    }


    private List<S_BullFightChat> _ChatHistory = new List<S_BullFightChat>();

    public void OnTalkButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightChat);
        BullFightChat chat = root.GetComponent<BullFightChat>();

        chat.ShowHistory(_ChatHistory);
    }


    #endregion

    #region 获取在线人数
    public void OnClickStandUser()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        GetUsersList();
    }

    protected override void onGetStandUsers(JsonObject json)
    {
        Debug.Log(json.ToString());
        // The user count and the list are separate fields, so the dialog can show a total larger
        // than the list it receives.
        int countUsers = Convert.ToInt32(json["userCount"].ToString());
        List<S_BullFightRoleInfo> users = JsonConvert.DeserializeObject<List<S_BullFightRoleInfo>>(json["userArray"].ToString());

        Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.NoSeatPlayer);
        root.GetComponent<NoSeatPlayers>().SetData(users,countUsers);
    }


    #endregion

    #region 规则展示

    public void OnClickRuleButton()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform rule = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightRule);
        StartCoroutine(rule.GetComponent<BullFightRule>().Show());
    }

    #endregion

    #region 奖池
    public void OnClickRewardPool()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform rewardPool = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.RewardPool);
        rewardPool.GetComponent<RewardPool>().Show(PoolText.text);
    }
    #endregion

    #region 请求reload数据
    /// <summary>
    /// 连接状态
    /// </summary>
    /// <param name="state"></param>
    protected void NetWorkStateChanged(NetWorkState state)
    {
        // The handling is posted to Unity's main thread through UniRx, so the dialogs and scene
        // calls run there even if the event is raised elsewhere. Each case disposes the connection
        // before asking; only Disconnected offers the main page, the kick cases go to login.
        UniRx.MainThreadDispatcher.Post(() =>
			{
				if (state == NetWorkState.Disconnected)
				{
					Loading.Hidden();
					ServerProxy.Dispose();
					MessageBox.ShowDialog(Word.RequestTimeOut, MessageBox.StyleEnum.ReconnectOrReturn, (isOK) =>
						{
							if (isOK)
								SceneControler.Go2MainPage();
							else
								SceneControler.Go2Login();
						});
				}
				else if (state == NetWorkState.Kick)
				{
					ServerProxy.Dispose();
					Loading.Hidden();
					MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, (isOK) =>
						{
							if (isOK)
								SceneControler.Go2Login();
						});
				}
				else if (state == NetWorkState.KickByServer)
				{
					ServerProxy.Dispose();
					Loading.Hidden();
					MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, (isOK) =>
						{
							if (isOK)
								SceneControler.Go2Login();
						});
				}
			}
		);
        
    }

    private void OnPlayerInfoChanged()
    {
        // Copies the global balance to every seat that shows the player's own uid.
        foreach (var seat in GetPlayersByUID(Global.Instance.UID))
        {
            if (seat != null)
            {
                seat.Money = Global.Instance.PlayerInfo.money;
            }
        }
    }

    #endregion

    #region 广播消息
    protected override void onWorldHornChat(JsonObject json)
    {
        HornChatInfo hornInfo = JsonConvert.DeserializeObject<HornChatInfo>(json.ToString());
        if (hornInfo != null)
        {
            // Priority messages are held in a delay queue drained by CheckHornDelayQueue; all
            // others go straight to the speaker.
            if (hornInfo.priority)
            {
                if (_hornDelayQueue == null)
                {
                    _hornDelayQueue = new List<HornChatInfo>();
                }
                _hornDelayQueue.Add(hornInfo);
            }
            else
            {
                LoudSpeakerInstance.PushMessage(hornInfo.message);
            }
            
        }
    }
    private List<HornChatInfo> _hornDelayQueue;
    private void CheckHornDelayQueue()
    {
        // Called every frame from Update. Each queued message loses the frame time in
        // milliseconds; e.g. a 3000 ms delay at about 16 ms per frame expires after roughly 190
        // frames.
        if (_hornDelayQueue != null && _hornDelayQueue.Count > 0)
        {
            //先扣减延迟时间
            foreach (var hornInfo in _hornDelayQueue)
            {
                hornInfo.delayTime -= (long)(Time.deltaTime * 1000f);
            }
            //查找延迟时间到的HornInfo
            var delayList = _hornDelayQueue.FindAll(obj => obj.delayTime <= 0);
            // Due messages are gathered into a separate list first, because removing from the
            // queue while iterating it would throw.
            foreach (var hornInfo in delayList)
            {
                LoudSpeakerInstance.PushMessage(hornInfo.message);
                _hornDelayQueue.Remove(hornInfo);
            }
        }
    }
    #endregion


    #region tools

    #region 从一个玩家列表的头像里面获取是否是自己
    public bool IsSelfMaster
    {
        get
        {
            return Self.IsSelfMaster;
        }
    }
    #endregion

    #region 从所有玩家里面，根据chairID获取玩家头像
    private SeatPlayer GetPlayerByChairId(int chairID)
    {
        // The chair id is an index into SeatPlayers; anything out of range gives null instead of
        // throwing.
        if (chairID < 0)
        {
            return null;
        }

        if (chairID >= SeatPlayers.Count)
        {
            return null;
        }

        return SeatPlayers[chairID];
    }
    /// <summary>
    /// 查询uid相同的玩家，用于玩家下注等地方同步显示金币改变
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    private SeatPlayer GetPlayerByUID(int uid)
    {
        // Returns the first seat showing the uid; GetPlayersByUID below returns all of them,
        // because the same uid can fill a regular chair and a hero chair.
        foreach (var item in SeatPlayers)
        {
            if (item != null && item.RoleInfo != null && item.RoleInfo.uid == uid)
            {
                return item;
            }
        }

        return null;
    }
    private List<SeatPlayer> GetPlayersByUID(int uid)
    {
        List<SeatPlayer> result = new List<SeatPlayer>();

        foreach (var item in SeatPlayers)
        {
            if (item != null && item.RoleInfo != null && item.RoleInfo.uid == uid)
            {
                result.Add(item);
            }
        }

        return result;
    }
    #endregion
    //查询玩家的ChairID
    private int? GetChairIDBySeat(SeatPlayer seat)
    {
        // A seat's chair id is its index in SeatPlayers; a seat outside the list gives null.
        if (!SeatPlayers.Contains(seat))
        {
            return null;
        }
        else
        {
            return SeatPlayers.IndexOf(seat);
        }
    }

    #region 押注
    public void OnClickDoor(Door door)
    {
        // The banker cannot bet, and short money opens the broken-safe payment instead of sending
        // the bet.
        if (IsSelfMaster)
        {
            return;
        }

        if (!Self.IsMoneyEnough)
        {
			GetBrokenSafePay(true, true);
            return;
        }

        // The door's index in Doors is sent as the bet type; onPlayerBullMulti later uses that
        // type to find the same door. No request is sent while the chosen bet amount is zero.
        int index = Doors.IndexOf(door);

        if (Self.CurrentMulti > 0)
        {
            onPlayerBullMulti((int)Self.CurrentMulti,index);
        }
    }

    #endregion

    #region 弹出提示

    public void ShowMessageText(string message)
    {
        Transform messageText = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.MessageText);
        // Each message is a separate pooled object and despawns itself after two seconds.
        messageText.GetComponent<MessageText>().Show(message);

        //2秒后DeSpwan
        LeanTween.delayedCall(messageText.gameObject, 2f, () => { BullFightFactory.Instance.DeSpwan(messageText); });
    }
    #endregion

    #region 下注选择不同金币

    private ulong GetCoinNum(long money)
    {

        // Maps a bet to 1–5 flying coins by threshold; e.g. 250000 falls between 100000 and 500000
        // and flies 3 coins.
        if (money >= 1000000)
        {
            return 5;
        }

        if (money >= 500000)
        {
            return 4;
        }

        if (money >= 100000)
        {
            return 3;
        }

        if (money >= 10000)
        {
            return 2;
        }

        return 1;
    }

    #endregion

    #region 显示玩家通过CHAT发送的信息

    private void ShowPupupTextOnChairID(int chairID,string message)
    {
        Transform root = null;

        // Unseated players and chairs 1–4 use the left popup, chairs 5–8 the right one, and the
        // banker the top one; any other chair id shows nothing.
        if (chairID == NoSeatChairID)
        {
            root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.LeftChatPopup);
        }

        else if (chairID == 1 || chairID == 2 || chairID == 3 || chairID == 4)
        {
            root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.LeftChatPopup);
        }

        else if (chairID == 5 || chairID == 6 || chairID == 7 || chairID == 8)
        {
            root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.RightChatPopup);
        }

        else if (chairID == 0) 
        {
            root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.TopChatPopup);
        }

        if (root != null)
        {
            if (chairID == NoSeatChairID)
            {
                root.transform.position = TalkTransform.position;
            }
            else if ( chairID == 0)
            {
                // Unseated text appears at TalkTransform and banker text at the banker's location;
                // regular chairs use the seat's position.
                root.transform.position = MasterSeat.Location;
            }
            else
            {
                SeatPlayer player = GetPlayerByChairId(chairID);
                root.transform.position = player.Location;
            }



            root.GetComponent<BullFightChatPopup>().Show(message);
        }
    }
    #endregion

    private bool IsBetAlready
    {
        get
        {
            // True as soon as any door holds a positive bet of the player's own this round.
            foreach (var door in Doors)
            {
                if (door.SelfMulti > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }

    private bool IsSelfOnDesk
    {
        get
        {
            // True when a seat other than Self shows the player's uid, meaning the player occupies
            // a chair.
            SeatPlayer tPlayer = GetPlayerByUID(Self.RoleInfo.uid);
            return ((tPlayer != null) && (tPlayer != Self));
        }
    }

	private BullFightHeroCache _heroCache;

	private GameObject _redPacketReward;

	private IEnumerator LotteryReward(JsonObject json)
	{
		int uid = Convert.ToInt32(json["uid"].ToString());
		long reward = Convert.ToInt64(json["total"].ToString());
		// Own wins are added to the global balance and announced, which updates the seats through
		// OnPlayerInfoChanged. Other players' wins are added to every seat showing them.
		if (uid == Global.Instance.UID)
		{
			Global.Instance.PlayerInfo.money += reward;
			Global.Instance.OnPlayerInfoChanged();

			// The animation is skipped while the lottery panel is open. The camera is set on the
			// loaded asset before instantiating, so the copy renders with the main camera.
			if (!Lottery.IsActive)
			{
				GameObject winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
				winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
                
				GameObject winAnimation = GameObject.Instantiate (winAnimationPrefeb);
				yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show (Utility.ConvertNumber2String(reward)));
				GameObject.Destroy (winAnimation);
			}

		}
		else
		{
			foreach (var seat in SeatPlayers)
			{

				if (seat != null && seat.RoleInfo != null && seat.RoleInfo.uid == uid)
				{
					seat.Money += reward;
				}
			}
		}
	}

	private void ShowBullFightRedPacketReward(long reward)
	{
		if (reward > 0)
		{
			// Only one red-packet animation exists at a time; a newer reward destroys the previous
			// one before showing.
			if (_redPacketReward != null)
			{
				GameObject.Destroy (_redPacketReward);
			}

			_redPacketReward = GameObject.Instantiate(BullFightRedPacketRewardPrefab, Vector3.zero, Quaternion.identity);
			StartCoroutine(_redPacketReward.GetComponent<LotteryWinAnimation>().Show (BullFightUtility.ConvertNumber2String(reward)));
		}
	}

	public GameObject BullFightRedPacketRewardPrefab;

    #region 走马灯

    private bool IsChiardIDBelong2Self(int chairID)
    {
        SeatPlayer seat = GetPlayerByChairId(chairID);

        if (seat == null || seat.RoleInfo == null)
        {
            return false;
        }

        if (seat.RoleInfo.uid == Global.Instance.UID)
        {
            return true;
        }

        return false;
    }


    #endregion

    #endregion

    void Awake()
    {
		// E.g. a 4:3 screen gives 1.33; the lottery button is hidden whenever the ratio is at or
		// below the configured maximum.
		float screenAspectRatio = (float)Screen.width / (float)Screen.height;
		if(screenAspectRatio <= ConfigManager.GameConfig.MaxIpadAspectRatio)
		{
			LotteryButton.gameObject.SetActive(false);
		}
    }


    void Start () {
		// Keeps the screen awake while the table is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 

        SoundControler.Instance.PlaySound(SoundTypeEnum.Niu_BGM);
        // Instance is set and events are registered before Enter, so the room reply finds the
        // handlers in place.
        Instance = this;
        RegisterEvent();
        RegistBullChat();
        Enter();

        // Removing before adding keeps a single subscription even if this runs more than once.
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;

        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;
        Global.Instance.PlayerInfoChanged += OnPlayerInfoChanged;

		// The cameras are set on the prefab assets, so every later instance renders with the main
		// camera.
		SpecialRewardPrefab.GetComponent<Canvas>().worldCamera = Camera.main;
		BullFightRedPacketRewardPrefab.GetComponent<Canvas>().worldCamera = Camera.main;
    }

    void OnDestroy()
    {
        // Clears both singletons and unsubscribes from the static events so nothing calls into the
        // destroyed scene.
        Instance = null;
        BullFightFactory.Instance = null;

        Dispose();
        UnRegistBullChat();

        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        Global.Instance.PlayerInfoChanged -= OnPlayerInfoChanged;

        LeanTween.cancel(gameObject);
    }

	private void Update()
	{
		// The escape key goes through the same confirmation as the quit button.
		if (Utility.IsPressedEscKey)
		{
			OnQuite();
		}

        CheckHornDelayQueue();

	}
        #region Red Packet
        private List<long> _redPacketAmount;

        public void OnRedPacketButtonClicked()
        {
            Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.RedPacketDialog);
            root.GetComponent<BullFightRedPacket>().SetData(_redPacketAmount, Self.Money);
            Utility.ReportPlayerBehaviorNew((int)BehaviorType.RedPacket_OpenPacketPage, Global.Instance.PlayerInfo);
        }
        #endregion

        #region Rank
        private BullFightRank _bullFightRank;
        public void OnRankButtonClicked()
        {
            Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightRank);
            // The rank view is kept so onGetBullRankList can refresh it; OnBullFightRankPageClosed
            // clears it so later replies are ignored.
            _bullFightRank = root.GetComponent<BullFightRank>();
            _bullFightRank.OnCreate();
        }

        public void OnRunningRedPacketButtonClicked(int packetID)
        {
            Debug.Log(string.Format("CrabRedPacket ID:{0}", packetID));
            CrabBullFightRedPacket(packetID);
        }

        protected override void OnGetBullFightRankListCallBack(JsonObject json)
        {
            UnityEngine.Debug.Log(json.ToString());
            S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

            if (head.error)
            {
                string message = string.Format(Word.UNKNOWN_ERROR, head.code);

                switch ((ServerErrorCode)head.code)
                {
                    case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                        message = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                        break;
                    case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                        message = Word.FAIL;
                        break;
                    case ServerErrorCode.FA_ERROR_PARAMS:
                        message = Word.FA_ERROR_PARAMSL;
                        break;
                    case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                        message = head.msg;
                        break;
                }


                MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK);
            }
        }

        protected override void onGetBullRankList(JsonObject json)
        {
            UnityEngine.Debug.Log(json.ToString());
            S_BullFightRankListInfo rankListInfo = JsonConvert.DeserializeObject<S_BullFightRankListInfo>(json.ToString());
            if (_bullFightRank != null)
                _bullFightRank.Refresh(rankListInfo);
        }

        public void OnBullFightRankPageClosed()
        {
            _bullFightRank = null;
        }
        #endregion

        protected override void onRedPacketsTimeBull(JsonObject json)
        {
            UnityEngine.Debug.Log(json);

            // Pushes without a packet id are ignored.
            if (json != null && json.ContainsKey("redPacketId"))
            {
                int packetID = Convert.ToInt32(json["redPacketId"].ToString());
                RedPacketManager.AddNewPacket(packetID);
            }
        }

        public BullFightRedPacketManager RedPacketManager;

        protected override void OnCrabBullFightRedPacketCallBack(JsonObject json)
        {
            UnityEngine.Debug.Log(json);

            S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

            // Packet already gone or expired show a short message; setup errors show a dialog, and
            // other codes are ignored.
            if (head.error)
            {
                ServerErrorCode code = (ServerErrorCode)head.code;
                switch (code)
                {
                    case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                        ShowMessageText(Word.RedPacketHasBeenCrabComplete);
                        break;
                    case ServerErrorCode.YOU_ID_IS_INVALID:
                        ShowMessageText(Word.RedPacketOutOfTime);
                        break;
                    case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                        MessageBox.ShowDialog(Word.FA_HAVE_NO_TYPE_IN_SESSION, MessageBox.StyleEnum.OK);
                        break;
                    case ServerErrorCode.PLAYER_NOT_LOGIN:
                        MessageBox.ShowDialog(Word.PLAYER_NOT_LOGIN, MessageBox.StyleEnum.OK);
                        break;
                    case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                        MessageBox.ShowDialog(Word.FAIL, MessageBox.StyleEnum.OK);
                        break;
                    case ServerErrorCode.FA_ERROR_PARAMS:
                        MessageBox.ShowDialog(Word.FA_ERROR_PARAMSL, MessageBox.StyleEnum.OK);
                        break;
                    case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                        MessageBox.ShowDialog(head.msg, MessageBox.StyleEnum.OK);
                        break;
                    default:
                        break;
                }
            }
        }


        protected override void onTableCreateRedPacketCallBack(JsonObject json)
        {
            S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

            if (head.error)
            {
                string message = string.Format(Word.UNKNOWN_ERROR, head.code);

                switch ((ServerErrorCode)head.code)
                {
                    case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                        message = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                        break;
                    case ServerErrorCode.PLAYER_NOT_LOGIN:
                        message = Word.PLAYER_NOT_LOGIN;
                        break;
                    case ServerErrorCode.FA_MONEY_TOO_LESS:
                        message = Word.NOT_ENOUGH_MONEY;
                        break;
                    case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                        message = Word.FAIL;
                        break;
                    case ServerErrorCode.FA_ERROR_PARAMS_TABLE:
                        message = Word.FA_ERROR_PARAMSL;
                        break;
                    case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                        message = head.msg;
                        break;
                }


                MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK);
            }
        }

        protected override void onTableCreateRedPacket(JsonObject json)
        {
            UnityEngine.Debug.Log(json.ToString());

            // Creating a packet spends money, so every seat showing the creator gets the new
            // balance.
            S_Player player = JsonConvert.DeserializeObject<S_Player>(json["player"].ToString());
            foreach (var seat in GetPlayersByUID(player.uid))
            {
                seat.Money = player.money;
            }
        }

        protected override void onOpenBullFightRedPacket(JsonObject json)
        {
            UnityEngine.Debug.Log(json);

            S_BullFightOpenRedPacketInfo info = JsonConvert.DeserializeObject<S_BullFightOpenRedPacketInfo>(json.ToString());

            // Only the player's own packets show the reward animation, but every seat showing the
            // opener gets the new balance.
            if (info.uid == Global.Instance.UID)
            {
                ShowBullFightRedPacketReward(info.modify);
            }

            foreach (var seat in GetPlayersByUID(info.uid))
            {
                seat.Money = info.money;
            }
        }


        //推荐位
        protected override void onBullRefreshHero(JsonObject json)
		{
			// A "hit" flag seats the hero in chair 1 and any other flag in chair 5; the role is
			// built from the hero fields and seated like a normal sit-down.
			S_BullFightHeroInfo bullFightHero = JsonConvert.DeserializeObject<S_BullFightHeroInfo>(json.ToString());
			S_BullFightRoleInfo role = new S_BullFightRoleInfo();

			role.chairId = bullFightHero.flag == "hit" ? 1 : 5;
			role.avatar = bullFightHero.avatar;
			role.money = bullFightHero.money;
			role.vip = bullFightHero.vip;
			role.nickName = bullFightHero.nickname;
			role.uid = bullFightHero.uid;

			SitDownChairByRole(role);

		}

		//推荐位单次加注
		protected override void onHeroBullMulti(JsonObject json)
		{
			// Single hero bets are only recorded; they are flown at the next onPushMultiCache.
			if (_heroCache != null)
			{
				S_BullFightHeroMultiCache bullFightMultiCache = JsonConvert.DeserializeObject<S_BullFightHeroMultiCache>(json.ToString());
				_heroCache.OnHeroMulti (bullFightMultiCache);
			}
		}

		protected override void onGetHeroInfo(JsonObject json)
		{
			Debug.Log(json.ToString());

			S_BullFightHeroDetailInfo heroInfo = JsonConvert.DeserializeObject<S_BullFightHeroDetailInfo>(json.ToString());

			Transform root = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.SpecialPlayerDetail);
			root.GetComponent<BullFightSpecialPlayerDetail>().SetData(heroInfo);
		}

        #region 跟庄


        public void OnFellowBankerButtonClicked()
        {
            // Sends the follow request and reports the click whether or not it succeeds.
            FellowBanker();
            Utility.ReportPlayerBehaviorNew((int)BehaviorType.JionBanker_YM_8, Global.Instance.PlayerInfo);
        }
        protected override void onFellowBankerCallBack(SimpleJson.JsonObject json)
        {
            S_CallBackPacketHeader head = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

            if (head.error)
            {
                string message = string.Format(Word.UNKNOWN_ERROR, head.code);

                switch ((ServerErrorCode)head.code)
                {
                    case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                        message = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                        break;
                    case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                        message = Word.FAIL;
                        break;
                    case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                        message = Word.CurrentStateCanNotFellowBanker;
                        break;
                    case ServerErrorCode.FA_FOLLOW_BANKER_ALREADY:
                        message = Word.FA_FOLLOW_BANKER_ALREADY;
                        break;
                    case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                        message = Word.Vip_not_enough_FellowBanker;
                        break;
                    case ServerErrorCode.FA_MONEY_TOO_LESS:
                        message = Word.NotEnoughMoneyFellowBanker;
                        break;
                    case ServerErrorCode.FA_OUT_RANGE_ROOM_BANKER_RULE:
                        message = Word.FA_OUT_RANGE_ROOM_BANKER_RULE;
                        break;
                    case ServerErrorCode.FA_MASTER_BANKER:
                        message = Word.FA_MASTER_BANKER;
                        break;
                    case ServerErrorCode.FA_ERROR_PARAMS:
                        message = Word.FA_ERROR_PARAMSL;
                        break;
                    // This code keeps the generic unknown-error text.
                    case ServerErrorCode.PLAYER_NOT_LOGIN:
                        break;
                    case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                        message = head.msg;
                        break;
                }


                MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK);
            }
        }

        protected override void onPlayerFollowBanker(SimpleJson.JsonObject json)
        {
            UnityEngine.Debug.Log(json);

            S_PlayerInfoFellowBankerInfo info = JsonConvert.DeserializeObject<S_PlayerInfoFellowBankerInfo>(json.ToString());
            // Adds the follower to the banker seat, syncs that player's money, then rechecks
            // whether the player can still follow.
            MasterSeat.AddBankerFellower(info);

            foreach (var seat in GetPlayersByUID(info.uid))
            {
                seat.Money = info.money;
            }

            UpDataFellowBankerButtonState();
            // The uid is compared as raw text from the message against the player's own uid.
            if (json["uid"].ToString() == Global.Instance.PlayerInfo.uid.ToString())
            {
                Utility.ReportPlayerBehavior((int)BehaviorType.Join_Succee, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
            }
            
        }

        private Transform BankerQueueDialog;

        private bool _isDropBoxOpen;
        public bool IsDropBoxOpen
        {
            get
            {
                return _isDropBoxOpen;
            }
            set
            {
                _isDropBoxOpen = value;
                DropBox.SetActive(value);
            }
        }
        public void OnClickDropBoxButton()
        {
            IsDropBoxOpen = !IsDropBoxOpen;
        }

        public Button FellowBankerButton;

        public void UpDataFellowBankerButtonState()
        {
            // Following is allowed only when every check passes. It needs the betting stage and a
            // player banker, and the player may not be the banker or already follow. A player
            // banker holding 200000000 or more also blocks it.
            bool state = true;
            //非下注阶段不能跟庄
            if (CurrentState != StateEnum.GameStart)
            {
                state = false; 
            }

            //系统当庄时不能跟庄
            if (MasterSeat != null && MasterSeat.IsSystemBanker)
            {
                state = false; 
            }
            if (Self.IsSelfMaster)
            {
                state = false; 
            }
            //庄家中有自己的情况下，需要禁用
            if (MasterSeat.IsSelfFellowBanker)
            {
                state = false; 
            }
            //如果庄家的钱已经超过2亿，就按忽略了
            if (!MasterSeat.IsSystemBanker && MasterSeat.Money >= 200000000)
            {
                state = false; 
            }

            FellowBankerButton.interactable = state;
        }

        #endregion

        #region 清除推荐位
        protected override void onBullClearHero(JsonObject json)
        {
            // Flag 1 clears chair 5, flag 2 clears chair 1 and flag 3 clears both; any other flag
            // clears nothing.
            int flag = Convert.ToInt32(json["flag"].ToString());
            List<int> heroChairList = new List<int>();

            if (flag == 1)
            {
                heroChairList.Add(5);
            }
            else if(flag == 2)
            {
                heroChairList.Add(1);
            }else if (flag == 3)
            {
                heroChairList.Add(5);
                heroChairList.Add(1);
            }
            foreach(var heroChair in heroChairList)
            {
                SeatPlayer heroSeatPlayer = GetPlayerByChairId(heroChair);
                if (heroSeatPlayer != null)
                {
                    heroSeatPlayer.PlayerLeaveSeat();
                }
            }
        }

        #endregion


        #region 全局奖励
        protected override void onPlayerSysReward(SimpleJson.JsonObject json)
        {
            S_GlobalReward info = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
            
            // The base handling runs first, then every seat showing the player gets the new
            // balance.
            base.onPlayerSysReward(json);

            foreach (var seat in GetPlayersByUID(info.uid))
            {
                seat.Money = info.money;
            }
        }
        #endregion

		public GameObject LotteryButton;
		public void OnLotteryButtonClicked()
		{
			// Players below the casino VIP limit get the VIP payment dialog instead of the
			// lottery.
			if (Global.Instance.PlayerInfo.vip_level < Global.Instance.CasinoVIPLimit)
            {
                DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.VIPQuickPay);
				return;
            }
            GameObject LotteryWinAnimationPrefeb = Resources.Load("Lottery") as GameObject;
            LotteryWinAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;

            Global.Instance.Context = Global.ShopBarType.GOLD;//这2个界面，默认打开的都是金币充值页面
            GameObject ActivityPanel = GameObject.Instantiate(LotteryWinAnimationPrefeb, Vector3.zero, Quaternion.identity);
		}

        #region 其他游戏的消息
        /// <summary>
        /// These pushes require no handling at this table.
        /// </summary>
        protected override void onGetRoomCache(SimpleJson.JsonObject json) { }

        protected override void onGetBullPool(SimpleJson.JsonObject json) { }

        protected override void onPlayerOffBanker(SimpleJson.JsonObject json) { }

        protected override void onPlayerQueueBanker(SimpleJson.JsonObject json) { }

        protected override void onPlayerColorReward(SimpleJson.JsonObject json)
        {
            // Rewards are animated only while the current page is this table.
            if (SceneControler.CurrentPage == SceneControler.PageEnum.BullFight)
            {
                StartCoroutine(LotteryReward(json));
            }
        }

        protected override void onBullBalancePlayerOutSide(SimpleJson.JsonObject json)
        {
            // Results from other games only refresh the money shown on seats that hold the same
            // uid.
            S_BullFightBalancePlayer info = JsonConvert.DeserializeObject<S_BullFightBalancePlayer>(json.ToString());
            if (info != null)
            {
                foreach (var seat in SeatPlayers)
                {
                    if (seat != null && seat.RoleInfo != null && seat.RoleInfo.uid == info.uid)
                    {
                        seat.Money = info.money;
                    }
                }
            }
        }

        protected override void onShakeBalancePlayer(SimpleJson.JsonObject json)
        {
            S_ShakeBalancePlayer info = JsonConvert.DeserializeObject<S_ShakeBalancePlayer>(json.ToString());
            if (info != null)
            {
                foreach (var seat in SeatPlayers)
                {
                    if (seat != null && seat.RoleInfo != null && seat.RoleInfo.uid == info.uid)
                    {
                        seat.Money = info.money;
                    }
                }
            }
        }

        protected override void onDiceBalancePlayer(SimpleJson.JsonObject json)
        {
            S_DiceBalancePlayer info = JsonConvert.DeserializeObject<S_DiceBalancePlayer>(json.ToString());
            if (info != null)
            {
                foreach (var seat in SeatPlayers)
                {
                    if (seat != null && seat.RoleInfo != null && seat.RoleInfo.uid == info.uid)
                    {
                        seat.Money = info.money;
                    }
                }
            }
        }

        protected override void onPlayerColorMulti(SimpleJson.JsonObject json)
        {
            PlayerColorMulti info = JsonConvert.DeserializeObject<PlayerColorMulti>(json.ToString());
            if (info != null)
            {
                List<SeatPlayer> seats = GetPlayersByUID(info.uid);
                if (seats != null)
                {
                    foreach (var seat in seats)
                    {
                        seat.Money = info.money;
                    }
                }
            }
        }

        protected override void onPlayerColorMultiContinue(SimpleJson.JsonObject json)
        {
            S_PlayerColorMultiContinue info = JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>(json.ToString());
            if (info != null)
            {
                List<SeatPlayer> seats = GetPlayersByUID(info.uid);
                if (seats != null)
                {
                    foreach (var seat in seats)
                    {
                        seat.Money = info.money;
                    }
                }
            }
        }
        #endregion

        #region 充值
        public void OnRechargeButtonClicked()
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Click);

            List<BullFightFactory.PrefabTypeEnum> dialogTypes = new List<BullFightFactory.PrefabTypeEnum>();
            // The first-pay offer is shown only when the profile's dayFirst flag is set; the
            // discount and shop dialogs always follow.
            if (Global.Instance.PlayerInfo.dayFirst)
            {
                dialogTypes.Add(BullFightFactory.PrefabTypeEnum.FirstPay);
            }
            dialogTypes.Add(BullFightFactory.PrefabTypeEnum.PreferentialRecharge);
            dialogTypes.Add(BullFightFactory.PrefabTypeEnum.Shop);

            Global.Instance.Context = Global.ShopBarType.GOLD;
            StartCoroutine(YeildShowPayDialog(dialogTypes));
            Utility.ReportPlayerBehaviorNew((int)BehaviorType.OpenRecharge, Global.Instance.PlayerInfo);
        }

        //依次弹出充值界面，支付成功或加载超时后不再继续
        public IEnumerator YeildShowPayDialog(List<BullFightFactory.PrefabTypeEnum> dialogTypes)
        {
            // Shows the dialogs one after another, waiting while each is showing. It stops after a
            // loading timeout or a payment. It runs on this behaviour, so a state change that
            // calls CleanDesk stops it partway.
            if (dialogTypes == null)
            {
                yield break;
            }

            bool needBreak = false;
            foreach (var item in dialogTypes)
            {
                Transform root = BullFightFactory.Instance.Spwan(item);
                DialogBase dialog = root.GetComponent<DialogBase>();
                // The timeout handler only sets a flag; the loop checks it once the dialog has
                // closed.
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
        #endregion
	}
