// Stand-in for NGUI's UILabel (the NGUI plug-in is a host these machines lack): a widget that
// shows a text. The text render shows the text in quotes.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    public override string HostDescribe()
    {
        return "\"" + mText + "\"";
    }
}
