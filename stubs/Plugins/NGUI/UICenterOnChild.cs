// Stand-in for NGUI's UICenterOnChild (the NGUI plug-in is a host these machines lack): tells
// onCenter which child the scroll view it serves has centred on.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
}
