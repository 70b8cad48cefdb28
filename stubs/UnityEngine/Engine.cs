// Stand-in for the Unity engine's player loop: messages found by reflection, the life cycle, the
// frame, coroutines, Invoke, SendMessage, deferred Destroy, Instantiate and scene loads. Unity is
// the scripts' host and is not on this machine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1, frame;
        static int pendingLoad = -1, pendingLoadFrame;
        static bool loading;
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Reset()
        {
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            scenes.Clear();
            activeScene = pendingLoad = -1; frame = 0;
            Time.now = Time.unscaled = 0; Time.timeScale = 1;
            Physics.Reset(); Input.Reset(); PlayerPrefs.store.Clear();
            Physics.gravity = new Vector3(0, -9.81f, 0);
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.transform.root.gameObject.isPrefab);

        // ---- messages ----
        /// <summary>The most derived declaration of a script method; none from the engine's own classes.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (parameters < 0 || m.GetParameters().Length == parameters));
            return methodCache[key] = found;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name, 0);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void Send(GameObject g, string name, bool hasArg, object arg)
        {
            bool received = false;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                var one = Method(mb.GetType(), name, 1);
                var none = Method(mb.GetType(), name, 0);
                if (one == null && none == null) continue;
                received = true;
                Type p = one?.GetParameters()[0].ParameterType;
                if (one != null && hasArg && (arg == null ? !p.IsValueType : p.IsInstanceOfType(arg)))
                    Invoke(mb, one, new[] { arg });
                else if (none != null)
                    Invoke(mb, none, null);
                else
                    Debug.LogError($"Failed to call function {name} of class {mb.GetType().Name}: it takes a {p.Name}, not {(hasArg ? arg?.GetType().Name ?? "null" : "no argument")}");
            }
            if (!received) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        // ---- life cycle ----
        /// <summary>Awake (once) and OnEnable for the scripts of an object that has become active.</summary>
        internal static void Activated(GameObject g, MonoBehaviour only = null)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (only != null && mb != only || mb.destroyed || !g.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && g.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
            }
        }

        internal static void Deactivated(GameObject g)
        {
            Physics.Drop(g);
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                coroutines.RemoveAll(c => c.owner == mb);
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        static bool Step(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { LogException(e); return false; }
            co.frame = frame;
            // Only WaitForSeconds is understood as a wait, counted in scaled time. Any other
            // yielded value, including a Coroutine returned by StartCoroutine, resumes the routine
            // on the next frame. Unity, by contrast, waits for a yielded Coroutine to finish.
            co.due = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
            return true;
        }

        // ---- destroy and copy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj) pendingDestroy.Add((obj, Time.now + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                var all = g.transform.Hierarchy().ToList();
                foreach (var h in all.Where(h => h.activeInHierarchy).ToList()) Deactivated(h);
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                foreach (var h in all)
                {
                    foreach (var c in h.components) Forget(c);
                    h.destroyed = true;
                    objects.Remove(h);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                c.gameObject.components.Remove(c);
                Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        /// <summary>Copies an object with its children and its components' field values, live in the scene.</summary>
        internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject s, Transform parent)
            {
                var g = new GameObject(s.name) { active = s.active, tag = s.tag };
                map[s] = g;
                map[s.transform] = g.transform;
                g.transform.parentT = parent;
                parent?.children.Add(g.transform);
                g.transform.localPosition = s.transform.localPosition;
                g.transform.localRotation = s.transform.localRotation;
                foreach (var c in s.components.Skip(1)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
                foreach (var child in s.transform.children) Copy(child.gameObject, g.transform);
                return g;
            }
            var root = Copy(src, null);
            root.name = src.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            object Remap(object v)
            {
                if (v is Object o && map.TryGetValue(o, out var m)) return m;
                if (v is Array a) { var b = (Array)a.Clone(); for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i)), i); return b; }
                // A generic collection is copied into a new instance holding the same elements,
                // with no remapping. For example, a List<GameObject> in the copy still points at
                // the source's children. Unity remaps references inside serialized lists to the
                // new copies.
                if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
                return v;
            }
            // All instance fields are copied, private and non-serialized ones included, on every
            // class between the script and Component except MonoBehaviour. Unity's Instantiate
            // copies only serialized fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    if (t != typeof(MonoBehaviour))
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key)));
            foreach (var g in root.transform.Hierarchy().ToList()) Activated(g);
            return root;
        }

        // ---- scenes ----
        internal static int SceneIndex(string nameOrPath) =>
            scenes.FindIndex(s => s.name == nameOrPath || ScenePath(s.name) == nameOrPath);
        internal static string ScenePath(string name) => "Assets/Scenes/" + name + ".unity";

        internal static void RequestLoad(int index, int delayFrames)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " is not in the build"); return; }
            pendingLoad = index;
            pendingLoadFrame = frame + delayFrames;
        }

        internal static void LoadNow(int index)
        {
            pendingLoad = -1;
            foreach (var g in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            pendingDestroy.RemoveAll(d => !d.obj);
            activeScene = index;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (var mb in components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
                Activated(mb.gameObject, mb);
        }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Running() =>
            components.OfType<MonoBehaviour>().Where(m => m.started && m.enabled && m.gameObject.activeInHierarchy).ToList();

        static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        internal static void Frame()
        {
            frame++;
            // Every frame advances scaled time by exactly 0.02 seconds and runs FixedUpdate and
            // the physics step once, unless time is stopped. Unity instead measures real frame
            // time and runs zero or more fixed steps per frame. At a time scale of 0.5, each frame
            // here adds 0.01 scaled seconds and 0.02 unscaled seconds.
            Time.now += 0.02 * Time.timeScale;
            Time.unscaled += 0.02;
            foreach (var mb in components.OfType<MonoBehaviour>().Where(m => !m.started && m.awoken).ToList())
                if (Live(mb)) { mb.started = true; Call(mb, "Start"); }
            if (Time.timeScale > 0)
            {
                Time.inFixed = true;
                foreach (var mb in Running()) if (Live(mb)) Call(mb, "FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
            }
            foreach (var mb in Running()) if (Live(mb)) Call(mb, "Update");
            AI.NavMeshAgent.StepAll();
            foreach (var co in coroutines.ToList())
                if (co.frame < frame && Time.now + 1e-6 >= co.due && coroutines.Contains(co) && !Step(co)) coroutines.Remove(co);
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.now + 1e-6 < inv.due) continue;
                if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
                var m = Method(inv.owner.GetType(), inv.method, 0);
                if (m != null) Invoke(inv.owner, m, null); else Debug.LogError("Trying to Invoke method: " + inv.method + " couldn't be called.");
            }
            foreach (var mb in Running()) if (Live(mb)) Call(mb, "OnGUI");
            foreach (var d in pendingDestroy.Where(d => d.due <= Time.now + 1e-6).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLoad >= 0 && frame >= pendingLoadFrame) LoadNow(pendingLoad);
            Input.mouseDown = false;
        }
    }

    /// <summary>The host's API: what Unity itself does outside the scripts. Used by the example and the tests only.</summary>
    public static class Host
    {
        /// <summary>Errors and exceptions logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Clears the engine: objects, scenes, time, physics, input, saved values.</summary>
        public static void Reset() { Engine.Reset(); Errors.Clear(); }
        /// <summary>Adds a scene to the build's list; its build index is its place in the list.</summary>
        public static void Register(string name, Action build) => Engine.scenes.Add((name, build));
        public static void Load(string nameOrPath) => Engine.LoadNow(Engine.SceneIndex(nameOrPath));
        /// <summary>
        /// The number of frames is seconds / 0.02, rounded. Run(0.05) rounds 2.5 to the even number
        /// 2, so it runs two frames, not three.
        /// </summary>
        public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Engine.Frame(); }
        public static void Key(string name, bool down) { if (down) Input.keys.Add(name); else Input.keys.Remove(name); }
        /// <summary>A mouse click at a screen point, seen by the next frame.</summary>
        public static void Click(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Input.mouseDown = true; }
        /// <summary>Keeps an object out of the scene, as a prefab: not found, not updated, copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go) { go.isPrefab = true; return go; }
        /// <summary>The scene's root objects, inactive ones too.</summary>
        public static IEnumerable<GameObject> Roots() => Engine.SceneObjects().Where(g => g.transform.parent == null);
        public static string[] SceneNames => Engine.scenes.Select(s => s.name).ToArray();
        public static Dictionary<string, object> Prefs => PlayerPrefs.store;
    }
}
