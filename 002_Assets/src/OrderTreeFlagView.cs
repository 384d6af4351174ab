/*
 * Inspector references to the flag objects for orders that can and cannot be completed.
 */
using UnityEngine;

public class OrderTreeFlagView : MonoBehaviour
{
	public GameObject AvailableToCompleteFlag;

	public GameObject UnavailableToCompleteFlag;
}
