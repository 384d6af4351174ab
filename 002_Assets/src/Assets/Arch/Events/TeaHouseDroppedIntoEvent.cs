/*
 * Event that carries the tea type dropped onto a tea house container. TeaHouseDragDrop dispatches
 * it through the global event dispatcher.
 */
using Assets.Entities;

namespace Assets.Arch.Events
{
    public class TeaHouseDroppedIntoEvent : Event
    {
        #region Properties
        public TeaType Tea { get; protected set; }
        #endregion

        public TeaHouseDroppedIntoEvent(TeaType newTeaType) : base("TeaHouseDroppedIntoEvent", null)
        {
            Tea = newTeaType;
        }
    }
}
