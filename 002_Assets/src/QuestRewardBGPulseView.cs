/*
 * Pulses the scale every frame between 0.8 and 1.0, following a sine of game time whose speed
 * comes from TimeMultiplier.
 */
using UnityEngine;

public class QuestRewardBGPulseView : MonoBehaviour
{
    [Range(0.05f, 3f)]
    public float TimeMultiplier;
    private Transform _tr;

    private void Awake()
    {
        _tr = transform;
    }

    private void Update()
    {
        float offset = (Mathf.Sin(Time.time * TimeMultiplier) - 1f) * 0.1f;

        _tr.localScale = Vector3.one * (1f + offset);
    }
}
