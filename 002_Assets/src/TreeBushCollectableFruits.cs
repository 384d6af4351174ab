using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Подстадия роста дерева с плодами, которые можно собрать
/// </summary>

public class TreeBushCollectableFruits : MonoBehaviour
{
    public List<Collider2D> FruitsColliders;
}
