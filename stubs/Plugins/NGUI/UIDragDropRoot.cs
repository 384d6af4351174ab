// Stand-in for NGUI's UIDragDropRoot (the NGUI plug-in is a host these machines lack): the
// object dragged items hang under while they are dragged.
using UnityEngine;

public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;

    private void OnEnable()
    {
        root = transform;
    }

    private void OnDisable()
    {
        if (root == transform)
        {
            root = null;
        }
    }
}
