/*
 * Holds Inspector-assigned references to the altar scene's animator, restore effect and objects.
 */
using UnityEngine;

public class AltarSceneView : MonoBehaviour
{
    public Animator Animator;
    public ParticleSystem RestoringEffect;

    public GameObject Ghost; 
    public GameObject RestoredView;
}
