/*
 * Tests the lobby's four side games (slot machine, red-black war, center war and fruit machine)
 * from end to end. Each test builds a fresh TestGame, enters a game through Enter<T>, drives it
 * with "click Class.Method arg" commands and polls with Until until the client's texts agree with
 * the server's records. Those records are read directly: the player's Gold and FruitWin, and the
 * game objects that SlotMachineRoutes.Game and RBWarRoutes.Game return. The constructor shortens
 * phases on the shared server settings before the test's game starts, and TestGame.Dispose later
 * writes the run's starting settings back. Many asserts count from the 10000 gold a new guest
 * holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Side games II: slot machine, red-black war, center war and fruit machine, entered from the lobby.
public class SideGamesTwoTests : System.IDisposable
{
	// The logged-in uid outlives a test (Global is kept); a later test's lobby entry waits for a new one.
	public void Dispose()
	{
		Global.Instance.UID = 0;
	}

	// The center war's balance keeps its length: the client shows the payout after its fight animation.
	public SideGamesTwoTests()
	{
		var s = TestGame.Server.Settings;
		s.ShakeBetMs = s.BlackBetMs = s.WarBetMs = 2500;
		// WarBalanceMs is in neither chain, so the center war settles at the run's starting
		// length. All of these values last only until TestGame.Dispose restores the starting
		// settings.
		s.ShakeBalanceMs = s.BlackBalanceMs = 2000;
	}

	/// <summary>
	/// Returns the server's record of the new guest, whose Gold the tests read and set. T is the
	/// controller whose live instance marks the game as entered.
	/// </summary>
	static GameServer.Player Enter<T>(TestGame game, string click) where T : Object
	{
		var player = game.EnterLobby();
		// The lobby's connection has entered the world (the server knows the session's player).
		game.Until(() => TestGame.Server.SessionOf(player.Uid) != null);
		// click names a MainPageControler method, so "OnClickSlotMachine" becomes the command
		// "click MainPageControler.OnClickSlotMachine".
		game.Do("click MainPageControler." + click);
		game.Until(() => TestGame.Live<T>() != null);
		game.Do("wait 0.5");
		return player;
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	static bool Shows(string text)
	{
		// Hidden texts never count, because activeInHierarchy is checked. The match is by
		// substring, so "当前玩家人数:1" also matches any longer text that contains it.
		return Object.FindObjectsOfType(typeof(Text)).OfType<Text>().Any(t => t.gameObject.activeInHierarchy && t.text.Contains(text));
	}

	// ---- slot machine ----

	[Fact]
	public void SM1_SM2_EnteringAndBettingShowTheStakeAndTheServersGold()
	{
		using var game = new TestGame();
		var p = Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		var control = TestGame.Live<SlotMachineControl>();
		game.Until(() => control.SelfSeat.NickNameText.text == p.Nickname);
		game.Do("click SlotMachineControl.OnClickBetButton 3");
		game.Until(() => control.BetButtons[3].SelfBetText.text == "1000");
		// The 10000 start less the 1000 stake leaves 9000 on the server, and the seat shows that
		// figure unformatted.
		Assert.Equal(9000, p.Gold);
		Assert.Equal("9000", control.SelfSeat.GoldText.text);
	}

	[Fact]
	public void SM3_SM6_AfterTheBalanceTheLastBetIsPlacedAgainAndTheRankListsThePlayer()
	{
		using var game = new TestGame();
		var p = Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		var control = TestGame.Live<SlotMachineControl>();
		game.Do("click SlotMachineControl.OnClickBetButton 0");
		game.Until(() => control.BetButtons[0].SelfBetText.text == "1000");
		// The round settles on the server's draw and a new one starts with the areas cleared.
		game.Until(() => control.BetButtons[0].SelfBetText.text == "0" && control.ContinueButton.interactable, 15);
		long before = p.Gold;
		game.Do("click SlotMachineControl.OnContinueButtonClicked");
		game.Until(() => control.BetButtons[0].SelfBetText.text == "1000");
		// The continue button repeats the settled round's bet of 1000 on area 0, so the server's
		// gold drops by exactly that: 10500 before would leave 9500.
		Assert.Equal(before - 1000, p.Gold);
		// The rank's rows: the player with what the settled round won or lost him.
		game.Do("click SlotMachineControl.OnSlotRankButtonClicked");
		game.Until(() => TestGame.Live<SlotMachineRankList>() != null && TestGame.Rows(TestGame.Live<SlotMachineRankList>().ListBox).Contains("\"" + p.Nickname + "\""));
		// The server's round score is formatted with Utility.ConvertNumber2String, the same way
		// the rank row's GoldText must show it.
		long score = GameServer.SlotMachineRoutes.Game(TestGame.Server).Score[p.Uid];
		Assert.Contains("GoldText [Text] \"" + Utility.ConvertNumber2String(score) + "\"", TestGame.Rows(TestGame.Live<SlotMachineRankList>().ListBox));
	}

	[Fact]
	public void SM4_JoiningTheBankerQueueSeatsThePlayerAsBankerNextRound()
	{
		using var game = new TestGame();
		var p = Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		game.Do("click SlotMachineControl.OnBankerButtonClicked");
		game.Until(() => TestGame.Live<SlotBankerQueue>() != null);
		Assert.Contains("5000", TestGame.Live<SlotBankerQueue>().DetailText.text);
		game.Do("click SlotMachineControl.Want2BeBanker 6000");
		var master = TestGame.Live<SlotMachineControl>().Master;
		// The master seat is read once and then polled for up to 15 seconds, since the player
		// becomes banker only in a later round.
		game.Until(() => master.NickNameText.text == p.Nickname, 15);
	}

	[Fact]
	public void SM5_SM6_StandingPlayersAndThePoolWithTheRoundsFirstPrize()
	{
		using var game = new TestGame();
		var p = Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		game.Do("click SlotMachineControl.OnClickNoSeatPlayerButton");
		game.Until(() => Shows("当前玩家人数:1") && TestGame.Rows(TestGame.Live<SlotNoSeatPlayer>().ListBox).Contains("\"" + p.Nickname + "\""));
		// 1000 on each area not yet bet this round, until a round's draw makes the player its first prize.
		var control = TestGame.Live<SlotMachineControl>();
		// FirstPrize stays null until a round has a first prize, which is why the "name" lookup
		// below goes through ?.
		var shake = GameServer.SlotMachineRoutes.Game(TestGame.Server);
		game.Until(() =>
		{
			// Each poll bets on at most one area, the first whose own-bet text is still "0", and
			// only while the server's gold covers the 1000. Bets spread over the areas until a
			// draw names the player.
			int free = control.BetButtons.FindIndex(b => b.SelfBetText.text == "0");
			if (free >= 0 && p.Gold >= 1000)
				game.Do("click SlotMachineControl.OnClickBetButton " + free);
			return (string)shake.FirstPrize?["name"] == p.Nickname;
		});
		game.Do("click SlotMachineControl.OnSlotRewardPoolClick");
		var pool = TestGame.Live<SlotRewardPool>();
		game.Until(() => pool.TodayNickNameText.text == p.Nickname);
		// The dialog's coin is the server's FirstPrize "coin" in the same formatting, and its pool
		// must equal the figure the table already shows.
		Assert.Equal(Utility.ConvertNumber2String((long)shake.FirstPrize["coin"]), pool.TodayCoinText.text);
		Assert.Equal(control.RewardPoolNumber.text, pool.PoolText.text);
	}

	[Fact]
	public void SM7_ChatPhraseShowsInABubble()
	{
		using var game = new TestGame();
		Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		game.Do("click SlotMachineControl.OnTalkButtonClicked");
		game.Until(() => TestGame.Live<SlotMachineChat>().DropdownList.options.Count > 0);
		// The dropdown's options arrive after the dialog opens. captionText then holds the
		// selected phrase, which the bubble must later show.
		string phrase = TestGame.Live<SlotMachineChat>().DropdownList.captionText.text;
		game.Do("click SlotMachineChat.OnSendButtonClicked");
		game.Until(() => TestGame.Live<BullFightChatPopup>() != null && Shows(phrase));
	}

	[Fact]
	public void SM8_ExitReturnsToTheLobby()
	{
		using var game = new TestGame();
		Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		game.Do("click SlotMachineControl.OnQuiteButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	[Fact]
	public void BettingOutsideTheBettingPhaseIsRefused()
	{
		using var game = new TestGame();
		var p = Enter<SlotMachineControl>(game, "OnClickSlotMachine");
		var table = GameServer.SlotMachineRoutes.Game(TestGame.Server).Table;
		// The wait is for a non-betting phase with more than a second left, so the click cannot
		// land in the next round's betting.
		game.Until(() => !table.Betting && table.LeftMs > 1000, 10);
		game.Do("click SlotMachineControl.OnClickBetButton 1");
		game.Until(() => Shows(Word.CanNotBetNow));
		Assert.Equal(10000, p.Gold);
	}

	// ---- red-black war ----

	[Fact]
	public void RB1_RB2_EnteringSeatsThePlayerAndABetShowsOnTheDoor()
	{
		using var game = new TestGame();
		var p = Enter<RBWarControler>(game, "OnClickRBWar");
		var control = TestGame.Live<RBWarControler>();
		game.Until(() => control.PlayerSeats.Any(s => s.UID == p.Uid));
		game.Do("click RBWarControler.OnMultiAreaClicked 1");
		// The door's own-bet text fills once the bet is taken. The one click staked all 10000,
		// leaving 0 both on the server and on the seat.
		game.Until(() => control.Doors[1].SelfMultiText.text != "");
		Assert.Equal(0, p.Gold);
		Assert.Equal("0", control.SelfSeat.GoldText.text);
	}

	[Fact]
	public void RB2_ABetTheServersBalanceCannotCoverOpensTheReliefOffer()
	{
		using var game = new TestGame();
		var p = Enter<RBWarControler>(game, "OnClickRBWar");
		var g = GameServer.RBWarRoutes.Game(TestGame.Server);
		game.Until(() => g.Table.Betting && g.Table.LeftMs > 1000);
		// The gold was spent elsewhere since the seat last showed it.
		lock (TestGame.Server.Lock)
			p.Gold = 5000;
		// The seat still shows 10000 while the server holds 5000. The relief offer opens and the
		// server's gold stays 5000, so no bet was taken.
		game.Do("click RBWarControler.OnMultiAreaClicked 0");
		game.Until(() => TestGame.Live<GoldQuickPay>() != null);
		Assert.Equal(5000, p.Gold);
	}

	[Fact]
	public void RB2_TheBalancePaysTheWinningSide()
	{
		using var game = new TestGame();
		var p = Enter<RBWarControler>(game, "OnClickRBWar");
		var g = GameServer.RBWarRoutes.Game(TestGame.Server);
		// The bet goes in while the round takes bets, with time to spare.
		game.Until(() => g.Table.Betting && g.Table.LeftMs > 1000);
		// Counting outcomes before the bet makes the wait below end on the first round settled
		// after it.
		int rounds = g.Outcome.Count;
		game.Do("click RBWarControler.OnMultiAreaClicked 0");
		game.Until(() => p.Gold == 0);
		// The pool is read after the bet is taken, so pool minus g.Pool after the balance is what
		// the pool paid this round.
		long pool = g.Pool;
		game.Until(() => g.Outcome.Count > rounds, 10);
		// A "win" of 0 is the case that pays the area-0 stake of 10000 double. Black winning with
		// the pool unchanged leaves exactly 20000; the other side winning with nothing from the
		// pool leaves 0.
		bool blackWon = (int)g.Outcome.Last()["win"] == 0;
		// A pool hand adds the pool's pay-out.
		Assert.Equal((blackWon ? 20000 : 0) + pool - g.Pool, p.Gold);
		var seat = TestGame.Live<RBWarControler>().SelfSeat;
		// The seat shows the gold through Utility.ConvertNumber2String, polled for up to 15
		// seconds.
		game.Until(() => seat.GoldText.text == Utility.ConvertNumber2String(p.Gold), 15);
	}

	[Fact]
	public void RB3_TrendRankAndPoolDialogsShowTheServersFigures()
	{
		using var game = new TestGame();
		var p = Enter<RBWarControler>(game, "OnClickRBWar");
		var g = GameServer.RBWarRoutes.Game(TestGame.Server);
		game.Until(() => g.Table.Betting && g.Table.LeftMs > 1000);
		int rounds = g.Outcome.Count;
		game.Do("click RBWarControler.OnMultiAreaClicked 0");
		game.Until(() => g.Outcome.Count > rounds, 10);
		game.Do("click RBWarControler.OnTrendButtonClicked");
		game.Until(() => TestGame.Live<RBWarTrendDetail>() != null);
		Assert.EndsWith("%", TestGame.Live<RBWarTrendDetail>().BlackPercent.text);
		// The rank's row of the player: his name and the round's result.
		game.Do("click RBWarControler.OnRankButtonClicked");
		game.Until(() => TestGame.Live<RBWarRank>() != null && TestGame.Rows(TestGame.Live<RBWarRank>().ListBox).Contains("\"" + p.Nickname + "\""));
		// Single also requires exactly one row to carry the player's nickname.
		var row = TestGame.Live<RBWarRank>().ListBox.Items.Select(i => i.GetComponent<BankListItem>()).Single(i => i.NickNameText.text == p.Nickname);
		// The rank row uses BullFightUtility's formatting of the server's score. The pool dialog
		// below instead shows g.Pool in plain ToString.
		Assert.Equal(BullFightUtility.ConvertNumber2String(g.Score[p.Uid]), row.GoldText.text);
		game.Do("click RBWarControler.OnGoldPoolClicked");
		game.Until(() => TestGame.Live<RBRewardPoolDetail>() != null);
		Assert.Equal(g.Pool.ToString(), TestGame.Live<RBRewardPoolDetail>().GoldPoolText.text);
	}

	[Fact]
	public void RB3_APoolHandPaysTheRoundsBettorAndThePoolNamesHimItsWinner()
	{
		using var game = new TestGame();
		var s = TestGame.Server.Settings;
		var g = GameServer.RBWarRoutes.Game(TestGame.Server);
		// The rival plays and leaves before the test's own guest enters, so the pool dialog must
		// name a player other than its viewer.
		using (var rival = new ArenaTests.OtherClient())
		{
			rival.Request("connector.entryMiniTableHandler.enter", new Newtonsoft.Json.Linq.JObject { ["type"] = 2, ["token"] = rival.Player.Token });
			// Short rounds, each with a chip on black and one on red, until a hand pays out of the pool.
			var (betMs, balanceMs) = (s.BlackBetMs, s.BlackBalanceMs);
			(s.BlackBetMs, s.BlackBalanceMs) = (100, 100);
			try
			{
				int round = 0;
				game.Until(() =>
				{
					// Comparing round numbers places the two chips once per betting round, not on
					// every poll.
					if (g.Table.Betting && g.Table.Round != round)
					{
						round = g.Table.Round;
						for (int type = 0; type < 2; type++)
							rival.Request("miniBlack.blackHandler.onPlayerBlackMulti", new Newtonsoft.Json.Linq.JObject { ["type"] = type, ["multi"] = 1000 });
					}
					return (string)g.BigWinner["nickname"] == rival.Player.Nickname;
				}, 60);
			}
			finally { (s.BlackBetMs, s.BlackBalanceMs) = (betMs, balanceMs); }
		}
		Enter<RBWarControler>(game, "OnClickRBWar");
		game.Do("click RBWarControler.OnGoldPoolClicked");
		// The dialog can be live with an empty name, so the poll waits for the winner's name to
		// arrive.
		game.Until(() => TestGame.Live<RBRewardPoolDetail>() != null && TestGame.Live<RBRewardPoolDetail>().LuckyerNickName.text != "");
		var pool = TestGame.Live<RBRewardPoolDetail>();
		Assert.Equal((string)g.BigWinner["nickname"], pool.LuckyerNickName.text);
		Assert.Equal(g.BigWinner["specialReward"].ToString(), pool.LuckyerGoldText.text);
	}

	[Fact]
	public void RB4_RB5_ASeatedPlayersDetailAndTheStandingPlayers()
	{
		using var game = new TestGame();
		var p = Enter<RBWarControler>(game, "OnClickRBWar");
		// The click opens the chair whose seat holds the player's uid.
		int chair = TestGame.Live<RBWarControler>().PlayerSeats.FindIndex(s => s.UID == p.Uid);
		game.Do("click RBWarControler.OnClickPlayerSeat " + chair);
		game.Until(() => TestGame.Live<RBWarPlayerInfo>() != null);
		Assert.Equal("ID:" + p.Uid, TestGame.Live<RBWarPlayerInfo>().UIDText.text);
		game.Do("click RBWarControler.OnNoSeatPlayerButtonClicked");
		game.Until(() => TestGame.Live<RBWarPlayerList>() != null);
	}

	[Fact]
	public void RB6_RB7_ChatRulesAndExit()
	{
		using var game = new TestGame();
		Enter<RBWarControler>(game, "OnClickRBWar");
		game.Do("click RBWarControler.OnChatButtonClicked");
		game.Until(() => TestGame.Live<RBWarChatDialog>().DropdownList.options.Count > 0);
		string phrase = TestGame.Live<RBWarChatDialog>().DropdownList.captionText.text;
		game.Do("click RBWarChatDialog.OnSendButtonClicked");
		game.Until(() => Shows(phrase));
		// Opened again, the dialog lists each phrase once.
		game.Do("click RBWarControler.OnChatButtonClicked").Do("wait 1");
		Assert.Equal(Global.Instance.MiniGamePhrase.Count, TestGame.Live<RBWarChatDialog>().DropdownList.options.Count);
		game.Do("click RBWarControler.OnQuestionButtonClicked");
		// There is no wait here: the rule object must already exist when the click command
		// returns.
		Assert.NotNull(GameObject.Find("RBWarRule"));
		game.Do("click RBWarControler.Exit");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	// ---- center war ----

	[Fact]
	public void CW1_CW2_CW3_AChipGoesIntoThePotTheBalancePaysItAndTheDailyRankListsThePlayer()
	{
		using var game = new TestGame();
		var p = Enter<CenterWarControler>(game, "OnClickCenterWar");
		var control = TestGame.Live<CenterWarControler>();
		game.Until(() => control.MultiButtons[0].IsEnable);
		game.Do("click CenterWarControler.OnChipButtonClicked 0");
		// "1万" is the 10000 in the pot, and the player's gold reads "0" because the chip took all
		// of it.
		game.Until(() => control.ResourceBox.MoneyText.text == "1万" && control.PlayerInfoControler.GoldText.text == "0");
		// The only stake takes the whole pot.
		game.Until(() => p.Gold == 10000 && control.PlayerInfoControler.GoldText.text == "1万");
		// The day's rank: the player, his pot less his stake.
		game.Do("click CenterWarControler.OnRankButtonClicked");
		game.Until(() => TestGame.Live<CenterWarRank>() != null && TestGame.Rows(TestGame.Live<CenterWarRank>().ListBox).Contains("\"" + p.Nickname + "\""));
		// The row's reward is the pot less the stake: 10000 − 10000 = 0.
		Assert.Contains("RewardMoneyText [Text] \"0\"", TestGame.Rows(TestGame.Live<CenterWarRank>().ListBox));
	}

	[Fact]
	public void CW4_CW5_OnlinePlayersAndRecord()
	{
		using var game = new TestGame();
		var p = Enter<CenterWarControler>(game, "OnClickCenterWar");
		var control = TestGame.Live<CenterWarControler>();
		game.Until(() => control.MultiButtons[0].IsEnable);
		game.Do("click CenterWarControler.OnChipButtonClicked 0");
		// The online players' row: the player, with the gold left after his chip.
		game.Do("click CenterWarControler.OnLinePlayerButtonClicked");
		game.Until(() => Shows("当前玩家人数:1") && TestGame.Rows(TestGame.Live<CenterWarOnLinePlayers>().ListBox).Contains("\"" + p.Nickname + "\""));
		Assert.Contains("GoldText [Text] \"0\"", TestGame.Rows(TestGame.Live<CenterWarOnLinePlayers>().ListBox));
		// The record's newest round: the player won his 1万 pot.
		game.Until(() => p.Gold == 10000);
		game.Do("click CenterWarControler.OnRewardRecordButtonClicked");
		game.Until(() => TestGame.Live<RewardRecord>() != null && TestGame.Live<RewardRecord>().ListBox.Items.Count > 0);
		var row = TestGame.Live<RewardRecord>().ListBox.Items[0].GetComponent<RewardRecordItem>();
		Assert.Equal(p.Nickname, row.NickNameText.text);
		Assert.Equal("1万", row.CoinText.text);
	}

	[Fact]
	public void CW6_CW7_ChatRuleAndReturn()
	{
		using var game = new TestGame();
		Enter<CenterWarControler>(game, "OnClickCenterWar");
		game.Do("click CenterWarControler.OnChatButtonClicked");
		game.Until(() => TestGame.Live<CenterWarChat>() != null);
		game.Do("wait 1");
		game.Do("click CenterWarChat.OnSendButtonClicked");
		game.Until(() => TestGame.Live<BullFightChatPopup>() != null);
		game.Do("click CenterWarControler.OnRuleButtonClicked");
		game.Until(() => Shows("Center war rules"));
		game.Do("click CenterWarControler.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
	}

	// ---- fruit machine ----

	static FruitMachineController Spin(TestGame game, GameServer.Player p)
	{
		var control = TestGame.Live<FruitMachineController>();
		game.Until(() => control.ChangeMultiButton.GetComponent<Image>().sprite != null);
		// Each bet click adds one unit of 10 on item 0, so two clicks show "2" and the spin
		// charges 20.
		game.Do("click FruitMachineController.OnBetButtonClick 0");
		game.Do("click FruitMachineController.OnBetButtonClick 0");
		Assert.Equal("2", control.BetItems[0].NumberTexts[0].text);
		game.Do("click FruitMachineController.OnClickGameStart false");
		game.Until(() => p.Gold != 10000);
		return control;
	}

	[Fact]
	public void FM1_FM2_FM3_ASpinChargesTheBetsAndShowsTheWin()
	{
		using var game = new TestGame();
		var p = Enter<FruitMachineController>(game, "OnClickFruitMachine");
		var control = Spin(game, p);
		long win = p.FruitWin;
		// A win of 50 gives 10000 − 20 + 50 = 10030.
		Assert.Equal(10000 - 20 + win, p.Gold);
		// NumberTexts[0] holds the win's last digit, so a win of 150 must show "0".
		game.Until(() => control.RewardMoney.NumberTexts[0].text == (win % 10).ToString(), 20);
		game.Until(() => control.Historys.Count == 1, 20);
		game.Do("click FruitMachineController.OnOpenHistoryClick");
		// The history's row: the spin's bet of 20 and what it paid less the bet.
		game.Until(() => TestGame.Live<FruitHistory>() != null && TestGame.Rows(TestGame.Live<FruitHistory>().ListBox).Contains("Bet [Text] \"20\""));
		// RealWin is the win less the 20 bet: a win of 50 shows 30, and a spin that pays nothing
		// shows −20.
		Assert.Contains("RealWin [Text] \"" + (win - 20) + "\"", TestGame.Rows(TestGame.Live<FruitHistory>().ListBox));
	}

	[Fact]
	public void FM4_FM5_AWinIsGuessedOnAndCollected()
	{
		using var game = new TestGame();
		var p = Enter<FruitMachineController>(game, "OnClickFruitMachine");
		var control = Spin(game, p);
		// Spins until one pays (the marquee stops where the server's draw says).
		for (int i = 0; i < 30 && p.FruitWin == 0; i++)
		{
			// Before each pair of start clicks, the button must show NormalStartSprite0. At most
			// 30 further spins are tried while FruitWin stays 0.
			game.Until(() => control.StartButton.GetComponent<Image>().sprite.name == "NormalStartSprite0", 20);
			long gold = p.Gold;
			game.Do("click FruitMachineController.OnClickGameStart false");
			game.Do("click FruitMachineController.OnClickGameStart false");
			game.Until(() => p.Gold != gold, 5);
		}
		Assert.True(p.FruitWin > 0);
		game.Until(() => control.State == FruitMachineController.GameState.Complete);
		long before = p.Gold, stake = p.FruitWin;
		game.Do("click FruitMachineController.Go2CheckCompare true");
		game.Until(() => control.LuckNunWin.activeSelf || control.LuckNunLoss.activeSelf);
		// The guess stakes the whole win. With 10030 before and a win of 50, a right guess leaves
		// 10080 and a wrong one leaves 9980.
		Assert.Equal(control.LuckNunWin.activeSelf ? before + stake : before - stake, p.Gold);
		game.Do("click FruitMachineController.OnMove2SelfMoney");
		game.Do("click FruitMachineController.OnQuitButtonClick");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
		// Back in the lobby, the gold text must match the server's gold as a plain number.
		game.Until(() => TestGame.Live<MainPageControler>().GoldText.text == p.Gold.ToString());
	}

	[Fact]
	public void FM6_TheRulesShowTheRuleImageTheCdnServes()
	{
		using var game = new TestGame();
		Enter<FruitMachineController>(game, "OnClickFruitMachine");
		game.Do("click FruitMachineController.OnRuleClick");
		var image = TestGame.Live<FruitMachineRule>().RuleImage;
		var served = System.IO.File.ReadAllBytes(System.IO.Path.Combine(TestGame.Server.Settings.DataFolder, "cdn", "guizeneirong.bytes"));
		// Only the length of the image's bytes is compared with the served file. WebpBytes is null
		// until they arrive, and the ?. keeps the poll from throwing meanwhile.
		game.Until(() => image.GetComponent<WebpImage>().WebpBytes?.Length == served.Length);
		// Once loaded, the rule image must be fully opaque.
		Assert.Equal(1f, image.color.a);
	}
}
