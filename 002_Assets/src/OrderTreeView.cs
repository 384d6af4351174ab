/*
 * Inspector references to the tree's order flags and its bump particle effect.
 */
using UnityEngine;

public class OrderTreeView : MonoBehaviour
{
	public OrderTreeFlagView[] Flags;

	public ParticleSystem BumpEffect;
}
