// Stand-in for the Unity engine (not rebuilt): Time, Debug, Application, Screen, Input, Resources,
// AssetBundle, audio, animation, rendering, camera and collider components, GUI. Only what src
// calls; there is no renderer, so drawing members hold their values and do nothing more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        internal static Application.LogCallback callback;
        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            if (callback != null) { Application.LogCallback cb = callback; callback = null; try { cb(text, stack, type); } finally { callback = cb; } }
        }
        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static string loadedLevelName { get { return Host.currentScene; } }
        public static string persistentDataPath { get { return Host.DataPath; } }
        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); Host.OpenedUrls.Add(url); }
        public static void RegisterLogCallback(LogCallback handler) { Debug.callback = handler; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool held, down, up;
        public static Vector3 mousePosition;
        public static string inputString = "";
        /// <summary>No finger is on a screen here; the host's touches come as the mouse.</summary>
        public static int touchCount { get { return 0; } }

        internal static void Touch(Vector3 at, bool press)
        {
            mousePosition = at;
            if (press) { held = true; down = true; } else { held = false; up = true; }
        }
        internal static void EndFrame() { down = false; up = false; keysDown.Clear(); inputString = ""; }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        /// <summary>A blank prefab named after the asset (the last part of its path).</summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object o;
            if (!cache.TryGetValue(key, out o))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                o = AssetBundle.MakeAsset(name, type);
                cache[key] = o;
            }
            return o;
        }
    }

    /// <summary>A placeholder bundle: whatever bytes it is made from, each asset it is asked for
    /// is a blank one named after it.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            string key = type.Name + ":" + name;
            Object o;
            if (!assets.TryGetValue(key, out o)) { o = MakeAsset(name, type); assets[key] = o; }
            return o;
        }

        internal static Object MakeAsset(string name, Type type)
        {
            if ((type == typeof(GameObject) || type == typeof(Object)) && Host.IsClip(name)) return new AudioClip { name = name };
            if (type == typeof(GameObject) || type == typeof(Object)) return Host.MakeAsset(name);
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public void SetColor(string name, Color value) { }
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Live())
                    if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null) return c; }
                return null;
            }
        }
        /// <summary>An orthographic camera of size 1 over the screen, as NGUI's is.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = Screen.height / 2f;
            return transform.position + new Vector3((p.x - Screen.width / 2f) / half, (p.y - half) / half, p.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Immediate-mode GUI: nothing is drawn here.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }
}
