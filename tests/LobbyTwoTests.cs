/*
 * Drives a live client against the test server through the lobby's shop and payment offers,
 * profile and real-name forms, friends, chat and tracking, the ticket exchange with phone binding,
 * account binding, sharing and the recharge lucky draw. Each test enters as a fresh guest through
 * Enter and steps through screens with Do. It waits with Until for replies and reads results from
 * the message box through Box, as well as from the server's Player record. Second players come
 * either from the server's store or from ArenaTests.OtherClient connections that send raw handler
 * requests. Payment results are forced through the static Payment.PaymentService.TestAnswer, which
 * is always restored in finally.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTwoTests
{
	static T[] All<T>() where T : Component
	{
		// Active components of type T in Unity's find order; empty when none is shown.
		return Object.FindObjectsOfType(typeof(T)).OfType<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
	}

	/// <summary>A new guest in the lobby, once the lobby's entry requests are answered.</summary>
	static GameServer.Player Enter(TestGame game)
	{
		var player = game.EnterLobby();
		// The wait lets the lobby's entry requests be answered before a test clicks, so late
		// replies do not replace the screens the test opens.
		game.Do("wait 1");
		return player;
	}

	/// <summary>The ID-card form once the server's methods came (they clear it), so that what is typed stays.</summary>
	static void RealNameForm(TestGame game)
	{
		// Waits until the form exists and the server's payment-method reply has hidden AliContent,
		// so later typing is not wiped.
		game.Until(() => TestGame.Live<CheckUserLisence>() != null && !TestGame.Live<CheckUserLisence>().AliContent.activeSelf);
		game.Do("type CheckUserLisence.UserName Zhang San");
	}

	/// <summary>Real-name by the ID-card form with the phone it asks of a player without one; the profile opens only afterwards.</summary>
	static void RealName(TestGame game)
	{
		// The phone is built from the UID padded to 8 digits, so each guest gets a distinct
		// 11-digit number; UID 42 gives "13600000042".
		string phone = "136" + Global.Instance.UID.ToString("D8");
		game.Do("click MainPageControler.OnRealNameButtonClicked");
		RealNameForm(game);
		// The ID number is typed before the phone, because the phone step opens the captcha that
		// SmsCode waits for.
		game.Do("type CheckUserLisence.LisenceNo 110101199001011234");
		game.Do("type CheckUserLisence.PhoneNo " + phone).Do("click CheckUserLisence.OnGetPlcCodeClick");
		game.Do("type CheckUserLisence.AuthCode " + SmsCode(game, phone));
		game.Do("click CheckUserLisence.OnAuthenClcik");
		// The form is only accepted once the server has verified the SMS code, which the success
		// box shows.
		game.Until(() => Box() == Word.RealNameOK);
		game.Do("click MessageBox.OnOKButtonClicked");
		// The profile opens only after this flag is set, so tests that open it must call this
		// first.
		game.Until(() => Global.Instance.PlayerInfo.newAuthPlayer);
	}

	/// <summary>Types the digits the captcha's images show, and returns the SMS code the server then "sent" to the phone.</summary>
	static string SmsCode(TestGame game, string phone)
	{
		game.Until(() => TestGame.Live<ImageAuthenCode>() != null);
		// Each digit image's sprite name carries its digit after the "NumberSprites" prefix; e.g.
		// "NumberSprites7" gives "7", and the digits are joined in image order.
		string digits = string.Concat(TestGame.Live<ImageAuthenCode>().NumberImages.Select(i => i.sprite.name.Substring("NumberSprites".Length)));
		game.Do("type ImageAuthenCode.InputText " + digits);
		game.Do("click ImageAuthenCode.OnOKButtonClciked");
		// The server records the code per phone when it sends it, so its presence marks a captcha
		// that was accepted.
		game.Until(() => TestGame.Server.SmsCodes.ContainsKey(phone));
		return TestGame.Server.SmsCodes[phone];
	}

	static string Box()
	{
		// The last active box is taken, so a box opened later wins over an older one still on
		// screen; the result is null when no box is shown.
		var box = All<MessageBox>().LastOrDefault(b => b.gameObject.activeInHierarchy);
		return box == null ? null : box.MessageText.text;
	}

	[Fact]
	public void M31_ShopListsTheServersGoldGoodsAndAnUnpaidOrderGrantsNothing()
	{
		using var game = new TestGame();
		var player = Enter(game);
		long gold = player.Gold;
		game.Do("click MainPageControler.ShowGoldShop");
		game.Until(() => TestGame.Live<PreferentialRecharge>() != null);
		// The gold shop first shows the discount offer, which must be closed before the goods grid
		// appears.
		game.Do("click PreferentialRecharge.Close");
		game.Until(() => TestGame.Live<Good>() != null);
		// The first good's price text comes from the server's goods list.
		Assert.Equal("6万金币", TestGame.Live<Shop>().GridLayout.GetChild(0).GetComponent<Good>().GoldPriceText.text);
		game.Do("click Good.OnClicked");
		// TestAnswer is unset here, so the payment service reports the order as not paid.
		game.Do("click PayWay.OnClick 1");
		game.Until(() => Box() != null);
		Assert.Equal(Word.PayUnCompleted, Box());
		// Neither the server record nor the lobby text may change for an unpaid order.
		Assert.Equal(gold, player.Gold);
		Assert.Equal(gold.ToString(), TestGame.Live<MainPageControler>().GoldText.text);
	}

	[Fact]
	public void APaidOrderIsReportedAndTheServerGrantsTheGoodsOnce()
	{
		using var game = new TestGame();
		var player = Enter(game);
		long gold = player.Gold, jewels = player.Jewels;
		using var rival = new ArenaTests.OtherClient();
		// The rival client reports orders itself, as a client does after paying; the reply's error
		// flag tells whether the server granted the order.
		JObject Report(string order) => rival.Request("object.playerHandler.onPlayerAuthOrder", new JObject { ["id"] = order, ["cash"] = 1, ["trade_id"] = 21 });
		Payment.PaymentService.TestAnswer = Payment.PayStatus.Paid;
		try
		{
			game.Do("click MainPageControler.ShowFirstPay");
			game.Until(() => TestGame.Live<FirstPay>() != null && TestGame.Live<FirstPay>().GoldAttachment.text != "");
			game.Do("click FirstPay.OnBuyButtonClick");
			// This player's own purchase completes through the forced Paid answer.
			game.Do("click PayWay.OnClick 1");
			// Another client's order is granted once; an order the payment service never issued, never.
			var order = Payment.PaymentService.CreateOrder(21, 1, 1);
			Payment.PaymentService.Pay(order);
			// The first report of a paid order succeeds, and the same report again fails, so one
			// order is granted once.
			Assert.False((bool)Report(order.OrderID)["error"]);
			Assert.True((bool)Report(order.OrderID)["error"]);
			// An ID the payment service never issued is refused.
			Assert.True((bool)Report("ORDER-NEVER-ISSUED")["error"]);
		}
		finally
		{
			Payment.PaymentService.TestAnswer = null;
		}
		// The first-pay offer's gold and its ten diamonds.
		game.Until(() => TestGame.Live<MainPageControler>().GoldText.text == (gold + 100000).ToString() && TestGame.Live<MainPageControler>().DiamonText.text == (jewels + 10).ToString());
		Assert.Equal(1, player.VipExp);
		// The rival's gold is the start plus exactly one grant of 100000, showing the repeat
		// report paid nothing.
		Assert.Equal(TestGame.Server.Settings.StartGold + 100000, rival.Player.Gold);
	}

	[Fact]
	public void M32_FirstPayShowsTheOfferAndItsButtonOrdersIt()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowFirstPay");
		game.Until(() => TestGame.Live<FirstPay>() != null && TestGame.Live<FirstPay>().GoldAttachment.text != "");
		// The gold line is formatted from the GoodGold template with 100000.
		Assert.Equal(string.Format(Word.GoodGold, 100000), TestGame.Live<FirstPay>().GoldAttachment.text);
		game.Do("click FirstPay.OnBuyButtonClick");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void M33_DiscountPacksListTheServersPacks()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.OnPreferentialRechargeButtonClicked");
		game.Until(() => TestGame.Live<PreferentialRechargeItem>() != null);
		var items = All<PreferentialRechargeItem>();
		// The server offers two discount packs.
		Assert.Equal(2, items.Length);
		game.Do("click PreferentialRechargeItem.OnPayButtonClicked");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void M34_DailyPackShowsItsPacks()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.OnDailyRechargeButtonClicked");
		game.Until(() => TestGame.Live<DailyGiftItem>() != null);
		// The daily pack shows its name and a bought/limit count of 0/1.
		Assert.Contains(All<DailyGiftItem>(), i => i.NameText.text == "daily pack 6" && i.CountText.text == "0/1");
	}

	[Fact]
	public void M35_SuperLuckyDrawRechargeNamesItsTiersAndOrdersOne()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.OnSuperLuckydrawRechargeButtonClicked");
		// Waits until the first tier's price text is filled, which happens after the server's
		// reply.
		game.Until(() => TestGame.Live<SuperLuckydrawRecharge>() != null && TestGame.Live<SuperLuckydrawRecharge>().RechargeItems[0].PriceText.text != "");
		Assert.Equal("lucky pay 50", TestGame.Live<SuperLuckydrawRecharge>().RechargeItems[0].PriceText.text);
		// The trailing 0 picks the first tier.
		game.Do("click SuperLuckydrawRecharge.OnBuyButtonClicked 0");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void M36_NobleGiftShowsItsRewardsAndOrdersIt()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowNobelGift");
		game.Until(() => TestGame.Live<NobelGift>() != null && TestGame.Live<Attachment>() != null);
		// A player who has never bought the noble gift has 0 days left.
		Assert.Equal(string.Format(Word.NobleGiftLeftTime, 0), TestGame.Live<NobelGift>().LeftTimeText.text);
		game.Do("click NobelGift.OnBuyButtonClick");
		game.Until(() => TestGame.Live<PayWay>() != null);
	}

	[Fact]
	public void M39_VipTabShowsTheProgressToTheNextLevel()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowVIP");
		game.Until(() => TestGame.Live<VIP>() != null && TestGame.Live<VIP>().ProgressText.text != "");
		// A fresh player has 0 of the 6 points needed for VIP1.
		Assert.Equal("0/6", TestGame.Live<VIP>().ProgressText.text);
		Assert.Equal("VIP1", TestGame.Live<VIP>().VipNextText.text);
	}

	[Fact]
	public void M42_M43_ProfileShowsThePlayerAndTheNicknameChanges()
	{
		using var game = new TestGame();
		var player = Enter(game);
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		// A non-empty UID text shows the profile data has arrived.
		game.Until(() => TestGame.Live<UserDetailInfo>() != null && TestGame.Live<UserDetailInfo>().UID.text != "");
		Assert.Equal(player.Uid.ToString(), TestGame.Live<UserDetailInfo>().UID.text);
		game.Do("click UserDetailInfo.OnChangeNickNameButtonClicked");
		// The new name includes the Uid, so it does not clash with names from other tests.
		game.Do("type ChangeNickName.NickNameInput Cap" + player.Uid);
		game.Do("click ChangeNickName.OnOKButtonClicked");
		// The lobby name changes only after the server accepts the change.
		game.Until(() => TestGame.Live<MainPageControler>().NickText.text == "Cap" + player.Uid);
		Assert.Equal("Cap" + player.Uid, player.Nickname);
	}

	[Fact]
	public void M45_M47_ChangePasswordAndCancelAccountOpenAndCloseBackToTheProfile()
	{
		using var game = new TestGame();
		var player = Enter(game);
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		// Neither dialog has a class of its own: each opens blank and closing it shows the profile again.
		foreach (var (button, dialog) in new[] { ("OnChangePassWordButtonClicked", "ChangePassword"), ("OnLogoutAccountClick", "LogoutAccount") })
		{
			game.Until(() => TestGame.Live<UserDetailInfo>() != null && TestGame.Live<UserDetailInfo>().UID.text == player.Uid.ToString());
			game.Do("click UserDetailInfo." + button);
			// The dialogs are found by GameObject name, since they have no component of their own;
			// the profile must be hidden while either dialog is open.
			game.Until(() => GameObject.Find(dialog) != null && TestGame.Live<UserDetailInfo>() == null);
			// Each dialog's Close must bring the profile back before the next button is tried.
			game.Do("click " + dialog + ".Close");
		}
		game.Until(() => TestGame.Live<UserDetailInfo>() != null && TestGame.Live<UserDetailInfo>().UID.text == player.Uid.ToString());
	}

	[Fact]
	public void AnEmptyNicknameIsRefusedBeforeAskingTheServer()
	{
		using var game = new TestGame();
		var player = Enter(game);
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null);
		game.Do("click UserDetailInfo.OnChangeNickNameButtonClicked");
		// OK is clicked with an empty input, and the box shows without a wait because no request
		// is sent.
		game.Do("click ChangeNickName.OnOKButtonClicked");
		Assert.Equal(Word.PLAYER_PROFILE_NULL, Box());
	}

	[Fact]
	public void ANicknameAnotherPlayerHoldsIsRefusedByTheServer()
	{
		using var game = new TestGame();
		var player = Enter(game);
		var other = Second();
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null);
		game.Do("click UserDetailInfo.OnChangeNickNameButtonClicked");
		game.Do("type ChangeNickName.NickNameInput " + other.Nickname);
		game.Do("click ChangeNickName.OnOKButtonClicked");
		game.Until(() => Box() != null);
		Assert.Equal(Word.PLAYER_NICKNAME_ALREADY_EXIST, Box());
		// The player's nickname must stay different from the other player's.
		Assert.NotEqual(other.Nickname, player.Nickname);
	}

	[Fact]
	public void M49_RealNameByIdCardBindsThePhoneItAsksForAndOpensTheProfileAfterwards()
	{
		using var game = new TestGame();
		var player = Enter(game);
		RealName(game);
		Assert.Equal("Zhang San", player.RealName);
		// The bound phone is the one RealName built from the Uid.
		Assert.Equal("136" + player.Uid.ToString("D8"), player.Phone);
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null && TestGame.Live<UserDetailInfo>().UID.text == player.Uid.ToString());
	}

	[Fact]
	public void AWrongIdCardIsRefusedByTheServer()
	{
		using var game = new TestGame();
		var player = Enter(game);
		game.Do("click MainPageControler.ShowUserInfo");
		// Opening the profile without real-name leads straight to the ID-card form.
		RealNameForm(game);
		// A four-digit ID and a code of 0 are sent without a captcha; the server refuses the ID.
		game.Do("type CheckUserLisence.LisenceNo 1234").Do("type CheckUserLisence.PhoneNo 13500000000").Do("type CheckUserLisence.AuthCode 0");
		game.Do("click CheckUserLisence.OnAuthenClcik");
		game.Until(() => Box() != null);
		Assert.Equal(Word.CheckAuthLogin_Fail, Box());
		// The real name stays empty.
		Assert.Equal("", player.RealName);
	}

	static GameServer.Player Second()
	{
		// The player is created on the server only, with no client session.
		lock (TestGame.Server.Lock)
			return TestGame.Server.Players.Create("", "pw1234", "", TestGame.Server.Settings);
	}

	[Fact]
	public void M50_AddAFriendByUidSendsTheRequest()
	{
		using var game = new TestGame();
		var player = Enter(game);
		var other = Second();
		game.Do("click MainPageControler.ShowFriend");
		// The trailing 3 opens the add-friend tab.
		game.Do("click FriendChat.OnTabItemClicked 3");
		game.Do("type FriendChat.UIDInput " + other.Uid);
		game.Do("click FriendChat.OnAddFriendClick");
		game.Until(() => Box() != null);
		Assert.Equal(Word.AddFriendSuccess, Box());
		// The request is stored on the other player as coming from this player and not yet
		// accepted.
		Assert.Contains(other.Socials, x => x.From == player.Uid && !x.Accepted);
	}

	/// <summary>A second player on his own client, who has asked this player to be friends.</summary>
	static ArenaTests.OtherClient Asking(GameServer.Player player)
	{
		var other = new ArenaTests.OtherClient();
		// The request is sent on the second client's own session, so the server sees it as coming
		// from that player.
		other.Request("social.socialHandler.onRequestSocialByUid", new JObject { ["uid"] = player.Uid });
		return other;
	}

	[Fact]
	public void M50_AcceptARequestAndTheFriendIsListed()
	{
		using var game = new TestGame();
		var player = Enter(game);
		using var other = Asking(player);
		game.Do("click MainPageControler.ShowFriend");
		// The trailing 2 opens the requests tab.
		game.Do("click FriendChat.OnTabItemClicked 2");
		game.Until(() => TestGame.Live<ApplyItemRender>() != null);
		Assert.Equal(other.Player.Nickname, TestGame.Live<ApplyItemRender>().Name.text);
		game.Do("click ApplyItemRender.OnAgreeButtonClicked");
		// Accepting gives the player exactly one accepted social entry.
		game.Until(() => player.Socials.Count == 1 && player.Socials[0].Accepted);
		// The trailing 0 opens the friends list.
		game.Do("click FriendChat.OnTabItemClicked 0");
		game.Until(() => TestGame.Live<FriendItem>() != null);
		Assert.Equal(other.Player.Nickname, TestGame.Live<FriendItem>().NameText.text);
	}

	[Fact]
	public void AddingOneselfIsRefusedByTheServer()
	{
		using var game = new TestGame();
		var player = Enter(game);
		game.Do("click MainPageControler.ShowFriend");
		game.Do("click FriendChat.OnTabItemClicked 3");
		game.Do("type FriendChat.UIDInput " + player.Uid);
		game.Do("click FriendChat.OnAddFriendClick");
		game.Until(() => Box() != null);
		Assert.Equal(Word.YOU_CAN_NOT_OP_SELF, Box());
	}

	/// <summary>Second players whose requests the player agrees to all at once: the friends tab lists them.</summary>
	static ArenaTests.OtherClient[] Friends(TestGame game, GameServer.Player player, int count = 1)
	{
		// All requests are sent before the requests tab opens, so a single agree-all accepts every
		// one.
		var others = Enumerable.Range(0, count).Select(_ => Asking(player)).ToArray();
		game.Do("click MainPageControler.ShowFriend").Do("click FriendChat.OnTabItemClicked 2");
		game.Until(() => TestGame.Live<ApplyItemRender>() != null);
		game.Do("click FriendChat.AdreeAll");
		game.Until(() => player.Socials.Count(x => x.Accepted) == count);
		game.Do("click FriendChat.OnTabItemClicked 0");
		game.Until(() => All<FriendItem>().Length == count);
		// The caller owns the returned clients and must dispose them.
		return others;
	}

	[Fact]
	public void M50_DeleteAndBlacklistAFriend()
	{
		using var game = new TestGame();
		var player = Enter(game);
		var friends = Friends(game, player, 2);
		// With no friend picked, the delete acts on the selected friend; it only goes through
		// after the message box's OK.
		game.Do("click FriendChat.DeleteFriend");
		game.Do("click MessageBox.OnOKButtonClicked");
		game.Until(() => player.Socials.Count == 1);
		game.Until(() => All<FriendItem>().Length == 1);
		game.Do("click FriendChat.Add2BlackList");
		// Blacklisting removes the last friend from Socials and adds them to Ignored.
		game.Until(() => player.Ignored.Count == 1 && player.Socials.Count == 0);
		// The trailing 1 opens the blacklist tab, which must list that one player.
		game.Do("click FriendChat.OnTabItemClicked 1");
		game.Until(() => TestGame.Live<FriendItem>() != null);
		Assert.Single(All<FriendItem>());
		System.Array.ForEach(friends, f => f.Dispose());
	}

	[Fact]
	public void M51_ChatWithAFriend()
	{
		using var game = new TestGame();
		var player = Enter(game);
		using var other = Friends(game, player)[0];
		game.Do("type FriendChat.MessageInput hello there");
		game.Do("click FriendChat.SendMsg");
		// The sent message shows as one entry in the open chat.
		game.Until(() => TestGame.Live<Talking>().MessageParent.childCount == 1);
		Assert.Equal("hello there", TestGame.Live<Talking>().MessageParent.GetChild(0).GetComponentInChildren<Text>().text);
		// The friend's social record marks a message from him as unread.
		Assert.Contains(other.Player.Uid, other.Player.Socials[0].Unread);
	}

	[Fact]
	public void M52_AnOfflineFriendCannotBeFollowed()
	{
		using var game = new TestGame();
		var player = Enter(game);
		// Not taken with using, since the client is disposed below to take the friend offline.
		var friend = Friends(game, player)[0];
		friend.Dispose();
		// Disposing only closes the connection, so the test waits until the server has dropped the
		// session before tracking.
		game.Until(() => TestGame.Server.SessionOf(friend.Player.Uid) == null);
		game.Do("click FriendChat.Track");
		game.Until(() => Box() != null);
		Assert.Equal(Word.TRACK_PLAYER_NOT_LOGIN, Box());
	}

	[Fact]
	public void TooFewTicketsForPhoneCreditAreRefusedOnThePage()
	{
		using var game = new TestGame();
		var player = Enter(game);
		game.Do("click MainPageControler.ShowConverter");
		// The trailing 2 opens the exchange tab.
		game.Do("click Shop.OnShopBarClick 2");
		game.Until(() => TestGame.Live<ConverterItem>() != null);
		var converter = TestGame.Live<Shop>().ConvertPanl.GetComponent<Converter>();
		// The third item costs more than the player's 150 tickets, so the page refuses it and
		// shows a box at once.
		converter.ItemsContainer.GetChild(2).GetComponent<ConverterItem>().OnClick();
		Assert.Equal(Word.TicketIsNotEnough, Box());
		// The ticket count on the server is unchanged.
		Assert.Equal(150, player.Tickets);
	}

	[Fact]
	public void M44_APresetAvatarAndThenAnUploadedAlbumPictureShowInTheLobby()
	{
		using var game = new TestGame();
		var player = Enter(game);
		var avatar = TestGame.Live<MainPageControler>().AvatarImage;
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null);
		game.Do("click UserDetailInfo.OnChangeHeaderButtonClicked").Do("click HeaderPickWay.OnSystemHeaderClicked");
		game.Until(() => TestGame.Live<HeaderItem>() != null);
		game.Do("click HeaderItem.OnClick");
		// The avatar URL is read from the client's config; the expected header is the tenth entry.
		string url = ConfigManager.GameConfig.HeaderURLs[9];
		// Both the server record and the lobby image, whose sprite is named after its URL, must
		// show the new avatar.
		game.Until(() => player.Avatar == url && avatar.sprite?.name == url);
		// The album hands the picked picture's path back to the profile, which uploads it.
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null);
		game.Do("click UserDetailInfo.OnChangeHeaderButtonClicked").Do("click HeaderPickWay.OnAlbumbClicked");
		// The path of a picture in the server's data folder is passed to the callback the album
		// would call.
		game.Do("click UserDetailInfo.OnPickImageCallBack " + System.IO.Path.Combine(TestGame.Server.Settings.DataFolder, "cdn", "header", "header1.png"));
		// An uploaded picture is stored at the upload URL formatted with the player's Uid.
		url = string.Format(ConfigManager.GameConfig.PutImageURL, player.Uid);
		// The lobby image must switch to the uploaded picture after the upload box shows.
		game.Until(() => Box() == Word.UpLoadSuccess && avatar.sprite?.name == url);
		Assert.Equal(url, player.Avatar);
	}

	/// <summary>Picks the exchange's first item (10000 gold for 100 tickets).</summary>
	static Converter Exchange(TestGame game)
	{
		game.Until(() => TestGame.Live<ConverterItem>() != null);
		var converter = TestGame.Live<Shop>().ConvertPanl.GetComponent<Converter>();
		// OnClick is called directly on the first item, found by position in the container.
		converter.ItemsContainer.GetChild(0).GetComponent<ConverterItem>().OnClick();
		return converter;
	}

	/// <summary>A player without a phone is sent from the exchange to bind one; the phone number is typed and the SMS code asked for.</summary>
	static void PhoneForm(TestGame game, string phone)
	{
		game.Do("click MainPageControler.ShowConverter").Do("click Shop.OnShopBarClick 2");
		Exchange(game);
		// The box shows at once, because the client checks for a phone before sending anything.
		Assert.Equal(Word.RealNamebeforeConvert, Box());
		game.Do("click MessageBox.OnOKButtonClicked");
		game.Until(() => TestGame.Live<RegisterAccount>() != null);
		game.Do("type RegisterAccount.PhoneNoText " + phone);
		game.Do("click RegisterAccount.OnClickgetPLCButton");
		// The returned code is not used here; callers read it from SmsCodes when they need the
		// correct code.
		SmsCode(game, phone);
	}

	[Fact]
	public void M40_M46_D4_TheExchangeAsksForAPhoneAndOnceTheSmsCodeBindsItPaysTheTickets()
	{
		using var game = new TestGame();
		var player = Enter(game);
		long gold = player.Gold;
		string phone = "139" + player.Uid.ToString("D8");
		PhoneForm(game, phone);
		// The correct code is the one the server stored for this phone.
		game.Do("type RegisterAccount.AuthenCodeText " + TestGame.Server.SmsCodes[phone]);
		game.Do("click RegisterAccount.OnOKButtonClicked");
		game.Until(() => Box() == Word.AuthenCompleted);
		Assert.Equal(phone, player.Phone);
		game.Do("click MessageBox.OnOKButtonClicked");
		// The exchange is tried again only after the client knows the phone is bound.
		game.Until(() => Global.Instance.PlayerInfo.authPhone);
		var converter = Exchange(game);
		game.Until(() => Box() == Word.ConvertSuccess);
		// 150 tickets minus 100 leaves 50, and the gold rises by 10000.
		Assert.Equal("50", converter.TicketCountText.text);
		Assert.Equal(gold + 10000, player.Gold);
	}

	[Fact]
	public void AWrongSmsCodeIsRefusedByTheServer()
	{
		using var game = new TestGame();
		var player = Enter(game);
		string phone = "137" + player.Uid.ToString("D8");
		PhoneForm(game, phone);
		game.Do("type RegisterAccount.AuthenCodeText 0");
		game.Do("click RegisterAccount.OnOKButtonClicked");
		game.Until(() => Box() != null);
		Assert.Equal(Word.PHONE_CODE_AUTH_FAIL, Box());
		// The phone stays empty.
		Assert.Equal("", player.Phone);
	}

	[Fact]
	public void AWrongCaptchaAsksForNoSmsCode()
	{
		using var game = new TestGame();
		var player = Enter(game);
		RealName(game);
		game.Do("click MainPageControler.ShowUserInfo");
		game.Until(() => TestGame.Live<UserDetailInfo>() != null);
		game.Do("click UserDetailInfo.OnBindPhoneNoClick");
		game.Do("type RegisterAccount.PhoneNoText 13600000001");
		game.Do("click RegisterAccount.OnClickgetPLCButton");
		// "x" cannot match the captcha's digits, so the client refuses it and asks for no SMS
		// code.
		game.Do("type ImageAuthenCode.InputText x");
		game.Do("click ImageAuthenCode.OnOKButtonClciked");
		Assert.Equal(Word.ConfirmCodeError, Box());
		// The server has no code stored for the number.
		Assert.False(TestGame.Server.SmsCodes.ContainsKey("13600000001"));
	}

	[Fact]
	public void M48_BindTheGuestToAnAccount()
	{
		using var game = new TestGame();
		var player = Enter(game);
		string name = "fisher" + player.Uid;
		game.Do("click MainPageControler.ShowBindAccount");
		game.Do("type BindAccount.NickNameText " + name);
		game.Do("type BindAccount.PasswordText secret1");
		game.Do("type BindAccount.ConfirmText secret1");
		game.Do("type BindAccount.PhoneNoText 13800000000");
		game.Do("click BindAccount.OnOKButtonClicked");
		game.Until(() => TestGame.Live<MainPageControler>().NickText.text == name);
		Assert.Equal(name, player.Account);
		// The password is stored as it was typed.
		Assert.Equal("secret1", player.Password);
	}

	[Fact]
	public void D6_AShareTheDeviceReportsCancelledShowsTheFailureAndGrantsNothing()
	{
		using var game = new TestGame();
		var player = Enter(game);
		game.Do("click MainPageControler.ShowMainpageShare");
		game.Until(() => TestGame.Live<ShareWay>() != null && TestGame.Live<ShareWay>().notice.text != "");
		// The trailing 1 picks the share way; the picker closes at once.
		game.Do("click ShareWay.OnSeletedShareWay 1");
		Assert.Null(TestGame.Live<ShareWay>());
		// The share SDK answers on the lobby's object, as the device does.
		game.Do("click MainPageControler.ShareToWechatCallback CANCLE");
		game.Until(() => Box() == Word.ShareFail);
		// The share is not recorded on the server.
		Assert.False(player.Shared);
	}

	[Fact]
	public void D5_TheAntiAddictionNoticeLeadsToRealName()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.OnAddictionButtonClicked");
		// Go closes the notice and opens the ID-card form.
		game.Do("click Addiction.OnGoButtonClicked");
		game.Until(() => TestGame.Live<CheckUserLisence>() != null);
		Assert.Null(TestGame.Live<Addiction>());
	}

	[Fact]
	public void M52_FollowAFriendToHisFishingTable()
	{
		using var game = new TestGame();
		var player = Enter(game);
		using var friend = Friends(game, player)[0];
		// enterType 2 puts the friend at a fishing table before he is tracked.
		friend.Request("connector.entryTableHandler.enter", new JObject { ["enterType"] = 2 });
		game.Do("click FriendChat.Track");
		// The fishing scene must be loaded and the player seated before the table is compared.
		game.Until(() => TestGame.Live<GameControler>() != null && GameControler.Instance.Me != null);
		Assert.Same(friend.Player.Table, player.Table);
		// The friend's gold shows on the info board of his chair.
		Assert.Equal(friend.Player.Gold.ToString(), GameControler.Instance.InfoBoards[friend.Player.Chair].GoldText.text);
	}

	[Fact]
	public void M52_JoinAFriendsPrivateRoomFromHisInvitation()
	{
		using var game = new TestGame();
		var player = Enter(game);
		using var friend = Friends(game, player)[0];
		// The friend creates a two-seat private room with no stake; its table ID is then used as
		// the invitation parameter.
		string room = (string)friend.Request("connector.entryPrivateHandler.enter", new JObject { ["count"] = 2, ["money"] = 0, ["type"] = 4 })["tableId"];
		// The invitation goes through the friend's social entry on this player's side.
		friend.Request("social.socialHandler.onSocialInvitationMessage", new JObject { ["socialId"] = player.Socials[0].Id, ["type"] = 0, ["param"] = room });
		game.Until(() => TestGame.Live<Talking>().MessageParent.childCount == 1);
		// The invitation message shows in the chat and contains the room ID.
		Assert.Contains(room, TestGame.Live<Talking>().MessageParent.GetChild(0).GetComponentInChildren<Text>().text);
		game.Do("click FriendChat.GoToPrivateCompetitive " + room);
		game.Until(() => TestGame.Live<SignUp>() != null);
		// The server assigns the player an arena asynchronously after the sign-up screen opens.
		game.Until(() => player.Arena != null);
		Assert.Same(friend.Player.Arena, player.Arena);
	}

	[Fact]
	public void APrivateRoomThatIsGoneIsRefused()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowFriend");
		// "1" is passed as the room ID, and no room with that ID exists.
		game.Do("click FriendChat.GoToPrivateCompetitive 1");
		game.Until(() => Box() != null);
		Assert.Equal(Word.FA_HAVE_NO_PRIVATE_ROOM, Box());
	}

	/// <summary>The activity page's last activity, the recharge lucky draw, and its go button.</summary>
	static RechargeLuckyDraw OpenLuckyDraw(TestGame game)
	{
		game.Do("click MainPageControler.ShowActivity");
		game.Do("click ActivityNotice.OnActivityTabClicked");
		game.Until(() => All<NewActivityItem>().Any(i => i.Title.text == "充值抽奖"));
		// Clicks an activity item by command, so the lucky draw's detail and go button show.
		game.Do("click NewActivityItem.OnClick");
		Assert.Equal("去抽奖", TestGame.Live<NewActivity>().GoButtonText.text);
		game.Do("click NewActivity.Go");
		// A non-empty progress text shows the draw's pool data has arrived.
		game.Until(() => TestGame.Live<RechargeLuckyDraw>() != null && TestGame.Live<RechargeLuckyDraw>().ProgressText.text != "");
		return TestGame.Live<RechargeLuckyDraw>();
	}

	[Fact]
	public void M38_TheRechargeLuckyDrawPaysThePrizeOfThePickedEgg()
	{
		using var game = new TestGame();
		var player = Enter(game);
		lock (TestGame.Server.Lock)
			player.LuckDrawPool = 50;
		long gold = player.Gold;
		var draw = OpenLuckyDraw(game);
		Assert.Equal("50/50", draw.ProgressText.text);
		Assert.True(draw.StartButton.interactable);
		game.Do("click RechargeLuckyDraw.OnLuckyDrawButtonClicked");
		// The trailing 2 picks the third egg.
		game.Do("click RechargeLuckyDrawAnimation.OnItemClicked 2");
		game.Until(() => TestGame.Live<RewardAttachment>() != null && TestGame.Live<RewardAttachment>().NumText.text != "");
		// The shown prize must equal the gold the server actually added, formatted as the client
		// formats numbers.
		Assert.Equal(Utility.ConvertNumber2String((int)(player.Gold - gold)), TestGame.Live<RewardAttachment>().NumText.text);
		game.Until(() => TestGame.Live<MainPageControler>().GoldText.text == player.Gold.ToString());
		// The draw uses up the pool, leaving 0.
		Assert.Equal(0, player.LuckDrawPool);
	}

	[Fact]
	public void AnEmptyRechargePoolLeavesTheDrawShut()
	{
		using var game = new TestGame();
		Enter(game);
		var draw = OpenLuckyDraw(game);
		// A fresh player has nothing in the pool, so progress is 0/50 and the start button is
		// disabled.
		Assert.Equal("0/50", draw.ProgressText.text);
		Assert.False(draw.StartButton.interactable);
	}

	[Fact]
	public void D3_ClosingThePayWayPickerMakesNoOrderAndShowsTheOfferAgain()
	{
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowNobelGift");
		game.Until(() => TestGame.Live<NobelGift>() != null && TestGame.Live<Attachment>() != null);
		game.Do("click NobelGift.OnBuyButtonClick");
		Assert.Null(TestGame.Live<NobelGift>());
		Assert.NotNull(TestGame.Live<PayWay>());
		// Closing the picker brings the offer back without sending an order.
		game.Do("click PayWay.OnClickCloseButton");
		Assert.NotNull(TestGame.Live<NobelGift>());
		Assert.Null(Box());
		// PayGoodID stays 0, showing no good was picked for payment.
		Assert.Equal(0, Global.Instance.PayGoodID);
	}

	[Fact]
	public void D3_WithThePayFlagAPurchaseGoesStraightToAiPay()
	{
		// The flag is set on the server settings before the game is created and entered.
		TestGame.Server.Settings.PayFlag = true;
		using var game = new TestGame();
		Enter(game);
		game.Do("click MainPageControler.ShowFirstPay");
		game.Until(() => TestGame.Live<FirstPay>() != null && TestGame.Live<FirstPay>().GoldAttachment.text != "");
		game.Do("click FirstPay.OnBuyButtonClick");
		// No payment-way picker is shown; the purchase goes straight to payment, and with
		// TestAnswer unset it ends as not paid.
		Assert.Null(TestGame.Live<PayWay>());
		Assert.Equal(Word.PayUnCompleted, Box());
	}
}
