// Part of the Unity engine stand-in: Instantiate's deep copy, the serializer's field defaults and
// the placeholders that stand for prefabs and art not written (the engine is a host these machines lack).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Which fields Unity's serializer keeps, and their defaults.
    internal static class SerializedFields
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // The instance fields declared below the engine's base classes.
        internal static IEnumerable<FieldInfo> FieldsOf(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields)) yield return f;
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsLiteral) return false;
            if (IsEngineType(f.DeclaringType)) return !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType);
            if (f.IsInitOnly || f.IsDefined(typeof(CompilerGeneratedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            return t.IsValueType || (t.IsSerializable && !t.IsAbstract);
        }

        // Null strings, arrays, lists and serializable classes get what Unity's serializer gives them.
        internal static void ApplyDefaults(object target) { ApplyDefaults(target, 0); }

        static void ApplyDefaults(object target, int depth)
        {
            if (depth > 6) return;
            foreach (var f in FieldsOf(target.GetType()))
            {
                if (!IsSerialized(f) || IsEngineType(f.DeclaringType) || f.GetValue(target) != null) continue;
                var value = DefaultFor(f.FieldType, depth);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = Activator.CreateInstance(t);
                ApplyDefaults(o, depth + 1);
                return o;
            }
            return null;
        }
    }

    // Marks an engine component's inspector field that a placeholder fills (the ones the game reads
    // without a null check: an input field's text and placeholder, a scroll view's content ...).
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class HostPlaceholderFill : Attribute
    {
    }

    // Marks a plug-in component that a page lays out (a grid): one held in an inspector field, or an
    // element of an art-filled array of it, stands in a scroll view in a page of its own, so its
    // parent's parent is that page. A blank one holds the children the art lays out in it
    // (Placeholders.GridChildren).
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HostPlaceholderInPage : Attribute
    {
    }

    // Marks a plug-in component that the art holds in a frame of its own (a bar with its back, a text in
    // its bubble), which the code shows or hides as the control's parent: a blank one held in an inspector
    // field stands in a blank frame named as the field.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HostPlaceholderInFrame : Attribute
    {
    }

    // Marks an abstract component type with the concrete one a blank placeholder holds in an inspector
    // field of that type, or when it is asked for one (the art holds some concrete one there: a UIRect
    // that the code fades is a widget; the type's own stand-in names which).
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HostPlaceholderAs : Attribute
    {
        public readonly Type Type;

        public HostPlaceholderAs(Type type)
        {
            Type = type;
        }
    }

    // Placeholders stand for the prefabs and art that are not written.
    internal static class Placeholders
    {
        const int MaxDepth = 6;
        const int MaxMade = 1000;
        // The most elements of an art-filled array that the code indexes (a row of three stars, three
        // characters in the craft dialog).
        const int ArrayLength = 3;

        // The component types being filled (a type isn't filled again inside itself) and the count
        // of objects one fill made.
        static readonly List<Type> s_Filling = new List<Type>();
        static int s_Made;

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters;
        }

        // The type a placeholder holds for t: the concrete one an abstract t names (HostPlaceholderAs), else t.
        internal static Type Held(Type t)
        {
            if (!t.IsAbstract || !t.IsDefined(typeof(HostPlaceholderAs), true)) return t;
            var named = ((HostPlaceholderAs)Attribute.GetCustomAttribute(t, typeof(HostPlaceholderAs))).Type;
            return t.IsAssignableFrom(named) ? named : t;
        }

        static int Depth(GameObject go)
        {
            var d = 0;
            for (var t = go.m_Transform; t.m_Parent != null && t.m_GameObject.HostIsPlaceholder && !t.m_GameObject.m_HostInstanceRoot; t = t.m_Parent) d++;
            return d;
        }

        // Each null inspector field of a GameObject or Component type gets a blank child placeholder,
        // and each empty inspector list of them, or of a serializable class, ArrayLength (to MaxDepth below
        // the object's prefab instance root).
        internal static void FillFields(Component c)
        {
            var go = c.gameObject;
            if (Depth(go) >= MaxDepth) return;
            if (s_Filling.Count == 0) s_Made = 0;
            s_Filling.Add(c.GetType());
            try
            {
                FillFields(go, c);
            }
            finally
            {
                s_Filling.RemoveAt(s_Filling.Count - 1);
            }
        }

        // The fields of a component, or of a serializable element of one of its inspector lists.
        static void FillFields(GameObject go, object target)
        {
            foreach (var f in SerializedFields.FieldsOf(target.GetType()))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                if (f.IsNotSerialized || f.IsInitOnly) continue;
                if (SerializedFields.IsEngineType(f.DeclaringType) && !f.IsDefined(typeof(HostPlaceholderFill), false)) continue;
                var t = f.FieldType;
                t = Held(t);
                // A list the prefab fills in the inspector gets ArrayLength blank elements, as an array does.
                var list = f.GetValue(target) as IList;
                if (list != null && t.IsGenericType && !f.IsDefined(typeof(HideInInspector), false))
                {
                    var e = t.GetGenericArguments()[0];
                    if (list.Count > 0 || s_Made >= MaxMade || s_Filling.Contains(e)) continue;
                    if (e.IsClass && e != typeof(string) && !typeof(Object).IsAssignableFrom(e) && SerializedFields.IsSerializableType(e) && e.GetConstructor(Type.EmptyTypes) != null)
                    {
                        s_Filling.Add(e);
                        for (var i = 0; i < ArrayLength; i++)
                        {
                            var element = Activator.CreateInstance(e);
                            SerializedFields.ApplyDefaults(element);
                            FillFields(go, element);
                            list.Add(element);
                        }
                        s_Filling.RemoveAt(s_Filling.Count - 1);
                        continue;
                    }
                    if (e != typeof(GameObject) && !CanAdd(e)) continue;
                    for (var i = 0; i < ArrayLength; i++) list.Add(MakeChild(go, DuplicateName(f.Name, i), e));
                    continue;
                }
                // An array the prefab fills in the inspector (a row of tabs, stars, slots) gets ArrayLength
                // blank elements, named as the editor names duplicates: "Tabs", "Tabs (1)" ...
                if (t.IsArray && !f.IsDefined(typeof(HideInInspector), false))
                {
                    var e = t.GetElementType();
                    if ((list != null && list.Count > 0) || s_Made >= MaxMade || s_Filling.Contains(e) || (e != typeof(GameObject) && !CanAdd(e))) continue;
                    var array = Array.CreateInstance(e, ArrayLength);
                    for (var i = 0; i < ArrayLength; i++)
                    {
                        var name = DuplicateName(f.Name, i);
                        var parent = e.IsDefined(typeof(HostPlaceholderInPage), true) ? Page(go, name) : go;
                        array.SetValue(MakeChild(parent, name, e), i);
                    }
                    f.SetValue(target, array);
                    continue;
                }
                if (t != typeof(GameObject) && (!CanAdd(t) || s_Filling.Contains(t))) continue;
                if (!Object.IsNull(f.GetValue(target) as Object) || s_Made >= MaxMade) continue;
                var holder = t.IsDefined(typeof(HostPlaceholderInFrame), true) ? (GameObject)MakeChild(go, f.Name, typeof(GameObject)) : t.IsDefined(typeof(HostPlaceholderInPage), true) ? Page(go, f.Name) : go;
                f.SetValue(target, MakeChild(holder, f.Name, t));
            }
        }

        // The page a grid stands in, in a scroll view, named as the grid: its parent's parent.
        static GameObject Page(GameObject go, string name)
        {
            return (GameObject)MakeChild((GameObject)MakeChild(go, name, typeof(GameObject)), "ScrollView", typeof(GameObject));
        }

        // The name the editor gives the i-th copy of an object: "Tabs", "Tabs (1)" ...
        static string DuplicateName(string name, int i)
        {
            return i == 0 ? name : name + " (" + i + ")";
        }

        // A script that takes the 2D physics' trigger messages lives on a collider: a blank child of a field
        // prefab (its instance root holds the unit collider) given one gets a unit collider too, so that a
        // touch where it stands finds the object the code listens on.
        internal static void MakeTouchable(GameObject go, Component c)
        {
            if (go.m_HostInstanceRoot || go.FindComponent(typeof(Collider2D)) != null || !TakesTriggers(c.GetType())) return;
            var root = go.m_Transform;
            while (root.m_Parent != null && !root.m_GameObject.m_HostInstanceRoot) root = root.m_Parent;
            if (!root.m_GameObject.m_HostInstanceRoot || root.m_GameObject.FindComponent(typeof(Collider2D)) == null) return;
            go.AddComponent(typeof(BoxCollider2D));
        }

        static bool TakesTriggers(Type t)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != null && !SerializedFields.IsEngineType(t); t = t.BaseType)
            {
                foreach (var name in new[] { "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D" })
                {
                    if (t.GetMethod(name, flags) != null) return true;
                }
            }
            return false;
        }

        // A blank placeholder below its instance root, holding a grid and no children yet.
        internal static bool IsBlankGrid(GameObject go)
        {
            if (!go.HostIsPlaceholder || go.m_HostInstanceRoot || go.m_Transform.m_Children.Count > 0) return false;
            foreach (var c in go.m_Components)
            {
                if (!c.m_Destroyed && c.GetType().IsDefined(typeof(HostPlaceholderInPage), true)) return true;
            }
            return false;
        }

        // The art's elements of a blank grid that the code reads: ArrayLength blank children holding a t,
        // named as the editor names duplicates, each an element prefab's instance (placeholder depth counts
        // from it).
        internal static Component[] GridChildren(GameObject grid, Type t)
        {
            var made = new Component[ArrayLength];
            for (var i = 0; i < ArrayLength; i++)
            {
                var element = (GameObject)MakeChild(grid, DuplicateName(t.Name, i), typeof(GameObject));
                element.m_HostInstanceRoot = true;
                made[i] = element.FindOrMakeComponent(t);
            }
            return made;
        }

        // A prefab keeps a component beside the ones its inspector fields refer to: the object under go
        // holding one of those, or null.
        internal static GameObject BesideReferenced(GameObject go, Type t, bool includeInactive)
        {
            foreach (var f in SerializedFields.FieldsOf(t))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                if (f.FieldType == typeof(Transform) || !CanAdd(f.FieldType)) continue;
                var c = go.FindInChildren(f.FieldType, includeInactive);
                if (c != null) return c.gameObject;
            }
            return null;
        }

        // A blank child placeholder under go (on its layer, as a prefab's art is), or the component of type t on it.
        static object MakeChild(GameObject go, string name, Type t)
        {
            s_Made++;
            var child = new GameObject(name, true);
            child.m_IsAsset = false;
            child.HostIsPlaceholder = true;
            child.layer = go.layer;
            child.m_Transform.m_Parent = go.m_Transform;
            go.m_Transform.m_Children.Add(child.m_Transform);
            if (!go.IsAsset) HostLoop.RegisterObject(child);
            if (t == typeof(GameObject)) return child;
            return child.FindOrMakeComponent(t);
        }

        // A blank template object named after what was asked: not in the scene until instantiated. It
        // holds a unit-size collider, as the missing art's would, so that a touch where it stands finds it;
        // an effect's art ("GrowingBed_CollectedEffect", "sleep_effect") is only shown and holds none.
        internal static GameObject Template(string name)
        {
            var go = new GameObject(name, true);
            go.HostIsPlaceholder = true;
            if (!name.EndsWith("effect", StringComparison.OrdinalIgnoreCase)) go.AddComponent(typeof(BoxCollider2D));
            return go;
        }
    }

    // Instantiate: a deep copy of the object tree and its components.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var comp = original as Component;
            if (go == null && comp == null) return CloneAsset(original);
            var source = go ?? comp.gameObject;
            var map = new Dictionary<object, object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.m_HostInstanceRoot = source.HostIsPlaceholder;
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                var from = pair.Key as Component;
                if (from != null) CopyFields(from, pair.Value, map);
            }
            var t = copy.m_Transform;
            var src = source.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (setPose)
                {
                    t.position = pos;
                    t.rotation = rot;
                }
                else if (worldSpace)
                {
                    t.position = src.position;
                    t.rotation = src.rotation;
                }
            }
            else if (setPose)
            {
                t.m_LocalPosition = pos;
                t.m_LocalRotation = rot;
            }
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.RefreshActiveState();
            return go != null ? (Object)copy : (Object)map[comp];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.m_ActiveSelf = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.HostIsPlaceholder = source.HostIsPlaceholder;
            map[source] = copy;
            var st = source.m_Transform;
            if (st is RectTransform) copy.AddComponent(typeof(RectTransform));
            map[st] = copy.m_Transform;
            foreach (var c in source.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                map[c] = copy.AddComponentRaw(c.GetType());
            }
            foreach (var child in st.m_Children)
            {
                var childCopy = CopyTree(child.m_GameObject, map);
                childCopy.m_ActiveSelf = child.m_GameObject.m_ActiveSelf;
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields.FieldsOf(from.GetType()))
            {
                if (!SerializedFields.IsSerialized(f)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || depth > 8) return value;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (type.IsValueType || !type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return value;
            // A fresh instance (its own runtime state, as Unity gives) with the serialized fields copied.
            var fresh = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            var clone = fresh ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (SerializedFields.IsSerialized(f)) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
                    else if (!fresh) f.SetValue(clone, f.GetValue(value));
                }
            }
            return clone;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Assets (materials, scriptable objects ...) are copied field by field.
        static Object CloneAsset(Object original)
        {
            var copy = (Object)s_MemberwiseClone.Invoke(original, null);
            copy.m_InstanceId = Object.NextInstanceId();
            copy.m_Destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
