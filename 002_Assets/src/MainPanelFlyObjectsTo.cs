/*
 * Holds a target transform; VisitingFriendPanelController looks this component up as its
 * FlyObjectsToScript.
 */
using UnityEngine;

public class MainPanelFlyObjectsTo : MonoBehaviour
{
	public Transform ObjectToFlyInto;
}
