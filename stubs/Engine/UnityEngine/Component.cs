// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour with its life cycle,
// coroutines, Invoke and messages (the engine is a host these machines lack).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject s_Constructing;

        [NonSerialized] internal GameObject m_GameObject;

        public Component() { m_GameObject = s_Constructing; }

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }

        public override string name
        {
            get { return m_GameObject == null ? base.name : m_GameObject.name; }
            set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        /// <summary>
        /// A plain string comparison that never checks whether the tag is defined; Unity reports an
        /// error for a tag that does not exist.
        /// </summary>
        public bool CompareTag(string value) { return m_GameObject.tag == value; }

        // What the component shows, for the host's text rendering of the scene (null: nothing).
        public virtual string HostDescribe() { return null; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return m_GameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { m_GameObject.GetComponents(results); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { m_GameObject.GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { m_GameObject.GetComponentsInChildren(includeInactive, results); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return m_GameObject.GetComponentInParent(type); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { m_GameObject.GetComponentsInParent(includeInactive, results); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (this is Transform)
            {
                m_GameObject.DestroyNow();
                return;
            }
            DestroyComponent(true);
        }

        internal virtual void DestroyComponent(bool removeFromObject)
        {
            if (m_Destroyed) return;
            var b = this as Behaviour;
            if (b != null) b.SendDestroyMessages();
            m_Destroyed = true;
            if (removeFromObject && m_GameObject != null) m_GameObject.m_Components.Remove(this);
            HostLoop.UnregisterComponent(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_OnEnableSent;
        [NonSerialized] internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && !m_Destroyed) UpdateLifeState(m_GameObject.activeInHierarchy);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_OnEnableSent; } }

        internal void UpdateLifeState(bool objectActive)
        {
            if (objectActive && !m_Awoken)
            {
                m_Awoken = true;
                SendLifeMessage("Awake");
                if (m_Destroyed) return;
            }
            var want = objectActive && m_Enabled && m_Awoken;
            if (want && !m_OnEnableSent)
            {
                m_OnEnableSent = true;
                SendLifeMessage("OnEnable");
                if (!m_Started) HostLoop.QueueStart(this);
            }
            else if (!want && m_OnEnableSent)
            {
                m_OnEnableSent = false;
                SendLifeMessage("OnDisable");
            }
            if (!objectActive) OnObjectDeactivated();
        }

        internal void SendDestroyMessages()
        {
            if (m_OnEnableSent)
            {
                m_OnEnableSent = false;
                SendLifeMessage("OnDisable");
            }
            if (m_Awoken) SendLifeMessage("OnDestroy");
            OnObjectDeactivated();
        }

        internal virtual void SendLifeMessage(string message) { }

        internal virtual void OnObjectDeactivated() { }

        internal virtual void RunStart() { m_Started = true; }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Only stored here, with no effect on GUI calls. It starts false, while Unity's starts
        /// true and, when false, skips the layout pass of OnGUI.
        /// </summary>
        public bool useGUILayout { get; set; }

        internal override void SendLifeMessage(string message)
        {
            var m = Messages.Find(GetType(), message, 0);
            if (m == null) return;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal override void OnObjectDeactivated()
        {
            StopAllCoroutines();
        }

        internal override void RunStart()
        {
            m_Started = true;
            var m = Messages.Find(GetType(), "Start", 0);
            if (m == null) return;
            try
            {
                var result = m.Invoke(this, null);
                var routine = result as IEnumerator;
                if (routine != null) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        public static void print(object message) { Debug.Log(message); }

        #region Coroutines

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = StartCoroutine(routine);
            if (c != null) c.m_MethodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        #endregion

        #region Invoke

        public void Invoke(string methodName, float time) { HostLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { HostLoop.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { HostLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { HostLoop.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return HostLoop.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return HostLoop.IsInvoking(this, methodName); }

        #endregion
    }

    // Finds message methods (Awake, Update, SendMessage targets ...) by reflection, any access level.
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name, int parameterCount)
        {
            Dictionary<string, MethodInfo> byName;
            lock (s_Cache)
            {
                if (!s_Cache.TryGetValue(type, out byName)) s_Cache[type] = byName = new Dictionary<string, MethodInfo>();
            }
            var key = parameterCount == 0 ? name : name + "/" + parameterCount;
            MethodInfo found;
            lock (byName)
            {
                if (byName.TryGetValue(key, out found)) return found;
            }
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            lock (byName) byName[key] = found;
            return found;
        }

        // Calls the method on every MonoBehaviour of an active object; true if one had it.
        internal static bool Send(GameObject go, string methodName, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var any = false;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                var withValue = Find(mb.GetType(), methodName, 1);
                var without = Find(mb.GetType(), methodName, 0);
                var m = value == null ? without ?? withValue : withValue ?? without;
                var args = m != null && m == withValue ? new[] { value } : null;
                if (m == null) continue;
                any = true;
                try
                {
                    m.Invoke(mb, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
                catch (ArgumentException)
                {
                    Debug.LogError("SendMessage " + methodName + ": " + mb.GetType().Name + " takes another argument type");
                }
            }
            return any;
        }
    }
}
