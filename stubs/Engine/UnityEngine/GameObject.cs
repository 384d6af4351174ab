// Stand-in for the Unity engine's GameObject: name, active flag, layer, tag, components and the
// scene look-ups (the engine is a host these machines lack).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;

        // Made from a placeholder (a prefab or asset that is not written): answers GetComponent
        // for a component it lacks by adding one.
        public bool HostIsPlaceholder { get; set; }

        // The root of a placeholder's instance (Instantiate's copy): placeholder depth counts from here.
        internal bool m_HostInstanceRoot;

        // The name of the blank prefab whose instance this object is part of, or null.
        public string HostPrefabName
        {
            get
            {
                var t = m_Transform;
                while (t != null && !t.m_GameObject.m_HostInstanceRoot) t = t.m_Parent;
                return t == null ? null : t.m_GameObject.name.Replace("(Clone)", "");
            }
        }

        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is kept here; in Unity, setting a tag that is not defined in the tag list
        /// throws.
        /// </summary>
        public string tag { get; set; }
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            tag = "Untagged";
            m_IsAsset = asset;
            m_Transform = (Transform)AddComponentRaw(typeof(Transform));
            if (!asset) HostLoop.RegisterObject(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_Transform; } }

        internal bool IsAsset
        {
            get
            {
                var t = m_Transform;
                while (t.m_Parent != null) t = t.m_Parent;
                return t.m_GameObject.m_IsAsset;
            }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (var t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    if (t.m_Parent == null && t.m_GameObject.m_IsAsset) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Always the active scene in this stub, unlike Unity, which gives the scene the object
        /// belongs to.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores the call here; in Unity, using a destroyed
            // GameObject throws MissingReferenceException.
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshActiveState();
        }

        // Sends Awake/OnEnable/OnDisable to the behaviours below this object whose state changed.
        internal void RefreshActiveState()
        {
            var parent = m_Transform.m_Parent;
            Refresh(this, parent == null ? !m_IsAsset : parent.m_GameObject.activeInHierarchy);
        }

        static void Refresh(GameObject go, bool parentActive)
        {
            if (go.m_Destroyed) return;
            var active = parentActive && go.m_ActiveSelf;
            foreach (var c in go.m_Components.ToArray())
            {
                var b = c as Behaviour;
                if (b != null && !b.m_Destroyed) b.UpdateLifeState(active);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) Refresh(child.m_GameObject, active);
        }

        public bool CompareTag(string value) { return tag == value; }

        #region Components

        internal Component AddComponentRaw(Type type)
        {
            Component c;
            Component.s_Constructing = this;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                Component.s_Constructing = null;
            }
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Transform == null ? !m_IsAsset : !IsAsset) HostLoop.RegisterComponent(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform)) return MakeRectTransform();
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && FindComponent(t) == null) AddComponent(t);
                }
            }
            var c = AddComponentRaw(componentType);
            SerializedFields.ApplyDefaults(c);
            if (HostIsPlaceholder) Placeholders.FillFields(c);
            if (HostIsPlaceholder) Placeholders.MakeTouchable(this, c);
            var b = c as Behaviour;
            if (b != null) b.UpdateLifeState(activeInHierarchy);
            return c;
        }

        // uGUI objects carry a RectTransform in place of the Transform.
        RectTransform MakeRectTransform()
        {
            var old = m_Transform;
            var rt = old as RectTransform;
            if (rt != null) return rt;
            rt = (RectTransform)AddComponentRaw(typeof(RectTransform));
            m_Components.Remove(rt);
            m_Components[m_Components.IndexOf(old)] = rt;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (var child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            HostLoop.UnregisterComponent(old);
            m_Transform = rt;
            return rt;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // A placeholder object adds a component it is asked for and lacks (of an abstract kind, the
        // concrete one the kind names).
        internal Component FindOrMakeComponent(Type type)
        {
            var c = FindComponent(type);
            if (c == null && HostIsPlaceholder && Placeholders.CanAdd(Placeholders.Held(type))) c = AddComponent(Placeholders.Held(type));
            return c;
        }

        public T GetComponent<T>() { return (T)(object)FindOrMakeComponent(typeof(T)); }

        public Component GetComponent(Type type) { return FindOrMakeComponent(type); }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)FindComponent(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
            }
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = FindInChildren(type, includeInactive);
            if (found == null && HostIsPlaceholder && Placeholders.CanAdd(type)) found = (Placeholders.BesideReferenced(this, type, includeInactive) ?? this).AddComponent(type);
            return found;
        }

        internal Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !IsAsset) return null;
            var c = FindComponent(type);
            if (c != null) return c;
            foreach (var child in m_Transform.m_Children)
            {
                if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
                c = child.m_GameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            // No list to fill leaves the caller's null as it is (MovableController checks for it after the call).
            if (results == null) return;
            results.Clear();
            foreach (var c in GetComponentsInChildren(typeof(T), includeInactive)) results.Add((T)(object)c);
        }

        // A placeholder's instance root that finds none adds one, as GetComponentInChildren does; a blank
        // grid asked for its children, hidden ones included (the art's elements, which the code shows or
        // hides), gets blank children holding one.
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            if (found.Count == 0 && m_HostInstanceRoot && Placeholders.CanAdd(type)) found.Add(GetComponentInChildren(type, includeInactive));
            else if (found.Count == 0 && includeInactive && Placeholders.IsBlankGrid(this) && Placeholders.CanAdd(type)) found.AddRange(Placeholders.GridChildren(this, type));
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            foreach (var c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            foreach (var child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(type, includeInactive, found);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        /// <summary>
        /// Inactive objects are searched too in this stub; Unity's GetComponentInParent(Type)
        /// returns only components on active GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var c = t.m_GameObject.FindComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            GetComponentsInParent(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                foreach (var c in t.m_GameObject.m_Components)
                {
                    if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
                }
            }
        }

        #endregion

        #region Messages

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var any = false;
            for (var t = m_Transform; t != null; t = t.m_Parent) any |= Messages.Send(t.m_GameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            var any = Messages.Send(go, methodName, parameter);
            foreach (var child in go.m_Transform.m_Children.ToArray()) any |= Broadcast(child.m_GameObject, methodName, parameter);
            return any;
        }

        #endregion

        #region Scene look-ups

        // A name, or a path of names joined by '/' (a leading '/' starts at a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var fromRoot = name.StartsWith("/");
            var path = fromRoot ? name.Substring(1) : name;
            var slash = path.IndexOf('/');
            var first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var go in HostLoop.SceneObjectsSnapshot())
            {
                if (go.m_Destroyed || go.name != first || !go.activeInHierarchy) continue;
                if (fromRoot && go.m_Transform.m_Parent != null) continue;
                if (slash < 0) return go;
                var t = go.m_Transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in HostLoop.SceneObjectsSnapshot())
            {
                if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in HostLoop.SceneObjectsSnapshot())
            {
                if (!go.m_Destroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
            }
            return list.ToArray();
        }

        #endregion

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (m_Transform.m_Parent != null) m_Transform.DetachFromParent();
            DestroyTree(this);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            for (var i = go.m_Components.Count - 1; i >= 0; i--)
            {
                var c = go.m_Components[i];
                if (!(c is Transform)) c.DestroyComponent(false);
            }
            go.m_Transform.DestroyComponent(false);
            go.m_Components.Clear();
            go.m_Destroyed = true;
            HostLoop.UnregisterObject(go);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;
        internal Type m_Type1;
        internal Type m_Type2;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
