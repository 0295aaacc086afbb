// The table overlays (G12-G14: Lottery, CenterWar, FruitMachine at the fishing table, through the table. routes), the
// quick-pay dialogs (D1-D3) and the side games' recharge buttons, on the live scenes against the server stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlayAndPayTests : System.IDisposable
{
	public void Dispose()
	{
		Global.Instance.UID = 0;
	}

	static OverlayAndPayTests()
	{
		var s = TestGame.Server.Settings;
		s.WarBetMs = 2500;
		s.WarBalanceMs = 2000;
		s.LotteryRoundMs = 4000;
	}

	/// <summary>A new guest in the lobby enters the novice room and sits at the table.</summary>
	static GameServer.Player Sit(TestGame game)
	{
		Global.Instance.TableConfig = null;
		var player = game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		game.Do("click MainPageControler.EnterRoom 1");
		game.Until(() => TestGame.Live<GameControler>() != null && GameControler.Instance.Me != null);
		return player;
	}

	/// <summary>The gold figure on the player's own seat.</summary>
	static string Gold()
	{
		return GameControler.Instance.Me._board.GoldText.text;
	}

	[Fact]
	public void G12_TheLotteryOpensAtTheTableAndABetLowersTheSeatsGold()
	{
		using var game = new TestGame();
		var p = Sit(game);
		long gold = p.Gold;
		game.Do("click GameControler.OnLotteryButtonClick");
		game.Until(() => TestGame.Live<Lottery>() != null);
		game.Do("wait 0.5");
		game.Do("click Lottery.OnBetButtonClicked 2");
		game.Until(() => p.Gold < gold);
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
		game.Do("click FruitMachineController.OnClickGameStart false");
		game.Until(() => p.Gold != gold);
		Assert.Equal(gold - 10 + p.FruitWin, p.Gold);
		game.Until(() => Gold() == p.Gold.ToString());
	}
}
