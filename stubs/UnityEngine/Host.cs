// Stand-in for the Unity engine loop (UnityEngine.Host, not a Unity type): own code. Runs frames, sends the
// lifecycle messages by name, destroys objects, loads the registered scene builders and prints output lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, whose frame time varies with
        /// rendering and vsync.
        /// </summary>
        public const float FrameDuration = 1f / 30f;
        public static Action<string> Output = Console.WriteLine;
        public static event Action PreUpdate;
        public static event Action PostUpdate;
        public static List<Touch> Touches { get; } = new List<Touch>();
        public static HashSet<KeyCode> KeysDown { get; } = new HashSet<KeyCode>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool sceneBuilding;
        static int building;
        static long frames;
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static float PlayedSeconds => (float)(frames * (double)FrameDuration);

        public static void Emit(string kind, string detail)
        {
            detail = (detail ?? "").Replace("\r\n", " ").Replace('\n', ' ');
            Output($"[{PlayedSeconds.ToString("0.0", CultureInfo.InvariantCulture)}] {kind}{(detail.Length > 0 ? " " + detail : "")}");
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                if (--building == 0)
                {
                    foreach (GameObject root in Roots())
                    {
                        Refresh(root);
                    }
                }
            }
        }

        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            Refresh(go);
            return go;
        }

        public static void Run(float seconds)
        {
            long n = (long)Math.Ceiling(seconds / FrameDuration - 1e-3);
            for (long i = 0; i < n; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frames++;
            Time.Advance(FrameDuration);
            Input.Set(Touches, KeysDown);
            // An async load advances before the frame's scripts run, so a load asked for between frames
            // (or during the last one) shows its progress in this frame's Update, as Unity's background load does.
            SceneManager.Tick();
            // Unity runs FixedUpdate and the 2D physics step at their own fixed timestep, zero or
            // more times a frame; here both run once per frame with the scaled frame time, and not
            // at all while time is paused.
            if (Time.deltaTime > 0)
            {
                Broadcast("FixedUpdate", true);
                Physics2D.Simulate(Time.deltaTime);
            }
            Raise(PreUpdate);
            foreach (Component c in Live())
            {
                if (c.onEnabled && !c.started && !c.destroyed)
                {
                    c.started = true;
                    Call(c, "Start", null);
                }
            }
            // Unity follows Update with LateUpdate; no LateUpdate message is sent here.
            Broadcast("Update", true);
            Raise(PostUpdate);
            foreach (Camera cam in Live().OfType<Camera>().ToArray())
            {
                if (cam.onEnabled)
                {
                    RenderTexture.active = cam.targetTexture;
                    foreach (Component c in cam.gameObject.components.ToArray())
                    {
                        if (c.onEnabled)
                        {
                            Call(c, "OnPostRender", null);
                        }
                    }
                    RenderTexture.active = null;
                }
            }
            for (List<Object> due = TakeDue(); due.Count > 0; due = TakeDue())
            {
                due.ForEach(DestroyNow);
            }
            KeysDown.Clear();
        }

        // Sends a message to one object's components, enabled or not (as Unity does for collisions and
        // animation events); prefab assets and destroyed objects get nothing.
        public static void SendMessage(GameObject go, string method, object arg)
        {
            if (Object.Alive(go) && !IsAsset(go))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed)
                    {
                        Call(c, method, arg);
                    }
                }
            }
        }

        public static void SendMessageToAll(string method, object arg)
        {
            foreach (Component c in Live())
            {
                if (c.awoken && !c.destroyed)
                {
                    Call(c, method, arg);
                }
            }
        }

        public static void Reset()
        {
            building = 0;
            foreach (GameObject root in Roots())
            {
                DestroyNow(root);
            }
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            Touches.Clear();
            KeysDown.Clear();
            frames = 0;
            Time.Reset();
            Input.Set(Touches, KeysDown);
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            // Unity seeds Random from an arbitrary value at startup; each reset here seeds it with
            // 0, so runs repeat.
            Random.InitState(0);
            AudioListener.pause = false;
            sceneBuilding = false;
        }

        internal static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToArray();

        internal static bool IsAsset(GameObject go) => go.transform.root.gameObject.asset;

        // The components of every live (active, not prefab) object, in creation order.
        static Component[] Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();

        static void Broadcast(string method, bool startedOnly)
        {
            foreach (Component c in Live())
            {
                if (c.onEnabled && !c.destroyed && (c.started || !startedOnly))
                {
                    Call(c, method, null);
                }
            }
        }

        static void Raise(Action action)
        {
            foreach (Delegate d in action?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    ((Action)d)();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                // A message method returning IEnumerator, such as a coroutine Start, is only
                // created here and its body never runs, since the result is dropped; Unity starts
                // it as a coroutine.
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Brings every component of go and its children in line with its state: Awake once the object is
        // active, OnEnable/OnDisable on each change. Deferred while a Build runs.
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || !Object.Alive(go))
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Sync(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Sync(Component c)
        {
            if (building > 0 || c.destroyed)
            {
                return;
            }
            if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            bool want = c.awoken && !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.on);
            if (want && !c.onEnabled)
            {
                c.onEnabled = true;
                Call(c, "OnEnable", null);
            }
            else if (!want && c.onEnabled)
            {
                c.onEnabled = false;
                Call(c, "OnDisable", null);
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.timeD + delay));

        static List<Object> TakeDue()
        {
            List<Object> due = destroyQueue.Where(d => d.due <= Time.timeD + 1e-5).Select(d => d.obj).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.timeD + 1e-5);
            return due;
        }

        internal static void DestroyNow(Object obj)
        {
            // Unity logs an error when asked to destroy a Transform; here the request is ignored
            // silently.
            if (!Object.Alive(obj) || obj is Transform)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<Component> all = go.GetComponentsInChildren<Component>(true).ToList();
                foreach (Component c in all.Where(c => c.onEnabled))
                {
                    c.onEnabled = false;
                    Call(c, "OnDisable", null);
                }
                foreach (Component c in all.Where(c => c.awoken))
                {
                    Call(c, "OnDestroy", null);
                }
                go.transform.AttachRaw(null);
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component c)
            {
                if (c.onEnabled)
                {
                    c.onEnabled = false;
                    Call(c, "OnDisable", null);
                }
                if (c.awoken)
                {
                    Call(c, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        // Unloads every root not kept with DontDestroyOnLoad (and the prefab assets that a scene builder made),
        // then runs the scene's builder inside Build.
        internal static void LoadScene(string name)
        {
            foreach (GameObject root in Roots())
            {
                if (!root.keep && (!root.asset || root.sceneOwned))
                {
                    DestroyNow(root);
                }
            }
            sceneBuilding = true;
            try
            {
                Build(scenes[name]);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                sceneBuilding = false;
            }
        }
    }
}
