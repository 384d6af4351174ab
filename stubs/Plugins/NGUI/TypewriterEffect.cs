// Stand-in for NGUI's TypewriterEffect (the NGUI plug-in is a host these machines lack): the
// label beside it counts as being typed out, charsPerSecond letters a second, from the time it
// is enabled or its text changes; Finish ends that at once. The label holds its whole text.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private string mText;
    private float mStartTime;
    private bool mActive;

    public bool isActive
    {
        get { return mActive; }
    }

    public void Finish()
    {
        mActive = false;
    }

    private void OnEnable()
    {
        Restart();
    }

    private void Restart()
    {
        UILabel[] labels = GetComponents<UILabel>();
        mText = labels.Length > 0 ? labels[0].text : string.Empty;
        mStartTime = Time.time;
        mActive = !string.IsNullOrEmpty(mText);
    }

    private void Update()
    {
        UILabel[] labels = GetComponents<UILabel>();
        if (labels.Length > 0 && labels[0].text != mText)
        {
            Restart();
        }
        if (mActive && (Time.time - mStartTime) * Mathf.Max(charsPerSecond, 1) >= mText.Length)
        {
            mActive = false;
        }
    }
}
