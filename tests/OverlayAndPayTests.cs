// The table overlays (G12-G14: Lottery, CenterWar, FruitMachine at the fishing table, through the table. routes), the
// quick-pay dialogs (D1, D2; D3 PayWay is opened by nothing in src) and the side games' recharge buttons, on the live scenes against the server stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlayAndPayTests : System.IDisposable
{
	GameServer.Player seated;

	// The seat is freed at once (the server clears a gone player's seat only on the table's next wave), so the
	// next test at the table sits at chair 0.
	public void Dispose()
	{
		Global.Instance.UID = 0;
		if (seated != null)
			lock (TestGame.Server.Lock)
				GameServer.TableRoutes.Leave(TestGame.Server, seated);
	}

	static OverlayAndPayTests()
	{
		var s = TestGame.Server.Settings;
		s.WarBetMs = 2500;
		s.WarBalanceMs = 2000;
		s.LotteryRoundMs = 4000;
	}

	/// <summary>A new guest in the lobby enters the novice room and sits at the table.</summary>
	GameServer.Player Sit(TestGame game)
	{
		Global.Instance.TableConfig = null;
		var player = game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		game.Do("click MainPageControler.EnterRoom 1");
		game.Until(() => TestGame.Live<GameControler>() != null && GameControler.Instance.Me != null);
		return seated = player;
	}

	/// <summary>The gold figure on the player's own seat.</summary>
	static string Gold()
	{
		return GameControler.Instance.Me._board.GoldText.text;
	}

	[Fact]
	public void G12_TheLotteryAtTheTableTakesTheBetsAndTheDrawPaysTheSeat()
	{
		using var game = new TestGame();
		var p = Sit(game);
		game.Do("click GameControler.OnLotteryButtonClick");
		game.Until(() => TestGame.Live<Lottery>() != null);
		var lottery = TestGame.Live<Lottery>();
		// A bet on each target not yet bet this round, until a draw pays one.
		game.Until(() =>
		{
			int free = lottery.DisplayNumbers.FindIndex(n => n.Number == 0);
			if (p.LotteryWin == 0 && free >= 0 && p.Gold >= 1000)
				game.Do("click Lottery.OnBetButtonClicked " + free);
			return p.LotteryWin > 0;
		});
		game.Until(() => Gold() == p.Gold.ToString());
	}

	[Fact]
	public void G13_CenterWarOpensAtTheTableAndTakesAChip()
	{
		using var game = new TestGame();
		var p = Sit(game);
		game.Do("click GameControler.OnCenterWarButtonClicked");
		game.Until(() => TestGame.Live<CenterWarControler>() != null);
		var control = TestGame.Live<CenterWarControler>();
		game.Until(() => control.MultiButtons[0].IsEnable, 10);
		game.Do("click CenterWarControler.OnChipButtonClicked 0");
		game.Until(() => control.ResourceBox.MoneyText.text == "1万");
		game.Until(() => Gold() == p.Gold.ToString());
		game.Do("click CenterWarControler.OnReturnButtonClicked");
		game.Until(() => TestGame.Live<CenterWarControler>() == null);
		Assert.NotNull(GameControler.Instance);
	}

	[Fact]
	public void G14_TheFruitMachineOpensAtTheTableAndSpins()
	{
		using var game = new TestGame();
		var p = Sit(game);
		long gold = p.Gold;
		game.Do("click GameControler.OnFruite777ButtonClicked");
		game.Until(() => TestGame.Live<FruitMachineController>() != null);
		var control = TestGame.Live<FruitMachineController>();
		game.Until(() => control.ChangeMultiButton.GetComponent<Image>().sprite != null);
		game.Do("click FruitMachineController.OnBetButtonClick 0");
		// The marquee stops on light 4 (symbol 0 at 5 times): one unit of 10 pays 50.
		var draw = GameServer.FruitMachineRoutes.Light;
		GameServer.FruitMachineRoutes.Light = () => 4;
		try
		{
			game.Do("click FruitMachineController.OnClickGameStart false");
			game.Until(() => p.Gold != gold);
		}
		finally { GameServer.FruitMachineRoutes.Light = draw; }
		Assert.Equal(gold - 10 + 50, p.Gold);
		game.Until(() => Gold() == p.Gold.ToString());
	}

	static string Box()
	{
		var box = Object.FindObjectsOfType(typeof(MessageBox)).OfType<MessageBox>().LastOrDefault(b => b.gameObject.activeInHierarchy);
		return box == null ? null : box.MessageText.text;
	}

	/// <summary>The CenterWar overlay at the table; the server's gold set to this much.</summary>
	static CenterWarControler War(TestGame game, GameServer.Player p, long gold)
	{
		lock (TestGame.Server.Lock)
			p.Gold = gold;
		game.Do("click GameControler.OnCenterWarButtonClicked");
		game.Until(() => TestGame.Live<CenterWarControler>() != null);
		return TestGame.Live<CenterWarControler>();
	}

	[Fact]
	public void D1_ShortOfGoldAChipOpensTheQuickPayWhoseUnpaidOrderGrantsNothing()
	{
		using var game = new TestGame();
		var p = Sit(game);
		// The seat still shows 10000: the chip lights, the server answers FA_MONEY_TOO_LESS and the quick pay opens.
		var control = War(game, p, 5000);
		game.Until(() => control.MultiButtons[0].IsEnable);
		game.Until(() =>
		{
			game.Do("click CenterWarControler.OnChipButtonClicked 0");
			game.Do("wait 0.3");
			return TestGame.Live<GoldQuickPay>() != null;
		}, 10);
		Assert.Equal("80000", TestGame.Live<GoldQuickPay>().BottomGoldText.text);
		game.Do("click GoldQuickPay.OnQuickPayButtonClick");
		game.Do("click PayWay.OnClick 1");
		game.Until(() => Box() == Word.PayUnCompleted);
		Assert.Equal(5000, p.Gold);
	}

	[Fact]
	public void D2_BelowTheCasinosVipLevelTheLotteryButtonOffersVipAndItsButtonOpensTheShop()
	{
		TestGame.Server.Settings.MiniEnterVip = 1;
		try
		{
			using var game = new TestGame();
			Sit(game);
			game.Do("click GameControler.OnLotteryButtonClick");
			game.Until(() => TestGame.Live<VIPQuickPay>() != null);
			Assert.Null(TestGame.Live<Lottery>());
			game.Do("click VIPQuickPay.OnVIPPayButtonClicked");
			game.Until(() => TestGame.Live<Shop>() != null && TestGame.Live<VIPQuickPay>() == null);
		}
		finally { TestGame.Server.Settings.MiniEnterVip = 0; }
	}

	[Fact]
	public void CW7_TheOverlaysRechargeShowsTheDiscountPacksAndAnUnpaidOrderGrantsNothing()
	{
		using var game = new TestGame();
		var p = Sit(game);
		War(game, p, 20000);
		game.Do("click CenterWarControler.OnRechargeButtonClicked");
		game.Until(() => TestGame.Live<PreferentialRechargeItem>() != null);
		game.Do("click PreferentialRechargeItem.OnPayButtonClicked");
		game.Do("click PayWay.OnClick 1");
		game.Until(() => Box() == Word.PayUnCompleted);
		Assert.Equal(20000, p.Gold);
	}

	[Fact]
	public void LT5_TheLotterysRechargeAtTheTableOpensTheShop()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnLotteryButtonClick");
		game.Until(() => TestGame.Live<Lottery>() != null);
		game.Do("click Lottery.OnReChargeButtonClick");
		game.Until(() => TestGame.Live<PreferentialRecharge>() != null);
		game.Do("click PreferentialRecharge.Close");
		game.Until(() => TestGame.Live<Good>() != null);
		game.Do("click Good.OnClicked");
		game.Do("click PayWay.OnClick 1");
		game.Until(() => Box() == Word.PayUnCompleted);
	}

	/// <summary>Each side game's recharge button, entered from the lobby: the discount packs, and an unpaid order grants nothing.</summary>
	[Theory]
	[InlineData("OnClickWaterSlotMachine", "WaterSlotControler.OnRechargeButtonClick")]
	[InlineData("OnClickSlotMachine", "SlotMachineControl.OnReChargeButtonClicked")]
	[InlineData("OnClickRBWar", "RBWarControler.OnRechargeButtonClicked")]
	public void SideGameRechargeShowsTheDiscountPacksAndAnUnpaidOrderGrantsNothing(string lobbyButton, string recharge)
	{
		using var game = new TestGame();
		var p = game.EnterLobby();
		game.Until(() => TestGame.Server.SessionOf(p.Uid) != null);
		long gold = p.Gold;
		game.Do("click MainPageControler." + lobbyButton);
		game.Do("wait 2");
		game.Do("click " + recharge);
		game.Until(() => TestGame.Live<PreferentialRechargeItem>() != null);
		game.Do("click PreferentialRechargeItem.OnPayButtonClicked");
		game.Do("click PayWay.OnClick 1");
		game.Until(() => Box() == Word.PayUnCompleted);
		Assert.Equal(gold, p.Gold);
	}
}
