/*
 * Drop target tag; LocationDragDropItem decides placement from its ContainerType on release.
 */
using DG.Tweening;
using UnityEngine;

public class LocationCharacterDropContainer : UIDragDropContainer
{
    public ContainerType ContainerType;
}
