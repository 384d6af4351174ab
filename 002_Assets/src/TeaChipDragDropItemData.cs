/*
 * Attaches a tea chip item to a draggable object so the drop handler can read it.
 */
using UnityEngine;

public class TeaChipDragDropItemData : MonoBehaviour
{
    [HideInInspector]
    public Assets.Entities.TeaChipItem TeaChip;
}
