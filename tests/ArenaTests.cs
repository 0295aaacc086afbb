// Arena, grand competition and sign-up jobs (M6–M13, P1–P3) through the live scenes against the server stand-in.
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Pomelo.DotNetClient;
using Xunit;

public class ArenaTests : IDisposable
{
	/// <summary>No arena choice or player is left for the next test (the lobby would show the last one's).</summary>
	public void Dispose()
	{
		// Runs after every test, pass or fail, so Global holds no arena choice, private room, uid
		// or player info for the next one.
		Clear();
	}

	/// <summary>
	/// Resets the Global fields that the lobby and arena flows read; Lobby calls it again before
	/// entering, so each test starts from the same empty choice whatever ran before.
	/// </summary>
	static void Clear()
	{
		Global.Instance.SelectedPVPConfig = null;
		Global.Instance.PrivateRoomConfig = null;
		Global.Instance.EnterPrivateRoomTableID = null;
		Global.Instance.UID = 0;
		Global.Instance.PlayerInfo = null;
	}

	/// <summary>A second player on a Pomelo client of his own, as a second game would be.</summary>
	internal sealed class OtherClient : IDisposable
	{
		/// <summary>
		/// Each rival has its own Pomelo connection, so its replies and pushes never mix with the
		/// game's own client.
		/// </summary>
		readonly PomeloClient _client = new PomeloClient();
		public readonly GameServer.Player Player;

		public OtherClient()
		{
			// The player and its token are made under the server's lock, as this file does
			// whenever it touches server state directly.
			lock (TestGame.Server.Lock)
			{
				// Nicknames are "rival" plus the first 6 of the 32 hex digits of a new Guid, so
				// several rivals in one test get different names.
				Player = TestGame.Server.Players.Create("", "", "rival" + Guid.NewGuid().ToString("N").Substring(0, 6), TestGame.Server.Settings);
				// The token made here is the one the enter request below sends to bind this
				// connection to the player.
				TestGame.Server.Players.NewToken(Player);
			}
			bool connected = false;
			// The connect callback only sets a flag; RunUntil runs frames until it is set or the
			// limit of 10 passes, and the assert fails the test on a timeout.
			_client.initClient("127.0.0.1", TestGame.Server.TcpPort, () => connected = true);
			Assert.True(UnityEngine.Player.RunUntil(() => connected, 10));
			// Enter must come after the connect; every later request from this client acts as this
			// player.
			Request("connector.entryHandler.enter", new JObject { ["token"] = Player.Token });
		}

		/// <summary>Sends a request; the frames run until its reply comes (the client hands it to the player loop).</summary>
		public JObject Request(string route, JObject body)
		{
			SimpleJson.JsonObject reply = null;
			// The Newtonsoft body is written to text and parsed again as SimpleJson, the object
			// type the Pomelo client's request takes.
			_client.request(route, (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(body.ToString()), r => reply = r);
			// The reply callback only stores the reply; frames run until it arrives, and the
			// message names the route when none does.
			Assert.True(UnityEngine.Player.RunUntil(() => reply != null, 10), "no reply to " + route);
			// The reply goes back to a JObject through its text, so callers index it with
			// Newtonsoft, as in ["error"] or ["tableId"].
			return JObject.Parse(reply.ToString());
		}

		/// <summary>
		/// Closes only this rival's connection; its server player is not removed.
		/// </summary>
		public void Dispose() { _client.Dispose(); }
	}

	/// <summary>A new guest in the lobby with no arena choice left from an earlier game.</summary>
	static GameServer.Player Lobby(TestGame game)
	{
		// Clears before entering so nothing from an earlier test in the same process shows in the
		// lobby.
		Clear();
		var me = game.EnterLobby();
		// Waits until the server has a session for the new uid, so later requests from the game
		// are answered as this player.
		game.Until(() => TestGame.Server.SessionOf(me.Uid) != null);
		// A further wait of 0.3 passes before the caller's first click.
		game.Do("wait 0.3");
		return me;
	}

	/// <summary>The arena page, once its entries know their opening times.</summary>
	static bool Shown(string message)
	{
		// True when any live message box shows exactly this text; the CDK test uses it because
		// several boxes can be open at once.
		return UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)).Cast<MessageBox>().Any(b => b.MessageText.text == message);
	}

	/// <summary>
	/// Opens the arena page and returns the same game, so a click can be chained onto the call.
	/// </summary>
	static TestGame ArenaPage(TestGame game)
	{
		game.Do("click MainPageControler.OnClickCompetitive");
		// The third entry can be entered only once its opening time is filled in, so waiting on it
		// means the page has its times.
		game.Until(() => TestGame.Live<MainPageControler>().CompetitiveEnterItems[2].CheckCanEnter());
		return game;
	}

	static void SignUpScene(TestGame game)
	{
		// GameLoading warms the fish pool, then goes on to the sign-up scene.
		game.Until(() => TestGame.Live<SignUp>() != null, 20);
	}

	/// <summary>
	/// Each test builds its own TestGame, drives the live scenes by named clicks, touches and
	/// waits, and checks both the screen and the server's own player and room objects; xUnit makes
	/// a new class instance per test and calls Dispose after it.
	/// </summary>
	[Fact]
	public void M6_ArenaPageShowsEachEntrysOpeningTime()
	{
		using var game = new TestGame();
		Lobby(game);
		game.Do("click MainPageControler.OnClickCompetitive");
		var lobby = TestGame.Live<MainPageControler>();
		// The third entry's time text is the one waited on; once it is set, the first entry's time
		// and the second's state are read.
		game.Until(() => lobby.CompetitiveEnterItems[2].OpenTimeText.text != "");
		// The first entry is open all day, from 00:00 to 23:59.
		Assert.Equal("00:00-23:59", lobby.CompetitiveEnterItems[0].OpenTimeText.text);
		Assert.True(lobby.CompetitiveEnterItems[1].CheckCanEnter());
	}

	[Fact]
	public void M7_QuickMatchPicksTheBestOpenRoomAndSignsUp()
	{
		using var game = new TestGame();
		Lobby(game);
		ArenaPage(game).Do("click MainPageControler.OnClickQuicklyCompetitive");
		game.Until(() => TestGame.Live<Competitive>() != null);
		var dialog = TestGame.Live<Competitive>();
		game.Until(() => dialog.EntranceNameText.text != "");
		// Quick match picks the "Middle" room with a fee of 1000 for a new guest.
		Assert.Equal("Middle", dialog.EntranceNameText.text);
		Assert.Equal("1000", dialog.EntranceFeeText.text);
		game.Do("click Competitive.OnEnterButtonClick");
		// Entering stores the chosen config; its id is 2, the same queue key the cancel test
		// checks.
		Assert.Equal(2, Global.Instance.SelectedPVPConfig.id);
	}

	[Fact]
	public void M8_PKMatchNeedsVipOneAndThenSignsUpForTwoPlayers()
	{
		using var game = new TestGame();
		Lobby(game);
		ArenaPage(game).Do("click MainPageControler.OnPKEntranceButtonClick");
		game.Until(() => TestGame.Live<PKEntrance>() != null && TestGame.Live<PKEntrance>().EnterFeeTexts[0].text != "");
		// Joining the first PK entry without VIP is refused with a message box and no config is
		// chosen.
		game.Do("click PKEntrance.OnJoinInButtonClick 0");
		Assert.Equal(Word.VIP_TOO_LOW, TestGame.Live<MessageBox>().MessageText.text);
		Assert.Null(Global.Instance.SelectedPVPConfig);

		// A paid gold good (the payment service's test answer) raises the player to VIP 1 or more.
		game.Do("click MessageBox.OnOKButtonClicked").Do("click MainPageControler.ShowGoldShop");
		game.Until(() => TestGame.Live<PreferentialRecharge>() != null);
		// A preferential recharge popup opens in front of the shop and is closed before the goods
		// list is awaited.
		game.Do("click PreferentialRecharge.Close");
		game.Until(() => TestGame.Live<Good>() != null);
		// The payment answer is set only for the two clicks that buy; finally resets it to null
		// even when a click fails, so other tests see no paid answer.
		Payment.PaymentService.TestAnswer = Payment.PayStatus.Paid;
		try { game.Do("click Good.OnClicked").Do("click PayWay.OnClick 1"); }
		finally { Payment.PaymentService.TestAnswer = null; }
		// The server's push raises the VIP level shown in PlayerInfo; waiting on it comes before
		// the second join.
		game.Until(() => Global.Instance.PlayerInfo.vip_level > 0);
		game.Do("click Shop.Close").Do("click PKEntrance.OnJoinInButtonClick 0");
		// With VIP the same entry now signs up for a match of two players in room 1.
		Assert.Equal(2, Global.Instance.SelectedPVPConfig.count);
		Assert.Equal(1, Global.Instance.SelectedPVPConfig.room);
	}

	[Fact]
	public void M9_P2_CreateAPrivateRoomAndStartItWhenASecondPlayerJoins()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		game.Do("click MainPageControler.OnPrivateRoomClicked");
		game.Until(() => TestGame.Live<PrivateRoom>() != null);
		// The seat toggles are one group: 2 seats picked after 4 leaves only 2 on; the first fee is on from the start.
		game.Do("click RoomTypeToggle0.set_isOn True").Do("click RoomTypeToggle1.set_isOn True");
		game.Do("click PrivateRoom.OnCreateButtonClicked");
		game.Until(() => Global.Instance.PrivateRoomConfig != null);
		string number = Global.Instance.PrivateRoomConfig.tableId;
		// The server's room for the new number keeps the two-seat choice.
		Assert.Equal(2, ArenaRoutes.Rooms[number].Count);

		SignUpScene(game);
		game.Until(() => TestGame.Live<PrivateRoomWaiting>() != null);
		var waiting = TestGame.Live<PrivateRoomWaiting>();
		Assert.Equal(number, waiting.RoomNumberText.text);
		Assert.Equal(me.Nickname, waiting.RoomMasterText.text);
		// The start button stays hidden while the host is alone in the room.
		Assert.False(waiting.StartButton.activeSelf);

		using var rival = new OtherClient();
		// The rival joins by the room number over its own connection; the reply's error flag is
		// false.
		Assert.False((bool)rival.Request("connector.entryPvPTableHandler.enterPrivate", new JObject { ["tableId"] = number })["error"]);
		// The start button appears only once the second player's arrival reaches the waiting page.
		game.Until(() => waiting.StartButton.activeSelf);
		Assert.Equal(rival.Player.Nickname, waiting.WaitingItems[1].NickNameText.text);
		game.Do("click PrivateRoomWaiting.OnStartGameButtonClicked");
		game.Until(() => SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame);
		// The PVP table the game enters holds both players.
		Assert.Equal(2, ((S_Table)Global.Instance.Context).role.Count);
		// The host's gold ends at 0 once the room has started.
		Assert.Equal(0, me.Gold);
	}

	[Fact]
	public void P2_TheInviteListShowsTheFriendsAndInvitesOne()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		using var friend = new OtherClient();
		// The friend sends a social request to the host's uid; the friends panel's tab 2 lists it
		// as an application row.
		friend.Request("social.socialHandler.onRequestSocialByUid", new JObject { ["uid"] = me.Uid });
		game.Do("click MainPageControler.ShowFriend").Do("click FriendChat.OnTabItemClicked 2");
		game.Until(() => TestGame.Live<ApplyItemRender>() != null);
		game.Do("click ApplyItemRender.OnAgreeButtonClicked");
		// Agreeing is done when the server marks the host's social entry as accepted.
		game.Until(() => me.Socials.Any(x => x.Accepted));
		game.Do("click MainPageControler.OnPrivateRoomClicked");
		game.Until(() => TestGame.Live<PrivateRoom>() != null);
		game.Do("click PrivateRoom.OnCreateButtonClicked");
		SignUpScene(game);
		game.Until(() => TestGame.Live<PrivateRoomWaiting>() != null);
		game.Do("click PrivateRoomWaiting.OnGameFriendClicked");
		// The friend's row (name and uid); its button invites him to the room.
		game.Until(() => TestGame.Live<InviteFriends>() != null && TestGame.Rows(TestGame.Live<InviteFriends>().ListBox).Contains("\"" + friend.Player.Nickname + "\""));
		// The same row also shows the friend's uid in its UIDText.
		Assert.Contains("UIDText [Text] \"" + friend.Player.Uid + "\"", TestGame.Rows(TestGame.Live<InviteFriends>().ListBox));
		// InviteFriendItem#0 is the first row of the invite list, which holds only this friend.
		game.Do("click InviteFriendItem#0.OnInvertButtonClicked");
		// The invite is recorded on the server as the friend's uid in the host's first social
		// entry's unread list.
		game.Until(() => me.Socials[0].Unread.Contains(friend.Player.Uid));
	}

	[Fact]
	public void M10_JoinAPrivateRoomByItsNumber()
	{
		using var game = new TestGame();
		Lobby(game);
		using var host = new OtherClient();
		// The rival hosts a 4-seat private room with money 0 and type 4; its reply carries the new
		// room's number.
		string number = (string)host.Request("connector.entryPrivateHandler.enter", new JObject { ["count"] = 4, ["money"] = 0, ["type"] = 4 })["tableId"];
		game.Do("click MainPageControler.OnPrivateRoomClicked");
		game.Until(() => TestGame.Live<PrivateRoom>() != null);
		// The number is typed one digit at a time on the page's keypad, as a player would.
		foreach (char digit in number)
			game.Do("click PrivateRoom.OnNumberButtonClicked " + digit);
		game.Do("click PrivateRoom.OnOKButtonClicked");
		// The number is stored in Global only when the server accepts the join.
		game.Until(() => Global.Instance.EnterPrivateRoomTableID == number);

		SignUpScene(game);
		// The waiting page names the rival as room master, which proves the game sat at the
		// rival's room and not a new one.
		game.Until(() => TestGame.Live<PrivateRoomWaiting>() != null && TestGame.Live<PrivateRoomWaiting>().RoomMasterText.text == host.Player.Nickname);
		Assert.Equal(2, ArenaRoutes.Rooms[number].Players.Count);
	}

	[Fact]
	public void M10_AnUnknownRoomNumberIsRefused()
	{
		using var game = new TestGame();
		Lobby(game);
		game.Do("click MainPageControler.OnPrivateRoomClicked");
		game.Until(() => TestGame.Live<PrivateRoom>() != null);
		// A number of "0" alone matches no room, so the server refuses it.
		game.Do("click PrivateRoom.OnNumberButtonClicked 0").Do("click PrivateRoom.OnOKButtonClicked");
		game.Until(() => TestGame.Live<MessageBox>() != null);
		Assert.Equal(Word.FA_HAVE_NO_PRIVATE_ROOM, TestGame.Live<MessageBox>().MessageText.text);
		Assert.Null(Global.Instance.EnterPrivateRoomTableID);
	}

	[Fact]
	public void M9_APrivateRoomWhoseFeeIsAboveTheGoldIsRefused()
	{
		using var game = new TestGame();
		Lobby(game);
		game.Do("click MainPageControler.OnPrivateRoomClicked");
		game.Until(() => TestGame.Live<PrivateRoom>() != null);
		// The toggles are set directly; the second fee is more gold than a new guest has.
		TestGame.Live<PrivateRoom>().RoomTypeToggle[0].isOn = true;
		TestGame.Live<PrivateRoom>().EnterFeeToggle[1].isOn = true;
		game.Do("click PrivateRoom.OnCreateButtonClicked");
		game.Until(() => TestGame.Live<MessageBox>() != null);
		// The refusal comes before any room is made.
		Assert.Equal(Word.TooPoorOnGold, TestGame.Live<MessageBox>().MessageText.text);
	}

	[Fact]
	public void M11_GrandCompetitionPageOffersAFreeChallengeThenEnters()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		ArenaPage(game).Do("click MainPageControler.ShowGrandCompetitive");
		game.Until(() => TestGame.Live<GrandCompetitive>() != null && TestGame.Live<GrandCompetitive>().SelfScoreText.text != "");
		var page = TestGame.Live<GrandCompetitive>();
		// A new guest's first challenge is free, and the start button says so.
		Assert.Equal(Word.GrandCompetitiveChallengeFree, page.StartButtonNormalText.text);
		game.Do("click GrandCompetitive.OnChallengeButtonClicked");
		// The challenge sets a context whose room type is 5, the grand competition's table.
		Assert.Equal(5, ((GameContext)Global.Instance.Context).RoomType);
	}

	[Fact]
	public void M41_RedeemingACdkCodeOnTheGrandCompetitionPagePaysItsGoldOnce()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		// The reward is read from the server's own CDK table, so the test holds no amount of its
		// own.
		long gold = me.Gold, reward = GameServer.ProfileRoutes.Cdks["WELCOME"];
		ArenaPage(game).Do("click MainPageControler.ShowGrandCompetitive");
		game.Until(() => TestGame.Live<GrandCompetitive>() != null && TestGame.Live<GrandCompetitive>().SelfScoreText.text != "");
		game.Do("click GrandCompetitive.OnCDKButtonClicked");
		game.Do("type ConvertCode.CDKeyInput WELCOME").Do("click ConvertCode.OnOKButtonClick");
		// Both the paid gold and the success box are waited on, since the box may come before or
		// after the gold.
		game.Until(() => me.Gold == gold + reward && Shown(Word.ConvertSuccess));
		// The same code a second time is refused and pays nothing.
		game.Do("click ConvertCode.OnOKButtonClick");
		// The second redeem of the same code is refused with its own message.
		game.Until(() => Shown(Word.FA_SPREE_TYPE_NOT_IN_DB));
		Assert.Equal(gold + reward, me.Gold);
	}

	/// <summary>A new guest plays a short ranked round of real catches, then leaves its balance for the lobby; the round's score.</summary>
	static (GameServer.Player me, int score) PlayedRound(TestGame game)
	{
		// A clip of 4 bullets keeps the round short.
		TestGame.Server.Settings.RankBullets = 4;
		// With CatchFactor at 100 shots at fish can score; LastBullet sets it to 0 to keep the
		// score still.
		TestGame.Server.Settings.CatchFactor = 100;
		var me = GrandTable(game);
		UnityEngine.Player.SleepMs = 30;
		game.Until(() =>
		{
			// Only fish inside the window |x| < 500 and -200 < y < 250 are touched.
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Math.Abs(f.transform.position.x) < 500 && Math.Abs(f.transform.position.y) < 250 && f.transform.position.y > -200);
			// Touching stops once the bullet shop opens, which marks the round's last bullet as
			// spent.
			if (fish != null && TestGame.Live<GrandCompetitiveShop>() == null)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y).Do("wait 0.3");
			return TestGame.Live<GrandCompetitiveShop>() != null;
		});
		var balance = Balance(game);
		// The balance's round score is read only once it is filled and not zero, so a real catch
		// scored.
		game.Until(() => balance.CurrentRoundScore.text != "" && balance.CurrentRoundScore.text != "0");
		int score = int.Parse(balance.CurrentRoundScore.text);
		game.Do("click GrandCompetitiveBalance.OnCloseButtonClicked");
		// The lobby is back once its nick text shows this player again.
		game.Until(() => TestGame.Live<MainPageControler>() != null && TestGame.Live<MainPageControler>().NickText.text == me.Nickname);
		return (me, score);
	}

	[Fact]
	public void M12_M23_TheWeekListsRankTheRoundsPlayedByScore()
	{
		using var game = new TestGame();
		Clear();
		var (me, score) = PlayedRound(game);
		// Rank tab 3 lists this player once the round's score is in.
		game.Do("click MainPageControler.ShowRankList").Do("click GlobalRank.OnClickRankTab 3");
		game.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(GlobalRankItem)).Cast<GlobalRankItem>().Any(r => r.NickNameText.text == me.Nickname));
		game.Do("click GlobalRank.Close");
		ArenaPage(game).Do("click MainPageControler.ShowGrandCompetitive").Do("click GrandCompetitive.OnClickFamous");
		game.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(GrandCompetitiveFamousItem)).Cast<GrandCompetitiveFamousItem>().Any(r => r.NickNameText.text == me.Nickname));
		// Only active rows are kept, so pooled, hidden items do not count in the order check.
		var rows = UnityEngine.Object.FindObjectsOfType(typeof(GrandCompetitiveFamousItem)).Cast<GrandCompetitiveFamousItem>().Where(r => r.gameObject.activeInHierarchy).ToList();
		// This player's row shows the round's score in the famous list's score format.
		Assert.Equal(string.Format(Word.GrandCompetitiveFamousScore, score), rows.First(r => r.NickNameText.text == me.Nickname).ScoreText.text);
		// Scores are parsed after the trailing unit character is trimmed; the list must already be
		// in descending order.
		var scores = rows.Select(r => int.Parse(r.ScoreText.text.TrimEnd('分'))).ToList();
		Assert.Equal(scores.OrderByDescending(x => x), scores);
	}

	[Fact]
	public void M13_AClosedDaysRankIsRewardedOnceAndListed()
	{
		using var game = new TestGame();
		Clear();
		var (me, score) = PlayedRound(game);
		// The day ends; the next look at the competition closes it.
		double day = TestGame.Server.Settings.RankDaySeconds;
		// The rank day is cut to 0.2 and 0.3 passes, so the day that held the round is over when
		// the page is next opened.
		TestGame.Server.Settings.RankDaySeconds = 0.2;
		game.Do("wait 0.3");
		ArenaPage(game).Do("click MainPageControler.ShowGrandCompetitive");
		game.Until(() => TestGame.Live<GrandCompetitive>() != null && TestGame.Live<GrandCompetitive>().SelfScoreText.text != "");
		// The day length is restored once the page shows, so the rest of the test runs with a
		// normal day.
		TestGame.Server.Settings.RankDaySeconds = day;
		game.Do("click GrandCompetitive.OnClickDaily");
		game.Until(() => UnityEngine.Object.FindObjectsOfType(typeof(GrandCompetitiveDailyRankItem)).Cast<GrandCompetitiveDailyRankItem>().Any(r => r.NickNameText.text == me.Nickname));
		var row = UnityEngine.Object.FindObjectsOfType(typeof(GrandCompetitiveDailyRankItem)).Cast<GrandCompetitiveDailyRankItem>().First(r => r.NickNameText.text == me.Nickname);
		// The closed day's list shows the round's score in its own format.
		Assert.Equal(string.Format(Word.GrandCompetitiveScore, score), row.ScoreText.text);
		game.Do("click GrandCompetitiveDailyRank.Close").Do("click GrandCompetitive.OnClickReward");
		game.Until(() => TestGame.Live<GrandCompetitiveRewardItem>() != null);
		var item = TestGame.Live<GrandCompetitiveRewardItem>();
		// The reward item's text joins the row's rank and reward texts.
		Assert.Equal("day rank " + row.RankText.text + ": " + row.RewardText.text, item.DisplayText.text);
		// The reward's first space-separated word is the gold it pays; gold is read before
		// claiming.
		long gold = me.Gold, reward = long.Parse(row.RewardText.text.Split(' ')[0]);
		game.Do("click GrandCompetitiveRewardItem.OnReceiveButtonClicked");
		// Claiming once turns the button text to already-received and disables the button.
		game.Until(() => item.ButtonText.text == Word.AlreadGetReward);
		// Gold rises by exactly the reward, e.g. 1000 gold and a reward of 500 end at 1500.
		Assert.Equal(gold + reward, me.Gold);
		Assert.False(item.RecieveButton.interactable);
	}

	[Fact]
	public void P1_SignUpWaitsInTheQueueUntilItIsFull()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		ArenaPage(game).Do("click MainPageControler.OnClickQuicklyCompetitive");
		game.Until(() => TestGame.Live<Competitive>() != null && TestGame.Live<Competitive>().EntranceNameText.text != "");
		// Room type 0 is chosen before entering; the rivals below enter at level 1 and land in the
		// same queue.
		game.Do("click Competitive.OnRoomTypeSelectedChanged 0").Do("click Competitive.OnEnterButtonClick");
		SignUpScene(game);
		var signUp = TestGame.Live<SignUp>();
		game.Until(() => signUp.RewardTexts[0].text != "");
		// The game's player is the only one in the queue at first.
		Assert.Equal("1", signUp.PeopleNumberText.text);
		Assert.Equal("X2万", signUp.RewardTexts[0].text);

		var rivals = Enumerable.Range(0, 3).Select(_ => new OtherClient()).ToList();
		rivals[0].Request("connector.entryPvPTableHandler.enter", new JObject { ["level"] = 1 });
		// One rival in raises the shown count to 2.
		game.Until(() => signUp.PeopleNumberText.text == "2");
		rivals[1].Request("connector.entryPvPTableHandler.enter", new JObject { ["level"] = 1 });
		rivals[2].Request("connector.entryPvPTableHandler.enter", new JObject { ["level"] = 1 });
		// The third rival fills the queue to four, and the game moves to the PVP page.
		game.Until(() => SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame);
		Assert.Equal(4, ((S_Table)Global.Instance.Context).role.Count);
		// All four share one arena object on the server.
		Assert.Same(me.Arena, rivals[2].Player.Arena);
		rivals.ForEach(r => r.Dispose());
	}

	[Fact]
	public void P3_CancelTheSignUpLeavesTheQueue()
	{
		using var game = new TestGame();
		var me = Lobby(game);
		ArenaPage(game).Do("click MainPageControler.OnClickQuicklyCompetitive");
		game.Until(() => TestGame.Live<Competitive>() != null && TestGame.Live<Competitive>().EntranceNameText.text != "");
		game.Do("click Competitive.OnEnterButtonClick");
		SignUpScene(game);
		// The server sets the player's arena once the sign-up is in the queue.
		game.Until(() => me.Arena != null);
		game.Do("click SignUp.OnCloseButtonClick");
		game.Until(() => TestGame.Live<MainPageControler>() != null);
		Assert.Null(me.Arena);
		// Leaving the only player's queue removes the queue itself; key 2 is the quick match
		// config's id.
		Assert.False(ArenaRoutes.Queues.ContainsKey(2));
	}
	/// <summary>Four players in a quick match, the fight started and the PVP table loaded.</summary>
	static (GameServer.Player me, System.Collections.Generic.List<OtherClient> rivals) Fight(TestGame game, int seconds = 3)
	{
		// The round length is set before the match so the table starts with it; the default of 3
		// lets the round settle soon.
		TestGame.Server.Settings.PvpRoundSeconds = seconds;
		var me = Lobby(game);
		ArenaPage(game).Do("click MainPageControler.OnClickQuicklyCompetitive");
		game.Until(() => TestGame.Live<Competitive>() != null && TestGame.Live<Competitive>().EntranceNameText.text != "");
		game.Do("click Competitive.OnRoomTypeSelectedChanged 0").Do("click Competitive.OnEnterButtonClick");
		SignUpScene(game);
		// The player must be queued before the rivals come, so they join the queue and do not
		// start one of their own.
		game.Until(() => me.Arena != null);
		var rivals = Enumerable.Range(0, 3).Select(_ => new OtherClient()).ToList();
		rivals.ForEach(r => r.Request("connector.entryPvPTableHandler.enter", new JObject { ["level"] = 1 }));
		// Waits until the PVP controller is up and has the game's own player.
		game.Until(() => GameControler.Instance is PVPGameControler && GameControler.Instance.Me != null, 20);
		return (me, rivals);
	}

	[Fact]
	public void P4_FishSwimAtTheRoundsTableAndTheRankBoardShowsTheScoreACatchMakes()
	{
		using var game = new TestGame();
		// Catches can score, and fish waves come every 400 so fish are on screen soon.
		TestGame.Server.Settings.CatchFactor = 100;
		TestGame.Server.Settings.FishWaveMs = 400;
		// An 8-second round leaves time to land a catch before it ends.
		var (me, rivals) = Fight(game, 8);
		// The fight seats the game's player and the rivals at one table.
		Assert.Same(me.Table, rivals[0].Player.Table);
		var pvp = (PVPGameControler)GameControler.Instance;
		game.Until(() =>
		{
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => UnityEngine.Mathf.Abs(f.transform.position.x) < 500 && UnityEngine.Mathf.Abs(f.transform.position.y) < 300);
			if (fish != null)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y);
			// Touches go on until the server credits the game's player with a score.
			return me.PvpScore > 0;
		});
		// The board's first row shows that score once it reaches the client.
		game.Until(() => pvp.RankControl.RankItems[0].ScoreText.text == me.PvpScore.ToString());
		Assert.Equal("1", pvp.RankControl.RankItems[0].RankText.text);
		// The time left starts with "00:0", so under ten seconds remain.
		Assert.StartsWith("00:0", pvp.LeftTime.text);
		// The settled round's board still answers the players at its table.
		game.Until(() => TestGame.Live<PVPBalance>() != null, 15);
		// Once the balance shows, the round is settled, and the rank request from a rival at the
		// table still answers code 200.
		Assert.Equal(200, (int)rivals[0].Request("table.tableHandler.onGetPlayerCheckRank", new JObject())["code"]);
		rivals.ForEach(r => r.Dispose());
	}

	[Fact]
	public void P4_AFightersShotsSpendTheRoundsBulletsUntilNoneAreLeft()
	{
		using var game = new TestGame();
		// A clip of 2 lets the test spend it all in a few touches.
		TestGame.Server.Settings.PvpBullets = 2;
		var (me, rivals) = Fight(game);
		var bullets = ((PVPGameControler)GameControler.Instance).LeftBulletCount.CountText;
		// Waits until the clip shows 2, so the setting reached this round.
		game.Until(() => bullets.text == "2");
		UnityEngine.Player.SleepMs = 30;
		game.Until(() =>
		{
			// Each touch is followed by a wait of 0.2, and the loop stops at an empty clip or
			// after 3.
			game.Do("touch 0 100").Do("wait 0.2");
			return bullets.text == "0";
		}, 3);
		Assert.Equal(0, me.PvpBullets);
		rivals.ForEach(r => r.Dispose());
	}

	[Fact]
	public void P5_TheRoundEndsWithTheResultAndTheBestScoreTakesTheFirstReward()
	{
		using var game = new TestGame();
		var (me, rivals) = Fight(game);
		long gold;
		lock (TestGame.Server.Lock)
		{
			// The score of 40 is set and gold read under one lock, so no server step lands between
			// them.
			me.PvpScore = 40;
			gold = me.Gold;
		}
		game.Until(() => TestGame.Live<PVPBalance>() != null, 10);
		var balance = TestGame.Live<PVPBalance>();
		Assert.Equal("1", balance.RankText.text);
		// Rank 1 pays 20000, and the player's gold rises by exactly that amount.
		Assert.Equal("20000", balance.RankItems[0].RewardText.text);
		Assert.Equal(gold + 20000, me.Gold);
		game.Do("click PVPBalance.OnCloseButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>() != null, 10);
		rivals.ForEach(r => r.Dispose());
	}

	/// <summary>A new guest takes the grand competition's free challenge and sits at its table with a full clip.</summary>
	static GameServer.Player GrandTable(TestGame game)
	{
		var me = Lobby(game);
		ArenaPage(game).Do("click MainPageControler.ShowGrandCompetitive");
		game.Until(() => TestGame.Live<GrandCompetitive>() != null && TestGame.Live<GrandCompetitive>().SelfScoreText.text != "");
		game.Do("click GrandCompetitive.OnChallengeButtonClicked");
		// Waits for a grand-competition controller that has the player's own seat.
		game.Until(() => GameControler.Instance != null && GameControler.Instance.IsGrandPVP && GameControler.Instance.Me != null, 20);
		return me;
	}

	/// <summary>At the grand table, the round's last bullet is fired with this score: the bullet shop opens.</summary>
	static GameServer.Player LastBullet(TestGame game, int score)
	{
		// No catch moves the score the test sets.
		TestGame.Server.Settings.CatchFactor = 0;
		var me = GrandTable(game);
		// The full clip is waited on before the bullets are set, so the server's clip push cannot
		// overwrite the 1 set here.
		game.Until(() => GameControler.Instance.GrandProgres.BulletLabel.text == TestGame.Server.Settings.RankBullets.ToString());
		lock (TestGame.Server.Lock)
		{
			// Score and bullets are set together under the lock, so the single last shot ends the
			// round with this score.
			me.RankScore = score;
			me.RankBullets = 1;
		}
		UnityEngine.Player.SleepMs = 30;
		// One touch at a time, each let go before the next (a touch held down keeps firing).
		game.Until(() =>
		{
			game.Do("touch 0 100").Do("wait 0.2");
			return me.RankBullets == 0;
		});
		// The bullet shop opens after the last bullet is spent.
		game.Until(() => TestGame.Live<GrandCompetitiveShop>() != null);
		return me;
	}

	/// <summary>The shop closed without buying: the round's balance.</summary>
	static GrandCompetitiveBalance Balance(TestGame game)
	{
		// Closing the shop without buying brings up the round's balance.
		game.Do("click GrandCompetitiveShop.OnCloseButtonClicked");
		game.Until(() => TestGame.Live<GrandCompetitiveBalance>() != null);
		return TestGame.Live<GrandCompetitiveBalance>();
	}

	[Fact]
	public void GP1_ARoundsLastBulletWeighsItAndTheBalanceShowsTheScore()
	{
		using var game = new TestGame();
		var me = LastBullet(game, 321);
		// The balance shows the round's score, and the same 321 is added to the week's score.
		Assert.Equal("321", Balance(game).CurrentRoundScore.text);
		Assert.Equal(321, me.RankWeekScore);
	}

	[Fact]
	public void GP2_TheScoreChanceAddsItsShareToTheRound()
	{
		using var game = new TestGame();
		var me = LastBullet(game, 500);
		var balance = Balance(game);
		long gold = me.Gold;
		// The draw is prepared, then drawn; it costs ScoreChanceGold.
		game.Do("click GrandCompetitiveBalance.OnPrepareLuckyDrawButtonClicked").Do("click GrandCompetitiveBalance.OnClickLuckyDraw");
		// A share of 20% on 500 is 100, so the round's score becomes 600.
		game.Until(() => balance.EnhanceText.text == "20%");
		Assert.Equal(600, me.RankScore);
		Assert.Equal(gold - TestGame.Server.Settings.ScoreChanceGold, me.Gold);
		game.Do("click GrandCompetitiveBalance.OnBackButtonClicked");
		// Going back to the balance shows the raised score.
		game.Until(() => balance.CurrentRoundScore.text == "600");
	}

	[Fact]
	public void GP3_ABulletPackGoesOnWithTheRound()
	{
		using var game = new TestGame();
		var me = LastBullet(game, 10);
		long gold = me.Gold;
		// Buying from the open shop pays the first pack's price and refills the clip.
		game.Do("click GrandCompetitiveShop.OnBuyBulletButtonClick");
		game.Until(() => GameControler.Instance.GrandProgres.BulletLabel.text != "0");
		Assert.Equal(1, me.RankPacks);
		Assert.Equal(gold - TestGame.Server.Settings.RankPackGold[0], me.Gold);
		// The shop closes once the pack is bought, so the round goes on.
		Assert.Null(TestGame.Live<GrandCompetitiveShop>());
	}

	[Fact]
	public void GP3_ABulletPackAboveTheGoldIsRefused()
	{
		using var game = new TestGame();
		var me = LastBullet(game, 10);
		lock (TestGame.Server.Lock)
			me.Gold = 10;
		game.Do("click GrandCompetitiveShop.OnBuyBulletButtonClick");
		game.Until(() => TestGame.Live<MessageBox>() != null);
		Assert.Equal(Word.NOT_ENOUGH_MONEY, TestGame.Live<MessageBox>().MessageText.text);
		// The refused pack adds no bullets.
		Assert.Equal(0, me.RankBullets);
	}

	[Fact]
	public void GP1_AShotTheRoundHasNoBulletLeftForIsRefusedAndTheClipShowsEmpty()
	{
		using var game = new TestGame();
		TestGame.Server.Settings.CatchFactor = 100;
		var me = GrandTable(game);
		var progress = GameControler.Instance.GrandProgres;
		UnityEngine.Player.SleepMs = 30;
		// Touches go on until a catch shows a score, so the later check can show it is kept.
		game.Until(() => { TouchFish(game); return progress.ScoreLabel.text != "0"; }, 20);
		// The client still counts the round's bullets when the server has none left (as when its push is late); the
		// refusal empties the clip and keeps the score.
		lock (TestGame.Server.Lock)
		{
			me.RankBullets = 0;
			TestGame.Server.Settings.CatchFactor = 0;
		}
		game.Until(() => { game.Do("touch 0 100").Do("wait 0.2"); return progress.BulletLabel.text == "0"; });
		Assert.Equal(0, me.RankBullets);
		// The refusal leaves the score that catches made.
		Assert.NotEqual("0", progress.ScoreLabel.text);
	}

	static void TouchFish(TestGame game)
	{
		// Only fish with |x| < 500 and y > -200 are touched; at most one touch per call.
		var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => Math.Abs(f.transform.position.x) < 500 && f.transform.position.y > -200);
		if (fish != null)
			game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y).Do("wait 0.1");
	}

	[Fact]
	public void GP4_GoingOnStartsANewRoundWithAFullClip()
	{
		using var game = new TestGame();
		var me = LastBullet(game, 10);
		Balance(game);
		game.Do("click GrandCompetitiveBalance.OnGoOnButtonClicked");
		// A label above 200 means a new clip, not the single bullet the last round ended with.
		game.Until(() => long.Parse(GameControler.Instance.GrandProgres.BulletLabel.text) > 200);
		// The new round starts with no packs bought and the score chance unused.
		Assert.Equal(0, me.RankPacks);
		Assert.False(me.ScoreChanceUsed);
	}

	[Fact]
	public void GF1_EnteringTheGoldFingerRoomShowsTheWeeklyRankWithOnesOwnPlace()
	{
		using var game = new TestGame();
		// TableConfig is cleared so the wait below sees the one loaded for this lobby.
		Global.Instance.TableConfig = null;
		var me = Lobby(game);
		lock (TestGame.Server.Lock)
			me.GoldFingerScore = 777777;
		game.Until(() => Global.Instance.TableConfig != null);
		game.Do("click MainPageControler.EnterRoom 6");
		game.Until(() => GameControler.Instance is GoldFingerGameControler && GameControler.Instance.Me != null);
		var rank = ((GoldFingerGameControler)GameControler.Instance).WeeklyRank;
		// The rank shows the player's own score and place 1.
		game.Until(() => rank.SelfScoreText.text == "777777");
		Assert.Equal("1", rank.SelfRankText.text);
		Assert.True(rank.gameObject.activeSelf);
	}

	/// <summary>A new guest seated in the gold-finger room (a new player's bag holds two red crystals).</summary>
	static GameServer.Player GoldFingerTable(TestGame game)
	{
		// TableConfig is cleared so entering waits for the lobby's fresh table list.
		Global.Instance.TableConfig = null;
		var me = Lobby(game);
		game.Until(() => Global.Instance.TableConfig != null);
		// Room 6 is the one whose controller is a gold-finger controller.
		game.Do("click MainPageControler.EnterRoom 6");
		game.Until(() => GameControler.Instance is GoldFingerGameControler && GameControler.Instance.Me != null);
		return me;
	}

	/// <summary>The frog's compose dialog with both red crystals placed, which the server confirms as a set.</summary>
	static GoldFingerFrog TwoReds(TestGame game)
	{
		game.Do("click GoldFingerGameControler.OnClickFrogEntrance");
		game.Until(() => TestGame.Live<GoldFingerFrog>() != null);
		var frog = TestGame.Live<GoldFingerFrog>();
		// Own crystal slot 0 is placed twice, once for each red crystal.
		game.Do("click GoldFingerFrog.OnOwnCrystalClick 0").Do("click GoldFingerFrog.OnOwnCrystalClick 0");
		// "1/1" shows the server accepted the two as one set.
		game.Until(() => frog.FrogTimesText.text == "1/1");
		return frog;
	}

	[Fact]
	public void GF2_TheFrogComposesTwoRedCrystalsIntoTheirGold()
	{
		using var game = new TestGame();
		var me = GoldFingerTable(game);
		var entrance = ((GoldFingerGameControler)GameControler.Instance).ForgEntrance;
		// The entrance shows the new player's two red crystals.
		game.Until(() => entrance.CrtstalTexts[0].text == "2");
		var frog = TwoReds(game);
		// The tip lists 5000 gold for the set.
		Assert.Contains("\"gold\":5000", frog.Tips.text);
		long gold;
		lock (TestGame.Server.Lock)
			gold = me.Gold;
		game.Do("click GoldFingerFrog.StartFrog");
		game.Until(() => entrance.CrtstalTexts[0].text == "0");
		// Both red crystals, bag id 233, are spent and the entry is removed.
		Assert.False(me.Bag.ContainsKey(233));
		// Gold rises by at least 5000, since catches may add more.
		Assert.True(me.Gold >= gold + 5000);
		// The client's own gold catches up with the server's.
		game.Until(() => GameControler.Instance.Me.Gold == me.Gold);
	}

	[Fact]
	public void GF2_TakingACrystalOutOfTheSetStopsTheCompose()
	{
		using var game = new TestGame();
		GoldFingerTable(game);
		var frog = TwoReds(game);
		// A crystal is added at slot 1 and selection 4 is chosen, which breaks the set.
		game.Do("click GoldFingerFrog.OnCrystalAddClick 1").Do("click GoldFingerFrog.OnCrystalSelectionClick 4");
		// The times text falls to "0/0" and the tip lists nothing.
		game.Until(() => frog.FrogTimesText.text == "0/0");
		Assert.Equal("{\"gold\":0,\"jewel\":0,\"items\":[]}", frog.Tips.text);
		// The compose button is disabled while no set is placed.
		Assert.False(frog.FrogButton.GetComponent<UnityEngine.UI.Button>().enabled);
	}

	[Fact]
	public void GF2_CatchesInTheGoldFingerRoomDropCrystalsForTheFrog()
	{
		using var game = new TestGame();
		TestGame.Server.Settings.CatchFactor = 100;
		var me = GoldFingerTable(game);
		var entrance = ((GoldFingerGameControler)GameControler.Instance).ForgEntrance;
		UnityEngine.Player.SleepMs = 30;
		// Sums the bag counts for ids 233 to 236 under the lock.
		int Owned() { lock (TestGame.Server.Lock) return Enumerable.Range(233, 4).Sum(id => me.Bag.TryGetValue(id, out int n) ? n : 0); }
		// More than the two starting reds means a catch dropped a crystal.
		game.Until(() => { TouchFish(game); return Owned() > 2; }, 20);
		// Each entrance text i matches the bag's count of id 233 + i, zero when it is absent.
		game.Until(() => Enumerable.Range(0, 4).All(i => entrance.CrtstalTexts[i].text == (me.Bag.TryGetValue(233 + i, out int n) ? n : 0).ToString()), 10);
	}

	[Fact]
	public void GF2_G7_FourPurpleCrystalsComposeTheGoldFingerThatCatchesAFish()
	{
		using var game = new TestGame();
		TestGame.Server.Settings.CatchFactor = 100;
		var me = GoldFingerTable(game);
		var entrance = ((GoldFingerGameControler)GameControler.Instance).ForgEntrance;
		UnityEngine.Player.SleepMs = 30;
		// The purple crystal drops from the fish that carry its mark.
		game.Until(() =>
		{
			// Only fish whose crystal type is 236 are touched; that id's count shows in entrance
			// text 3.
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => f.ActionConfig.CrystalType == 236 && Math.Abs(f.transform.position.x) < 500 && Math.Abs(f.transform.position.y) < 250 && f.transform.position.y > -200);
			if (fish != null)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y).Do("wait 0.1");
			// TryParse tolerates an empty text while the count is not yet shown.
			return int.TryParse(entrance.CrtstalTexts[3].text, out int purple) && purple >= 4;
		}, 60);
		game.Do("click GoldFingerGameControler.OnClickFrogEntrance");
		game.Until(() => TestGame.Live<GoldFingerFrog>() != null);
		var frog = TestGame.Live<GoldFingerFrog>();
		for (int i = 0; i < 4; i++)
			game.Do("click GoldFingerFrog.OnOwnCrystalClick 3");
		// The tip shows item 6, count 1, for the set.
		game.Until(() => frog.Tips.text.Contains("{\"id\":6,\"count\":1}"));
		game.Do("click GoldFingerFrog.StartFrog");
		// The prop buttons are indexed by the skill enum minus one.
		var finger = GameControler.Instance.PropButtons[(int)SkillTypeEnum.GoldFinger - 1];
		game.Until(() => finger.Count == 1);
		// PropButtons5 is clicked to arm the gold finger before touching.
		game.Do("click PropButtons5.OnClicked");
		long gold = me.Gold;
		game.Until(() =>
		{
			// Only fish of type 2 or below are touched, and only while the finger is still held.
			var fish = FishFactory.Instance.FishPool.Values.FirstOrDefault(f => f.FishConfig.Type <= 2 && Math.Abs(f.transform.position.x) < 500 && Math.Abs(f.transform.position.y) < 250);
			if (fish != null && finger.Count == 1)
				game.Do("touch " + (int)fish.transform.position.x + " " + (int)fish.transform.position.y).Do("wait 0.2");
			// Done when the gold finger is used up in the bag and gold has risen.
			return me.Bag[(int)SkillTypeEnum.GoldFinger] == 0 && me.Gold > gold;
		});
		game.Until(() => GameControler.Instance.Me.Gold == me.Gold);
	}

	[Fact]
	public void GF3_TheMagicGiftButtonOpensTheMagicGiftPacksAndBuyingOneOrdersIt()
	{
		using var game = new TestGame();
		GoldFingerTable(game);
		// No MagicGift view is shown before the button.
		Assert.DoesNotContain("MagicGift", game.Show());
		game.Do("click GoldFingerGameControler.OnMagicGiftButtonClick");
		game.Until(() => game.Show().Contains("MagicGift"));
		// Buying pack 87 opens the payment way choice.
		game.Do("click HappyGift.Go2BuyGiftClick 87");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}
}
