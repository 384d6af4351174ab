/*
 * Holds the hand and touch-effect sprites that the touch hint animates.
 */
using UnityEngine;

public class HandleTouchView : MonoBehaviour
{
    public UISprite TouchEffect;
    public UISprite Hand;
}
