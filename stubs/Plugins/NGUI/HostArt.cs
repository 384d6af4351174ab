// Part of the NGUI stand-in (the NGUI plug-in is a host these machines lack): the game's scripts that
// the art of a blank prefab would hold, looked up by the names the game's code gives them.
using System;
using System.Collections.Generic;
using System.Reflection;

static class HostArt
{
    static readonly Dictionary<Type, List<Type>> s_Scripts = new Dictionary<Type, List<Type>>();
    static Dictionary<string, List<Type>> s_Naming;

    /// The game's scripts of a plug-in's kind.
    public static List<Type> Scripts(Type kind)
    {
        List<Type> found;
        if (!s_Scripts.TryGetValue(kind, out found))
        {
            found = new List<Type>();
            foreach (Type t in GameTypes())
            {
                if (!t.IsAbstract && kind.IsAssignableFrom(t))
                {
                    found.Add(t);
                }
            }
            s_Scripts[kind] = found;
        }
        return found;
    }

    /// Whether a name is made of another's words and more (`TeaChipDragDropItemData` of `TeaChipDragDrop`).
    public static bool NamedAfter(string name, string words)
    {
        return name.Length > words.Length && name.StartsWith(words, StringComparison.Ordinal) && char.IsUpper(name[words.Length]);
    }

    /// The game's scripts whose code names a string (a prefab it loads by that name): the string
    /// literals their methods load, read once.
    public static List<Type> CodeNaming(string literal)
    {
        if (s_Naming == null)
        {
            s_Naming = new Dictionary<string, List<Type>>();
            const BindingFlags declared = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in GameTypes())
            {
                Type script = t;
                while (script.DeclaringType != null)
                {
                    script = script.DeclaringType;
                }
                var methods = new List<MethodBase>(t.GetMethods(declared));
                methods.AddRange(t.GetConstructors(declared));
                foreach (MethodBase m in methods)
                {
                    MethodBody body = m.GetMethodBody();
                    byte[] il = body == null ? new byte[0] : body.GetILAsByteArray();
                    for (int i = 0; i + 4 < il.Length; i++)
                    {
                        // ldstr and a token of the module's strings
                        if (il[i] == 0x72 && il[i + 4] == 0x70)
                        {
                            Add(t.Module, BitConverter.ToInt32(il, i + 1), script);
                        }
                    }
                }
            }
        }
        List<Type> found;
        return literal != null && s_Naming.TryGetValue(literal, out found) ? found : new List<Type>();
    }

    static void Add(Module module, int token, Type script)
    {
        string literal;
        try
        {
            literal = module.ResolveString(token);
        }
        catch (ArgumentException)
        {
            // Bytes of another instruction that look like one.
            return;
        }
        List<Type> scripts;
        if (!s_Naming.TryGetValue(literal, out scripts))
        {
            s_Naming[literal] = scripts = new List<Type>();
        }
        if (!scripts.Contains(script))
        {
            scripts.Add(script);
        }
    }

    // The types of the game's assemblies (those built on the plug-ins).
    static IEnumerable<Type> GameTypes()
    {
        Assembly plugins = typeof(HostArt).Assembly;
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (asm != plugins && Array.Exists(asm.GetReferencedAssemblies(), n => n.Name == plugins.GetName().Name))
            {
                foreach (Type t in asm.GetTypes())
                {
                    yield return t;
                }
            }
        }
    }
}
