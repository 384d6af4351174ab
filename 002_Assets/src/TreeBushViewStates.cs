using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Стадия роста объекта
/// </summary>

public class TreeBushViewStates : MonoBehaviour
{
    public List<TreeBushGrowingSubstates> ViewStates;
}
