// Stand-in for Unity's time, input, screen, application, log, saved values, animation, sound,
// cameras, renderers and immediate-mode GUI. Unity is the scripts' host and is not on this
// machine; nothing is drawn or heard. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaled;
        internal static bool inFixed;
        public static float time => (float)now;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : 0.02f * timeScale;
    }

    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static bool mouseDown;
        internal static void Reset() { keys.Clear(); mouseDown = false; mousePosition = Vector3.zero; }
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message)
        {
            Host.Errors.Add(message?.ToString());
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>Kept in memory; the host may save them between runs.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static int GetInt(string key) => store.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => store[key] = value;
        public static string GetString(string key) => store.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => store[key] = value;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
        /// <summary>A trigger stays set (GetBool reads it) until the state machine would take it; here it stays.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool stopped { get; private set; }
        public void Stop() => stopped = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>How often Play() was called; a clip plays from its start each time.</summary>
        public int plays { get; private set; }
        public void Play() => plays++;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.SceneObjects())
                    if (g.activeInHierarchy && g.CompareTag("MainCamera") && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>A perspective ray through a screen point.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            var local = new Vector3((2 * p.x / Screen.width - 1) * t * aspect, (2 * p.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        /// <summary>Nothing is drawn.</summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
