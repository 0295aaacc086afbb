// Engine stand-in: the player loop (not a Unity API): frames, messages, coroutines, timers, scenes, Populate, Describe.
using System;
using System.Linq;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        internal sealed class Timer
        {
            public float at, repeat;
            public MonoBehaviour owner;
            public string method;
            public Action action;
        }

        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static int assetScope;
        static bool inStep;
        static int touchStage;
        internal static string sceneName = "";
        static string deferredScene;
        internal static readonly List<(AsyncOperation op, string scene, int frame)> sceneLoads = new List<(AsyncOperation, string, int)>();

        public static float FrameTime = 1f / 30f;
        public static int SleepMs = 0;
        public static event Action FrameHook;
        public static Func<string, GameObject> SceneBuilder;
        public static string[] SceneNames = new string[0];
        public static Func<string, GameObject> PrefabFactory;
        public static string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        static string persistentFolder;
        public static string PersistentFolder { get => persistentFolder ?? Path.Combine(DataFolder, "persistent"); set { persistentFolder = value; PlayerPrefs.Reload(); } }
        public static bool QuitRequested;

        public static void Post(Action a) => posted.Enqueue(a);

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        public static void Touch(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            touchStage = 1;
        }

        public static void Step()
        {
            inStep = true;
            try
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var a); n--) Guard(a);
                if (touchStage == 1) { Input.mouseDown = Input.mouseHeld = true; touchStage = 2; }
                else if (touchStage == 2) { Input.mouseHeld = false; Input.mouseUp = true; touchStage = 0; }
                for (int i = 0; i < components.Count; i++)
                {
                    var c = components[i];
                    if (!c.started && c.awoken && c.enableSent && !c.destroyed) { c.started = true; Send(c, "Start", null, false); }
                }
                foreach (var c in components.ToArray())
                    if (c.started && c.enableSent && !c.destroyed) Send(c, "Update", null, false);
                foreach (var co in coroutines.ToArray())
                    if (!co.done && co.frame != Time.frames && !(co.wait is WaitForEndOfFrame) && Ready(co)) Advance(co);
                foreach (var t in timers.ToArray())
                {
                    if (t.at > Time.timeValue || !timers.Contains(t)) continue;
                    if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                    if (t.action != null) Guard(t.action);
                    else if (t.owner.destroyed) timers.Remove(t);
                    else Send(t.owner, t.method, null, false);
                }
                if (FrameHook != null) Guard(() => FrameHook());
                foreach (var c in components.ToArray())
                    if (c.started && c.enableSent && !c.destroyed) Send(c, "LateUpdate", null, false);
                foreach (var co in coroutines.ToArray())
                    if (!co.done && co.wait is WaitForEndOfFrame) Advance(co);
                foreach (var o in toDestroy.ToArray()) DestroyNow(o);
                toDestroy.Clear();
                foreach (var (op, scene, frame) in sceneLoads.ToArray())
                    if (frame < Time.frames && op.allowSceneActivation) { sceneLoads.RemoveAll(l => l.op == op); LoadSceneNow(scene); op.done = true; }
                    else op.progressValue = 0.9f;
                if (deferredScene != null) { var s = deferredScene; deferredScene = null; LoadSceneNow(s); }
                coroutines.RemoveAll(co => co.done);
                components.RemoveAll(c => c.destroyed);
            }
            finally { inStep = false; }
            Time.timeValue += Time.deltaTime;
            // Unscaled time advances by a fixed FrameTime on every Step, whatever the wall clock
            // shows, unlike Unity's measured frame time.
            Time.unscaledValue += FrameTime;
            Time.frames++;
            Input.mouseDown = Input.mouseUp = false;
            Input.keysDown.Clear();
        }

        public static void Run(float seconds)
        {
            float end = Time.unscaledValue + seconds - FrameTime * 0.5f;
            while (Time.unscaledValue < end)
            {
                Step();
                if (SleepMs > 0) Thread.Sleep(SleepMs);
            }
        }

        public static bool RunUntil(Func<bool> cond, float timeoutSeconds)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            bool met;
            while (!(met = cond()) && watch.Elapsed.TotalSeconds < timeoutSeconds)
            {
                Step();
                if (SleepMs > 0) Thread.Sleep(SleepMs);
            }
            return met;
        }

        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r.gameObject);
            roots.Clear(); components.Clear(); coroutines.Clear(); timers.Clear(); toDestroy.Clear(); prefabs.Clear(); sceneLoads.Clear();
            Resources.cache.Clear();
            while (posted.TryDequeue(out _)) { }
            Time.timeValue = Time.unscaledValue = 0; Time.frames = 0; Time.timeScale = 1;
            touchStage = 0; Input.mouseDown = Input.mouseHeld = Input.mouseUp = false; Input.keysDown.Clear();
            QuitRequested = false; sceneName = ""; deferredScene = null; assetScope = 0;
            PlayerPrefs.Reload();
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethod && (mi.GetParameters().Length == 0 || withArg && mi.GetParameters().Length == 1))
                        if (m == null || mi.GetParameters().Length == 1 && withArg) m = mi;
            return methods[key] = m;
        }

        // Calls a message by reflection (private or public); returns whether the component has it.
        internal static bool Send(Component c, string name, object arg, bool withArg)
        {
            if (c is Transform) return false;
            var m = FindMethod(c.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static void SendMessageTo(object target, string name)
        {
            var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        // ---- life cycle ----
        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) RefreshComponent(c);
            foreach (var child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        internal static void RefreshComponent(Component c)
        {
            if (c.destroyed || c is Transform) return;
            var go = c.gameObject;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null, false);
                if (c.destroyed) return;
            }
            bool active = go.activeInHierarchy;
            bool want = active && c.awoken && (!(c is Behaviour b) || b.enabledValue);
            if (want && !c.enableSent) { c.enableSent = true; Send(c, "OnEnable", null, false); }
            else if (!want && c.enableSent) { c.enableSent = false; Send(c, "OnDisable", null, false); }
            if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void MarkDestroy(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (!toDestroy.Contains(o)) toDestroy.Add(o);
            if (!inStep && o is GameObject == false && o is Component == false) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                CollectTree(go.transform, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.enableSent && !(c is Transform)) { c.enableSent = false; Send(c, "OnDisable", null, false); }
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                        if (c.awoken) Send(c, "OnDestroy", null, false);
                    }
                var t = go.transform;
                (t.parentValue != null ? t.parentValue.children : roots).Remove(t);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    timers.RemoveAll(tm => tm.owner != null && tm.owner.gameObject == (object)g);
                }
            }
            else if (o is Transform tr) Debug.LogError("Can't destroy Transform component of '" + tr.name + "'. Destroy the game object instead.");
            else if (o is Component c)
            {
                if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable", null, false); }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.awoken) Send(c, "OnDestroy", null, false);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                timers.RemoveAll(tm => tm.owner == (object)c);
            }
            else o.destroyed = true;
        }

        static void CollectTree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (var c in t.children) CollectTree(c, all);
        }

        internal static void AddTimer(float at, float repeat, MonoBehaviour owner, string method) => timers.Add(new Timer { at = at, repeat = repeat, owner = owner, method = method });
        internal static void AddTimer(float at, float repeat, MonoBehaviour owner, Action action) => timers.Add(new Timer { at = at, repeat = repeat, owner = owner, action = action });

        // ---- coroutines ----
        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.timeValue >= co.until;
                case Coroutine child: return child.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void Advance(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            co.frame = Time.frames;
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); co.done = true; return; }
            if (co.done) return;
            if (!moved)
            {
                co.done = true;
                foreach (var parent in coroutines.ToArray())
                    if (parent.wait == co && !parent.done) Advance(parent);
                return;
            }
            var y = co.routine.Current;
            co.wait = y;
            if (y is WaitForSeconds w) co.until = Time.timeValue + w.seconds;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction))
            {
                var child = co.owner.StartCoroutine(e);
                co.wait = child;
                if (child == null) co.done = true;
            }
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            if (inStep) deferredScene = name;
            else LoadSceneNow(name);
        }

        static void LoadSceneNow(string name)
        {
            foreach (var r in roots.ToArray())
                if (!r.gameObject.keep && !r.gameObject.asset) DestroyNow(r.gameObject);
            // What the old scene destroyed as it went (a kept pool its table owned) is gone before the new scene runs.
            foreach (var o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            sceneName = name;
            if (SceneBuilder != null) Guard(() => SceneBuilder(name));
        }

        // ---- prefabs ----
        // A prefab template by path or name: asked of PrefabFactory once, then cached; never alive until cloned.
        public static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go) && go != null) return go;
            assetScope++;
            try
            {
                try { go = PrefabFactory?.Invoke(path); } catch (Exception e) { Debug.LogException(e); }
                if (go == null) go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            }
            finally { assetScope--; }
            go.activeSelfValue = true; // saved active as Unity saves prefabs (a factory may build it inactive); the asset flag keeps it dead, its clones come alive
            if (!go.asset) { go.asset = true; RefreshTree(go); }
            return prefabs[path] = go;
        }

        // ---- Populate ----
        public static void Populate(Component c, int depth = 2)
        {
            if (depth <= 0 || c == null) return;
            for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    var ft = f.FieldType;
                    var element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (element != null && IsAsset(element) && (f.GetValue(c) as System.Collections.IList)?.Count is null or 0)
                    {
                        // A list of art (sprites, textures, clips) stands in with blank assets, enough for the indexes the code uses.
                        var assets = Array.CreateInstance(element, AssetListSize);
                        for (int i = 0; i < AssetListSize; i++)
                        {
                            var asset = (Object)Activator.CreateInstance(element, true);
                            asset.name = f.Name + i;
                            assets.SetValue(asset, i);
                        }
                        f.SetValue(c, ft.IsArray ? assets : Activator.CreateInstance(ft, assets));
                        continue;
                    }
                    if (element != null && f.GetValue(c) == null)
                    {
                        // Unity's serializer never leaves a serialized list or array null: it is empty.
                        f.SetValue(c, ft.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(ft));
                        continue;
                    }
                    if (!typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || f.GetValue(c) != null) continue;
                    if (ft == typeof(GameObject)) f.SetValue(c, NewChild(c, f.Name));
                    else if (typeof(Transform).IsAssignableFrom(ft))
                    {
                        var child = NewChild(c, f.Name);
                        if (ft == typeof(RectTransform)) child.AddComponent<RectTransform>();
                        f.SetValue(c, child.transform);
                    }
                    else if (typeof(Component).IsAssignableFrom(ft) && IsSingleton(ft)) continue; // the scene's own one, not a second
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        var child = NewChild(c, f.Name);
                        child.SetActive(false);
                        var comp = child.AddComponent(ft);
                        f.SetValue(c, comp);
                        Populate(comp, depth - 1);
                        child.SetActive(true);
                    }
                    else if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        var asset = (Object)Activator.CreateInstance(ft, true);
                        asset.name = f.Name;
                        f.SetValue(c, asset);
                    }
                }
        }

        public static int AssetListSize = 20;

        /// <summary>A field that Unity serializes: public or [SerializeField], neither [NonSerialized] nor readonly.</summary>
        internal static bool Serialized(FieldInfo f) =>
            !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static bool IsAsset(Type t) => typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract
            && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        static bool IsSingleton(Type t) => t.Assembly != typeof(Player).Assembly && t.GetMember("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).Length > 0;

        /// <summary>Marks an object of the scene or prefab stand-in: a plain component it is asked for is added to it.</summary>
        public static void StandIn(GameObject go) => go.standIn = true;

        // In a scene the object would carry what the code asks of it (an Image on a button, a Canvas on a dialog);
        // a stand-in object gets a plain component of that type, except a singleton or an abstract type (a UI object's RectTransform too).
        internal static Component StandInComponent(GameObject go, Type type)
        {
            if (!go.standIn || go.destroyed || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)
                || typeof(Transform).IsAssignableFrom(type) && type != typeof(RectTransform) || IsSingleton(type)) return null;
            var c = go.AddComponent(type);
            Populate(c, 1);
            return c;
        }

        static GameObject NewChild(Component c, string name)
        {
            var go = c.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.standIn = true;
            go.transform.SetParent(c.transform, false);
            return go;
        }

        // ---- Describe ----
        public static string Describe(GameObject root = null)
        {
            var sb = new StringBuilder();
            if (root != null) DescribeTree(root.transform, 0, sb);
            else foreach (var r in roots.ToArray()) DescribeTree(r, 0, sb);
            return sb.ToString();
        }

        static void DescribeTree(Transform t, int depth, StringBuilder sb)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (var c in go.components)
            {
                if (c is Transform || c.destroyed) continue;
                var type = c.GetType();
                if (Prop(c, "text") is string s) sb.Append(" [").Append(type.Name).Append("] \"").Append(s.Replace("\n", "\\n")).Append('"');
                if (type.GetProperty("sprite") != null) { var sp = Prop(c, "sprite") as Object; if (sp != null) sb.Append(" sprite=").Append(sp.name); }
                if (Prop(c, "isOn") is bool on) sb.Append(" isOn=").Append(on);
                if (Prop(c, "WebpBytes") is byte[] webp) sb.Append(" image=").Append(webp.Length).Append(" bytes");
                if (type.Name == "Slider" && Prop(c, "value") is float v) sb.Append(" value=").Append(v);
                if (Prop(c, "interactable") is bool i && !i) sb.Append(" interactable=false");
            }
            // What can be touched (a fish, a button's collider) shows where it is, to aim a touch at.
            if (go.components.Any(c => c is Collider2D && !c.destroyed))
                sb.Append(" at (").Append((int)t.position.x).Append(", ").Append((int)t.position.y).Append(')');
            sb.Append('\n');
            foreach (var child in t.children.ToArray()) DescribeTree(child, depth + 1, sb);
        }

        static object Prop(Component c, string name)
        {
            var p = c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p == null || !p.CanRead || p.GetIndexParameters().Length > 0) return null;
            try { return p.GetValue(c); } catch { return null; }
        }
    }
}
