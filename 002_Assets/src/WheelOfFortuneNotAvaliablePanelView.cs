/*
 * An informational popup panel view with an added timer label.
 */
using UnityEngine;

public class WheelOfFortuneNotAvaliablePanelView : PopupPanelInformationView
{
    [Header("Wheel Of Fortune")]
    public UILabel TimerLabel;
}
