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
	// Prefab names whose class is spelled otherwise in src.
	static readonly Dictionary<string, string> PrefabClass = new Dictionary<string, string>
	{
		["MailDetail"] = "MailDetal",
		["LogIn"] = "NickNameLogin",
		// The newbie gift's package, and the reward dialog it opens.
		["GiftPackage"] = "NewRoleGift",
		["NewRoleGift"] = "LevelUpReward",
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

	/// <summary>
	/// Builds a scene: the class Start.&lt;name&gt;Scene (one file a scene under start/) makes its root objects
	/// inactive, sets the references and list sizes the code needs, and returns them; they then come alive.
	/// </summary>
	public static GameObject BuildScene(string name)
	{
		Type scene = Game.GetType("Start." + name + "Scene");
		if (scene == null)
		{
			Debug.LogError("The start has no scene " + name);
			return null;
		}
		var roots = (List<GameObject>)scene.GetMethod("Build").Invoke(null, null);
		// Every scene renders through a main camera and takes input through an event system.
		if (Camera.main == null && !roots.Any(r => r.GetComponent<Camera>() != null))
			roots.Add(Root("Main Camera", typeof(Camera)));
		if (UnityEngine.EventSystems.EventSystem.current == null)
			roots.Add(Root("EventSystem", typeof(UnityEngine.EventSystems.EventSystem)));
		foreach (var go in roots)
			go.SetActive(true);
		return roots.FirstOrDefault();
	}

	/// <summary>
	/// A root object of a scene, inactive, carrying the components with their references filled in; null when a
	/// kept object (DontDestroyOnLoad) already holds the last component.
	/// </summary>
	public static GameObject Root(string name, params Type[] components)
	{
		if (UnityEngine.Object.FindObjectOfType(components.Last()) != null)
			return null;
		var go = new GameObject(name);
		if (components.Contains(typeof(Camera)))
			go.tag = "MainCamera";
		go.SetActive(false);
		Player.StandIn(go);
		foreach (var type in components)
			Player.Populate(go.GetComponent(type) ?? go.AddComponent(type));
		return go;
	}

	/// <summary>Gives a list or array field of a component n blank children carrying the element type.</summary>
	public static void Size(Component c, string field, int n)
	{
		var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
		var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
		for (int i = 0; i < n; i++)
		{
			var child = new GameObject(field + i);
			Player.StandIn(child);
			child.transform.SetParent(c.transform, false);
			object item = child;
			if (element == typeof(Transform))
				item = child.transform;
			else if (element != typeof(GameObject))
			{
				var comp = child.AddComponent(element);
				Player.Populate(comp);
				item = comp;
			}
			list.Add(item);
		}
		if (f.FieldType.IsArray)
		{
			var array = Array.CreateInstance(element, n);
			list.CopyTo(array, 0);
			f.SetValue(c, array);
		}
		else
			f.SetValue(c, list);
	}

	/// <summary>A child object of parent carrying the components with their references filled in (and nothing else).</summary>
	public static GameObject Child(Component parent, string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		foreach (var type in components)
			Player.Populate(go.GetComponent(type) ?? go.AddComponent(type));
		return go;
	}

	/// <summary>The roots that were made (a kept one is left out).</summary>
	public static List<GameObject> Roots(params GameObject[] roots)
	{
		return roots.Where(r => r != null).ToList();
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
		Player.StandIn(go);
		Type type = Game.GetType(className);
		if (type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			Player.Populate(go.AddComponent(type));
		// A dialog whose class is not in src carries a plain dialog: its openers set its Parent, and it closes.
		else if (Enum.IsDefined(typeof(DialogFactory.PrefabTypeEnum), name))
			go.AddComponent<PlaceholderDialog>();
		return go;
	}

	/// <summary>The dialog component of a dialog prefab whose class is not in src: it shows nothing.</summary>
	public class PlaceholderDialog : DialogBase
	{
		protected override void OnCreate()
		{
		}

		protected override void OnDispose()
		{
		}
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
			Output.WriteLine("error: " + string.Join("\n", (e.InnerException ?? e).ToString().Split(new[] { "\n" }, StringSplitOptions.None).Take(4)));
		}
		Player.Run(0.3f);
		return true;
	}

	/// <summary>An active object by name, or the object of an active component of that class.</summary>
	static GameObject Find(string name)
	{
		var go = Nth(name) ?? GameObject.Find(name);
		if (go != null)
			return go;
		var c = FindComponent(name);
		return c != null ? c.gameObject : null;
	}

	static Component FindComponent(string className)
	{
		Type type = ClassNamed(className.Split('#')[0]);
		if (type == null)
			throw new ArgumentException("no class " + className);
		var nth = Nth(className);
		var found = nth != null ? nth.GetComponents(type).FirstOrDefault()
			: UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().LastOrDefault(c => c.gameObject.activeInHierarchy);
		if (found == null)
			throw new ArgumentException("no active " + className);
		return found;
	}

	static Type ClassNamed(string name)
	{
		return Game.GetType(name) ?? typeof(Component).Assembly.GetType("UnityEngine.UI." + name);
	}

	/// <summary>
	/// "Name#N" or "Class#N": the N-th (from 0) of the active objects of that name or carrying that class, in the
	/// order show lists them; null for a plain name.
	/// </summary>
	static GameObject Nth(string name)
	{
		int hash = name.LastIndexOf('#');
		if (hash < 0)
			return null;
		string key = name.Substring(0, hash);
		Type type = ClassNamed(key);
		var roots = UnityEngine.Object.FindObjectsOfType(typeof(Component)).Select(c => ((Component)c).transform.root).Distinct();
		var found = roots.OrderBy(r => r.GetSiblingIndex()).SelectMany(Tree)
			.Where(go => go.name == key || type != null && go.GetComponents(type).Length > 0)
			.ElementAtOrDefault(int.Parse(name.Substring(hash + 1)));
		if (found == null)
			throw new ArgumentException("no active " + name);
		return found;
	}

	static IEnumerable<GameObject> Tree(Transform t)
	{
		return t.gameObject.activeInHierarchy ? new[] { t.gameObject }.Concat(t.Cast<Transform>().SelectMany(Tree)) : new GameObject[0];
	}

	/// <summary>click Class.Method [arg]: what a Button's target in the scene would call.</summary>
	static void Click(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		string methodName = target.Substring(dot + 1);
		// An object's name (a skill button, PropButtons0) picks that object's component with the method.
		var named = Nth(target.Substring(0, dot)) ?? (Game.GetType(target.Substring(0, dot)) == null ? GameObject.Find(target.Substring(0, dot)) : null);
		Component c = named != null ? named.GetComponents<Component>().First(x => x.GetType().GetMethods().Any(m => m.Name == methodName)) : FindComponent(target.Substring(0, dot));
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
		{
			// An object's name (Doors1) picks that one; a class name picks the live one of the class.
			var named = Nth(arg) ?? GameObject.Find(arg);
			return named != null && named.GetComponent(type) != null ? named.GetComponent(type) : FindComponent(arg);
		}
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

	/// <summary>The nearest data folder of that name up from the build output: the one that holds the configs.</summary>
	public static string FindUp(string name)
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, name, "Config")))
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
		Player.SleepMs = 33; // about real time: the server's rounds run on real time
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
			{
				Player.Step();
				Thread.Sleep(Player.SleepMs);
			}
		}
		Player.Reset();
	}
}
