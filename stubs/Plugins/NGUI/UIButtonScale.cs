// Stand-in for NGUI's UIButtonScale (the NGUI plug-in is a host these machines lack): the
// press/hover scaling of a control; the text render has no scale to show.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
