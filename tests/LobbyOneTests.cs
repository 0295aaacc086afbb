/*
 * Drives a live game client against the in-process test server through the lobby's bag, pawn shop,
 * mail, rankings, activities, tasks, sign-in and timed rewards. Each test creates its own
 * TestGame, enters the lobby as a fresh player and sends click and type commands through Do. It
 * then waits with Until for the client to show the server's reply, because answers arrive
 * asynchronously. Finally it checks both the on-screen text and the server-side Player record.
 * Server state is changed only while holding TestGame.Server.Lock, so test edits do not interleave
 * with the server's own request handling. Amounts are traced from a fresh player's start of 10000
 * gold and 100 diamonds.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lobby's bag, mail, rankings, activities, tasks, sign-in and rewards (jobs M14-M30).</summary>
public class LobbyOneTests
{
	/// <summary>
	/// Resolves the lobby controller anew on each access, so a test never holds a reference to a
	/// screen that has since been destroyed.
	/// </summary>
	static MainPageControler Lobby => TestGame.Live<MainPageControler>();

	/// <summary>
	/// Returns every component of type T whose GameObject is active in the hierarchy, in the order
	/// Unity finds them; the result is empty when none is shown.
	/// </summary>
	static T[] All<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
	}

	/// <summary>Opens the bag and clicks the row of the item, picked among the rows as show lists them.</summary>
	static Bag OpenBag(TestGame game, int itemId)
	{
		// The bag's rows are filled from a server reply, so they are not present right after the
		// click.
		game.Do("click MainPageControler.ShowBag");
		// Only rows with item data parented under an object named "Layout" count, ordered by
		// sibling index, so the index computed below matches the on-screen order rather than
		// Unity's search order.
		Func<BagItem[]> rows = () => All<BagItem>().Where(b => b.ItemData != null && b.transform.parent != null && b.transform.parent.name == "Layout")
			.OrderBy(b => b.transform.GetSiblingIndex()).ToArray();
		// Waits until the requested item id has a row; without this, FindIndex would return -1 and
		// the click would address no row.
		game.Until(() => rows().Any(b => b.ItemData.id == itemId));
		// The index is the row's position among the filtered rows, e.g. the third visible row
		// gives "#2".
		game.Do("click BagItem(Clone)#" + Array.FindIndex(rows(), b => b.ItemData.id == itemId) + ".OnClicked");
		// The returned Bag shows the clicked row's details, which the tests read right after the
		// click.
		return TestGame.Live<Bag>();
	}

	[Fact]
	public void M14_TheBagListsTheServersItems()
	{
		using var game = new TestGame();
		game.EnterLobby();
		// Item 1 is chosen; a fresh player holds 5 of it, as ProductNum shows.
		var bag = OpenBag(game, 1);
		Assert.Equal("锁定", bag.NameText.text);
		Assert.Equal("5", bag.ProductNum.text);
		// Six child rows in the layout, one per item kind the server gave the fresh player.
		Assert.Equal(6, bag.Layout.childCount);
	}

	[Fact]
	public void M15_SellingAnItemPaysItsPrice()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		OpenBag(game, 1);
		// Sell opens the sell/buy dialog; SellOrBuy confirms it with its default quantity of one.
		game.Do("click Bag.OnSellButtonClicked").Do("click BagSellBuy.SellOrBuy");
		// 10000 starting gold plus the item's price of 100 gives 10100.
		game.Until(() => Lobby.GoldText.text == "10100");
		Assert.Contains("出售成功， 获得100金币", game.Show());
		// The server's count drops from 5 to 4 after a single sale.
		Assert.Equal(4, player.Bag[1]);
	}

	[Fact]
	public void M16_BuyingAnItemCostsDiamonds()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		OpenBag(game, 2);
		game.Do("click Bag.OnBuyButtonClicked");
		// 100 starting diamonds minus 2 gives "98"; the count of item 2 rises from 5 to 6 in both
		// the dialog and the server record.
		game.Until(() => Lobby.DiamonText.text == "98" && TestGame.Live<Bag>().ProductNum.text == "6");
		Assert.Equal(6, player.Bag[2]);
	}

	[Fact]
	public void M17_GivingAnItemMovesItToTheOtherPlayersBag()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		GameServer.Player other;
		// The second player is made directly on the server, so only his Uid is needed and no
		// client has to log in.
		lock (TestGame.Server.Lock)
			other = TestGame.Server.Players.Create(null, "pw", null, TestGame.Server.Settings);
		OpenBag(game, 16);
		game.Do("click Bag.OnGiveButtonClicked").Do("type GiveProp.Input " + other.Uid).Do("click GiveProp.OnOKButtonClicked");
		game.Until(() => game.Show().Contains("赠送成功"));
		// Both players start with 10 of item 16; one is moved, leaving 9 and 11.
		Assert.Equal(9, player.Bag[16]);
		Assert.Equal(11, other.Bag[16]);
	}

	[Fact]
	public void M18_UsingAnItemOpensTheScreenItIsUsedIn()
	{
		using var game = new TestGame();
		game.EnterLobby();
		OpenBag(game, 16);
		game.Do("click Bag.OnGoButtonClicked");
		// The bag closes synchronously on the click, so no wait is needed before checking it.
		Assert.Null(TestGame.Live<Bag>());
		Assert.NotNull(TestGame.Live<Shop>()); // the exchange shop is a tab of the Shop
	}

	[Fact]
	public void M19_PawningAGiftPaysItsPrice()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		// The pawn button only works once the server has enabled the gift feature, which shows as
		// this bit set in MiniMask.
		game.Until(() => (Global.Instance.MiniMask & (1 << ConfigManager.GameConfig.SendGiftOffset)) != 0);
		game.Do("click MainPageControler.ShowPawn");
		// Two pawnable gifts are listed; pawning one leaves one.
		game.Until(() => All<PawnItem>().Length == 2);
		game.Do("click PawnItem.OnPawnClick");
		// Pawning item 216 pays 2000, taking the gold from 10000 to 12000, and removes the row.
		game.Until(() => Lobby.GoldText.text == "12000" && All<PawnItem>().Length == 1);
		// Pawning removes the key outright rather than leaving a zero count.
		Assert.False(player.Bag.ContainsKey(216));
	}

	[Fact]
	public void M20_ReadingMailShowsItAndMarksItRead()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.ShowMail");
		// Opening the mail screen selects the first mail, and the server then sets its status to
		// 1, read.
		game.Until(() => All<MailHeader>().Length == 2 && (int)player.Mail[0]["status"] == 1);
		var mail = TestGame.Live<Mail>();
		Assert.Equal("送你新手礼包，祝你捕鱼愉快！", mail.Detail.text);
		// The welcome mail carries three attachments.
		Assert.Equal(3, mail.AttachmentList.childCount);
	}

	[Fact]
	public void M21_ClaimingAllMailShowsTheRewardsAndPays()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.ShowMail");
		game.Until(() => All<MailHeader>().Length == 2);
		game.Do("click Mail.OnReceiveAllMailClick");
		// The reward dialog lists the combined attachments of all mail before anything is shown as
		// paid.
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		Assert.Equal(3, TestGame.Live<RewardCanvas>().ItemsLayoutParent.childCount);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		// 10000 plus 5000 from the mail gives 15000 gold; 100 plus 10 gives 110 diamonds; item 1
		// goes from 5 to 8.
		Assert.Equal("15000", Lobby.GoldText.text);
		Assert.Equal("110", Lobby.DiamonText.text);
		Assert.Equal(8, player.Bag[1]);
	}

	[Fact]
	public void M22_DeletingMailOneAndAll()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.ShowMail");
		game.Until(() => All<MailHeader>().Length == 2);
		// The notice mail is selected by a direct call, because the command syntax picks headers
		// by position and this one is found by its title.
		All<MailHeader>().First(h => h.ItemData.title == "系统公告").OnClick();
		// The notice has no attachment, so this button deletes it rather than claiming it.
		game.Do("click Mail.GetOrDeleteSelectedItem");
		game.Until(() => All<MailHeader>().Length == 1 && player.Mail.Count == 1);
		// Delete-all asks for confirmation; only the message box's OK sends the request.
		game.Do("click Mail.OnDeleteAllMailButtonClick").Do("click MessageBox.OnOKButtonClicked");
		// Both the server list and the on-screen headers must empty, showing the client refreshed
		// after the reply.
		game.Until(() => player.Mail.Count == 0 && All<MailHeader>().Length == 0);
	}

	[Fact]
	public void M23_TheRankingsListThePlayers()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.ShowRankList");
		game.Until(() => All<GlobalRankItem>().Any(r => r.NickNameText.text == player.Nickname));
		var rank = TestGame.Live<GlobalRank>();
		Assert.Equal(player.Nickname, rank.SelfNickName.text);
		// The self row shows the player's ranked value, the starting 10000 gold.
		Assert.Equal("10000", rank.SelfOtherText.text);
	}

	[Fact]
	public void M24_ActivitiesAndNoticesShowAndGoToTheirScreen()
	{
		using var game = new TestGame();
		game.EnterLobby();
		game.Do("click MainPageControler.ShowActivity");
		// The notice tab opens first, and its item is selected, so its content shows.
		game.Until(() => All<NewActivityItem>().Any(i => i.Title.text == "停服维护公告"));
		Assert.Equal("本周四凌晨2点至4点停服维护，请提前下线。", TestGame.Live<Activity>().ContentText.text);
		game.Do("click ActivityNotice.OnActivityTabClicked");
		game.Until(() => All<NewActivityItem>().Any(i => i.Title.text == "每日签到有礼"));
		Assert.Equal("去签到", TestGame.Live<NewActivity>().GoButtonText.text);
		game.Do("click NewActivity.Go");
		// Go closes the whole activity window before opening its target screen; both checks run
		// without waiting.
		Assert.Null(TestGame.Live<ActivityNotice>());
		Assert.NotNull(TestGame.Live<WeeklySignIn>());
	}

	[Fact]
	public void M25_ClaimingATaskAndItsChestPays()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		// Today's sign-in completes the daily task.
		game.Do("click MainPageControler.OnSignInButtonClick");
		// A day count of "0" shows the sign-in state has loaded for a player who has never signed
		// in.
		game.Until(() => TestGame.Live<WeeklySignIn>() != null && TestGame.Live<WeeklySignIn>().DayCountText.text == "0");
		game.Do("click WeeklySignIn.OnClickSignInButton");
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		// The gold is read only after the sign-in reward is collected, so the later sums count the
		// task alone.
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		long gold = player.Gold;
		game.Do("click MainPageControler.OnClickCDKButton");
		// Three tasks are listed, and the first tip reading "1" shows the task data has arrived.
		game.Until(() => All<TaskItem>().Length == 3 && TestGame.Live<Task>().TipText[0].text == "1");
		All<TaskItem>().First(t => t.TaskNameText.text == "每日签到").OnGetRewardButtonClicked();
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		// The daily sign-in task pays 1000 gold on top of the recorded amount.
		Assert.Equal((gold + 1000).ToString(), Lobby.GoldText.text);
		// Claiming the task raises the activity degree to 40, which unlocks the first chest.
		game.Until(() => TestGame.Live<Task>().ActiveDegreeText.text == "40");
		TestGame.Live<Task>().GiftBoxes[0].OnButtonClicked();
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		// The chest pays another 1000, so the total is 2000 over the recorded gold.
		Assert.Equal((gold + 2000).ToString(), Lobby.GoldText.text);
	}

	[Fact]
	public void M26_SigningInAndTheStreakRewardPay()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.OnSignInButtonClick");
		// The first streak reward shows its 5000 amount once the sign-in data has arrived.
		game.Until(() => TestGame.Live<WeeklySignIn>().ContinueRewardItems[0].AmountText.text == "X5000");
		game.Do("click WeeklySignIn.OnClickSignInButton");
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		// The shown gold must equal the server's own value after the reward is taken.
		Assert.Equal(player.Gold.ToString(), Lobby.GoldText.text);
		Assert.Equal("1", TestGame.Live<WeeklySignIn>().DayCountText.text);
		// The 3-day reward is not reached yet, so it shows its countdown.
		Assert.True(TestGame.Live<WeeklySignIn>().ContinueRewardItems[0].GetDayNum.activeSelf);
		lock (TestGame.Server.Lock)
			player.SignDays = 0x7f;
		// The trailing 3 is the streak length passed to the handler.
		game.Do("click WeeklySignIn.OnConueSignInButtonClicked 3");
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		Assert.Equal(player.Gold.ToString(), Lobby.GoldText.text);
		// The claimed streak reward is recorded on the server as SignContinue becoming 1.
		Assert.Equal(1, player.SignContinue);
	}

	[Fact]
	public void M27_TheTomorrowGiftPaysWhenItsTimeComes()
	{
		using var game = new TestGame();
		lock (TestGame.Server.Lock)
			TestGame.Server.Settings.TomorrowGiftSeconds = 0;
		game.EnterLobby();
		// The server offers the gift: the lobby shows its button, without the red dot before the first look.
		Assert.True(Lobby.TomorrowGiftButton.gameObject.activeSelf);
		Assert.False(Lobby.TomorrowGiftButton.Find("RedDot").gameObject.activeSelf);
		game.Do("click MainPageControler.OnTomorrowGiftButtonClicked");
		game.Until(() => TestGame.Live<TomorrowGift>() != null && TestGame.Live<TomorrowGift>().ActionImage.text == "领取奖励");
		game.Do("click TomorrowGift.OnKnownButtonClicked");
		game.Until(() => TestGame.Live<RewardCanvas>() != null);
		game.Do("click RewardCanvas.OnClickGetRewardClick");
		// 10000 plus 20000 gives 30000 gold; 100 plus 10 gives 110 diamonds.
		Assert.Equal("30000", Lobby.GoldText.text);
		Assert.Equal("110", Lobby.DiamonText.text);
		// The next gift is not due yet, so the button now only closes the dialog.
		game.Do("click TomorrowGift.OnKnownButtonClicked");
		game.Until(() => TestGame.Live<TomorrowGift>() == null);
		// The gold is unchanged, showing the second click paid nothing.
		Assert.Equal("30000", Lobby.GoldText.text);
	}

	[Fact]
	public void M28_APaidNobleGiftsDailyRewardArrivesAfterTheSignInNoticeOnTheNextEntry()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		// TestAnswer is static and shared by every test, so it is reset in finally even if a step
		// throws.
		Payment.PaymentService.TestAnswer = Payment.PayStatus.Paid;
		try
		{
			game.Do("click MainPageControler.ShowNobelGift");
			game.Until(() => TestGame.Live<NobelGift>() != null && TestGame.Live<Attachment>() != null);
			// The trailing 1 picks the first payment way.
			game.Do("click NobelGift.OnBuyButtonClick").Do("click PayWay.OnClick 1");
		}
		finally
		{
			Payment.PaymentService.TestAnswer = null;
		}
		// The noble gift's 300 diamonds; the game starts again and logs into the saved account.
		game.Until(() => Lobby.DiamonText.text == "400");
		// Reloading the Login scene restarts the client as a returning player with a saved
		// account.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
		game.Until(() => TestGame.Live<MobileLogin>() != null);
		// The first quick start raises the adult check; after it is confirmed, quick start is
		// clicked again to actually log in.
		game.Do("click MobileLogin.OnQuicklyStartButtonClicked").Do("click CheckAdultService.OnOkButtonClick").Do("click MobileLogin.OnQuicklyStartButtonClicked");
		game.Until(() => TestGame.Live<ActivityNotice>() != null);
		game.Do("click ActivityNotice.OnCloseButtonClicked");
		// The daily reward only shows after the sign-in notice has been closed.
		game.Until(() => TestGame.Live<LevelUpReward>() != null);
		Assert.Equal("10", TestGame.Live<LevelUpReward>().GetComponentInChildren<Attachment>().NumText.text);
		// The daily reward adds 10 diamonds to the 400.
		game.Until(() => Lobby.DiamonText.text == "410");
	}

	[Fact]
	public void M29_AFirstEntryBringsTheNewbieGiftAndTheServerGrantsTheOnlineRewardWithANotice()
	{
		using var game = new TestGame();
		game.EnterLobby();
		game.Until(() => TestGame.Live<NewRoleGift>() != null);
		// Only the reward view that follows is checked; the gift request is sent by this click.
		game.Do("click NewRoleGift.OnGetGiftBagClick");
		// The gift holds the starting items: 5 locks, 5 freezes, 10 fish tickets, 2 rubies, 3 flowers, a kiss.
		game.Until(() => TestGame.Live<LevelUpReward>() != null);
		Assert.Equal(Word.NewRoleGiftBagTitle, TestGame.Live<LevelUpReward>().TitleText.text);
		// The attachment counts are joined in the order the children sit under the dialog.
		Assert.Equal("5 5 10 2 3 1", string.Join(" ", TestGame.Live<LevelUpReward>().GetComponentsInChildren<Attachment>().Select(a => a.NumText.text)));
		// The online reward is granted once the player has been in the world long enough (here at once).
		lock (TestGame.Server.Lock)
			TestGame.Server.Settings.OnlineRewardSeconds = 0;
		// 10000 plus the 2000 online reward gives 12000; the notice text and the reward dialog
		// must both appear.
		game.Until(() => TestGame.Live<RewardCanvas>() != null && Lobby.GoldText.text == "12000" && game.Show().Contains("在线奖励：获得2000金币"));
	}

	[Fact]
	public void M30_GrabbingAWorldRedPacketPaysAShare()
	{
		using var game = new TestGame();
		lock (TestGame.Server.Lock)
			TestGame.Server.Settings.RedPacketSeconds = 0.3;
		game.EnterLobby();
		game.Until(() => TestGame.Live<RedPacket>() != null);
		game.Do("click RedPacket.OnClickRedPacket");
		// Grabbing adds a 2000 share to 10000, giving 12000.
		game.Until(() => Lobby.GoldText.text == "12000");
		Assert.Equal("抢到2000", TestGame.Live<RedPacket>().GoldText.text);
	}

	[Fact]
	public void SellingMoreThanTheBagHoldsFailsWithTheServersCode()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		// Opening the bag first puts a count on screen that the server then zeroes, so the client
		// still allows the pawn and only the server refuses it.
		OpenBag(game, 215);
		lock (TestGame.Server.Lock)
			player.Bag[215] = 0; // sold elsewhere meanwhile
		game.Do("click Bag.OnPawnButtonClicked");
		game.Until(() => game.Show().Contains("礼物数量不足"));
		// The gold stays at the starting 10000.
		Assert.Equal("10000", Lobby.GoldText.text);
	}

	[Fact]
	public void GivingToAnUnknownUidFails()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		OpenBag(game, 16);
		// 99999999 is a whole number with no player, so the request reaches the server and is
		// refused there.
		game.Do("click Bag.OnGiveButtonClicked").Do("type GiveProp.Input 99999999").Do("click GiveProp.OnOKButtonClicked");
		game.Until(() => game.Show().Contains("您要赠送的UID不存在"));
		// The item count stays at its starting 10.
		Assert.Equal(10, player.Bag[16]);
		// A UID that is no whole number is refused before anything is sent.
		game.Do("type GiveProp.Input 12a").Do("click GiveProp.OnOKButtonClicked");
		// No wait is needed, since the client refuses this before sending anything.
		Assert.Contains(Word.InvalideUID, game.Show());
		Assert.Equal(10, player.Bag[16]);
	}

	[Fact]
	public void MailClaimedTwicePaysOnce()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.ShowMail");
		game.Until(() => All<MailHeader>().Length == 2);
		// With the welcome mail selected, this button claims it, taking the gold from 10000 to
		// 15000.
		game.Do("click Mail.GetOrDeleteSelectedItem");
		game.Until(() => player.Gold == 15000);
		// Claim-all then finds nothing left to pay, and the server answers with an error.
		game.Do("click Mail.OnReceiveAllMailClick");
		game.Until(() => game.Show().Contains("这个操作不合法"));
		// The gold stays at 15000, so the attachments were paid only once.
		Assert.Equal(15000, player.Gold);
	}

	[Fact]
	public void SigningInTwiceADayIsRefused()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		game.Do("click MainPageControler.OnSignInButtonClick");
		game.Until(() => TestGame.Live<WeeklySignIn>().DayCountText.text == "0");
		game.Do("click WeeklySignIn.OnClickSignInButton");
		// A nonzero SignDays shows the first sign-in was recorded before the second click is sent.
		game.Until(() => player.SignDays != 0);
		game.Do("click WeeklySignIn.OnClickSignInButton");
		game.Until(() => game.Show().Contains("已经签到完毕"));
	}
}
