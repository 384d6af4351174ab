/*
 * Holds the inspector-bound clock button and progress slider of a timer widget.
 */
using UnityEngine;

public class NVTOldTimerView : MonoBehaviour
{
    public UIButton ClockButton;
    public UISlider TimeProgress;
}
