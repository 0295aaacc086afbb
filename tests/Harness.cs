// Test harness: one game-server stand-in for the run, and a fresh game (engine, saved data, scene) a test,
// joined as the start joins them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
	public static readonly GameServer.Server Server;
	public readonly StringWriter Output = new StringWriter();
	/// <summary>Exceptions that the engine stand-in caught and requests that the server failed during the test.</summary>
	readonly System.Collections.Concurrent.ConcurrentQueue<string> failures = new System.Collections.Concurrent.ConcurrentQueue<string>();
	/// <summary>The server's settings as the run started; a test's changes are undone when its game ends.</summary>
	static readonly System.Reflection.FieldInfo[] SettingFields = typeof(GameServer.Settings).GetFields();
	static readonly object[] StartSettings;

	static TestGame()
	{
		// The daily online reward comes only in the test that asks for it: a table's seat learns its gold from the next
		// catch, and a bet's settlement would count it.
		Server = new GameServer.Server(new GameServer.Settings { HttpPort = 0, TcpPort = 0, OnlineRewardSeconds = 3600 });
		Server.Start();
		StartSettings = SettingFields.Select(f => f.GetValue(Server.Settings)).ToArray();
		// The CDN hosts that the code names reach the stand-in through the proxy, as the start command sets it.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.HttpPort);
		Debug.Quiet = Environment.GetEnvironmentVariable("TEST_LOG") == null;
	}

	public TestGame(string scene = "Login")
	{
		Player.Reset();
		LeanTween.cancelAll();
		ServerProxy.Dispose();
		Global.Instance.Dispose();
		Player.SleepMs = 1;
		string saved = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saved);
		GameStart.Setup(GameStart.FindUp("Resources"), saved, "127.0.0.1:" + Server.HttpPort);
		GameStart.Output = Output;
		Debug.ExceptionLogged += OnException;
		Server.Failed += failures.Enqueue;
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		Player.Run(0.2f);
	}

	/// <summary>Runs a typed command as the start does.</summary>
	public TestGame Do(string command)
	{
		int start = Output.ToString().Length;
		Assert.True(GameStart.Execute(command));
		Assert.DoesNotContain("error:", Output.ToString().Substring(start));
		NoFailures();
		return this;
	}

	public void Until(Func<bool> condition, float seconds = 30)
	{
		Assert.True(Player.RunUntil(condition, seconds), "timed out; output: " + Output);
		NoFailures();
	}

	void OnException(Exception e) => failures.Enqueue(e.ToString());

	/// <summary>Fails when the engine stand-in caught an exception or the server failed a request.</summary>
	public void NoFailures()
	{
		Assert.True(failures.IsEmpty, string.Join("\n", failures));
	}

	public string Show(string target = null)
	{
		return Player.Describe(target == null ? null : GameObject.Find(target));
	}

	/// <summary>What show prints of a list's rows (their names, texts and sprites).</summary>
	public static string Rows(EnhancedUI.EnhancedScroller list)
	{
		return string.Concat(list.Items.Select(row => Player.Describe(row.gameObject)));
	}

	public static T Live<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>A new guest: terms accepted, quick start, until the lobby shows the player's nickname.</summary>
	public GameServer.Player EnterLobby()
	{
		Do("click MobileLogin.OnQuicklyStartButtonClicked");
		Do("click CheckAdultService.OnOkButtonClick");
		Do("click MobileLogin.OnQuicklyStartButtonClicked");
		Until(() => Live<MainPageControler>() != null && Global.Instance.UID != 0
			&& Live<MainPageControler>().NickText.text == Server.Players.Get(Global.Instance.UID)?.Nickname);
		return Server.Players.Get(Global.Instance.UID);
	}

	public void Dispose()
	{
		Debug.ExceptionLogged -= OnException;
		Server.Failed -= failures.Enqueue;
		ServerProxy.Dispose();
		Global.Instance.Dispose();
		Player.Reset();
		LeanTween.cancelAll();
		lock (Server.Lock)
			for (int i = 0; i < SettingFields.Length; i++)
				SettingFields[i].SetValue(Server.Settings, StartSettings[i]);
		NoFailures();
	}
}
