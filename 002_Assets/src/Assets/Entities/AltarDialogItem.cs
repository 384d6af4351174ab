/*
 * Dialog entry that carries an altar item on a general black background.
 */
namespace Assets.Entities {
    public class AltarDialogItem : DialogItem {
        public AltarItem AltarItem;

        public AltarDialogItem() : base(true, Background.GeneralBlack) {
        }
    }
}
