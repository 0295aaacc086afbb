// Side games I: the casino entrance (M5), the bull fight (B1-B13), the Lottery (LT1-LT5) and the water-margin slot
// (WS1-WS5), each through typed commands on the live scenes against the server stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SideGamesOneTests
{
	static GameServer.Settings Settings => TestGame.Server.Settings;

	static SideGamesOneTests()
	{
		Settings.BullBetMs = 1500;
		Settings.BullRestMs = 1500;
		Settings.LotteryRoundMs = 4000;
	}

	/// <summary>EnterLobby, then until the lobby shows this guest's own name (not the last test's) and the server has his session.</summary>
	static GameServer.Player Lobby(TestGame game)
	{
		var p = game.EnterLobby();
		game.Until(() => TestGame.Server.SessionOf(p.Uid) != null && TestGame.Live<MainPageControler>().NickText.text == p.Nickname);
		return p;
	}

	/// <summary>A new guest in the lobby with this much gold, then into the side game of that lobby button.</summary>
	static GameServer.Player Enter(TestGame game, string button, long gold)
	{
		var p = Lobby(game);
		p.Gold = gold;
		Global.Instance.PlayerInfo.money = gold;
		game.Do("click MainPageControler." + button);
		return p;
	}

	static BullFight Bull(TestGame game, long gold = 10000)
	{
		var p = Enter(game, "OnBullFightClicked", gold);
		game.Until(() => TestGame.Live<BullFight>() != null && TestGame.Live<BullFight>().Self.RoleInfo != null);
		return TestGame.Live<BullFight>();
	}

	/// <summary>Waits for the betting phase (the doors open).</summary>
	static void Betting(TestGame game, BullFight bull)
	{
		game.Until(() => bull.Doors[3].DoorButton.interactable);
	}

	static string Message()
	{
		var box = TestGame.Live<MessageBox>();
		return box == null ? null : Player.Describe(box.gameObject);
	}

	[Fact]
	public void CasinoEntranceOpensTheBullFightTable()
	{
		using var game = new TestGame();
		var p = Lobby(game);
		game.Do("click MainPageControler.OnClickCasionoEntrance");
		game.Do("click CasinoEntrance.OnBullFightClicked");
		game.Until(() => TestGame.Live<BullFight>() != null && TestGame.Live<BullFight>().Self.NickNameText.text != "");
		Assert.Equal(p.Nickname, TestGame.Live<BullFight>().Self.NickNameText.text);
	}

	[Fact]
	public void CasinoEntranceBelowTheVipLevelOpensTheVipPrompt()
	{
		using var game = new TestGame();
		Lobby(game);
		Settings.MiniEnterVip = 1;
		try
		{
			game.Do("click MainPageControler.OnClickWaterSlotMachine");
			game.Until(() => TestGame.Live<VIPQuickPay>() != null);
			Assert.Null(TestGame.Live<WaterSlotControler>());
		}
		finally { Settings.MiniEnterVip = 0; }
	}

	[Fact]
	public void CasinoEntranceWithTooLittleGoldAsksToBuyGold()
	{
		using var game = new TestGame();
		var p = Lobby(game);
		p.Gold = 10;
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
		game.Until(() => bull.Doors[3].FaceText.text == "" && bull.Self.Money == p.Gold);
		Assert.Equal(p.BullWin, p.Gold - 10000);
	}

	[Fact]
	public void B2_ADoorIsPaidByItsOwnHandsMultipleAndPaysByTheBankers()
	{
		// No online reward comes between a bet and its settlement.
		double online = Settings.OnlineRewardSeconds;
		Settings.OnlineRewardSeconds = 3600;
		try
		{
			using var game = new TestGame();
			var bull = Bull(game, 100000);
			var p = TestGame.Server.Players.Get(Global.Instance.UID);
			// 1000 on the last door as a betting phase opens, until a round it loses to a banker's hand of more than one times.
			for (int round = 0; ; round++)
			{
				Assert.True(round < 40);
				game.Until(() => !bull.Doors[3].DoorButton.interactable);
				Betting(game, bull);
				game.Do("click MultiButtons0.OnClick").Do("click Door.OnClick");
				game.Until(() => bull.Doors[3].SelfMultiText.text == "1000");
				long staked = bull.Self.Money;
				game.Until(() => bull.Doors[3].FaceText.text != "");
				int door = int.Parse(bull.Doors[3].CardMultiText.text.TrimStart('X')), banker = int.Parse(bull.MasterSeat.CardMultiText.text.TrimStart('X'));
				game.Until(() => bull.Self.Money == p.Gold);
				bool won = bull.Self.Money > staked;
				Assert.Equal(won ? staked + 1000 + 1000 * door : staked - 1000 * (banker - 1), bull.Self.Money);
				if (!won && banker > 1)
					break;
			}
		}
		finally { Settings.OnlineRewardSeconds = online; }
	}

	[Fact]
	public void BetIsRefusedOutsideTheBettingPhase()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		Betting(game, bull);
		game.Until(() => !bull.Doors[3].DoorButton.interactable);
		bull.Self.MultiButtons[0].CurrentState = RBWarMultiButton.StateEnum.Selected;
		game.Do("click Door.OnClick");
		game.Until(() => TestGame.Live<MessageText>() != null);
		Assert.Equal(Word.CanNotBetNow, TestGame.Live<MessageText>().ContentText.text);
		Assert.Equal(10000, p.Gold);
	}

	[Fact]
	public void TakeAndLeaveASeat()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		game.Do("click SeatPlayer.OnClick");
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
		game.Until(() => p.Gold == 100000 + p.BullWin);
	}

	[Fact]
	public void FollowingTheSystemBankerIsRefused()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		Betting(game, bull);
		bull.FellowBankerButton.interactable = true;
		game.Do("click BullFight.OnFellowBankerButtonClicked");
		game.Until(() => Message() != null);
		Assert.Contains(Word.FA_MASTER_BANKER, Message());
	}

	/// <summary>A player without a client (the server's stand-in) sits in that chair: 0 the banker's, 1 the "hit" hero's.</summary>
	static GameServer.Player Guest(int chair, long stake = 0)
	{
		var guest = TestGame.Server.Players.Create("", "", "", Settings);
		guest.Gold = 100000;
		GameServer.BullFightRoutes.Seat(TestGame.Server, guest, chair, stake);
		return guest;
	}

	[Fact]
	public void FollowThePlayerBankerThenTheRoundGivesTheStakeBack()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		var banker = Guest(0, 50000);
		try
		{
			game.Until(() => bull.MasterSeat.NickNameText.text == banker.Nickname);
			game.Until(() => bull.FellowBankerButton.interactable);
			game.Do("click BullFight.OnFellowBankerButtonClicked");
			game.Until(() => bull.MasterSeat.FellowerCountText.text == "1");
			Assert.Equal(9000, bull.Self.Money);
			Assert.Equal(9000, p.Gold);
			Assert.False(bull.FellowBankerButton.interactable);
			// Nobody bet: the banker neither won nor lost, so the follower's stake comes back whole.
			game.Until(() => bull.Self.Money == 10000);
			Assert.Equal(10000, p.Gold);
		}
		finally { GameServer.BullFightRoutes.Leave(TestGame.Server, banker.Uid); }
	}

	[Fact]
	public void FollowingTheBankerNeedsTheStake()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		TestGame.Server.Players.Get(Global.Instance.UID).Gold = 500;
		var banker = Guest(0, 50000);
		try
		{
			game.Until(() => bull.FellowBankerButton.interactable);
			game.Do("click BullFight.OnFellowBankerButtonClicked");
			game.Until(() => Message() != null);
			Assert.Contains(Word.NotEnoughMoneyFellowBanker, Message());
			Assert.Equal("", bull.MasterSeat.FellowerCountText.text);
		}
		finally { GameServer.BullFightRoutes.Leave(TestGame.Server, banker.Uid); }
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
			game.Until(() => bull.SeatPlayers[2].NickNameText.text == guest.Nickname);
			game.Do("click BullFight.OnClickSeat SeatPlayers2");
			game.Until(() => TestGame.Live<BullFightPlayerDetail>() != null);
			Assert.Equal("UID:" + guest.Uid, TestGame.Live<BullFightPlayerDetail>().UIDText.text);
			game.Do("click BullFightPlayerDetail.OnAddFriendButtonClicked");
			game.Until(() => Message() != null);
			Assert.Contains(Word.AddFriendSuccess, Message());
			Assert.Contains(guest.Socials, x => x.From == p.Uid && !x.Accepted);
		}
		finally { GameServer.BullFightRoutes.Leave(TestGame.Server, guest.Uid); }
	}

	[Fact]
	public void TheHeroAlreadyAFriendIsNotAskedAgainAndHisChairClearsWhenHeLeaves()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		var hero = Guest(1);
		GameServer.FriendRoutes.Request(p, hero);
		try
		{
			game.Until(() => bull.SeatPlayers[1].NickNameText.text == hero.Nickname);
			game.Do("click BullFight.OnClickSeat SeatPlayers1");
			game.Until(() => TestGame.Live<BullFightSpecialPlayerDetail>() != null);
			Assert.Equal(hero.Nickname, TestGame.Live<BullFightSpecialPlayerDetail>().NickName.text);
			game.Do("click BullFightSpecialPlayerDetail.OnAddFriendButtonClicked");
			game.Until(() => Message() != null);
			Assert.Contains(Word.HAS_SOCIAL_ALREADY, Message());
		}
		finally { GameServer.BullFightRoutes.Leave(TestGame.Server, hero.Uid); }
		game.Until(() => bull.SeatPlayers[1].NickNameText.text == "");
	}

	[Fact]
	public void TrendStandingPlayersRankRulesAndPool()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		game.Do("click BullFight.OnTrendButtonClicked");
		game.Until(() => TestGame.Live<BullfightTrend>() != null);
		game.Do("click BullFight.OnClickStandUser");
		game.Until(() => TestGame.Live<NoSeatPlayers>() != null);
		Assert.NotEqual("", TestGame.Live<NoSeatPlayers>().AcountText.text);
		game.Do("click BullFight.OnRankButtonClicked");
		game.Until(() => TestGame.Live<BullFightRank>() != null);
		game.Do("click BullFight.OnClickRewardPool");
		game.Until(() => TestGame.Live<RewardPool>() != null);
		Assert.Equal(bull.PoolText.text, TestGame.Live<RewardPool>().PoolText.text);
	}

	[Fact]
	public void TableChatShowsInTheHistory()
	{
		using var game = new TestGame();
		Bull(game);
		game.Do("click BullFight.Talk hello");
		game.Until(() => TestGame.Live<BullFightChatPopup>() != null);
		game.Do("click BullFight.OnTalkButtonClicked");
		Assert.Contains("hello", TestGame.Live<BullFightChat>().ChatHistory.text);
	}

	[Fact]
	public void SendAndGrabARedPacket()
	{
		using var game = new TestGame();
		var bull = Bull(game);
		var p = TestGame.Server.Players.Get(Global.Instance.UID);
		game.Do("click BullFight.OnRedPacketButtonClicked");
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
		game.Do("click Lottery.OnBetButtonClicked 2");
		game.Until(() => lottery.MyGoldText.text == "9000");
		Assert.Equal(1, lottery.DisplayNumbers[2].Number);
		// The draw clears the bets and offers to repeat them.
		game.Until(() => lottery.ContinueButton.interactable);
		// The drawing shows for some seconds; the bet buttons wait for it.
		game.Do("wait 8");
		long before = p.Gold;
		game.Do("click Lottery.OnContinueButtonClicked");
		game.Until(() => p.Gold == before - 1000);
		game.Until(() => lottery.DisplayNumbers[2].Number == 1);
	}

	[Fact]
	public void LotteryBetIsRefusedWithTooLittleGold()
	{
		using var game = new TestGame();
		var p = Enter(game, "OnLotteryClicked", 500);
		game.Until(() => TestGame.Live<Lottery>() != null);
		game.Do("click Lottery.OnBetButtonClicked 0");
		game.Do("wait 1");
		Assert.Equal(500, p.Gold);
		Assert.Equal(0, TestGame.Live<Lottery>().DisplayNumbers[0].Number);
	}

	[Fact]
	public void LotteryMultiplierTrendRankAndReturn()
	{
		using var game = new TestGame();
		Enter(game, "OnLotteryClicked", 10000);
		game.Until(() => TestGame.Live<Lottery>() != null);
		game.Do("click Lottery.OnChangeMultiButtonClicked");
		Assert.Equal(5, PlayerPrefs.GetInt("LotteryCurrentMulti"));
		game.Do("click Lottery.OnTrendButtonClicked");
		game.Do("click Lottery.OnRankListButtonClicked");
		Assert.NotNull(TestGame.Live<LotteryTrend>());
		Assert.NotNull(TestGame.Live<LotteryRankList>());
		game.Do("click Lottery.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	[Fact]
	public void WaterSlotSpinPaysItsLinesThenTheDiceDoubleUp()
	{
		using var game = new TestGame();
		GameServer.WaterSlotRoutes.Card = () => 5;
		try
		{
			var p = Enter(game, "OnClickWaterSlotMachine", 10000);
			game.Until(() => TestGame.Live<WaterSlotControler>() != null && TestGame.Live<WaterSlotControler>().GoldText.text != "");
			var slot = TestGame.Live<WaterSlotControler>();
			Assert.Equal("900", slot.BettingText.text);
			game.Do("click WaterSlotControler.OnStartButtonClicked");
			// Every line of five 5s pays 10 × 3 stakes: 9 × 3000.
			game.Until(() => p.Gold == 10000 - 900 + 27000);
			game.Until(() => slot.ProgressText.text.Contains("27000"));
			game.Do("click WaterSlotControler.OnStartButtonClicked");
			game.Until(() => slot.GoldText.text == p.Gold.ToString());
			game.Do("click WaterSlotControler.OnWaterSlotHistoryButtonClicked");
			game.Until(() => TestGame.Live<WaterSlotRank>() != null);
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
		game.Do("click WaterSlotControler.ChangeMulti 1000");
		Assert.Equal("9000", TestGame.Live<WaterSlotControler>().BettingText.text);
		game.Do("click WaterSlotControler.OnStartButtonClicked");
		game.Until(() => TestGame.Live<GoldQuickPay>() != null);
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
		Assert.Equal(slot.SoundDisableSprite, slot.SoundImage.sprite);
		game.Do("click WaterSlotControler.ShowInstructions");
		Assert.True(slot.WaterSlotDetail.activeSelf);
		game.Do("click WaterSlotControler.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}
}
