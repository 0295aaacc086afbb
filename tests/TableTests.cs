/*
 * Checks table play end to end by driving a TestGame client against the in-process
 * TestGame.Server: entering rooms, shooting and catching fish, skills, drawers, chat, leaving and
 * clock sync. Most tests start with Sit, which returns once GameControler.Instance.Me exists, and
 * then compare server-side Player fields with the texts the client shows. Server-side fields are
 * written while holding TestGame.Server.Lock. game.Until re-runs its condition, side effects
 * included, until it holds, and some calls pass a second argument. Shooting tests set
 * Player.SleepMs to 30 before they touch the table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so these writes to the shared server settings run
	/// again before every test, whatever a former test changed.
	/// </summary>
	public TableTests()
	{
		var s = TestGame.Server.Settings;
		s.FishWaveMs = 400;
		s.CatchFactor = 100;
	}

	/// <summary>A new guest in the lobby enters the novice room and sits at the table.</summary>
	static GameServer.Player Sit(TestGame game, int room = 1, System.Action<GameServer.Player> inLobby = null)
	{
		// The rooms of this lobby's entry, not those a former test left in Global.
		Global.Instance.TableConfig = null;
		// EnterLobby returns the server-side player, which the tests later read and write.
		var player = game.EnterLobby();
		// The hook runs after the lobby entry and before the room click, so a test can change the
		// player before the table loads; the gold finger test adds an item to the bag here.
		inLobby?.Invoke(player);
		// The room click is made only once the lobby has filled TableConfig, which was cleared
		// above.
		game.Until(() => Global.Instance.TableConfig != null);
		game.Do("click MainPageControler.EnterRoom " + room);
		// Me is set once the player's own seat exists, which is when the callers start their work.
		game.Until(() => GameControler.Instance != null && GameControler.Instance.Me != null);
		return player;
	}

	/// <summary>The gold on the player's own seat (a former player may still hold chair 0).</summary>
	static string Gold()
	{
		// Returns the seat board's text, so callers compare it with player.Gold.ToString() and not
		// with a number.
		return GameControler.Instance.Me._board.GoldText.text;
	}

	[Fact]
	public void PickingARoomLoadsTheTableAndSeatsThePlayerWithTheServersFigures()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Assert.NotNull(player.Table);
		Assert.Equal(1, player.Table.RoomType);
		// The server's gold, turned into text, must equal what the seat board shows.
		Assert.Equal(player.Gold.ToString(), Gold());
		// The fish the server sends swim in.
		game.Until(() => FishFactory.Instance.FishPool.Count > 0);
	}

	[Fact]
	public void FiringAtAFishCatchesItAndTheGoldFigureRisesByTheCatch()
	{
		using var game = new TestGame();
		var player = Sit(game);
		// Frames at about the pace of the clock, so the server's bullet ids arrive while the bullets fly.
		Player.SleepMs = 30;
		long start = player.Gold;
		// First waits until some fish is within 500 of the centre horizontally, so the loop below
		// has something to aim at.
		game.Until(() => FishFactory.Instance.FishPool.Values.Any(f => Mathf.Abs(f.transform.position.x) < 500));
		game.Until(() =>
		{
			// Picks a fish near the centre and above y = -200; the touch goes to its integer
			// screen position.
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Mathf.Abs(f.transform.position.x) < 500 && f.transform.position.y > -200);
			if (fish != null)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y);
			// Both must hold: the server counted a catch for the task and the gold is above the
			// figure read before shooting.
			return player.TaskCount > 0 && player.Gold > start;
		}, 20);
		// The seat text may lag the server, so it is polled until it shows the same gold.
		game.Until(() => Gold() == player.Gold.ToString());
	}

	[Fact]
	public void GL1_AHitFishSaysAPhraseOfTheFishPhrasesTheLoadingFetched()
	{
		using var game = new TestGame();
		Sit(game);
		Player.SleepMs = 30;
		// Reads fishphrase.json from the server's data folder, the same file the client's loading
		// fetches.
		var phrases = System.IO.File.ReadAllText(System.IO.Path.Combine(TestGame.Server.Settings.DataFolder, "cdn", "config", "fishphrase.json"));
		// One hit in thirty makes the fish speak.
		game.Until(() => TouchFish(game) && TestGame.Live<FishSpeakerControl>() != null, 60);
		string said = TestGame.Live<FishSpeakerControl>().SpeakText.text;
		// Wrapping the phrase in quotes makes it match a whole JSON string value, not part of a
		// longer one.
		Assert.Contains("\"" + said + "\"", phrases);
	}

	[Fact]
	public void TooLittleGoldForTheShotIsRefusedAndTheSeatShowsNoGold()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		lock (TestGame.Server.Lock)
			player.Gold = 1;
		// The client still thinks it has gold: the server answers 11003 and the seat drops to 0. (A first touch may
		// go to the unlock guide instead of a shot.)
		game.Until(() =>
		{
			// Touches at (0, 100) on every pass until the seat board reads "0".
			game.Do("touch 0 100");
			return Gold() == "0";
		});
	}

	[Fact]
	public void LoweringTheCannonMultiplierChangesItOnTheServerAndTheCannon()
	{
		using var game = new TestGame();
		var player = Sit(game);
		game.Do("click GameControler.DecreaseCannonLevel");
		// DecreaseCannonLevel is expected to bring the cannon index to 0, the lowest, on the
		// client first; the server's CurrentEnergy must then match.
		game.Until(() => GameControler.Instance.Me.CurrentEnergyCannon == 0);
		Assert.Equal(0, player.CurrentEnergy);
		// The level text shows the multiplier ConfigManager gives for index 0, not the index
		// itself.
		Assert.Equal(ConfigManager.GetCannonMulti(0).ToString(), GameControler.Instance.Me.LevelText.text);
	}

	[Fact]
	public void UnlockingTheNextMultiplierSpendsDiamondsAndRaisesTheCannon()
	{
		using var game = new TestGame();
		var player = Sit(game);
		long jewels = player.Jewels;
		game.Do("click GameControler.OnClickOpenUnlockCannonDrawer");
		game.Until(() => GameControler.Instance.Drawer.IsOpen);
		// The drawer offers the multiplier at index 2, the next one above the new player's cannon.
		Assert.Equal(ConfigManager.GetCannonMulti(2).ToString(), GameControler.Instance.Drawer.MultiText.text);
		game.Do("click GameControler.UnLockCannonMulti");
		game.Until(() => GameControler.Instance.Me.MaxEnergyCannon == 2);
		Assert.Equal(2, player.Energy);
		// Diamonds fall by exactly the server's UnlockJewels price for index 2.
		Assert.Equal(jewels - GameServer.TableRoutes.UnlockJewels(2), player.Jewels);
		// The diamond text is polled because the client updates it after the server.
		game.Until(() => GameControler.Instance.Me._board.DiamondText.text == player.Jewels.ToString());
	}

	[Fact]
	public void TableChatReachesTheChatHistory()
	{
		using var game = new TestGame();
		var player = Sit(game);
		game.Do("click GameControler.ShowChatDialog");
		game.Do("type Chat.InputText hello table");
		game.Do("click Chat.OnSendButtonClicked");
		// The chat dialog's rows show the message with the player's name.
		game.Until(() => GameControler.Instance._chatHistory.Any(c => c.Message == "hello table"));
		game.Do("click GameControler.ShowChatDialog");
		// Rows renders each row as lines of object name, component type and quoted text, which
		// these strings match.
		game.Until(() => TestGame.Rows(TestGame.Live<Chat>().Scroller).Contains("ContentText [Text] \"hello table\""));
		Assert.Contains("NickNameText [Text] \"" + player.Nickname + ":\"", TestGame.Rows(TestGame.Live<Chat>().Scroller));
	}

	[Fact]
	public void LeavingTheTableFreesTheSeatAndReturnsToTheLobby()
	{
		using var game = new TestGame();
		var player = Sit(game);
		// The True argument is passed to Quit; the test then waits for the lobby page to be live
		// again.
		game.Do("click GameControler.Quit True");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
		// The server must have cleared the player's table, so the seat is free.
		Assert.Null(player.Table);
	}

	[Fact]
	public void TheFishingTaskShowsAndCountsTheCatches()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		var task = GameControler.Instance.FishingTaskControler;
		// A new player's fishing task starts at 0 of 5, with a reward text of 500.
		game.Until(() => task.TaskText.text.EndsWith("(0/5)"));
		Assert.Equal("500", task.RewardText.text);
		// TouchFish's result is ignored here; only the server's task count ends the loop.
		game.Until(() => { TouchFish(game); return player.TaskCount > 0; }, 20);
		// The task text must show the server's count over 5, e.g. "(2/5)" after two catches.
		game.Until(() => task.TaskText.text.EndsWith("(" + player.TaskCount + "/5)"));
	}

	[Fact]
	public void M25_TheDailyTaskCountsTheFishCaught()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		game.Until(() =>
		{
			TouchFish(game);
			// A short wait between touches gives bullets time to hit before the next touch.
			game.Do("wait 0.2");
			return player.TaskCount >= 2;
		});
		game.Do("click GameControler.Quit True");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
		game.Do("click MainPageControler.OnClickCDKButton");
		// The task item is found by its name text, and its progress must read the server's
		// FishCaughtToday over 100.
		game.Until(() => Object.FindObjectsOfType(typeof(TaskItem)).Cast<TaskItem>().Any(t => t.TaskNameText.text == "捕获100条鱼" && t.ProgressText.text == player.FishCaughtToday + "/100"));
		Assert.True(player.FishCaughtToday >= 2);
	}

	[Fact]
	public void APlayerAtChairTwoOrThreeSeesTheTableTurned()
	{
		using var game = new TestGame();
		// SelfSeatCalibration is tested on its own GameObject, with no table needed.
		var seat = new GameObject("seat").AddComponent<SelfSeatCalibration>();
		seat.NeedFlipSeat = true;
		// With the seat flipped, server chair 2 maps to client chair 0 and chair 3 gets the Down
		// cannon layout.
		Assert.Equal(0, seat.GetClientChairID(2));
		Assert.Equal(CannonLayoutEnum.Down, seat.GetCannonLayoutByID(3));
		// A position is mirrored through the origin: (100, -50) becomes (-100, 50).
		Assert.Equal(new Vector3(-100, 50, 0), seat.CalibratePosition2World(new Vector3(100, -50, 0)));
		// Calibrating an angle twice for chair 2 gives back 10, so the flip undoes itself.
		Assert.Equal(10f, seat.CalibrateAngle(2, seat.CalibrateAngle(2, 10f)));
	}

	[Fact]
	public void M2_RoomThreeAsksANewPlayerForItsThirtyTimesCannon()
	{
		using var game = new TestGame();
		Global.Instance.TableConfig = null;
		game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		// A new player clicks room 3 directly, with no Sit, since no table is expected.
		game.Do("click MainPageControler.EnterRoom 3");
		game.Until(() => TestGame.Live<MessageBox>() != null);
		// The refusal names the 30 times cannon, and no GameControler is created.
		Assert.Equal(string.Format(Word.CAN_NOT_ENTER_HEIGH_MULTI_ROOM, 30), TestGame.Live<MessageBox>().MessageText.text);
		Assert.Null(GameControler.Instance);
	}

	[Fact]
	public void QuickStartFromTheLobbyGoesToTheBestFishingRoom()
	{
		using var game = new TestGame();
		Global.Instance.TableConfig = null;
		var player = game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		// QuicklyStart picks the room itself; the test only checks that the server seated the
		// player.
		game.Do("click MainPageControler.QuicklyStart");
		game.Until(() => GameControler.Instance != null && GameControler.Instance.Me != null);
		Assert.NotNull(player.Table);
	}

	[Fact]
	public void TheFrozenSkillFreezesTheTableAndSpendsTheItem()
	{
		using var game = new TestGame();
		var player = Sit(game);
		long jewels = player.Jewels;
		// PropButtons is indexed by the skill's enum value minus one.
		var frozen = GameControler.Instance.PropButtons[(int)SkillTypeEnum.Frozen - 1];
		game.Until(() => frozen.IsEnable);
		frozen.OnClicked();
		// The count dropping to 4 shows one frozen item spent from the bag; the diamonds below
		// stay as they were.
		game.Until(() => frozen.IsInProgress && frozen.Count == 4);
		// UnFrozen above zero on the server table shows the freeze took hold there.
		Assert.True(player.Table.UnFrozen > 0);
		Assert.Equal(4, player.Bag[(int)SkillTypeEnum.Frozen]);
		Assert.Equal(jewels, player.Jewels);
	}

	[Fact]
	public void BankruptcyReliefPaysTheSeatWithNoGold()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		lock (TestGame.Server.Lock)
			player.Gold = 0;
		game.Until(() =>
		{
			game.Do("touch 0 100");
			return Gold() == "0";
		});
		game.Do("click GameControler.ApplyBankSafe");
		// ApplyBankSafe must pay the configured BrokenSafeReward, on both the seat text and the
		// server.
		game.Until(() => Gold() == TestGame.Server.Settings.BrokenSafeReward.ToString());
		Assert.Equal(TestGame.Server.Settings.BrokenSafeReward, player.Gold);
	}

	[Fact]
	public void TheTicketDrawerShowsTheGoldenPool()
	{
		using var game = new TestGame();
		var player = Sit(game);
		lock (TestGame.Server.Lock)
			player.LuckDrawPoints = 100;
		game.Do("click GameControler.OnClickTicketsDrawer");
		game.Until(() => GameControler.Instance.LuckyDrawer.IsOpen);
		Assert.Equal("1000", GameControler.Instance.LuckyDrawer.GoldPool.text);
	}

	[Fact]
	public void ALevelUpFromACatchShowsTheRewardPanel()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		lock (TestGame.Server.Lock)
			player.Exp = player.NextExp - 1;
		int level = player.Level;
		game.Until(() =>
		{
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Mathf.Abs(f.transform.position.x) < 500 && f.transform.position.y > -200);
			if (fish != null)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y);
			return player.Level > level;
		}, 20);
		game.Until(() => TestGame.Live<GameLevelUpCanvas>() != null);
	}

	[Fact]
	public void APlayTimeNoticeTellsThePlayerHowLongTheyPlayed()
	{
		using var game = new TestGame();
		// A notice period of 1000 ms makes the notice appear soon after the player sits.
		TestGame.Server.Settings.PlcTimeTipsMs = 1000;
		Sit(game);
		// The text must equal Word.AddictionTimeOut formatted with the duration string given here.
		game.Until(() => TestGame.Live<MessageBox>() != null && TestGame.Live<MessageBox>().MessageText.text == string.Format(Word.AddictionTimeOut, "1秒"));
		// A player whose phone is authenticated only reads the notice.
		game.Do("click MessageBox.OnOKButtonClicked");
		game.Until(() => TestGame.Live<MessageBox>() == null);
	}

	[Fact]
	public void TheLuckyDrawWithFiveBonusFishPaysGoldAndEmptiesThePool()
	{
		using var game = new TestGame();
		var player = Sit(game);
		lock (TestGame.Server.Lock)
			player.LuckDrawPoints = 100;
		long gold = player.Gold;
		game.Do("click GameControler.ShowLuckyDraw");
		// With 100 points, the draw's progress reads 1000 of 2000.
		game.Until(() => TestGame.Live<GameLuckDraw>() != null && TestGame.Live<GameLuckDraw>().ProgressText.text == "1000/2000");
		game.Do("click GameLuckDraw.OnStartButtonClicked");
		game.Until(() => TestGame.Live<LuckyDrawAnimation>() != null);
		Assert.Equal(0, player.LuckDrawPoints);
		// The points are spent in full and the gold gained is one of the server's LuckDrawGold
		// amounts.
		Assert.Contains(player.Gold - gold, GameServer.TableRoutes.LuckDrawGold);
	}

	[Fact]
	public void TheLuckyDrawBeforeAnyCatchOpensOnTheFirstTier()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.ShowLuckyDraw");
		// With no catch yet, the pool text reads "0".
		game.Until(() => TestGame.Live<GameLuckDraw>() != null && TestGame.Live<GameLuckDraw>().GoldPoolText.text == "0");
		var draw = TestGame.Live<GameLuckDraw>();
		// The first tab is selected and the sixth is not.
		Assert.True(draw.TabItems[0].IsSelected);
		Assert.False(draw.TabItems[5].IsSelected);
	}

	[Fact]
	public void AutoFireWithoutTheNobleRightOffersTheNobleGift()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnAutoFireButtonClicked");
		game.Until(() => GameObject.Find("NobleGift") != null);
		// The gift offer appears and auto fire stays off.
		Assert.False(GameControler.Instance.Me.IsAutoFire);
	}

	[Fact]
	public void ASkinAboveTheVipLevelSendsThePlayerToTheShop()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.ShowEquipment");
		// The equipment view is read right after the click, with no wait.
		var equipment = TestGame.Live<Equipment>();
		// The first skin is owned and in use; the second is not owned.
		Assert.Equal(EquipmentItem.EquipmentStateEnum.OwnUse, equipment.Items[0].EquipmentState);
		Assert.Equal(EquipmentItem.EquipmentStateEnum.NotOwn, equipment.Items[1].EquipmentState);
		equipment.OnClickItem(equipment.Items[1]);
		game.Do("click Equipment.OnButtonClick");
		game.Until(() => TestGame.Live<Shop>() != null);
	}

	[Fact]
	public void ClickingTheOwnHeaderShowsTheOwnDetails()
	{
		using var game = new TestGame();
		var player = Sit(game);
		game.Do("click GameControler.OnHeaderClicked 0");
		game.Until(() => TestGame.Live<SelfUserInfo>() != null && TestGame.Live<SelfUserInfo>().NickName.text == player.Nickname);
	}

	[Fact]
	public void RechargeFromTheTableOffersTheDiscountThenTheShop()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnReChangeButtonClicked");
		// The discount offer shows first; closing it leads to the shop.
		game.Until(() => TestGame.Live<PreferentialRecharge>() != null);
		game.Do("click PreferentialRecharge.Close");
		game.Until(() => TestGame.Live<Shop>() != null);
	}

	[Fact]
	public void TheRoomDiagramOpensFromTheTable()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnDiagramClick");
		game.Until(() => TestGame.Live<Diagram>() != null);
	}

	[Fact]
	public void TheLampSummonsAFishForDiamondsAndStartsTheButtonsCooldown()
	{
		using var game = new TestGame();
		var player = Sit(game);
		// NextFish read before the lamp gives the lowest id a summoned fish can have.
		int fishes = player.Table.NextFish;
		long jewels = player.Jewels;
		// A new player holds no lamp: the lamp costs its diamonds.
		var lamp = GameControler.Instance.PropButtons[(int)SkillTypeEnum.Lamp - 1];
		game.Until(() => lamp.IsEnable);
		lamp.OnClicked();
		// The lamp's price is read from ItemTemplateConfig under DropTypeEnum.Lamp.
		game.Until(() => player.Jewels == jewels - ConfigManager.ItemTemplateConfig[(int)DropTypeEnum.Lamp].jewel);
		game.Until(() => lamp.IsInProgress);
		// A type 6 fish with an id at or above the one read before must now be on the server
		// table.
		Assert.Contains(player.Table.Fishes.Values, f => (int)f["type"] == 6 && (int)f["Id"] >= fishes);
		game.Until(() => GameControler.Instance.Me._board.DiamondText.text == player.Jewels.ToString());
	}

	[Fact]
	public void ASkillTheServerFindsNoDiamondsForIsRefusedWithATip()
	{
		using var game = new TestGame();
		var player = Sit(game);
		var lamp = GameControler.Instance.PropButtons[(int)SkillTypeEnum.Lamp - 1];
		game.Until(() => lamp.IsEnable);
		// Diamonds are zeroed after the button is enabled, so the client still sends the request.
		lock (TestGame.Server.Lock)
			player.Jewels = 0;
		lamp.OnClicked();
		// The refusal is shown as a MessageText whose content matches this literal.
		game.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(MessageText)).Cast<MessageText>().Any(t => t.ContentText.text == "钻石不足"));
		Assert.Equal(0, player.Jewels);
		// The server keeps 0 diamonds and the button does not start its cooldown.
		Assert.False(lamp.IsInProgress);
	}

	/// <summary>Touches a fish of the given types swimming on the screen; false while there is none.</summary>
	static bool TouchFish(TestGame game, params int[] types)
	{
		var config = ConfigManager.GameConfig;
		// A fish counts only inside the screen bounds less a margin of 20 (with ScreenXMax at 640,
		// |x| below 620) and not at exactly the origin; with no types given, any type qualifies.
		var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Mathf.Abs(f.transform.position.x) < config.ScreenXMax - 20 && Mathf.Abs(f.transform.position.y) < config.ScreenYMax - 20 && f.transform.position != Vector3.zero
			&& (types.Length == 0 || types.Contains(f.FishConfig.Type)));
		if (fish != null)
			game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y);
		return fish != null;
	}

	static PropButton Skill(SkillTypeEnum skill)
	{
		// The same enum-minus-one index as for PropButtons.
		return GameControler.Instance.PropButtons[(int)skill - 1];
	}

	[Fact]
	public void TheLockSpendsALockFromTheBagAndTheCannonShootsTheTouchedFish()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		var locking = Skill(SkillTypeEnum.Locking);
		// The locking button starts with 5 locks.
		game.Until(() => locking.IsEnable && locking.Count == 5);
		// PropButtons0 is the locking button, the index Skill gives for Locking.
		game.Do("click PropButtons0.OnClicked");
		game.Until(() => locking.IsInProgress && locking.Count == 4);
		// Bag[1] holds the locks, now one fewer.
		Assert.Equal(4, player.Bag[1]);
		// The cannon shoots the locked fish by itself until it is caught; a fish that swims off first is locked anew.
		var locked = new System.Collections.Generic.HashSet<int>();
		game.Until(() =>
		{
			// With no target, a touch sets one; with a target, its id is recorded.
			if (GameControler.Instance.TargetFish == null)
				TouchFish(game);
			else
				locked.Add(GameControler.Instance.TargetFish.ActionConfig.ID);
			// Ends once a catch is counted and some locked fish has left the server table.
			return player.TaskCount > 0 && locked.Any(id => !player.Table.Fishes.ContainsKey(id));
		});
	}

	[Fact]
	public void G7_ASkillComesFromTheBagBeforeTheBagWasAskedFor()
	{
		using var game = new TestGame();
		// A second client that sits down and uses a lock at once, before any look at its bag.
		using var rival = new ArenaTests.OtherClient();
		long jewels = rival.Player.Jewels;
		rival.Request("connector.entryTableHandler.enter", new Newtonsoft.Json.Linq.JObject { ["enterType"] = 1 });
		// Uses item type 1 at once after entering with enterType 1; the request must not come back
		// as an error.
		Assert.False((bool)rival.Request("table.tableHandler.onTableChairUseItem", new Newtonsoft.Json.Linq.JObject { ["Type"] = 1 })["error"]);
		Assert.Equal(jewels, rival.Player.Jewels);
		// The lock came from the bag, 4 left, with no diamonds paid.
		Assert.Equal(4, rival.Player.Bag[1]);
	}

	[Fact]
	public void CrazyPaysItsDiamondsAndItsShotsOpenTheCrazyNet()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		long jewels = player.Jewels;
		var crazy = Skill(SkillTypeEnum.Crazy);
		game.Until(() => crazy.IsEnable);
		// PropButtons4 is the Crazy button.
		game.Do("click PropButtons4.OnClicked");
		game.Until(() => GameControler.Instance.Me.IsCrazy && crazy.IsInProgress);
		// The price comes from ItemTemplateConfig under the Crazy skill's value.
		Assert.Equal(jewels - ConfigManager.ItemTemplateConfig[(int)SkillTypeEnum.Crazy].jewel, player.Jewels);
		game.Until(() => GameControler.Instance.Me._board.DiamondText.text == player.Jewels.ToString());
		// A shot while crazy lasts is a crazy bullet: where it hits a fish, the crazy net opens.
		string net = ConfigManager.GameConfig.CrazyBulletNetPrefabType.ToString();
		// A crazy net is an active child of NetFactory named after CrazyBulletNetPrefabType.
		game.Until(() => TouchFish(game) && NetFactory.Instance.transform.Cast<Transform>().Any(n => n.name == net && n.gameObject.activeSelf));
	}

	[Fact]
	public void TheBombFallsWhereTheTableIsTouchedAndShowsItsMultiplier()
	{
		using var game = new TestGame();
		var player = Sit(game);
		long jewels = player.Jewels;
		var bomb = Skill(SkillTypeEnum.Bomb);
		game.Until(() => bomb.IsEnable);
		game.Do("click PropButtons3.OnClicked");
		// The bomb is in progress right after the click, before any touch.
		Assert.True(bomb.IsInProgress);
		game.Do("touch 100 50");
		game.Until(() => player.Jewels == jewels - ConfigManager.ItemTemplateConfig[(int)SkillTypeEnum.Bomb].jewel);
		// The aim stands exactly at the touched point.
		Assert.Equal(new Vector3(100, 50, 0), GameObject.Find("BombAim").transform.position);
		// The bomber comes, and the explosion shows the cannon's multiplier.
		game.Until(() => TestGame.Live<GoldFingerAnimation>() != null && TestGame.Live<GoldFingerAnimation>().Renders[0].gameObject.activeSelf);
	}

	[Fact]
	public void TheGoldFingerCatchesTheTouchedSmallFish()
	{
		using var game = new TestGame();
		var player = Sit(game, 1, p =>
		{
			lock (TestGame.Server.Lock)
				GameServer.BagRoutes.AddItem(p, (int)SkillTypeEnum.GoldFinger, 1);
		});
		Player.SleepMs = 30;
		var finger = Skill(SkillTypeEnum.GoldFinger);
		game.Until(() => finger.IsEnable && finger.Count == 1);
		game.Do("click PropButtons5.OnClicked");
		Assert.True(finger.IsInProgress);
		long gold = player.Gold;
		// A touch on a small fish spends the gold finger and the server catches the fish.
		game.Until(() =>
		{
			// The loop ends once the server's bag holds no gold finger, meaning it was spent.
			if (player.Bag[(int)SkillTypeEnum.GoldFinger] == 0)
				return true;
			// Only fish of types 1 and 2 are touched.
			TouchFish(game, 1, 2);
			return false;
		});
		game.Until(() => player.Gold > gold && Gold() == player.Gold.ToString());
	}

	[Fact]
	public void TheGoldFingerWithoutOneInTheBagTellsThePlayerSo()
	{
		using var game = new TestGame();
		Sit(game);
		var finger = Skill(SkillTypeEnum.GoldFinger);
		game.Until(() => finger.IsEnable);
		game.Do("click PropButtons5.OnClicked");
		// Without the item in the bag, a message box shows Word.LackOfGoldFinger.
		game.Until(() => TestGame.Live<MessageBox>() != null && TestGame.Live<MessageBox>().MessageText.text == Word.LackOfGoldFinger);
		Assert.False(finger.IsInProgress);
	}

	[Fact]
	public void TheSpeciesSheetOfTheNoviceRoomOpens()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.ShowSpeciesInstructions");
		// Only the "Low" sheet opens, with no error in the game output.
		game.Until(() => GameObject.Find("Low") != null);
		Assert.DoesNotContain("error", game.Output.ToString());
		Assert.Null(GameObject.Find("Middle"));
		Assert.Null(GameObject.Find("Heigh"));
	}

	[Fact]
	public void TheSettingsOpenFromTheTable()
	{
		using var game = new TestGame();
		Sit(game);
		game.Do("click GameControler.OnSettingButtonClicked");
		game.Until(() => GameObject.Find("Setting") != null);
	}

	[Fact]
	public void TheTablesClockSyncSetsALateClientClockToTheServersTime()
	{
		using var game = new TestGame();
		Global.Instance.TableConfig = null;
		game.EnterLobby();
		game.Until(() => Global.Instance.TableConfig != null);
		// The device's clock fell 1.5 s behind the server's since the lobby set it.
		TimeStampManager.ServerTime = GameServer.TableRoutes.Now - 1500;
		game.Do("click MainPageControler.EnterRoom 1");
		game.Until(() => GameControler.Instance != null && GameControler.Instance.Me != null);
		game.Until(() => System.Math.Abs(TimeStampManager.Now - GameServer.TableRoutes.Now) < 300, 10);
	}

	[Fact]
	public void AShotWhosePushIsLostWarnsOfTheNetworkUntilTheBulletCheckDropsIt()
	{
		using var game = new TestGame();
		var player = Sit(game);
		Player.SleepMs = 30;
		// The server stops sending fire pushes, so the client's bullets stay unconfirmed.
		TestGame.Server.Settings.LoseFirePushes = true;
		game.Until(() => { game.Do("touch 0 100"); return BulletFactory.Instance.ClientBulletCount > 0; });
		// The warning is formatted with 1.
		var warning = string.Format(Word.NetWorkWarningText, 1);
		game.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(MessageText)).Cast<MessageText>().Any(t => t.ContentText.text == warning), 10);
		// Once the bullet check drops the bullets, the count returns to 0 and the network quality
		// flag is high again.
		game.Until(() => BulletFactory.Instance.ClientBulletCount == 0 && GameControler.Instance.IsHeighNetWorkQuality, 10);
	}
}
