// The Login scene's jobs (L1-L12) and the rules they rest on, typed on the live scene against the server stand-in.
using System;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test method runs on a new instance, and xUnit calls Dispose after every test. The player
/// from one test therefore never reaches the next one's lobby.
/// </summary>
public class LoginTests : IDisposable
{
	static GameServer.Server Server => TestGame.Server;

	/// <summary>The game's global state (the player shown in the lobby) goes with the game, as a restart of the app drops it.</summary>
	public void Dispose()
	{
		Global.Instance.Dispose();
	}

	/// <summary>
	/// Returns null when no MessageBox is live, so the Until predicates can compare with a Word
	/// constant before any box has opened.
	/// </summary>
	static string Message()
	{
		var box = TestGame.Live<MessageBox>();
		return box == null ? null : box.MessageText.text;
	}

	/// <summary>
	/// Stays false until the lobby controller exists and its nickname text matches, so it can be
	/// polled while the scene is still loading.
	/// </summary>
	static bool InLobbyAs(string nickname)
	{
		var lobby = TestGame.Live<MainPageControler>();
		return lobby != null && lobby.NickText.text == nickname;
	}

	/// <summary>Clicks an entry button, accepts the terms and adulthood it asks for, and clicks it again.</summary>
	static void Enter(TestGame game, string button)
	{
		// The first click only brings up the adult check. After OK is clicked there, the second
		// click of the same button does the entry.
		game.Do("click MobileLogin." + button).Do("click CheckAdultService.OnOkButtonClick").Do("click MobileLogin." + button);
	}

	/// <summary>Asks the dialog for an SMS code: types the captcha its images show, and returns the code the server "sent".</summary>
	static string SmsCode(TestGame game, string dialog, string phone)
	{
		// The phone number must be typed before the get-code button is clicked, because that click
		// opens the image captcha.
		game.Do("type " + dialog + ".PhoneNoText " + phone).Do("click " + dialog + ".OnClickgetPLCButton");
		var captcha = TestGame.Live<ImageAuthenCode>();
		// Each captcha image's sprite name, minus the "NumberSprites" prefix, is its digit. For
		// example, sprites NumberSprites4, NumberSprites0 and NumberSprites7 give "407".
		string digits = string.Concat(captcha.NumberImages.Select(i => i.sprite.name.Substring("NumberSprites".Length)));
		game.Do("type ImageAuthenCode.InputText " + digits).Do("click ImageAuthenCode.OnOKButtonClciked");
		// The code reaches the server's SmsCodes table asynchronously, so the test polls for it
		// before reading it.
		game.Until(() => Server.SmsCodes.ContainsKey(phone));
		return Server.SmsCodes[phone];
	}

	static string Unique(string prefix)
	{
		// Format "N" is the GUID's 32 hex digits without hyphens. Keeping 8 of them gives names
		// like "l4" + "3f9a0c1b", so accounts from earlier runs do not clash.
		return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	static string UniquePhone()
	{
		// Next's upper bound is exclusive, so the suffix has exactly 8 digits. With "139" in
		// front, every phone is 11 digits long.
		return "139" + new System.Random().Next(10000000, 100000000);
	}

	static GameServer.Player Account(string name, string password)
	{
		// The account is created under the server's lock because the server's own request handlers
		// use the same player store.
		lock (Server.Lock)
			return Server.Players.Create(name, password, name, Server.Settings);
	}

	[Fact]
	public void L1_ForcedUpdateKeepsEveryEntryOnTheVersionCheck()
	{
		// The flag is set before the game is built, so the very first version check already
		// demands the update.
		Server.Settings.ForceUpdate = true;
		using var game = new TestGame();
		game.Until(() => Message() == Word.UpdateSuggest);
		game.Do("click MessageBox.OnOKButtonClicked");
		game.Do("click MobileLogin.OnQuicklyStartButtonClicked");
		game.Until(() => Message() == Word.UpdateSuggest);
		// The quick-start click shows the update message again, and the adult check never opens.
		Assert.Null(TestGame.Live<CheckAdultService>());
	}

	[Fact]
	public void L1_TheDomainListNamesTheGateTheGameKeeps()
	{
		using var game = new TestGame();
		// A gate saved earlier gives way to the one the domain list names when the login screen opens.
		PlayerPrefs.SetString("ServerGateBASE", "gate.example");
		UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
		game.Until(() => GameConfig.ServerGateBASE == "127.0.0.1:" + Server.HttpPort);
	}

	[Fact]
	public void L2_TermsAndAdulthoodMustBeAcceptedBeforeEntry()
	{
		using var game = new TestGame();
		game.Do("click MobileLogin.OnClickCheckBox");
		// The check box shows the agreement text first. Clicking OK on it is what lets the next
		// step go on.
		Assert.Equal(Word.UserServiceAgreement, Message());
		game.Do("click MessageBox.OnOKButtonClicked").Do("click MobileLogin.OnQuicklyStartButtonClicked");
		Assert.NotNull(TestGame.Live<CheckAdultService>());
		game.Do("click CheckAdultService.OnOkButtonClick");
		var login = TestGame.Live<MobileLogin>();
		Assert.True(login.AdultToggle.isOn);
		Assert.True(login.Check.gameObject.activeSelf);
	}

	[Fact]
	public void L3_GuestQuickStartSavesTheNewAccountAndEntersTheLobbyWithTheServersFigures()
	{
		using var game = new TestGame();
		var player = game.EnterLobby();
		// The assertions read through a new Authen rather than an object the login used.
		var saved = new Authen();
		Assert.Equal(player.Nickname, saved.CurUserName);
		Assert.Equal(player.Password, saved.AccountPassWordMap[player.Nickname]);
		var lobby = TestGame.Live<MainPageControler>();
		Assert.Equal(player.Gold.ToString(), lobby.GoldText.text);
		Assert.Equal(player.Jewels.ToString(), lobby.DiamonText.text);
	}

	[Fact]
	public void L4_QuickStartLogsIntoTheSavedAccount()
	{
		var player = Account(Unique("l4"), "secret4");
		using var game = new TestGame();
		new Authen().AddAccount(player.Account, player.Password);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
		game.Until(() => TestGame.Live<MobileLogin>() != null && TestGame.Live<MobileLogin>().AccountText.text == player.Account);
		Enter(game, "OnQuicklyStartButtonClicked");
		game.Until(() => InLobbyAs(player.Nickname));
	}

	[Fact]
	public void L5_LogInWithAccountAndPassword()
	{
		var player = Account(Unique("l5"), "secret5");
		using var game = new TestGame();
		Enter(game, "ShowLoginDialog");
		game.Do("type NickNameLogin.NickName " + player.Account).Do("type NickNameLogin.Password secret5").Do("click NickNameLogin.OnOKButtonClicked");
		game.Until(() => InLobbyAs(player.Nickname));
		// The logged-in account name is checked as the saved current user name, while the lobby
		// shows the nickname.
		Assert.Equal(player.Account, new Authen().CurUserName);
	}

	[Fact]
	public void L6_SwitchToAnotherSavedAccountAndDeleteOne()
	{
		var first = Account(Unique("l6a"), "secret6");
		var second = Account(Unique("l6b"), "secret6");
		using var game = new TestGame();
		var saved = new Authen();
		saved.AddAccount(first.Account, first.Password);
		saved.AddAccount(second.Account, second.Password);
		// "gone" exists only in the saved list, never on the server, so deleting it changes
		// nothing server-side.
		saved.AddAccount("gone", "secret6");
		Enter(game, "ShowSwitchPage");
		var rows = TestGame.Live<SwitchAccount>().Scroller.Items.Cast<SwitchItem>().ToList();
		Assert.Equal(new[] { first.Account, second.Account, "gone" }, rows.Select(r => r.NickName.text));
		// The click without an index must delete "gone": the next assertion checks only that
		// entry.
		game.Do("click SwitchItem.OnDeleteButtonClicked");
		Assert.False(new Authen().AccountPassWordMap.ContainsKey("gone"));
		// The "#1" picks the second row, so the second account signs in.
		game.Do("click SwitchItem#1.OnClick");
		game.Do("click SwitchAccount.OnOKButtonClicked");
		game.Until(() => InLobbyAs(second.Nickname));
		// The account signs in on another device: this one is kicked back to Login, whose new list shows each account once.
		var login = JObject.Parse(new HttpClient().PostAsync("http://127.0.0.1:" + Server.HttpPort + "/user/login",
			new StringContent(new JObject { ["username"] = second.Account, ["password"] = second.Password }.ToString())).Result.Content.ReadAsStringAsync().Result);
		using var other = new Pomelo.DotNetClient.PomeloClient();
		other.initClient("127.0.0.1", Server.TcpPort, () => other.connect(null, _ =>
			other.request("connector.entryHandler.enter", new SimpleJson.JsonObject { ["token"] = (string)login["token"] }, _ => { })));
		// The kick message proves the server pushed the displacement to this client.
		game.Until(() => Message() == Word.Kick);
		game.Do("click MessageBox.OnOKButtonClicked");
		game.Until(() => TestGame.Live<MobileLogin>() != null);
		Enter(game, "ShowSwitchPage");
		game.Until(() => TestGame.Live<SwitchAccount>() != null && TestGame.Live<SwitchAccount>().Scroller.Items.Count > 0);
		// After the kick only the two real accounts remain, each listed once even though the
		// second was signed into again.
		Assert.Equal(new[] { first.Account, second.Account }, TestGame.Live<SwitchAccount>().Scroller.Items.Cast<SwitchItem>().Select(r => r.NickName.text));
	}

	[Fact]
	public void L7_WeChatSignInIsRefused()
	{
		using var game = new TestGame();
		Enter(game, "OnWeChatLoginButtonClicked");
		// The native WeChat app answers with an authorisation code; the sign-in service then refuses.
		game.Do("click MobileLogin.WeChatLoginCallBack code7");
		game.Until(() => Message() == Word.LOGIN_INVALID);
		Assert.Null(TestGame.Live<MainPageControler>());
	}

	[Fact]
	public void L8_RegisterWithImageCaptchaThenSmsCode()
	{
		string name = Unique("l8"), phone = UniquePhone();
		using var game = new TestGame();
		Enter(game, "OnRegisterButtonClicked");
		string code = SmsCode(game, "MobileRegister", phone);
		game.Do("type MobileRegister.PLCText " + code).Do("type MobileRegister.NickNameText " + name)
			.Do("type MobileRegister.PasswordText secret8").Do("type MobileRegister.ConfirmText secret8")
			.Do("click MobileRegister.OnOKButtonClicked");
		game.Until(() => InLobbyAs(name));
		// The server's record is checked as well as the lobby, so the phone and password must
		// really be stored.
		var player = Server.Players.FindByName(name);
		Assert.Equal(phone, player.Phone);
		Assert.Equal("secret8", player.Password);
	}

	[Fact]
	public void L9_RegisterWithPhoneNumberAndSmsCode()
	{
		string phone = UniquePhone();
		using var game = new TestGame();
		Enter(game, "OnRegisterButtonClicked");
		game.Do("click MobileRegister.OnPhoneRegisterClick");
		string code = SmsCode(game, "PhoneRegister", phone);
		game.Do("type PhoneRegister.PLCText " + code).Do("type PhoneRegister.PasswordText secret9").Do("click PhoneRegister.OnOKButtonClicked");
		// With phone registration no nickname is typed, so the lobby shows the phone number.
		game.Until(() => InLobbyAs(phone));
		Assert.Equal("secret9", Server.Players.FindByPhone(phone).Password);
	}

	[Fact]
	public void L10_PhoneFastCreateEntersWithANewAccount()
	{
		string phone = UniquePhone();
		using var game = new TestGame();
		Enter(game, "OnPhoneCreateFast");
		string code = SmsCode(game, "MobileFastCreate", phone);
		game.Do("type MobileFastCreate.AuthenCodeText " + code).Do("click MobileFastCreate.OnOKButtonClicked");
		// The nickname is unknown until the server creates the account, so the lookup sits inside
		// the predicate.
		game.Until(() => Server.Players.FindByPhone(phone) != null && InLobbyAs(Server.Players.FindByPhone(phone).Nickname));
	}

	[Fact]
	public void L11_CustomerServiceOpensItsWebPage()
	{
		using var game = new TestGame();
		game.Do("click MobileLogin.OnOpenCustomerClick");
		var view = TestGame.Live<UniWebView>();
		// No player is signed in on the login screen, so the URL is formatted with 10000 and the
		// fixed nickname string.
		Assert.Equal(string.Format(ConfigManager.GameConfig.OnlineCustomerUrl, 10000, "默认昵称"), view.urlOnStart);
		game.Do("click OnlineCustomer.OnCloseClick");
		Assert.Null(TestGame.Live<OnlineCustomer>());
	}

	[Fact]
	public void L12_QuitAsksThenEnds()
	{
		using var game = new TestGame();
		game.Do("click MobileLogin.OnQuiteButtonClicked");
		Assert.Equal(Word.QueryQuite, Message());
		game.Do("click MessageBox.OnOKButtonClicked");
		// The test checks that the quit was requested, not that the app closed.
		Assert.True(Player.QuitRequested);
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		var player = Account(Unique("pw"), "right1");
		using var game = new TestGame();
		Enter(game, "ShowLoginDialog");
		game.Do("type NickNameLogin.NickName " + player.Account).Do("type NickNameLogin.Password wrong1").Do("click NickNameLogin.OnOKButtonClicked");
		game.Until(() => Message() == Word.USERNAME_OR_PASSWORD_WRONG);
		// The refusal must also keep the lobby from loading.
		Assert.Null(TestGame.Live<MainPageControler>());
	}

	[Fact]
	public void EmptyPasswordIsRefusedByTheGate()
	{
		using var game = new TestGame();
		Enter(game, "ShowLoginDialog");
		// No password is typed at all, so the field stays empty.
		game.Do("type NickNameLogin.NickName someone").Do("click NickNameLogin.OnOKButtonClicked");
		game.Until(() => Message() == Word.USERNAME_OR_PASSWORDMISSING);
	}

	[Fact]
	public void TakenAccountNameCannotBeRegistered()
	{
		var taken = Account(Unique("taken"), "secret0");
		string phone = UniquePhone();
		using var game = new TestGame();
		lock (Server.Lock)
			Server.SmsCodes[phone] = "4321";
		Enter(game, "OnRegisterButtonClicked");
		game.Do("type MobileRegister.PhoneNoText " + phone).Do("type MobileRegister.PLCText 4321").Do("type MobileRegister.NickNameText " + taken.Account)
			.Do("type MobileRegister.PasswordText secret0").Do("type MobileRegister.ConfirmText secret0")
			.Do("click MobileRegister.OnOKButtonClicked");
		game.Until(() => Message() == Word.ACCOUNT_ALREADY_EXIST);
		// No player may be created with this phone, so a failed registration leaves nothing
		// behind.
		Assert.Null(Server.Players.FindByPhone(phone));
	}

	[Fact]
	public void WrongSmsCodeIsRefused()
	{
		string phone = UniquePhone();
		using var game = new TestGame();
		Enter(game, "OnPhoneCreateFast");
		string code = SmsCode(game, "MobileFastCreate", phone);
		// Typing 2222 when the real code is 1111, and 1111 otherwise, guarantees the typed code is
		// wrong.
		game.Do("type MobileFastCreate.AuthenCodeText " + (code == "1111" ? "2222" : "1111")).Do("click MobileFastCreate.OnOKButtonClicked");
		game.Until(() => Message() == Word.PHONE_CODE_AUTH_FAIL);
		// The rejected code must not create an account for the phone.
		Assert.Null(Server.Players.FindByPhone(phone));
	}
}
