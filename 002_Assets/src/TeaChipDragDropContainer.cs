/*
 * A drop container tagged with a tea chip type that is hidden in the inspector and set from code.
 */
using UnityEngine;

public class TeaChipDragDropContainer : UIDragDropContainer
{
    [HideInInspector]
    public Assets.Entities.TeaChipType TeaChipType;
}
