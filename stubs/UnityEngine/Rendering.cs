// Engine stand-in: rendering, animation, audio and device components (Renderer, SpriteRenderer, Animator,
// ParticleSystem, AudioSource, Canvas, Camera, AndroidJavaClass/Object). Nothing is drawn or played; they keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] materialArray;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material[] materials
        {
            get { if (materialArray == null) materialArray = new[] { new Material { name = name } }; return materialArray; }
            set => materialArray = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Behaviour
    {
        // Parameters keep the values set on them; no animation is played.
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void Update(float deltaTime) { }
    }

    public class ParticleSystem : Component
    {
        public float startRotation { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public void Play() { }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class Camera : Behaviour
    {
        // The first active camera tagged "MainCamera", else the first active camera; null if there is none.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var c in Player.components)
                    if (c is Camera cam && !cam.destroyed && cam.isActiveAndEnabled)
                    {
                        if (cam.CompareTag("MainCamera")) return cam;
                        if (any == null) any = cam;
                    }
                return any;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect => (float)Screen.width / Screen.height;

        // Screen and world coordinates are the same here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    // A device stand-in: calls are logged and answer the default value; a static object field is another device object.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Log(methodName, args);
        public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return default; }
        public T GetStatic<T>(string fieldName)
        {
            Log(fieldName, null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;
        }

        void Log(string member, object[] args) => Debug.Log("Android " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
