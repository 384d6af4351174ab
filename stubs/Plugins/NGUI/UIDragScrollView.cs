// Stand-in for NGUI's UIDragScrollView (the NGUI plug-in is a host these machines lack): ties a
// control to the scroll view a drag on it scrolls.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
