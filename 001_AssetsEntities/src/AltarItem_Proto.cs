/*
 * Declares a protobuf-net contract for one altar record: a position, a state, a progress
 * percentage, a list of minigame cells with a current-cell string, an energy purchase count and a
 * chest queue offset. Each property passes straight through to its backing field, with no
 * validation or conversion. Required fields are always written. Optional fields that equal their
 * declared default are skipped when writing, and on read they come back from the field
 * initializers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"AltarItem_Proto")]
    [Serializable]
    public partial class AltarItem_Proto : IExtensible
    {
        /// <summary>
        /// Tag numbers, not property names, identify each field on the wire. Changing a number here
        /// breaks reading data that was written with the old number.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private global::Assets.Common.Vector3_Proto _Position;
        
        
        [ProtoMember(2, IsRequired = true, Name = "State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::Assets.Common.StructureState State
        {
            get { return _State; }
            set { _State = value; }
        }
        private global::Assets.Common.StructureState _State;
        
        
        /// <summary>
        /// Optional with default 0, so a value of 0 is not written and the reader keeps the
        /// initializer's 0. The attribute and the initializer must agree for every value to
        /// round-trip.
        /// </summary>
        [DefaultValue(default(double))]
        [ProtoMember(3, IsRequired = false, Name = "OwnProgressCapacityPercents", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double OwnProgressCapacityPercents
        {
            get { return _OwnProgressCapacityPercents; }
            set { _OwnProgressCapacityPercents = value; }
        }
        private double _OwnProgressCapacityPercents = default(double);
        
        
        /// <summary>
        /// A repeated field with no default. Deserialization adds incoming elements to the list
        /// created by the initializer, so a fresh instance starts with an empty list rather than
        /// null.
        /// </summary>
        [ProtoMember(4, Name = "MinigameCells", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarMinigameCell_Proto> MinigameCells
        {
            get { return _MinigameCells; }
            set { _MinigameCells = value; }
        }
        private List<AltarMinigameCell_Proto> _MinigameCells = new List<AltarMinigameCell_Proto>();
        
        
        /// <summary>
        /// A value equal to "" is omitted when writing. A reader that finds no tag 5 keeps "" from
        /// the initializer.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name = "MinigameCurrentCell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MinigameCurrentCell
        {
            get { return _MinigameCurrentCell; }
            set { _MinigameCurrentCell = value; }
        }
        private string _MinigameCurrentCell = "";
        
        
        /// <summary>
        /// Required, so it is written even when zero, unlike the optional tag 7 below.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = "CountOfTimesBoughtEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CountOfTimesBoughtEnergy
        {
            get { return _CountOfTimesBoughtEnergy; }
            set { _CountOfTimesBoughtEnergy = value; }
        }
        private int _CountOfTimesBoughtEnergy;
        
        
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name = "MinigameChestQueueOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MinigameChestQueueOffset
        {
            get { return _MinigameChestQueueOffset; }
            set { _MinigameChestQueueOffset = value; }
        }
        private int _MinigameChestQueueOffset = default(int);
        
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they are
        /// written back out on re-serialization. GetExtensionObject creates the holder lazily, and
        /// only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
