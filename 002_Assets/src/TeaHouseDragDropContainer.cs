using UnityEngine;

/// <summary>
/// Marker component: dropping a tea item here raises TeaHouseDroppedIntoEvent.
/// </summary>
public class TeaHouseDragDropContainer : UIDragDropContainer
{

}
