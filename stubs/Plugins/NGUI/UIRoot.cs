// Stand-in for NGUI's UIRoot (the NGUI plug-in is a host these machines lack): the top of the
// NGUI object tree.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
