/*
 * Drop target inside a cell view; CellItem names the shop cell it stands for.
 */
using Assets.Entities;
using UnityEngine;

public class RoadsideShopCellDropContainer : UIDragDropContainer
{
    public RoadsideShopCellItem CellItem;
}
