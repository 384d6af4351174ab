// Stand-in for NGUI's UIDragDropContainer (the NGUI plug-in is a host these machines lack): a
// place that takes dropped items as its children (or reparentTarget's). A blank surface holds the
// container its art would (HostArtAt).
using System;
using System.Reflection;
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;

    /// The container the art holds on a blank surface or the first of its blank parents that has one,
    /// or null: the game's container whose kind (an enum inspector field) has a value named as the
    /// object (`GeneralDropContainer`, after the view's field that holds it) or after a script on it
    /// (`SelectedCharacterDropContainer` on the slot of a `LocationSelectedCharacterView`), of that kind.
    public static UIDragDropContainer HostArtAt(GameObject surface)
    {
        for (Transform t = surface.transform; t != null && t.gameObject.HostIsPlaceholder; t = t.parent)
        {
            foreach (Type type in HostArt.Scripts(typeof(UIDragDropContainer)))
            {
                foreach (FieldInfo kind in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    foreach (string value in kind.FieldType.IsEnum ? Enum.GetNames(kind.FieldType) : new string[0])
                    {
                        if (NamesKind(t.gameObject, value))
                        {
                            Component container = t.gameObject.AddComponent(type);
                            kind.SetValue(container, Enum.Parse(kind.FieldType, value));
                            return (UIDragDropContainer)container;
                        }
                    }
                }
            }
        }
        return null;
    }

    // Whether an object is named as a kind of container, or holds a script named after it (the kind's
    // name less the plug-in's word for a container).
    static bool NamesKind(GameObject go, string kind)
    {
        const string Container = "DropContainer";
        if (go.name == kind)
        {
            return true;
        }
        string words = kind.EndsWith(Container) ? kind.Substring(0, kind.Length - Container.Length) : "";
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            if (words.Length > 0 && script.GetType().Name.Contains(words))
            {
                return true;
            }
        }
        return false;
    }
}
