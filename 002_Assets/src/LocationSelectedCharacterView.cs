/*
 * Slot view whose CharacterPivotPoint is where dropped characters are tweened to.
 */
using UnityEngine;

public class LocationSelectedCharacterView : MonoBehaviour
{
    public Transform CharacterPivotPoint;
    public UIButton UnselectButton;
}
