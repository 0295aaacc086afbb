// Engine stand-in: GameObject (components, activity, Find, SendMessage).
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject pendingOwner;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool asset; // a prefab template: never alive in the scene
        internal bool keep;  // DontDestroyOnLoad
        internal bool standIn; // made by the scene or prefab stand-in: it holds what the code asks of it
        Transform transformValue;

        /// <summary>
        /// Any string is stored here; Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for others.
        /// </summary>
        public int layer { get; set; }
        public Transform transform => transformValue;
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Player.assetScope > 0;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transformValue = (Transform)Create(rect ? typeof(RectTransform) : typeof(Transform));
            this.components.Add(transformValue);
            Player.roots.Add(transformValue);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transformValue; t != null; t = t.parentValue)
                {
                    var go = t.gameObject;
                    if (go.destroyed || go.asset || !go.activeSelfValue) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            activeSelfValue = value;
            Player.RefreshTree(this);
        }

        Component Create(Type type)
        {
            var old = pendingOwner;
            pendingOwner = this;
            try { return (Component)Activator.CreateInstance(type, true); }
            finally { pendingOwner = old; }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transformValue.GetType() == type) return transformValue;
                var old = transformValue;
                var nt = (Transform)Create(type);
                nt.ReplaceOf(old);
                components[components.IndexOf(old)] = nt;
                transformValue = nt;
                old.destroyed = true;
                return nt;
            }
            var c = Create(type);
            components.Add(c);
            Player.components.Add(c);
            Player.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            // When no component matches, this asks Player.StandInComponent, where Unity would
            // return null.
            return Player.StandInComponent(this, typeof(T)) is T made ? made : default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return Player.StandInComponent(this, type);
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            // The tree is searched first; a stand-in object that holds none in its tree gets one itself.
            var found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            return found != null ? found : GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transformValue.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transformValue; t != null; t = t.parentValue)
            {
                var c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            // None up the tree: a stand-in root gets one, as a scene holds its canvas at the top.
            return transformValue.root.gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Any string compares here; Unity reports an error for a tag that is not defined in the
        /// project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => SendMessage(methodName, null, false);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, true);
        void SendMessage(string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (!c.destroyed && Player.Send(c, methodName, value, hasValue)) received = true;
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // A path "a/b" from a root, or a name among active objects.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var r in Player.roots.ToArray())
                {
                    if (r.name != parts[0] || !r.gameObject.activeInHierarchy) continue;
                    var t = parts.Length > 1 ? r.Find(parts[1]) : r;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var r in Player.roots.ToArray())
            {
                var found = FindActive(r, go => go.name == name);
                if (found != null) return found;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag simply finds nothing here, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var r in Player.roots.ToArray())
            {
                var found = FindActive(r, go => go.tag == tag);
                if (found != null) return found;
            }
            return null;
        }
        internal static GameObject FindActive(Transform t, Predicate<GameObject> match)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return null;
            if (match(go)) return go;
            foreach (var child in t.children)
            {
                var found = FindActive(child, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
