using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A UI view for ManufactureController.
/// </summary>
public class ManufactureTentView : MonoBehaviour
{
    public Animator MainAnimator;
    public ParticleSystem WowEffect;
    public List<ParticleSystem> WorkDustEffects;
    public ParticleSystem ReadyEffect;
    public Animator Sparrow;
}
