/*
 * When a drag ends, snaps the slider to 0 below 0.5 and to 1 otherwise, then raises Update with
 * that value as an int.
 */
using UnityEngine;

public class SliderButtonChange : MonoBehaviour
{
    public UISlider Slider;
    public event ChangeValueEvent Update;

    #region Events

    private void OnDragEnd()
    {
        if (Slider.value >= 0.5f)
        {
            Slider.value = 1;
        }
        else
        {
            Slider.value = 0;
        }

        if (Update != null)
        {
            Update((int)Slider.value);
        }
    }

    #endregion

    #region Delegates

    public delegate void ChangeValueEvent(int value);

    #endregion
}
