/*
 * Holds a draggable item's tea type, hidden in Inspector and copied onto drag clones.
 */
using Assets.Entities;
using UnityEngine;

public class TeaHouseDragDropItemData : MonoBehaviour
{
    [HideInInspector]
    public TeaType TeaType;
}
