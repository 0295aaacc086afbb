// Side games I: the casino entrance (M5), the bull fight (B1-B13), the Lottery (LT1-LT5) and the water-margin slot
// (WS1-WS5), each through typed commands on the live scenes against the server stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Xunit;

public class SideGamesOneTests
{
	/// <summary>
	/// These are the server's settings shared by every test, so a value set here stays until some
	/// test sets it again.
	/// </summary>
	static GameServer.Settings Settings => TestGame.Server.Settings;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with 1.5-second betting and
	/// rest phases and a 4-second lottery round. This keeps the Until waits short.
	/// </summary>
	public SideGamesOneTests()
	{
		Settings.BullBetMs = 1500;
		Settings.BullRestMs = 1500;
		Settings.LotteryRoundMs = 4000;
	}

	/// <summary>EnterLobby, then until the lobby shows this guest's own name (not the last test's) and the server has his session.</summary>
	static GameServer.Player Lobby(TestGame game)
	{
		var p = game.EnterLobby();
		// EnterLobby can return while the lobby still shows the previous test's player. The test
		// also waits for the server session, because later clicks send table requests that need
		// it.
		game.Until(() => TestGame.Server.SessionOf(p.Uid) != null && TestGame.Live<MainPageControler>().NickText.text == p.Nickname);
		return p;
	}

	/// <summary>A new guest who starts with this much gold, in the lobby.</summary>
	static GameServer.Player Lobby(TestGame game, long gold)
	{
		// StartGold is changed under the server's lock before EnterLobby creates the guest, so the
		// new guest gets this gold.
		lock (TestGame.Server.Lock)
			Settings.StartGold = gold;
		return Lobby(game);
	}

	/// <summary>A new guest with this much gold, into the side game of that lobby button.</summary>
	static GameServer.Player Enter(TestGame game, string button, long gold)
	{
		var p = Lobby(game, gold);
		game.Do("click MainPageControler." + button);
		return p;
	}

	static BullFight Bull(TestGame game, long gold = 10000)
	{
		var p = Enter(game, "OnBullFightClicked", gold);
		// RoleInfo is filled once the table has answered the entry, and only then are Self's money
		// and seats valid.
		game.Until(() => TestGame.Live<BullFight>() != null && TestGame.Live<BullFight>().Self.RoleInfo != null);
		return TestGame.Live<BullFight>();
	}

	/// <summary>Waits for the betting phase (the doors open).</summary>
	static void Betting(TestGame game, BullFight bull)
	{
		// Door 3 is the one the tests bet on, and its button is interactable only while bets are
		// taken.
		game.Until(() => bull.Doors[3].DoorButton.interactable);
	}

	static string Message()
	{
		var box = TestGame.Live<MessageBox>();
		// The box is read through Player.Describe, so callers check with Contains rather than
		// equality.
		return box == null ? null : Player.Describe(box.gameObject);
	}

	[Fact]
	public void CasinoEntranceOpensTheBullFightTable()
	{
		using var game = new TestGame();
		var p = Lobby(game);
		game.Do("click MainPageControler.OnClickCasionoEntrance");
		game.Do("click CasinoEntrance.OnBullFightClicked");
		// The nickname is empty until the table reply arrives, so the test waits for text before
		// comparing.
		game.Until(() => TestGame.Live<BullFight>() != null && TestGame.Live<BullFight>().Self.NickNameText.text != "");
		Assert.Equal(p.Nickname, TestGame.Live<BullFight>().Self.NickNameText.text);
	}

	[Fact]
	public void M5_TheCasinoPageShowsEachGameOfTheServersListAndItsLock()
	{
		using var game = new TestGame();
		Lobby(game);
		// The VIP level is raised after the player is in the lobby, so the casino page must show
		// the lock level it gets when it opens.
		Settings.MiniEnterVip = 1;
		game.Do("click MainPageControler.OnClickCasionoEntrance");
		game.Until(() => TestGame.Live<CasinoEntrance>() != null && TestGame.Live<CasinoEntrance>().CasinoEntranceItems.Any(i => i.LockText.text != ""));
		var items = TestGame.Live<CasinoEntrance>().CasinoEntranceItems;
		// The IDs are sorted before comparing, so the page may list the games in any order.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 11, 12 }, items.Select(i => i.ID).OrderBy(id => id));
		Assert.All(items, i => Assert.Equal("OpenEntranceWebp", i.DisplayImage.sprite.name));
		Assert.All(items, i => Assert.Equal("VIP1", i.LockText.text));
		Assert.All(items, i => Assert.True(i.LockImage.gameObject.activeInHierarchy));
	}

	[Fact]
	public void CasinoEntranceBelowTheVipLevelOpensTheVipPrompt()
	{
		using var game = new TestGame();
		Lobby(game);
		Settings.MiniEnterVip = 1;
		game.Do("click MainPageControler.OnClickWaterSlotMachine");
		// The player's VIP level is below 1, so the click opens the VIP prompt and the slot never
		// loads.
		game.Until(() => TestGame.Live<VIPQuickPay>() != null);
		Assert.Null(TestGame.Live<WaterSlotControler>());
	}

	[Fact]
	public void CasinoEntranceWithTooLittleGoldAsksToBuyGold()
	{
		using var game = new TestGame();
		// Ten gold is below the table's entry amount, so entry asks for gold instead.
		Lobby(game, 10);
		game.Do("click MainPageControler.OnBullFightClicked");
		game.Until(() => Message() != null);
		Assert.Contains(Word.TooPoorOnGold, Message());
	}

	[Fact]
	public void BetOnADoorThenTheRoundSettlesTheMoney()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		Betting(game, bull);
		game.Do("click Door.OnClick");
		game.Until(() => bull.Doors[3].SelfMultiText.text == "1万");
		Assert.Equal(0, p.Gold);
		// The round settles: the doors' cards are shown and the player's panel shows the server's money.
		game.Until(() => bull.Doors[3].FaceText.text != "");
		// Waiting for the cards to be shown and then cleared means the round has fully ended
		// before the money is compared.
		game.Until(() => bull.Doors[3].FaceText.text == "" && bull.Self.Money == p.Gold);
		// The player started with 10000, so BullWin must equal the net change: Gold minus 10000.
		Assert.Equal(p.BullWin, p.Gold - 10000);
	}

	[Fact]
	public void B2_ADoorIsPaidByItsOwnHandsMultipleAndPaysByTheBankers()
	{
		using var game = new TestGame();
		var bull = Bull(game, 100000);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		// The deck factory is static and shared, so the test restores it in finally. Otherwise
		// later tests would keep the fixed deal.
		var shuffled = GameServer.BullFightRoutes.Deck;
		try
		{
			// 1000 on the last door: its bull-bull against no bull wins 3 times the bet; then the banker's bull-bull
			// against its no bull takes 3 times the bet.
			foreach (var (banker, fourth, change) in new[] { (NoBull, BullBull, 1000 + 3000), (BullBull, NoBull, -2000) })
			{
				// The deck is swapped during a round. Waiting for betting to close and then open
				// again makes the next round use it.
				Deal(banker, fourth);
				game.Until(() => !bull.Doors[3].DoorButton.interactable);
				Betting(game, bull);
				// MultiButtons0 selects the 1000 chip before the door is clicked.
				game.Do("click MultiButtons0.OnClick").Do("click Door.OnClick");
				game.Until(() => bull.Doors[3].SelfMultiText.text == "1000");
				// staked is read after the 1000 has left the panel. In round one the result is
				// staked + 4000 (the stake back plus 3000 won). In round two it is staked − 2000
				// (3000 lost in all).
				long staked = bull.Self.Money;
				game.Until(() => bull.Doors[3].FaceText.text != "");
				game.Until(() => bull.Self.Money == p.Gold);
				Assert.Equal(staked + change, bull.Self.Money);
			}
		}
		finally { GameServer.BullFightRoutes.Deck = shuffled; }
	}

	[Fact]
	public void NoChipIsOfferedOutsideTheBettingPhase()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		Betting(game, bull);
		// During betting the offered chip is the player's whole 10000.
		Assert.Equal(10000, bull.Self.CurrentMulti);
		// Once betting closes, the chip drops to 0 and every chip button is disabled.
		game.Until(() => !bull.Doors[3].DoorButton.interactable && bull.Self.CurrentMulti == 0);
		Assert.All(bull.Self.MultiButtons, b => Assert.Equal(RBWarMultiButton.StateEnum.Disable, b.CurrentState));
	}

	[Fact]
	public void TakeAndLeaveASeat()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		game.Do("click SeatPlayer.OnClick");
		// SeatPlayers[8] is the chair the player's own click fills. A second click on the same
		// seat stands him up again.
		game.Until(() => bull.SeatPlayers[8].NickNameText.text == Global.Instance.PlayerInfo.nickname);
		game.Do("click SeatPlayer.OnClick");
		game.Until(() => bull.SeatPlayers[8].NickNameText.text == "");
	}

	[Fact]
	public void SeatNeedsTheSeatMoney()
	{
		using var game = new TestGame();
		var bull = Bull(game, 2000);
		game.Do("click SeatPlayer.OnClick");
		game.Until(() => TestGame.Live<BullFightChatPopup>() != null);
		// With 2000 gold the popup must state the 5000 a seat needs, and the chair stays empty.
		Assert.Contains("5000", TestGame.Live<BullFightChatPopup>().MessageText.text);
		Assert.Equal("", bull.SeatPlayers[8].NickNameText.text);
	}

	[Fact]
	public void JoinTheBankerQueueThenTakeTheBankersChair()
	{
		using var game = new TestGame();
		var bull = Bull(game, 100000);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		game.Do("click BullFight.OnBankerButtonClicked");
		game.Until(() => TestGame.Live<BankerQueue>() != null);
		game.Do("click BankerQueue.OnSliderValueChanged 0.6");
		game.Do("click BankerQueue.On2BeBankerButtonClicked");
		game.Until(() => p.Gold < 100000);
		// The player's panel shows the gold left beside the stake.
		game.Until(() => bull.Self.Money == p.Gold);
		game.Until(() => bull.MasterSeat.NickNameText.text == p.Nickname);
		Assert.True(bull.Self.IsSelfMaster);
		// Leaving the table gives the banker's chair (and his money) back.
		game.Do("click BullFight.Exit");
		// Leaving returns the 100000 adjusted by whatever the player won or lost as banker.
		game.Until(() => p.Gold == 100000 + p.BullWin);
	}

	/// <summary>A second player at the table on his own client, with 100000 gold: with a stake he asks to be the banker
	/// (he banks from the next round on), else he sits in that chair.</summary>
	static ArenaTests.OtherClient Guest(int chair, long stake = 0)
	{
		// StartGold is set before the client is built, so the second player starts with 100000.
		// The setting stays at 100000 for later guests.
		Settings.StartGold = 100000;
		var guest = new ArenaTests.OtherClient();
		guest.Request("connector.entryBullTableHandler.enter", new JObject());
		// A positive stake queues the guest as banker. Otherwise a chair of 0 or more seats him,
		// and a chair of −1 only enters.
		if (stake > 0)
			guest.Request("miniBull.bullHandler.onPlayerQueueBanker", new JObject { ["money"] = stake });
		else if (chair >= 0)
			guest.Request("miniBull.bullHandler.onPlayerSeatRole", new JObject { ["chairId"] = chair });
		return guest;
	}

	static void Leave(ArenaTests.OtherClient guest)
	{
		// The leave request goes out while the client is still connected, and only then is the
		// client disposed.
		guest.Request("miniBull.bullHandler.onLeaveTable", new JObject());
		guest.Dispose();
	}

	static readonly int[] NoBull = { 0, 13, 1, 14, 2 }, BullBull = { 9, 10, 11, 12, 22 };

	/// <summary>Deals the banker and the fourth door these hands (A A 2 2 3 is no bull, 10 J Q K 10 bull-bull, which
	/// pays 3 times the bet), the doors between from the rest.</summary>
	static void Deal(int[] banker, int[] fourth)
	{
		// The 52 cards minus the ten fixed ones leave 42 for the other hands.
		var rest = Enumerable.Range(0, 52).Except(banker).Except(fourth).ToList();
		// The order is the banker's 5, then 15 cards for the three middle doors, then the fourth
		// door's 5, then the other 27: 5 + 15 + 5 + 27 = 52.
		GameServer.BullFightRoutes.Deck = () => banker.Concat(rest.Take(15)).Concat(fourth).Concat(rest.Skip(15)).ToList();
	}

	[Fact]
	public void FollowThePlayerBankerThenTheRoundGivesTheStakeBack()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		// The system banks: there is no one to follow.
		Betting(game, bull);
		// While the system banks, the follow button stays disabled.
		Assert.False(bull.FellowBankerButton.interactable);
		var banker = Guest(0, 50000);
		try
		{
			game.Until(() => bull.MasterSeat.NickNameText.text == banker.Player.Nickname);
			game.Until(() => bull.FellowBankerButton.interactable);
			game.Do("click BullFight.OnFellowBankerButtonClicked");
			game.Until(() => bull.MasterSeat.FellowerCountText.text == "1");
			// Following takes 1000 of the 10000, and both the panel and the server show 9000.
			Assert.Equal(9000, bull.Self.Money);
			Assert.Equal(9000, p.Gold);
			Assert.False(bull.FellowBankerButton.interactable);
			// Nobody bet: the banker neither won nor lost, so the follower's stake comes back whole.
			game.Until(() => bull.Self.Money == 10000);
			Assert.Equal(10000, p.Gold);
		}
		finally { Leave(banker); }
	}

	[Fact]
	public void FollowingTheBankerNeedsTheStake()
	{
		using var game = new TestGame();
		var bull = Bull(game, 1000);
		var banker = Guest(0, 50000);
		try
		{
			game.Until(() => bull.FellowBankerButton.interactable);
			// The whole 1000 goes on a door: nothing is left for the stake.
			game.Do("click Door.OnClick");
			game.Until(() => bull.Self.Money == 0);
			game.Do("click BullFight.OnFellowBankerButtonClicked");
			game.Until(() => Message() != null);
			Assert.Contains(Word.NotEnoughMoneyFellowBanker, Message());
			// The refused follow must not count the player as a follower.
			Assert.Equal("", bull.MasterSeat.FellowerCountText.text);
		}
		finally { Leave(banker); }
	}

	[Fact]
	public void ViewASeatedPlayerAndAddHimAsAFriend()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		var guest = Guest(2);
		try
		{
			game.Until(() => bull.SeatPlayers[2].NickNameText.text == guest.Player.Nickname);
			// The argument names the seat object whose click is simulated: chair 2, where the
			// guest sat.
			game.Do("click BullFight.OnClickSeat SeatPlayers2");
			game.Until(() => TestGame.Live<BullFightPlayerDetail>() != null);
			Assert.Equal("UID:" + guest.Player.Uid, TestGame.Live<BullFightPlayerDetail>().UIDText.text);
			game.Do("click BullFightPlayerDetail.OnAddFriendButtonClicked");
			game.Until(() => Message() != null);
			Assert.Contains(Word.AddFriendSuccess, Message());
			// The friend request is recorded on the guest's player as coming from this player, not
			// yet accepted.
			Assert.Contains(guest.Player.Socials, x => x.From == p.Uid && !x.Accepted);
		}
		finally { Leave(guest); }
	}

	[Fact]
	public void TheHeroAddedOnceIsNotAskedAgainAndHisChairClearsWhenHeLeaves()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		// The round's biggest winner takes the "hit" hero's chair.
		var hero = Guest(-1);
		var shuffled = GameServer.BullFightRoutes.Deck;
		Deal(NoBull, BullBull);
		try
		{
			Betting(game, bull);
			// Type 3 is the fourth door. With the fixed deal its bull-bull beats the banker's no
			// bull, so this guest is the round's biggest winner.
			hero.Request("miniBull.bullHandler.onPlayerBullMulti", new JObject { ["multi"] = 1000, ["type"] = 3 });
			game.Until(() => bull.SeatPlayers[1].NickNameText.text == hero.Player.Nickname);
			game.Do("click BullFight.OnClickSeat SeatPlayers1");
			game.Until(() => TestGame.Live<BullFightSpecialPlayerDetail>() != null);
			Assert.Equal(hero.Player.Nickname, TestGame.Live<BullFightSpecialPlayerDetail>().NickName.text);
			game.Do("click BullFightSpecialPlayerDetail.OnAddFriendButtonClicked");
			game.Until(() => Message() != null && Message().Contains(Word.AddFriendSuccess));
			game.Do("click MessageBox.OnOKButtonClicked").Do("click BullFight.OnClickSeat SeatPlayers1");
			game.Until(() => TestGame.Live<BullFightSpecialPlayerDetail>() != null);
			game.Do("click BullFightSpecialPlayerDetail.OnAddFriendButtonClicked");
			// A second add for the same player is refused with the already-friends message, and
			// only the one record stays.
			game.Until(() => Message() != null && Message().Contains(Word.HAS_SOCIAL_ALREADY));
			Assert.Contains(hero.Player.Socials, x => x.From == p.Uid);
		}
		finally
		{
			GameServer.BullFightRoutes.Deck = shuffled;
			Leave(hero);
		}
		// The check runs after finally, because the chair clears only once the hero has left.
		game.Until(() => bull.SeatPlayers[1].NickNameText.text == "");
	}

	[Fact]
	public void TrendStandingPlayersRulesAndPool()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		game.Do("click BullFight.OnTrendButtonClicked");
		game.Until(() => TestGame.Live<BullfightTrend>() != null);
		game.Do("click BullFight.OnClickStandUser");
		// The standing players' rows: the player, with his gold.
		game.Until(() => TestGame.Live<NoSeatPlayers>() != null && TestGame.Rows(TestGame.Live<NoSeatPlayers>().ListBox).Contains("\"" + p.Nickname + "\""));
		// The player's gold of 10000 is shown in the row as "1万".
		Assert.Contains("GoldText [Text] \"1万\"", TestGame.Rows(TestGame.Live<NoSeatPlayers>().ListBox));
		game.Do("click BullFight.OnClickRewardPool");
		game.Until(() => TestGame.Live<RewardPool>() != null);
		Assert.Equal(bull.PoolText.text, TestGame.Live<RewardPool>().PoolText.text);
	}

	[Fact]
	public void TheRankListsTheRoundsWinnerWithHisWinnings()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		var shuffled = GameServer.BullFightRoutes.Deck;
		Deal(NoBull, BullBull);
		try
		{
			Betting(game, bull);
			game.Do("click Door.OnClick");
			// The whole 10000 goes on door 3, which pays 3 times the bet, so BullWin reaches
			// 30000. The rank shows that as "3万".
			game.Until(() => p.BullWin == 30000);
			// The rank lists the players who won: the player with his 3万.
			game.Do("click BullFight.OnRankButtonClicked");
			game.Until(() => TestGame.Live<BullFightRank>() != null && TestGame.Rows(TestGame.Live<BullFightRank>().ListBox).Contains("\"" + p.Nickname + "\""));
			Assert.Contains("GoldText [Text] \"3万\"", TestGame.Rows(TestGame.Live<BullFightRank>().ListBox));
		}
		finally { GameServer.BullFightRoutes.Deck = shuffled; }
	}

	[Fact]
	public void TheBankerQueueListsThePlayerWhileAnotherIsBanker()
	{
		using var game = new TestGame();
		var bull = Bull(game, 100000);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		var banker = Guest(0, 50000);
		try
		{
			game.Until(() => bull.MasterSeat.NickNameText.text == banker.Player.Nickname);
			game.Do("click BullFight.OnBankerButtonClicked");
			game.Until(() => TestGame.Live<BankerQueue>() != null);
			game.Do("click BankerQueue.OnSliderValueChanged 0.5");
			// The stake text is read before confirming, because the queue dialog closes once the
			// stake is taken.
			string stake = TestGame.Live<BankerQueue>().MoneyText.text;
			game.Do("click BankerQueue.On2BeBankerButtonClicked");
			game.Until(() => p.Gold < 100000 && TestGame.Live<BankerQueue>() == null);
			game.Do("click BullFight.OnBankerButtonClicked");
			game.Until(() => TestGame.Live<BankerQueue>() != null && TestGame.Rows(TestGame.Live<BankerQueue>().ListBox).Contains("\"" + p.Nickname + "\""));
			// The queue row must show the same stake the slider offered.
			Assert.Contains("GoldText [Text] \"" + stake + "\"", TestGame.Rows(TestGame.Live<BankerQueue>().ListBox));
			// Leaving the table takes the player out of the queue.
			game.Do("click BullFight.Exit");
			game.Until(() => TestGame.Live<MainPageControler>() != null);
		}
		finally { Leave(banker); }
	}

	[Fact]
	public void TableChatShowsInTheHistory()
	{
		using var game = new TestGame();
		Bull(game);
		game.Do("click BullFight.Talk hello");
		game.Until(() => TestGame.Live<BullFightChatPopup>() != null);
		game.Do("click BullFight.OnTalkButtonClicked");
		// The history is checked after the chat popup has shown the line.
		Assert.Contains("hello", TestGame.Live<BullFightChat>().ChatHistory.text);
	}

	[Fact]
	public void SendAndGrabARedPacket()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		game.Do("click BullFight.OnRedPacketButtonClicked");
		// The first amount button makes a 1000 packet, which brings the gold to 9000. Grabbing it
		// back returns 200, giving 9200.
		game.Do("click BullFightRedPacket.OnAmountButtonClicked 0");
		game.Do("click BullFightRedPacket.OnOKButtonClicked");
		game.Until(() => TestGame.Live<BullFightRedPacketButton>() != null);
		Assert.Equal(9000, p.Gold);
		game.Do("click BullFightRedPacketButton.OnButtonClicked");
		game.Until(() => p.Gold == 9200);
		game.Until(() => bull.Self.Money == 9200);
	}

	[Fact]
	public void LeaveTheBullFightForTheLobby()
	{
		using var game = new TestGame();
		Bull(game);
		game.Do("click BullFight.OnQuite");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	[Fact]
	public void LotteryBetRepeatAndDraw()
	{
		using var game = new TestGame();
		var p = Enter(game, "OnLotteryClicked", 10000);
		game.Until(() => TestGame.Live<Lottery>() != null && TestGame.Live<Lottery>().CountDownText.text != "");
		var lottery = TestGame.Live<Lottery>();
		// Betting on target 2 costs 1000 of the 10000 and marks that target's count as 1.
		game.Do("click Lottery.OnBetButtonClicked 2");
		game.Until(() => lottery.MyGoldText.text == "9000");
		Assert.Equal(1, lottery.DisplayNumbers[2].Number);
		// The draw clears the bets and offers to repeat them; the repeat waits for the drawing to end.
		game.Until(() => lottery.ContinueButton.interactable && lottery.DisplayNumbers[2].Number == 0);
		long before = p.Gold;
		// The continue click is repeated until the repeated bet appears, because it takes effect
		// only after the drawing ends. Each try runs the game for a short time.
		game.Until(() => game.Do("click Lottery.OnContinueButtonClicked") != null && Player.RunUntil(() => lottery.DisplayNumbers[2].Number == 1, 1));
		// The repeat costs the same 1000 as the original bet.
		Assert.Equal(before - 1000, p.Gold);
	}

	[Fact]
	public void LotteryBetIsRefusedWithTooLittleGold()
	{
		using var game = new TestGame();
		// With 500 gold a 1000 bet is refused. The gold prompt opens, and both the gold and the
		// target count stay unchanged.
		var p = Enter(game, "OnLotteryClicked", 500);
		game.Until(() => TestGame.Live<Lottery>() != null);
		game.Do("click Lottery.OnBetButtonClicked 0");
		game.Until(() => TestGame.Live<GoldQuickPay>() != null);
		Assert.Equal(500, p.Gold);
		Assert.Equal(0, TestGame.Live<Lottery>().DisplayNumbers[0].Number);
	}

	[Fact]
	public void LotteryMultiplierTrendRankAndReturn()
	{
		using var game = new TestGame();
		var p = Enter(game, "OnLotteryClicked", 10000);
		game.Until(() => TestGame.Live<Lottery>() != null && TestGame.Live<Lottery>().CountDownText.text != "");
		var lottery = TestGame.Live<Lottery>();
		// After a draw (it offers to repeat the bet) and its drawing, a bet on every target wins the next one.
		game.Do("click Lottery.OnBetButtonClicked 0");
		game.Until(() => lottery.ContinueButton.interactable);
		// The wait lets the drawing finish, so the six bets below fall into the next round.
		game.Do("wait 8");
		// Betting on all six targets makes sure one of them wins.
		for (int target = 0; target < 6; target++)
			game.Do("click Lottery.OnBetButtonClicked " + target);
		game.Until(() => p.LotteryWin > 0);
		game.Do("click Lottery.OnChangeMultiButtonClicked");
		// The multiplier choice is kept in PlayerPrefs, and one click moves it to 5.
		Assert.Equal(5, PlayerPrefs.GetInt("LotteryCurrentMulti"));
		game.Do("click Lottery.OnTrendButtonClicked");
		game.Do("click Lottery.OnRankListButtonClicked");
		Assert.NotNull(TestGame.Live<LotteryTrend>());
		game.Until(() => TestGame.Rows(TestGame.Live<LotteryRankList>().ListBox).Contains("\"" + p.Nickname + "\""));
		// The rank row shows the win in the game's short number form.
		Assert.Contains("\"" + Utility.ConvertNumber2String(p.LotteryWin) + "\"", TestGame.Rows(TestGame.Live<LotteryRankList>().ListBox));
		game.Do("click Lottery.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	[Fact]
	public void WaterSlotSpinPaysItsLinesThenTheDiceDoubleUp()
	{
		using var game = new TestGame();
		// Every card is 5, so all nine lines are five of a kind. The finally block restores random
		// cards from 1 to 9 for later tests.
		GameServer.WaterSlotRoutes.Card = () => 5;
		try
		{
			var p = Enter(game, "OnClickWaterSlotMachine", 10000);
			game.Until(() => TestGame.Live<WaterSlotControler>() != null && TestGame.Live<WaterSlotControler>().GoldText.text != "");
			var slot = TestGame.Live<WaterSlotControler>();
			// The bet is 9 lines of 100, which makes 900.
			Assert.Equal("900", slot.BettingText.text);
			game.Do("click WaterSlotControler.OnStartButtonClicked");
			// Every line of five 5s pays 10 × 3 stakes: 9 × 3000.
			game.Until(() => p.Gold == 10000 - 900 + 27000);
			game.Until(() => slot.ProgressText.text.Contains("27000"));
			game.Do("click WaterSlotControler.OnStartButtonClicked");
			game.Until(() => slot.GoldText.text == p.Gold.ToString());
			game.Do("click WaterSlotControler.OnWaterSlotHistoryButtonClicked");
			// The big wins: the player's two spins, each paying 27000.
			game.Until(() => TestGame.Live<WaterSlotRank>() != null && TestGame.Rows(TestGame.Live<WaterSlotRank>().ListBox).Contains("\"" + p.Nickname + "\""));
			Assert.Contains("ScoreText [Text] \"2.7万\"", TestGame.Rows(TestGame.Live<WaterSlotRank>().ListBox));
			// The dice stake is 13500, so the gold ends at 36100 − 13500 = 22600 or at 36100 +
			// 13500 = 49600.
			game.Do("click WaterSlotControler.OnDiceBetButtonClicked 0");
			game.Do("click WaterSlotDice.OnBigButtonClicked");
			game.Until(() => TestGame.Live<WaterSlotDice>() == null || TestGame.Live<WaterSlotDice>().WinText.text != "");
			Assert.True(p.Gold == 36100 - 13500 || p.Gold == 36100 + 13500);
		}
		finally { GameServer.WaterSlotRoutes.Card = () => new System.Random().Next(1, 10); }
	}

	[Fact]
	public void WaterSlotSpinNeedsNineStakes()
	{
		using var game = new TestGame();
		var p = Enter(game, "OnClickWaterSlotMachine", 1000);
		game.Until(() => TestGame.Live<WaterSlotControler>() != null && TestGame.Live<WaterSlotControler>().GoldText.text != "");
		// A multiplier of 1000 makes the nine-line bet 9000, more than the 1000 gold.
		game.Do("click WaterSlotControler.ChangeMulti 1000");
		Assert.Equal("9000", TestGame.Live<WaterSlotControler>().BettingText.text);
		game.Do("click WaterSlotControler.OnStartButtonClicked");
		game.Until(() => TestGame.Live<GoldQuickPay>() != null);
		// The refused spin must not take any gold.
		Assert.Equal(1000, p.Gold);
	}

	[Fact]
	public void WaterSlotMuteInstructionsAndReturn()
	{
		using var game = new TestGame();
		Enter(game, "OnClickWaterSlotMachine", 10000);
		game.Until(() => TestGame.Live<WaterSlotControler>() != null && TestGame.Live<WaterSlotControler>().GoldText.text != "");
		var slot = TestGame.Live<WaterSlotControler>();
		game.Do("click WaterSlotControler.OnMuteButtonClicked");
		// Muting swaps the sound icon to the disabled sprite.
		Assert.Equal(slot.SoundDisableSprite, slot.SoundImage.sprite);
		game.Do("click WaterSlotControler.ShowInstructions");
		Assert.True(slot.WaterSlotDetail.activeSelf);
		game.Do("click WaterSlotControler.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}
}
