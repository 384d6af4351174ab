/*
 * Drop target carrying the CharacterItem reported in CraftDroppedIntoEvent; set from code.
 */
using UnityEngine;

public class CraftDragDropContainer : UIDragDropContainer
{
    #region Custom extension for container

    [HideInInspector]
    public Assets.Entities.CharacterItem Character;

    #endregion
}
