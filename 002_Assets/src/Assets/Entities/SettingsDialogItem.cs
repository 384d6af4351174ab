/*
 * Settings dialog item that passes true and the general black background to DialogItem.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class SettingsDialogItem : DialogItem
    {
        public SettingsDialogItem()
        : base(true, Background.GeneralBlack)
        {
        }
    }
}
