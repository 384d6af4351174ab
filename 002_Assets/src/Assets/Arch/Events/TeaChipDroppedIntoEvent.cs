/*
 * Carries the tea chip that was dropped into a drop container; TeaChipDragDrop publishes it
 * through the global dispatcher when a drag ends there.
 */
using Assets.Entities;

namespace Assets.Arch.Events
{
    public class TeaChipDroppedIntoEvent : Event
    {
        public TeaChipDroppedIntoEvent(TeaChipItem newTeaChip) : base("TeaChipDroppedIntoEvent", null)
        {
            TeaChip = newTeaChip;
        }

        public TeaChipItem TeaChip
        {
            get;
            protected set;
        }
    }
}
