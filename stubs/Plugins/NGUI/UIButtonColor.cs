// Stand-in for NGUI's UIButtonColor (the NGUI plug-in is a host these machines lack): the
// colours of a control's states; the target's widget takes the colour of the current state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.grey;

    [SerializeField] protected State mState = State.Normal;

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
        UpdateColor(instant);
    }

    /// Gives the target's widget the colour of the current state (no fading).
    public void UpdateColor(bool instant)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget[] widgets = target.GetComponents<UIWidget>();
        if (widgets.Length > 0)
        {
            widgets[0].color = ColorOf(mState);
        }
    }

    protected Color ColorOf(State state)
    {
        switch (state)
        {
            case State.Hover:
                return hover;
            case State.Pressed:
                return pressed;
            case State.Disabled:
                return disabledColor;
            default:
                return defaultColor;
        }
    }
}
