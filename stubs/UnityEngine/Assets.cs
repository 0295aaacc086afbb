// Engine stand-in: Resources.Load and the asset types (TextAsset reads the data folder; others are blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal byte[] Data { get; private set; }
        /// <summary>
        /// This keeps the bytes and always returns true without decoding them, so width and height
        /// stay as they were. Unity decodes PNG or JPG data, resizes the texture to match, and
        /// returns false on data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { Data = data; return true; }
    }

    public class Sprite : Object
    {
        Texture2D textureValue;
        public Texture2D texture { get { if ((object)textureValue == null) textureValue = new Texture2D { name = name }; return textureValue; } internal set => textureValue = value; }
        Rect? rectValue;
        public Rect rect => rectValue ?? new Rect(0, 0, texture.width, texture.height);
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { textureValue = texture, rectValue = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; shader = source.shader; }
        public Material(Shader shader) { this.shader = shader; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// This is always 0 here, while Unity gives the clip's length in seconds.
        /// </summary>
        public float length => 0f;
    }

    public class Font : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            Player.SendMessageTo(so, "Awake");
            return so;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return Player.LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return Player.LoadPrefab(path).GetComponent(type);
            if (cache.TryGetValue((path, type), out var o) && o != null) return o;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset))
            {
                var file = DataFile(path);
                o = file == null ? null : new TextAsset(last, File.ReadAllBytes(file));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var file = DataFile(path);
                ScriptableObject so = null;
                if (file != null)
                    try { so = (ScriptableObject)System.Text.Json.JsonSerializer.Deserialize(File.ReadAllText(file), type, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }); }
                    catch (Exception e) { Debug.LogException(e); }
                so = so ?? ScriptableObject.CreateInstance(type);
                so.name = last;
                o = so;
            }
            else if (!type.IsAbstract)
            {
                // A path with no asset still gives a blank new object here, while Unity returns
                // null.
                o = (Object)Activator.CreateInstance(type, true);
                o.name = last;
            }
            if (o != null) cache[(path, type)] = o;
            return o;
        }

        static string DataFile(string path)
        {
            foreach (var ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                var f = Path.Combine(Player.DataFolder, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }
    }
}
