/*
 * Event carrying the craft type id of a dropped craft and the CharacterItem whose container
 * received it; CraftDragDrop dispatches it on release.
 */
using Assets.Entities;

namespace Assets.Arch.Events
{
    public class CraftDroppedIntoEvent : Event
    {
        public CraftDroppedIntoEvent(int newCraftId, CharacterItem newCharacter)
            : base("CraftDroppedIntoEvent")
        {
            CraftId = newCraftId;
            Character = newCharacter;
        }

        public int CraftId { get; protected set; }

        public CharacterItem Character { get; protected set; }
    }
}
