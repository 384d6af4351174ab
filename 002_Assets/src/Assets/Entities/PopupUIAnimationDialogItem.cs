/*
 * Dialog item carrying which tutorial animation to show. It passes true and
 * Background.GeneralBlack to the base, and Type is fixed at construction.
 */
using Assets.Entities;

namespace Assets.Entities {
    public class PopupUIAnimationDialogItem : DialogItem {
        public enum Subtype {
            TutorialPlanting,
            TutorialHarvesing,
            TutorialProduction,
            TutorialMilkCycle
        }

        public PopupUIAnimationDialogItem(PopupUIAnimationDialogItem.Subtype type) : base(true, Background.GeneralBlack) {
            Type = type;
        }

        public Subtype Type {
            get;
            private set;
        }
    }
}
