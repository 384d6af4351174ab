/*
 * Craft type id of a draggable craft, copied to drag clones.
 */
using UnityEngine;

public class CraftDragDropData : MonoBehaviour
{
    #region Data connected with player character

    [HideInInspector]
    public int CraftTypeId;

    #endregion
}
