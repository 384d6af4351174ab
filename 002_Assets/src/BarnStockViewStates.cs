/*
 * Inspector-assigned lists of storage view states, each holding its substate objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarnStockViewStates : MonoBehaviour
{
	public List<BarnStockViewSubstates> ViewStates;
}

public class BarnStockViewSubstates : MonoBehaviour
{
	public List<GameObject> Substates;
}
