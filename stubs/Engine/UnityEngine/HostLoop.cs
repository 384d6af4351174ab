// The host's part of the Unity engine stand-in: the frame loop, the scene registry, the clock and
// the input state the host feeds, plus Time, Input and Screen that the game reads
// (the engine is a host these machines lack).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class HostLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        #region Registry

        internal static void RegisterObject(GameObject go) { s_Objects.Add(go); }

        internal static void UnregisterObject(GameObject go) { s_Objects.Remove(go); }

        internal static void RegisterComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) s_Behaviours.Add(mb);
        }

        internal static void UnregisterComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Remove(mb);
            CancelInvoke(mb, null);
        }

        internal static GameObject[] SceneObjectsSnapshot() { return s_Objects.ToArray(); }

        internal static IEnumerable<Object> EnumerateSceneObjects(Type type, bool includeInactive)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.IsAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
                    var b = c as Behaviour;
                    if (!includeInactive && b != null && !b.enabled) continue;
                    yield return c;
                }
            }
        }

        // The scene's root objects (no parent), in creation order.
        public static List<GameObject> RootObjects
        {
            get
            {
                var roots = new List<GameObject>();
                foreach (var go in s_Objects)
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_IsAsset) roots.Add(go);
                }
                return roots;
            }
        }

        // The object at a path of names from a root, joined by '/' (inactive objects included). A name
        // shared by several siblings reaches the first active one that holds the rest of the path (else the
        // first inactive one); "name#2" the second of them that `tree` shows (active ones).
        public static GameObject FindByPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var roots = new List<Transform>();
            foreach (var root in RootObjects) roots.Add(root.m_Transform);
            return Find(roots, path.Trim('/').Split('/'), 0);
        }

        static GameObject Find(List<Transform> candidates, string[] names, int index)
        {
            var name = names[index];
            var nth = 0;
            var hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
            var seen = 0;
            GameObject inactive = null;
            foreach (var t in candidates)
            {
                if (t.name != name || (nth > 0 && (!t.m_GameObject.activeSelf || ++seen != nth))) continue;
                var found = index == names.Length - 1 ? t.gameObject : Find(t.m_Children, names, index + 1);
                if (nth > 0 || (found != null && found.activeInHierarchy)) return found;
                if (inactive == null) inactive = found;
            }
            return inactive;
        }

        // The path of names from the root to the object, joined by '/'.
        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (var t = go.transform; t != null; t = t.m_Parent) parts.Insert(0, t.name);
            return string.Join("/", parts.ToArray());
        }

        // Unloading a scene: every root not kept by DontDestroyOnLoad goes.
        internal static void UnloadSceneObjects()
        {
            foreach (var root in RootObjects)
            {
                if (!root.m_DontDestroyOnLoad) root.DestroyNow();
            }
        }

        #endregion

        #region Life cycle queues

        internal static void QueueStart(Behaviour b)
        {
            if (!s_PendingStart.Contains(b)) s_PendingStart.Add(b);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0)
            {
                s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
                return;
            }
            obj.m_DestroyQueued = true;
            s_DestroyQueue.Add(obj);
        }

        internal static void WatchOperation(AsyncOperation op)
        {
            if (!s_Operations.Contains(op)) s_Operations.Add(op);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        #endregion

        #region Frame loop

        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static float s_FixedTime;

        internal static float RealTime { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        // Runs one frame of deltaSeconds game time.
        public static void RunFrame(float deltaSeconds)
        {
            Time.Advance(deltaSeconds);
            Input.NextFrame();
            try
            {
                SceneManagement.SceneManager.LoadPending();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            foreach (var b in s_PendingStart.ToArray())
            {
                if (b.m_Destroyed || b.m_Started)
                {
                    s_PendingStart.Remove(b);
                    continue;
                }
                if (!b.m_OnEnableSent) continue;
                s_PendingStart.Remove(b);
                b.RunStart();
            }

            // Fixed steps of Time.fixedDeltaTime game time, before Update as in Unity.
            s_FixedTime += Time.deltaTime;
            // At most ten FixedUpdate calls run in one frame, and any backlog left after them is
            // dropped on the next line; Unity instead bounds FixedUpdate catch-up through
            // Time.maximumDeltaTime, which this stub never reads.
            for (var steps = 0; s_FixedTime >= Time.fixedDeltaTime && steps < 10; steps++)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                CallEach("FixedUpdate");
            }
            if (s_FixedTime >= Time.fixedDeltaTime) s_FixedTime = 0;
            Physics2D.HostSimulate();
            CallEach("Update");
            Coroutines.Run(false);
            RunInvokes();
            foreach (var op in s_Operations.ToArray())
            {
                try
                {
                    if (op.PollCompleted()) s_Operations.Remove(op);
                }
                catch (Exception e)
                {
                    s_Operations.Remove(op);
                    Debug.LogException(e);
                }
            }
            CallEach("LateUpdate");
            Coroutines.Run(true);

            foreach (var pair in s_DelayedDestroy.ToArray())
            {
                if (Time.time < pair.Value) continue;
                s_DelayedDestroy.Remove(pair);
                if (!Object.IsNull(pair.Key)) QueueDestroy(pair.Key, 0);
            }
            var queued = s_DestroyQueue.ToArray();
            s_DestroyQueue.Clear();
            foreach (var obj in queued)
            {
                if (!obj.m_Destroyed) obj.DestroyNow();
            }
        }

        static void CallEach(string message)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_OnEnableSent) continue;
                var m = Messages.Find(mb.GetType(), message, 0);
                if (m == null) continue;
                try
                {
                    m.Invoke(mb, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (Time.time < e.Time || !s_Invokes.Contains(e)) continue;
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (!e.Owner.gameObject.activeInHierarchy) continue;
                if (e.Repeat > 0) e.Time += e.Repeat;
                else s_Invokes.Remove(e);
                var m = Messages.Find(e.Owner.GetType(), e.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                try
                {
                    m.Invoke(e.Owner, null);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException ?? ex);
                }
            }
        }

        #endregion

        #region Host input and screen

        // The pointer state (mouse position / one touch) for the next frame.
        public static void SetPointer(Vector2 screenPosition, bool pressed) { Input.Feed(screenPosition, pressed); }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        #endregion

        #region Text rendering

        // The scene's active objects (or one object's) as an indented tree with what their components show.
        public static string DescribeTree(GameObject root)
        {
            var sb = new StringBuilder();
            if (root != null) Describe(root, 0, sb);
            else foreach (var r in RootObjects) if (r.activeSelf) Describe(r, 0, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf) sb.Append(" (inactive)");
            var shown = new List<string>();
            foreach (var c in go.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                string text = null;
                try
                {
                    text = c.HostDescribe();
                }
                catch (Exception e)
                {
                    text = "<" + e.GetType().Name + ">";
                }
                var b = c as Behaviour;
                var label = c.GetType().Name + (b != null && !b.enabled ? "(off)" : "");
                shown.Add(text == null ? label : label + ": " + text);
            }
            if (shown.Count > 0) sb.Append("  [").Append(string.Join("; ", shown.ToArray())).Append(']');
            sb.Append('\n');
            foreach (var child in go.m_Transform.m_Children)
            {
                if (child.m_GameObject.activeSelf) Describe(child.m_GameObject, depth + 1, sb);
            }
        }

        #endregion
    }

    public static class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// There is no smoothing here: this returns the current frame's deltaTime, whereas Unity's
        /// smoothDeltaTime is a smoothed value.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// This is the total game time and is not reset when a scene loads, unlike Unity's, which
        /// counts from the latest level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        /// <summary>
        /// This equals time in this stub; in Unity, fixedTime is the time at which the latest
        /// FixedUpdate started, so during Update it can trail time.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; }
        public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
        /// <summary>
        /// The value is only stored: Advance never caps deltaTime by it, whereas Unity clamps
        /// Time.deltaTime to maximumDeltaTime.
        /// </summary>
        public static float maximumDeltaTime { get; set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return HostLoop.RealTime; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        static Time()
        {
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 0.3333333f;
        }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            deltaTime = delta * s_TimeScale;
            time += deltaTime;
        }
    }

    public static class Screen
    {
        static int s_Width = 1280;
        static int s_Height = 720;

        public static int width { get { return s_Width; } internal set { s_Width = value; } }
        public static int height { get { return s_Height; } internal set { s_Height = value; } }
        /// <summary>
        /// This is fixed at 160, whereas Unity reports the device's actual DPI, or 0 when that is
        /// unknown.
        /// </summary>
        public static float dpi { get { return 160f; } }
        public static ScreenOrientation orientation { get; set; }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        /// <summary>
        /// This is always the whole screen, whereas Unity returns a smaller area on devices whose
        /// display has cutouts or rounded corners.
        /// </summary>
        public static Rect safeArea { get { return new Rect(0, 0, s_Width, s_Height); } }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
