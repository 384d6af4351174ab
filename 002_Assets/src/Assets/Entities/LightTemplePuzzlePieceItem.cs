/*
 * Represents one puzzle piece the player owns, linked by Type to its admin
 * LightTemplePuzzlePieceType. The Pasted property raises OnPasted on its first change to true.
 */
using System;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class LightTemplePuzzlePieceItem : Item
    {

        public event Action<LightTemplePuzzlePieceItem> OnPasted;   //обрабатывается контроллером
        private bool _pasted;


        public LightTemplePuzzlePieceItem(LightTemplePuzzlePieceItem_Proto itemProto)
        {
            Id = itemProto.Id;
            Type = itemProto.Type;
            // Goes through the setter, but no handler can be subscribed yet, so nothing fires.
            Pasted = itemProto.Pasted;
        }

        public int Id { get; set; }
        public int Type { get; set; }

        public bool Pasted
        {
            get { return _pasted; }
            // Fires OnPasted only on a false-to-true change, then clears all subscribers so each
            // handler runs at most once. Setting false raises nothing.
            set
            {
                if (value != _pasted)
                {
                    _pasted = value;
                    if (_pasted && OnPasted != null)
                    {
                        OnPasted(this);
                        OnPasted = null;
                    }
                }
            }
        }


        public LightTemplePuzzlePieceType LightTemplePuzzlePieceType
        {
            get
            {
                LightTemplePuzzlePieceType type = null;
                // Null when Type has no admin row.
                bool isSuccessful = Toolbox.Instance.AdminData.LightTemplePuzzlePieceTypes.Rows.TryGetValue(Type, out type);
                return type;
            }
        }
    }
}
