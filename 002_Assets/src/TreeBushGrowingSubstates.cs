using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Подстадия роста объекта
/// </summary>

public class TreeBushGrowingSubstates : MonoBehaviour
{
    public List<TreeBushCollectableFruits> ViewGrowingSubstates;
}
