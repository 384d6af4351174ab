// Stand-in for NGUI's UIButton (the NGUI plug-in is a host these machines lack): a click on
// its object (the message "OnClick") runs its onClick delegates, unless it is disabled. Its
// sprite shows the sprite of the current state. The text render shows enabled/disabled.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A click runs the onClick delegates only while the button is enabled, with current set to this
/// button until they return; each state change sets the colour and shows that state's sprite name.
/// </summary>
public class UIButton : UIButtonColor
{
    /// The button whose delegates are running.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private string mNormalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get
        {
            if (!enabled || mState == State.Disabled)
            {
                return false;
            }
            // A button with no 2D collider counts as enabled in this stub, while NGUI's UIButton
            // also needs an enabled collider.
            foreach (Collider2D c in GetComponents<Collider2D>())
            {
                if (!c.enabled)
                {
                    return false;
                }
            }
            return true;
        }
        set
        {
            foreach (Collider2D c in GetComponents<Collider2D>())
            {
                c.enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                ShowSprite(value);
            }
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        switch (state)
        {
            case State.Hover:
                ShowSprite(hoverSprite);
                break;
            case State.Pressed:
                ShowSprite(pressedSprite);
                break;
            case State.Disabled:
                ShowSprite(disabledSprite);
                break;
            default:
                ShowSprite(mNormalSprite);
                break;
        }
    }

    private void ShowSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            return;
        }
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        UISprite[] sprites = target.GetComponents<UISprite>();
        if (sprites.Length > 0)
        {
            sprites[0].spriteName = spriteName;
        }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }

    public override string HostDescribe()
    {
        return isEnabled ? "enabled" : "disabled";
    }
}
