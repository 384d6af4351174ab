/*
 * Friends dialog entry that only calls the DialogItem base constructor with true and the
 * GeneralBlack background.
 */
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Заглушка
    /// </summary>
    public class FriendsDialogItem : DialogItem
    {
        public FriendsDialogItem() : base(true, DialogItem.Background.GeneralBlack)
        {

        }
    }
}
