/*
 * Records the player's state for one set element: whether it was received, unlocked and reviewed.
 * Items come either from a server proto, whose element type is resolved through the Toolbox admin
 * catalog, or as defaults built from a catalog type. Defaults have every flag false and an item id
 * equal to the type id.
 */
#region

using UnityEngine;

#endregion

namespace Assets.Entities
{
    public class SetElementItem : Assets.Arch.Mvc.Item
    {
        public SetElementItem(SetElementItem_Proto proto)
        {
            Id = proto.Id;

            _setElementTypeId = proto.SetElementTypeId;

            SetElementType = MonoSingleton<Toolbox>.Instance.AdminData.CustomizeManagerType.FindSetElementById(_setElementTypeId);
            Received = proto.Received;
            Unlocked = proto.Unlocked;
            Reviewed = proto.Reviewed;
        }
        public SetElementItem(SetElementType type)
        {
            _setElementTypeId = type.Id;
            Id = _setElementTypeId;
            SetElementType = type;
            Received = false;
            Unlocked = false;
            Reviewed = false;
        }
        public int Id { get; private set; }
        public SetElementType SetElementType { get; private set; }
        public bool Received { get; private set; }
        public bool Unlocked { get; private set; }
        public bool Reviewed;

        /// <summary>
        /// Received and Unlocked can only be set to true here; nothing clears them.
        /// </summary>
        public void Receive()
        {
            Received = true;
        }

        public void Unlock()
        {
            Unlocked = true;
        }

        private int _setElementTypeId;
    }
}
