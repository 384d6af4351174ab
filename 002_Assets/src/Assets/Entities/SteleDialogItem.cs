/*
 * Dialog item that carries the stele it was made for, with a general black background.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class SteleDialogItem : DialogItem
	{
        public SteleItem SteleItem { get; private set; }

        public SteleDialogItem (Entities.SteleItem item) : base(true, Background.GeneralBlack)
		{
            SteleItem = item;
		}
		

	}
}
