/*
 * Dialog payload carrying the storage item, shown over the general black background.
 */
namespace Assets.Entities
{
	public class ResourceStorageDialogItem : DialogItem
	{
		public ResourceStorageItem BarnStockItem;

		public ResourceStorageDialogItem(ResourceStorageItem item) : base(true, Background.GeneralBlack)
		{
			BarnStockItem = item;
		}
	}
}
