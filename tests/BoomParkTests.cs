using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoomParkTests
{
	readonly GameServer.Settings _s = TestGame.Server.Settings;

	public BoomParkTests()
	{
		_s.FishWaveMs = 400;
		_s.BombCoolDownMs = 200;
	}

	static GameServer.Player Lobby(TestGame game)
	{
		Global.Instance.TableConfig = null;
		var me = game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		return me;
	}

	/// <summary>A new guest with the given gold (and bag bombs of type 1) enters the park from the lobby's entrance.</summary>
	static GameServer.Player Park(TestGame game, long gold, int bombs = 0)
	{
		var me = Lobby(game);
		lock (TestGame.Server.Lock)
		{
			me.Gold = gold;
			me.Bag[237] = bombs;
		}
		game.Do("click MainPageControler.Go2BoomHappyGameRoom");
		game.Until(() => GameControler.Instance is BoomParkControler && GameControler.Instance.Me != null);
		return me;
	}

	static InfoBoard Board { get { return GameControler.Instance.Me._board; } }

	/// <summary>Touches a fish near the middle (the park throws the current bomb at it) until the server has a bomb.</summary>
	static bool Bombed(TestGame game, GameServer.Player me, Func<Fish, bool> which = null)
	{
		if (me.BombTime > 0)
			return true;
		TouchFish(game, which);
		return false;
	}

	static void TouchFish(TestGame game, Func<Fish, bool> which = null)
	{
		var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Mathf.Abs(f.transform.position.x) < 400 && Mathf.Abs(f.transform.position.y) < 250 && (which == null || which(f)));
		if (fish == null)
			return;
		game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y);
		game.Do("wait 0.1");
	}

	[Fact]
	public void M4_TheLobbysRulesAndBoomParkEntranceOpenTheRulesAndTheParkTable()
	{
		using var game = new TestGame();
		Lobby(game);
		game.Do("click MainPageControler.OnBombGoldRuleButtonClick");
		game.Until(() => TestGame.Live<BombGoldRule>() != null && TestGame.Live<BombGoldRule>().Content.text == "Gold-Finger rules (stand-in text).");
		game.Do("click BombGoldRule.Close");
		game.Do("click MainPageControler.Go2BoomHappyGameRoom");
		game.Until(() => GameControler.Instance is BoomParkControler && GameControler.Instance.Me != null);
		// The seat shows the first bomb's price and no bag bombs; the park's rules show the bomb text.
		Assert.Equal("10000", GameControler.Instance.Me.LevelText.text);
		Assert.Contains("BombBulletText [Text] \"0\"", game.Show("GameControler"));
		game.Do("click BoomParkControler.OnShowRuleClick");
		game.Until(() => TestGame.Live<BombGoldRule>() != null && TestGame.Live<BombGoldRule>().Content.text == "Boom-park rules (stand-in text).");
	}

	[Fact]
	public void BP1_ABombOfTheNextTypeAtAFishCostsItsGoldAndKnocksOutCoins()
	{
		using var game = new TestGame();
		var me = Park(game, 100000);
		game.Do("click Cannon.OnChangeCannonTypeClick 1");
		game.Until(() => GameControler.Instance.Me.LevelText.text == "50000");
		game.Until(() => Bombed(game, me), 10);
		// The bomb's gold is paid and the fish knocks out gold × its multiplier / 10; the seat shows the gold after the bomb.
		Assert.True(me.Gold > 50000);
		game.Until(() => Board.GoldText.text == me.Gold.ToString());
		game.Until(() => TestGame.Live<Score>() != null);
	}

	[Fact]
	public void BagBombsGoBeforeGold()
	{
		using var game = new TestGame();
		var me = Park(game, 20000, 2);
		game.Until(() => Board.BombBulletText.text == "2");
		game.Until(() => Bombed(game, me), 10);
		game.Until(() => Board.BombBulletText.text == "1");
		Assert.Equal(1, me.Bag[237]);
		Assert.True(me.Gold >= 20000);
	}

	[Fact]
	public void TooLittleGoldForTheBombTakesTheSeatDownToABombItCanPay()
	{
		using var game = new TestGame();
		var me = Park(game, 60000);
		game.Do("click Cannon.OnChangeCannonTypeClick 1");
		game.Do("click Cannon.OnChangeCannonTypeClick 1");
		game.Until(() => GameControler.Instance.Me.LevelText.text == "100000");
		// No bomb is thrown: the client steps down to the 50000 bomb instead.
		game.Until(() =>
		{
			if (GameControler.Instance.Me.LevelText.text == "50000")
				return true;
			TouchFish(game);
			return false;
		}, 10);
		Assert.Equal(2, me.BombType);
		Assert.Equal(60000, me.Gold);
	}

	[Fact]
	public void ABombInTheCooldownIsHeldBack()
	{
		using var game = new TestGame();
		_s.BombCoolDownMs = 1000;
		var me = Park(game, 100000);
		// Frames at about the pace of the clock, so the fish the server bombs still swim on the screen.
		Player.SleepMs = 30;
		var park = (BoomParkControler)GameControler.Instance;
		game.Until(() => Bombed(game, me), 10);
		long time = me.BombTime;
		// The server's cooldown holds the park's bomb lock: a touch on a fish in it throws nothing.
		TouchFish(game);
		Assert.True(park.IsProcess);
		Assert.Equal(time, me.BombTime);
		// Once the cooldown is over, the lock lets the next bomb go.
		game.Until(() => !park.IsProcess);
		game.Until(() => { TouchFish(game); return me.BombTime > time; }, 10);
	}

	[Fact]
	public void BP2_TheHappyGiftPackShowsTwoPacksAndBuyingOneOrdersIt()
	{
		using var game = new TestGame();
		Park(game, 10000);
		game.Do("click BoomParkControler.OnHappyGiftClick");
		game.Until(() => TestGame.Live<HappyGift>() != null && TestGame.Live<HappyGift>().NowPrice[1].text == "30");
		Assert.Equal("¥12", TestGame.Live<HappyGift>().OldPrice[0].text);
		game.Do("click HappyGift.Go2BuyGiftClick 85");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void BP3_TheWorldBossComesAndABombThatEmptiesItsPoolKillsItForItsMultiplier()
	{
		using var game = new TestGame();
		_s.BossComeMs = 300;
		_s.BossLiveMs = 20000;
		_s.BossPool = 10000;
		// No other fish to catch the touch before the boss does.
		_s.FishPerWave = 0;
		var me = Park(game, 10000);
		game.Until(() => FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
		game.Until(() => Bombed(game, me, f => f is BombBossFish), 10);
		// The bomb's 10000 empties the pool: the boss pays 10000 × 20 and swims off.
		Assert.Equal(200000, me.Gold);
		game.Until(() => TestGame.Live<BombBossMulti>() != null);
		game.Until(() => Board.GoldText.text == "200000");
		game.Until(() => !FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
	}

	[Fact]
	public void TheWorldBossLeavesWhenItsTimeIsUp()
	{
		using var game = new TestGame();
		_s.BossComeMs = 300;
		_s.BossLiveMs = 500;
		Park(game, 10000);
		game.Until(() => FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
		game.Until(() => !FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
	}

	[Fact]
	public void ABulletOnTheWorldBossTakesItsMultipleOffThePool()
	{
		using var game = new TestGame();
		_s.BossComeMs = 300;
		_s.BossLiveMs = 20000;
		_s.BossPool = 1;
		var me = Park(game, 10000);
		game.Until(() => FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
		var boss = FishFactory.Instance.FishPool.Values.First(f => f is BombBossFish);
		GameControler.Instance.QueryWorldBossFishLiveOrDie(1, boss.FishID, 0, 100);
		game.Until(() => !FishFactory.Instance.FishPool.Values.Any(f => f is BombBossFish), 10);
		Assert.Equal(10000 + 20 * GameServer.TableRoutes.Multi[me.CurrentEnergy], me.Gold);
	}
}
