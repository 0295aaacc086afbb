// The start: plays the Unity player's part. It builds the named scene from a short table, makes the prefabs
// that pools and Resources ask for, runs the frames and reads the typed commands (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PathologicalGames;
using UnityEngine;

public static class GameStart
{
	// Scene name → the root objects (name, components) that the scene would hold.
	static readonly Dictionary<string, (string name, Type[] components)[]> Scenes = new Dictionary<string, (string, Type[])[]>
	{
		["Login"] = new[] {
			("MobileLogin", new[] { typeof(MobileLogin) }),
			("DialogFactory", new[] { typeof(SpawnPool), typeof(DialogFactory) }),
			("SoundControler", new[] { typeof(AudioSource), typeof(SoundControler) }),
		},
		["MainPage"] = new[] {
			("MainPageControler", new[] { typeof(MainPageControler) }),
			("DialogFactory", new[] { typeof(SpawnPool), typeof(DialogFactory) }),
			("SoundControler", new[] { typeof(AudioSource), typeof(SoundControler) }),
			("PayOrderChecker", new[] { typeof(PayOrderChecker) }),
			("GlobalNewsController", new[] { typeof(GlobalNewsController) }),
		},
	};

	// Prefab names whose class is spelled otherwise in src.
	static readonly Dictionary<string, string> PrefabClass = new Dictionary<string, string>
	{
		["MailDetail"] = "MailDetal",
		["LogIn"] = "NickNameLogin",
	};

	static readonly Assembly Game = typeof(GameStart).Assembly;

	public static TextWriter Output = Console.Out;

	/// <summary>Points the engine stand-in at the data folder, the saved-data folder and the gate.</summary>
	public static void Setup(string dataFolder, string persistentFolder, string gate)
	{
		Player.DataFolder = dataFolder;
		Player.PersistentFolder = persistentFolder;
		Player.SceneNames = Enum.GetNames(typeof(SceneControler.PageEnum));
		Player.SceneBuilder = BuildScene;
		Player.PrefabFactory = MakePrefab;
		if (!string.IsNullOrEmpty(gate))
			PlayerPrefs.SetString("ServerGateBASE", gate);
	}

	/// <summary>Builds a scene of the table; the root objects come alive once their references are set.</summary>
	public static GameObject BuildScene(string name)
	{
		(string name, Type[] components)[] roots;
		if (!Scenes.TryGetValue(name, out roots))
		{
			Debug.LogError("The start has no scene " + name);
			return null;
		}
		GameObject first = null;
		var made = new List<GameObject>();
		foreach (var root in roots)
		{
			// A kept object (DontDestroyOnLoad) of the same kind is not made again.
			if (UnityEngine.Object.FindObjectOfType(root.components.Last()) != null)
				continue;
			var go = new GameObject(root.name);
			go.SetActive(false);
			foreach (var type in root.components)
				Player.Populate(go.AddComponent(type));
			made.Add(go);
			if (first == null)
				first = go;
		}
		foreach (var go in made)
			go.SetActive(true);
		if (name == "Login" && first != null)
		{
			// The device's part: the location arrives from the native side once the scene runs.
			Player.Post(() => first.SendMessage("SetImei", "stand-in-device"));
			Player.Post(() => first.SendMessage("StartCheckVersion", "{\"province\":\"\",\"city\":\"\"}"));
		}
		return first;
	}

	/// <summary>A prefab: a GameObject named after the path's last part, carrying the src class of that name.</summary>
	public static GameObject MakePrefab(string path)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		string className;
		if (!PrefabClass.TryGetValue(name, out className))
			className = name;
		var go = new GameObject(name);
		go.SetActive(false);
		Type type = Game.GetType(className);
		if (type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			Player.Populate(go.AddComponent(type));
		return go;
	}

	/// <summary>Runs one typed command; false when the command is quit.</summary>
	public static bool Execute(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#"))
			return true;
		try
		{
			switch (parts[0])
			{
				case "quit":
					return false;
				case "wait":
					Player.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
					return true;
				case "show":
					Output.Write(Player.Describe(parts.Length > 1 ? Find(parts[1]) : null));
					return true;
				case "touch":
					Player.Touch(float.Parse(parts[1]), float.Parse(parts[2]));
					break;
				case "click":
					Click(parts[1], parts.Length > 2 ? parts[2] : null);
					break;
				case "type":
					TypeText(parts[1], parts.Length > 2 ? parts[2] : "");
					break;
				default:
					Output.WriteLine("unknown command: " + parts[0]);
					return true;
			}
		}
		catch (Exception e)
		{
			Output.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Player.Run(0.3f);
		return true;
	}

	/// <summary>An active object by name, or the object of an active component of that class.</summary>
	static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		if (go != null)
			return go;
		var c = FindComponent(name);
		return c != null ? c.gameObject : null;
	}

	static Component FindComponent(string className)
	{
		Type type = Game.GetType(className) ?? typeof(Component).Assembly.GetType("UnityEngine.UI." + className);
		if (type == null)
			throw new ArgumentException("no class " + className);
		var found = UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().LastOrDefault(c => c.gameObject.activeInHierarchy);
		if (found == null)
			throw new ArgumentException("no active " + className);
		return found;
	}

	/// <summary>click Class.Method [arg]: what a Button's target in the scene would call.</summary>
	static void Click(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		Component c = FindComponent(target.Substring(0, dot));
		string methodName = target.Substring(dot + 1);
		var methods = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Where(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1)).ToArray();
		if (methods.Length == 0)
			throw new ArgumentException("no method " + target);
		MethodInfo method = methods[0];
		object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType, c) };
		method.Invoke(c, args);
	}

	static object Convert(string arg, Type type, Component context)
	{
		if (type == typeof(string))
			return arg;
		if (type.IsEnum)
			return Enum.Parse(type, arg);
		if (type == typeof(GameObject))
			return Find(arg);
		if (typeof(Component).IsAssignableFrom(type))
			return FindComponent(arg);
		return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>type Class.Field text: sets the text of an input field (or text) that the class holds.</summary>
	static void TypeText(string target, string text)
	{
		int dot = target.LastIndexOf('.');
		Component c = FindComponent(target.Substring(0, dot));
		string fieldName = target.Substring(dot + 1);
		var field = c.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (field == null)
			throw new ArgumentException("no field " + target);
		object holder = field.GetValue(c);
		var textProperty = holder == null ? null : holder.GetType().GetProperty("text");
		if (textProperty == null)
			throw new ArgumentException(target + " holds no text");
		textProperty.SetValue(holder, text);
	}

	static string FindUp(string name)
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, name)))
				return Path.Combine(dir.FullName, name);
		return Path.Combine(Directory.GetCurrentDirectory(), name);
	}

	public static void Main(string[] args)
	{
		string gate = null, data = FindUp("Resources"), saved = Path.Combine(Directory.GetCurrentDirectory(), "run-data");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--gate") gate = args[i + 1];
			else if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--saved") saved = args[i + 1];
		}
		Directory.CreateDirectory(saved);
		Setup(data, saved, gate);
		Player.SleepMs = 10;
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);

		// Typed commands arrive on their own thread; the frames go on while none is waiting.
		var lines = new System.Collections.Concurrent.BlockingCollection<string>();
		new Thread(() =>
		{
			string l;
			while ((l = Console.In.ReadLine()) != null)
				lines.Add(l);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		while (!Player.QuitRequested)
		{
			string line;
			if (lines.TryTake(out line, 0))
			{
				Output.WriteLine("> " + line);
				if (!Execute(line))
					break;
			}
			else if (lines.IsCompleted)
				break;
			else
				Player.Step();
		}
		Player.Reset();
	}
}
