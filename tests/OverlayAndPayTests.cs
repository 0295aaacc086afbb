// The table overlays (G12-G14: Lottery, CenterWar, FruitMachine at the fishing table, through the table. routes), the
// quick-pay dialogs (D1, D2) and the side games' recharge buttons, on the live scenes against the server stand-in.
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

	public OverlayAndPayTests()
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
	public void D1_ShortOfGoldAChipOpensTheQuickPayWhoseButtonOrdersIt()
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
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void D2_BelowTheCasinosVipLevelTheLotteryButtonOffersVipAndItsButtonOpensTheShop()
	{
		TestGame.Server.Settings.MiniEnterVip = 1;
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnLotteryButtonClick");
		game.Until(() => TestGame.Live<VIPQuickPay>() != null);
		Assert.Null(TestGame.Live<Lottery>());
		game.Do("click VIPQuickPay.OnVIPPayButtonClicked");
		game.Until(() => TestGame.Live<Shop>() != null && TestGame.Live<VIPQuickPay>() == null);
	}

	[Fact]
	public void CW7_TheOverlaysRechargeShowsTheDiscountPacks()
	{
		using var game = new TestGame();
		var p = Sit(game);
		War(game, p, 20000);
		game.Do("click CenterWarControler.OnRechargeButtonClicked");
		game.Until(() => TestGame.Live<PreferentialRechargeItem>() != null);
		Assert.Equal("15万金币", TestGame.Live<PreferentialRechargeItem>().GoldCountText.text);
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
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void RB8_TheRedBlackWarsRechargeShowsTheDiscountPacks()
	{
		using var game = new TestGame();
		var p = game.EnterLobby();
		game.Until(() => TestGame.Server.SessionOf(p.Uid) != null);
		game.Do("click MainPageControler.OnClickRBWar");
		game.Until(() => TestGame.Live<RBWarControler>() != null);
		game.Do("click RBWarControler.OnRechargeButtonClicked");
		game.Until(() => TestGame.Live<PreferentialRechargeItem>() != null);
		Assert.Equal("15万金币", TestGame.Live<PreferentialRechargeItem>().GoldCountText.text);
	}
}
