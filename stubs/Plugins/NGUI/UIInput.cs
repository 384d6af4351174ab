// Stand-in for NGUI's UIInput (the NGUI plug-in is a host these machines lack): a text field.
// A new value is told to onChange; a selected field takes the keyboard's text and submits it when the
// keyboard is done; defaultText is what shows while it is empty. The text render
// shows the value in quotes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
        Filename,
    }

    public Validation validation = Validation.None;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    private bool mSelected;
    private TouchScreenKeyboard mKeyboard;

    [SerializeField] private string mValue = string.Empty;
    [SerializeField] private string mDefaultText = string.Empty;

    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value ?? string.Empty; }
    }

    public string value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    /// A selected field takes its text from the touch-screen keyboard, which it opens.
    public bool isSelected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            mKeyboard = value ? TouchScreenKeyboard.Open(mValue) : null;
        }
    }

    // The keyboard gives its text; once it is done the text is submitted and the field let go.
    private void Update()
    {
        if (mKeyboard == null)
        {
            return;
        }
        value = mKeyboard.text;
        if (mKeyboard.done)
        {
            isSelected = false;
            EventDelegate.Execute(onSubmit);
        }
    }

    public void Set(string value, bool notify = true)
    {
        value = value ?? string.Empty;
        if (value == mValue)
        {
            return;
        }
        mValue = value;
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }

    public override string HostDescribe()
    {
        return string.IsNullOrEmpty(mValue) ? "(" + mDefaultText + ")" : "\"" + mValue + "\"";
    }
}
