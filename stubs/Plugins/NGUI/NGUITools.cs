// Stand-in for NGUI's NGUITools (the NGUI plug-in is a host these machines lack): adding
// children made from prefabs, destroying objects and finding components up the tree.
using UnityEngine;

public static class NGUITools
{
    /// A copy of prefab hung under parent, at its origin, in its layer.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
            GameObject root = parent.transform.root.gameObject;
            if (go.HostIsPlaceholder && !root.HostIsPlaceholder && root.GetComponent<UIRoot>() != null)
            {
                // A blank prefab hung into the UI is on the UI's layer throughout, as its art is. It holds no
                // collider (the colliders of a UI prefab's art are sized to its controls, not a unit square
                // where it stands, over the field object it shows), but a dialog's backdrop covers the screen,
                // so that a touch on an open dialog is the UI's, not the field's; it holds nothing more than
                // the sprite its art is, which the code fades.
                SetLayer(go, parent.layer);
                BoxCollider2D backdrop = go.GetComponent<BoxCollider2D>();
                if (prefab.name.StartsWith(DialogBackdrop))
                {
                    backdrop.size = new Vector2(Screen.width, Screen.height);
                    go.HostIsPlaceholder = false;
                    go.AddComponent<UISprite>();
                }
                else
                {
                    Object.DestroyImmediate(backdrop);
                }
            }
        }
        return go;
    }

    /// What the names of a dialog's backdrop prefabs begin with.
    const string DialogBackdrop = "BackgroundForDialog";

    static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayer(child.gameObject, layer);
        }
    }

    public static T AddChild<T>(this GameObject parent, T prefab) where T : Component
    {
        GameObject go = AddChild(parent, prefab.gameObject);
        return go != null ? go.GetComponent<T>() : null;
    }

    /// Destroys obj; a game object leaves its parent at once, so the parent's children no
    /// longer count it.
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        if (obj is Transform)
        {
            obj = ((Transform)obj).gameObject;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.SetParent(null, true);
        }
        Object.Destroy(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? FindInParents<T>(go.transform) : null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T[] found = t.GetComponents<T>();
            if (found.Length > 0)
            {
                return found[0];
            }
        }
        return null;
    }
}
