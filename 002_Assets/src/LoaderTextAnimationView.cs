/*
 * Cycles a label through a list of phrases, each shown after a localized prefix, switching every
 * TimeBetweenPhrases seconds of unscaled time.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoaderTextAnimationView : MonoBehaviour
{
    public string MainTextPart = "Loader_load_phrase";
    public float TimeBetweenPhrases = 0.4f;
    public List<string> Phrases;

    private float _timer;
    private UILabel _label;

    public int CurrentIndex
    {
        get
        {
            if (Phrases.Count == 0)
                return -1;

            // Example: a timer of 1.0 s and an interval of 0.4 give floor(2.5) = 2, so with three
            // phrases the index is 2. The negative branch keeps the signed remainder in range.
            var index = Mathf.FloorToInt(_timer / TimeBetweenPhrases) % Phrases.Count;
            if (index < 0)
                index += Phrases.Count;

            return index;
        }
    }

    void Start()
    {
        _label = GetComponent<UILabel>();
    }

    void Update()
    {
        if (_label != null && CurrentIndex >= 0)
        {
            _timer += Time.unscaledDeltaTime;
            _label.text = Localization.Get(MainTextPart) + " " + Phrases[CurrentIndex];
        }
    }
}
