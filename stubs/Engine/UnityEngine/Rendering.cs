// Stand-in for the Unity engine's camera, renderers, animation, particles and audio (the engine is
// a host these machines lack). Nothing is drawn or played: they keep their state, the camera does
// plain 2D maths, and the text rendering shows what they hold.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// The current camera is always main here, unlike Unity, where it is the camera now
        /// rendering and null outside rendering.
        /// </summary>
        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType(typeof(Camera))) list.Add(c);
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        float m_Aspect = -1;

        public float aspect
        {
            get { return m_Aspect > 0 ? m_Aspect : pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
            set { m_Aspect = value; }
        }

        public void ResetAspect() { m_Aspect = -1; }

        /// <summary>
        /// Only orthographic 2D maths is done, unlike Unity, which also honours perspective
        /// (orthographic false, fieldOfView) and the camera's rotation.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var p = transform.position;
            var h = orthographicSize == 0 ? 1f : orthographicSize;
            return new Vector3((w.x - p.x) / (2f * h * aspect) + 0.5f, (w.y - p.y) / (2f * h) + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }

        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }

        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }

        public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

        /// <summary>
        /// The ray starts at the camera's z and always points along world forward, whatever the
        /// camera's rotation, unlike Unity, which starts it at the near plane along the view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            var w = ScreenToWorldPoint(s);
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }

        public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }

        /// <summary>
        /// Empty in this stub, unlike Unity, which renders the camera's view.
        /// </summary>
        public void Render() { }

        public override string HostDescribe() { return "size " + orthographicSize + (CompareTag("MainCamera") ? ", main" : ""); }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; }

        /// <summary>
        /// Material and sharedMaterial give the same object here and nothing is copied, unlike
        /// Unity, where material makes a per-renderer copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = name } };
                return m_Materials[0];
            }
            set { m_Materials = value == null ? new Material[0] : new[] { value }; }
        }

        public Material sharedMaterial { get { return material; } set { material = value; } }

        public Material[] materials
        {
            get
            {
                if (m_Materials.Length == 0) return new[] { material };
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = value ?? new Material[0]; }
        }

        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }

        /// <summary>
        /// A box of zero size at the position, unlike Unity, which gives the world bounds of the
        /// drawn geometry.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; }

        public SpriteRenderer() { color = Color.white; }

        public override Bounds bounds
        {
            get
            {
                var b = sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.one);
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }

        public override string HostDescribe() { return sprite == null ? null : "sprite " + sprite.name; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public bool useWorldSpace { get; set; }
        public Color startColor { get; set; }
        public Color endColor { get; set; }

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }

        /// <summary>
        /// An index past the end grows the array here, unlike Unity, which reports an error and
        /// keeps positionCount.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= m_Positions.Length) positionCount = index + 1;
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        /// <summary>
        /// Here positionCount becomes the array's length, unlike Unity, which keeps positionCount
        /// and copies only that many positions.
        /// </summary>
        public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
    }

    #region Animation

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; }

        public RuntimeAnimatorController() { animationClips = new AnimationClip[0]; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
    }

    public struct AnimatorStateInfo
    {
        internal int m_NameHash;
        internal float m_Time;

        public bool IsName(string name) { return Animator.StringToHash(name) == m_NameHash; }
        public int shortNameHash { get { return m_NameHash; } }
        public int fullPathHash { get { return m_NameHash; } }
        public float normalizedTime { get { return m_Time; } }
        public float length { get { return 0f; } }
        public bool loop { get { return false; } }
    }

    // Keeps the state played and the parameters set; no clip is played.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Values = new Dictionary<int, object>();
        readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
        int m_State;
        string m_StateName;

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (var pair in m_Values)
                {
                    var type = pair.Value is bool ? AnimatorControllerParameterType.Bool : pair.Value is int ? AnimatorControllerParameterType.Int : pair.Value is float ? AnimatorControllerParameterType.Float : AnimatorControllerParameterType.Trigger;
                    list.Add(new AnimatorControllerParameter { name = m_Names[pair.Key], type = type });
                }
                return list.ToArray();
            }
        }

        // The names hashed, so that a state played by its hash is known by name.
        static readonly Dictionary<int, string> s_HashedNames = new Dictionary<int, string>();

        /// <summary>
        /// Hashes come from string.GetHashCode, so they differ from Unity's, and a hash taken in
        /// Unity does not match one made here.
        /// </summary>
        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            var hash = name.GetHashCode();
            s_HashedNames[hash] = name;
            return hash;
        }

        public bool isInitialized { get { return true; } }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_StateName = stateName;
            m_State = StringToHash(stateName);
            // A placeholder's animator (its art is not written) holds each state played, as a clip of no length.
            if (gameObject != null && gameObject.HostIsPlaceholder && stateName != null)
            {
                if (runtimeAnimatorController == null) runtimeAnimatorController = new RuntimeAnimatorController();
                var clips = runtimeAnimatorController.animationClips;
                if (Array.Find(clips, c => c.name == stateName) == null)
                {
                    Array.Resize(ref clips, clips.Length + 1);
                    clips[clips.Length - 1] = new AnimationClip { name = stateName };
                    runtimeAnimatorController.animationClips = clips;
                }
            }
        }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            string stateName;
            if (s_HashedNames.TryGetValue(stateNameHash, out stateName))
            {
                Play(stateName, layer, normalizedTime);
                return;
            }
            m_State = stateNameHash;
            m_StateName = null;
        }

        /// <summary>
        /// Switches at once, unlike Unity, which blends over the transition.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        public void StopPlayback() { }
        public void StartPlayback() { }
        public void Rebind() { }
        public void Update(float deltaTime) { }

        void Set(string name, object value)
        {
            var hash = StringToHash(name);
            m_Names[hash] = name;
            m_Values[hash] = value;
        }

        void Set(int hash, object value)
        {
            if (!m_Names.ContainsKey(hash)) m_Names[hash] = hash.ToString();
            m_Values[hash] = value;
        }

        T Get<T>(int hash)
        {
            object v;
            return m_Values.TryGetValue(hash, out v) && v is T ? (T)v : default(T);
        }

        /// <summary>
        /// A trigger stays set until ResetTrigger, unlike Unity, where a transition that uses it
        /// clears it.
        /// </summary>
        public void SetTrigger(string name) { Set(name, "trigger"); }
        public void SetTrigger(int id) { Set(id, "trigger"); }
        public void ResetTrigger(string name) { m_Values.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Values.Remove(id); }
        public void SetBool(string name, bool value) { Set(name, value); }
        public void SetBool(int id, bool value) { Set(id, value); }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetInteger(int id, int value) { Set(id, value); }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetFloat(int id, float value) { Set(id, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The state always reads as finished here, with time 1, length 0 and no loop, unlike
            // Unity, which reports real progress.
            return new AnimatorStateInfo { m_NameHash = m_State, m_Time = 1f };
        }

        public override string HostDescribe() { return m_StateName ?? (m_State != 0 ? "state " + m_State : null); }
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    // The legacy Animation component: remembers what it plays.
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        string m_Playing;

        public bool isPlaying { get { return m_Playing != null; } }
        public bool IsPlaying(string name) { return m_Playing == name; }
        /// <summary>
        /// Always returns true, even with no clip, unlike Unity, which returns false when it cannot
        /// play.
        /// </summary>
        public bool Play() { m_Playing = clip != null ? clip.name : ""; return true; }
        public bool Play(string animation) { m_Playing = animation; return true; }
        public void CrossFade(string animation) { m_Playing = animation; }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public void Rewind() { }
        /// <summary>
        /// Enumerates nothing, unlike Unity, which enumerates the component's animation states.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
        public override string HostDescribe() { return m_Playing; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    // Evaluated piecewise linearly between its keys.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve() { keys = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public int length { get { return keys.Length; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        /// <summary>
        /// Gives a straight line here, unlike Unity, whose curve eases in and out.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return Linear(timeStart, valueStart, timeEnd, valueEnd);
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    var b = keys[i];
                    var span = b.time - a.time;
                    return span <= 0 ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }

        /// <summary>
        /// A key at an existing time is added again here, unlike Unity, which adds nothing and
        /// returns -1.
        /// </summary>
        public int AddKey(float time, float value)
        {
            var list = new List<Keyframe>(keys) { new Keyframe(time, value) };
            list.Sort((x, y) => x.time.CompareTo(y.time));
            keys = list.ToArray();
            return list.FindIndex(k => k.time == time);
        }
    }

    #endregion

    #region Particles

    // Keeps whether it plays; no particle is made.
    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] float m_StartDelay;
        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] bool m_Loop = true;
        [SerializeField] bool m_PlayOnAwake = true;
        bool m_Playing;
        bool m_Paused;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }
        public bool isEmitting { get { return isPlaying; } }
        public int particleCount { get { return 0; } }
        public float time { get; set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_Playing = true;
            m_Paused = false;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_Playing = false;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
        }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }

        public void Pause() { m_Paused = true; }
        /// <summary>
        /// The withChildren argument is ignored here, unlike Unity, which also pauses child systems
        /// when it is true.
        /// </summary>
        public void Pause(bool withChildren) { m_Paused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }

        public MainModule main { get { return new MainModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public override string HostDescribe() { return isPlaying ? "playing" : null; }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public float startDelayMultiplier { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
            public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
            /// <summary>
            /// Each main read makes a new struct, so a value set here is lost, as in the other
            /// modules' own properties, unlike Unity, whose modules write to the system.
            /// </summary>
            public float simulationSpeed { get; set; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;

            internal ShapeModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get; set; }
            public Mesh mesh { get; set; }
            public float radius { get; set; }
            public Vector3 scale { get; set; }
            public Vector3 position { get; set; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get; set; }
            public float rateOverTimeMultiplier { get; set; }
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    #endregion

    #region Audio

    // Keeps what it plays; no sound is made.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake = true;
        public float time;
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { m_Playing = clip != null; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        public override string HostDescribe() { return m_Playing && clip != null ? "playing " + clip.name + (mute ? " (muted)" : "") : null; }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>
        /// Starts at 0 in this stub, unlike Unity, where it starts at 1.
        /// </summary>
        public static float volume { get; set; }
        public static bool pause { get; set; }
    }

    #endregion
}
