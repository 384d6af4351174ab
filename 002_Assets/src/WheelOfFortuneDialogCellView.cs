using UnityEngine;

/// <summary>
/// Class with block of code that controls the single cell of the Wheel Of Fortune menu
/// </summary>
public class WheelOfFortuneDialogCellView : MonoBehaviour
{
    /// <summary>
    /// Content sprite of the cell
    /// </summary>
    public UISprite ContentSprite;
}
