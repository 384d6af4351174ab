/*
 * Attaches a TextAnchor, lower center by default, to a GameObject.
 */
using UnityEngine;

public class CustomLayoutGroupElement : MonoBehaviour {

    public TextAnchor anchor = TextAnchor.LowerCenter;
}
