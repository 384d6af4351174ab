// Stand-in for the Unity engine's Android bridge types (the engine is a host these machines lack).
// There is no Java here. A Java class name that names a loaded C# type of the same full name reaches
// that type by reflection (so a C# stand-in can answer the bridge); any other call does nothing and
// returns the default value.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

        internal Type m_Type;
        internal object m_Target;

        /// <summary>
        /// A class name that matches no loaded type leaves m_Type null, and every later call then
        /// returns the default value, whereas Unity throws an AndroidJavaException for a class it
        /// cannot find.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Type = FindType(className);
            if (m_Type != null && !(this is AndroidJavaClass) && !m_Type.IsAbstract)
            {
                m_Target = Activator.CreateInstance(m_Type, Any | BindingFlags.Instance, null, Unwrap(args), null);
            }
        }

        internal AndroidJavaObject(object target)
        {
            m_Target = target;
            m_Type = target.GetType();
        }

        static Type FindType(string className)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(className, false);
                if (t != null) return t;
            }
            return null;
        }

        static object[] Unwrap(object[] args)
        {
            if (args == null) return new object[0];
            var result = new object[args.Length];
            for (var i = 0; i < args.Length; i++)
            {
                var j = args[i] as AndroidJavaObject;
                result[i] = j != null && j.m_Target != null ? j.m_Target : args[i];
            }
            return result;
        }

        internal static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T) return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            return (T)Convert.ChangeType(value, typeof(T));
        }

        object Invoke(bool isStatic, string methodName, object[] args)
        {
            if (m_Type == null || (!isStatic && m_Target == null)) return null;
            var plain = Unwrap(args);
            var flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var m in m_Type.GetMethods(flags))
            {
                // The method is picked by name and argument count only, not by argument types, and
                // a missing method gives null; Unity matches the Java signature and throws when
                // none fits.
                if (m.Name == methodName && m.GetParameters().Length == plain.Length) return m.Invoke(isStatic ? null : m_Target, plain);
            }
            return null;
        }

        object Read(bool isStatic, string fieldName)
        {
            if (m_Type == null || (!isStatic && m_Target == null)) return null;
            var flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            var f = m_Type.GetField(fieldName, flags);
            if (f != null) return f.GetValue(isStatic ? null : m_Target);
            var p = m_Type.GetProperty(fieldName, flags);
            return p != null ? p.GetValue(isStatic ? null : m_Target) : null;
        }

        public void Call(string methodName, params object[] args) { Invoke(false, methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Wrap<ReturnType>(Invoke(false, methodName, args)); }

        public void CallStatic(string methodName, params object[] args) { Invoke(true, methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Wrap<ReturnType>(Invoke(true, methodName, args)); }

        public FieldType Get<FieldType>(string fieldName) { return Wrap<FieldType>(Read(false, fieldName)); }

        public FieldType GetStatic<FieldType>(string fieldName) { return Wrap<FieldType>(Read(true, fieldName)); }

        /// <summary>
        /// Does nothing here; in Unity it releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // A C# object standing for a Java interface: Invoke calls its method of that name.
    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            for (var t = GetType(); t != null && t != typeof(AndroidJavaProxy); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
                    var result = m.Invoke(this, args);
                    return result == null ? null : result as AndroidJavaObject ?? new AndroidJavaObject(result);
                }
            }
            return null;
        }
    }
}
