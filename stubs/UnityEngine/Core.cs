// Engine stand-in: Time, Debug, Application, Screen, SystemInfo, Input and the attributes src uses.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float timeValue, unscaledValue;
        internal static int frames;
        public static float time => timeValue;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Player.FrameTime * timeScale;
        public static float unscaledDeltaTime => Player.FrameTime;
        public static float unscaledTime => unscaledValue;
        // The player's clock: unscaled game time, so runs do not wait in real time.
        public static float realtimeSinceStartup => unscaledValue;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frames;
    }

    public static class Debug
    {
        public static bool Quiet;
        static readonly object gate = new object();
        static void Write(string kind, object message)
        {
            lock (gate) Console.WriteLine(kind + (message ?? "Null"));
        }
        public static void Log(object message) { if (!Quiet) Write("", message); }
        /// <summary>
        /// The context object is dropped here. In Unity it links the message to that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) { if (!Quiet) Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => LogError(message);
        /// <summary>Told of each exception that is logged (a test fails on it).</summary>
        public static event Action<Exception> ExceptionLogged;
        public static void LogException(Exception exception) { ExceptionLogged?.Invoke(exception); Write("Exception: ", exception); }
        public static void LogException(Exception exception, Object context) => LogException(exception);
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath { get { var p = Player.PersistentFolder; Directory.CreateDirectory(p); return p; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => false;
        public static string version => "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Player.QuitRequested = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        const string IdKey = "UnityDeviceUniqueIdentifier";
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (!PlayerPrefs.HasKey(IdKey)) { PlayerPrefs.SetString(IdKey, Guid.NewGuid().ToString("N")); PlayerPrefs.Save(); }
                return PlayerPrefs.GetString(IdKey);
            }
        }
        public static string deviceModel => "PC";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static readonly System.Collections.Generic.HashSet<KeyCode> keysDown = new System.Collections.Generic.HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked, so any other button always gives false, while Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// This is always false, and GetKey is the same as GetKeyDown: a key in the set counts both
        /// as pressed this frame and as held. Unity tells apart the frame a key goes down, the
        /// frames it is held and the frame it is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
        public static int touchCount => 0;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}

// Namespaces that src imports without using anything from them.
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>
    /// This is empty here, while Unity's Assert has IsTrue, AreEqual and its other checks, so none
    /// of them can be called.
    /// </summary>
    public static class Assert { }
}
