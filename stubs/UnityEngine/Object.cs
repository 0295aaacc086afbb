// Engine stand-in: UnityEngine.Object (identity, Unity's "destroyed == null", Instantiate, Destroy).
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = Interlocked.Increment(ref lastId);
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, true, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0) Player.AddTimer(Time.time + t, 0, null, () => Player.MarkDestroy(obj));
            else Player.MarkDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);
        /// <summary>
        /// The flag is ignored, so a prefab asset is destroyed like any other object, whereas Unity
        /// refuses to destroy an asset unless allowDestroyingAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Player.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the object's tree is kept even when a child is passed, whereas Unity
            // keeps only root objects and, for a child, logs a warning and does nothing.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Player.components.ToArray())
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) return t;
            return null;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            Player.components.ToArray().Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();

        // Clones a GameObject tree with its components; references into the source tree point into the clone.
        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // This is a shallow copy, so array and class fields stay shared with the original,
                // whereas Unity copies the object's serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.id = Interlocked.Increment(ref lastId);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject dst;
            Player.assetScope++;
            try { dst = CloneTree(srcGo, map, made); }
            finally { Player.assetScope--; }
            foreach (var pair in map)
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            dst.name = srcGo.name + "(Clone)";
            foreach (var go in made) go.asset = false;
            if (srcGo.asset) dst.activeSelfValue = true; // a prefab's clone comes alive, as prefab roots are saved active
            var st = srcGo.transform; var dt = dst.transform;
            if (parent == null || worldStays) { dt.position = st.position; dt.rotation = st.rotation; dt.localScale = st.lossyScale; }
            if (parent != null) dt.SetParent(parent, worldStays);
            if (position.HasValue) dt.position = position.Value;
            if (rotation.HasValue) dt.rotation = rotation.Value;
            Player.RefreshTree(dst);
            return original is GameObject ? dst : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
        {
            var dst = new GameObject(src.name);
            made.Add(dst);
            map[src] = dst;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfValue = src.activeSelfValue;
            dst.standIn = src.standIn;
            if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
            var st = src.transform; var dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var nc = dst.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                map[c] = nc;
            }
            foreach (var child in st.children.ToArray())
                CloneTree(child.gameObject, map, made).transform.SetParent(dt, false);
            return dst;
        }

        static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        // A script's clone gets the fields Unity serializes (the others keep their initial values); the engine's own
        // components (this assembly's) copy their whole state, as their native data is serialized.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || (t.Assembly != typeof(Object).Assembly && !Player.Serialized(f))) continue;
                    var v = f.GetValue(src);
                    // A UnityEvent field keeps the clone's initial value, so the original's
                    // persistent listeners are not carried over, unlike Unity's Instantiate.
                    if (v != null && v.GetType().Namespace == "UnityEngine.Events") continue;
                    f.SetValue(dst, Remap(v, map));
                }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            var vt = v.GetType();
            if (v is Array a && typeof(Object).IsAssignableFrom(vt.GetElementType()))
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(vt.GetGenericArguments()[0]))
            {
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) nl.Add(Remap(e, map));
                return nl;
            }
            // Any other value, such as an instance of a serializable class, is shared by the
            // original and the clone, and object references inside it are not remapped, whereas
            // Unity copies such fields.
            return v;
        }
    }
}
