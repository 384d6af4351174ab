/*
 * Scroll list data source giving the item count, an item type per index, and a GameObject for an
 * index, its type and a passed GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components.Extentions
{
	public interface ICustomScrollRectDataSource
	{
		int GetItemCount ();
		int GetItemType(int index);
		GameObject GetListItem(int index , int itemType , GameObject obj);
	}
}
