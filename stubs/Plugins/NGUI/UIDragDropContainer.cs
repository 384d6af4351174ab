// Stand-in for NGUI's UIDragDropContainer (the NGUI plug-in is a host these machines lack): a
// place that takes dropped items as its children (or reparentTarget's).
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}
