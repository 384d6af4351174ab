/*
 * Holds the main and second fence renderers set in the prefab.
 */
using UnityEngine;

public class DecorationView : MonoBehaviour
{
	public SpriteRenderer MainView;
	public SpriteRenderer SecondView;

}
