/*
 * Holds one tea chip the player owns, read from its proto record: an id, whether it sits on the
 * central panel, and a type id. The type id is resolved against the admin chip type table on each
 * read. Two chips are equal when both the id and the type id match.
 */
using System;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;
using Assets.Arch.Events;

namespace Assets.Entities
{
    public class TeaChipItem : Item, ICalculate
    {
        private int _typeId;

        public TeaChipItem(TeaChipItem_Proto teaChipItem)
        {
            // A null proto is replaced by a default one, so the fields below are read from an
            // empty record instead of throwing.
            if (teaChipItem == null)
            {
                teaChipItem = new TeaChipItem_Proto();
            }
            Id = teaChipItem.Id;
            OnCentralPanel = teaChipItem.OnPanel;
            _typeId = teaChipItem.Type;
        }

        #region Properties

        public Int32 Id { get; set; }
        public Boolean OnCentralPanel { get; set; }
        public TeaChipType TeaChipType
        {
            get
            {
                TeaChipType retVal = null;
                // Returns null when the type id is not in the admin table.
                Toolbox.Instance.AdminData.TeaChipTypes.Rows.TryGetValue(_typeId, out retVal);
                return retVal;
            }
        }
        #endregion 

        #region Intarface implementations
        public void CalculateData()
        {
            
        }
        public TeaChipItem_Proto ToProtoFormat()
        {
            TeaChipItem_Proto retVal = new TeaChipItem_Proto();
            return retVal;
        }
        #endregion

        #region Overriden methods
        public override bool Equals(object obj)
        {
           TeaChipItem ChipItem = obj as TeaChipItem;
            if(ChipItem != null)
            {
                return ChipItem.Id == Id && ChipItem._typeId == _typeId;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Example: Id 3 with type 5 hashes to 6. Chips that are equal under Equals share both
            // values, and so they share a hash.
            return Id ^ _typeId;
        }
        #endregion


    }
}
