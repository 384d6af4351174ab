/*
 * Dialog data that carries one tea type and a prefab name field; the base arguments are the same
 * for every instance.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class TeaDialogItem : DialogItem
    {
        public TeaType TeaType;

        public string PrefabDialogName = "LibraryNewRecipe";

        public TeaDialogItem(TeaType type) : base(true, DialogItem.Background.GeneralBlack)
        {
            TeaType = type;
        }
    }
}
