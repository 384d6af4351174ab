/*
 * Serializable state of one placed tea house: its Id and Type, a position and structure state, an
 * optional restore start time and cell count, and repeated fields for producing teas and integer
 * Garbages entries. Required members are written on every serialization, optional scalars are
 * skipped when equal to their DefaultValue and fall back to the initializer on read, and the lists
 * are written element by element.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaHouseItem_Proto")]
    public class TeaHouseItem_Proto : global::ProtoBuf.IExtensible
    {
        public TeaHouseItem_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Position has no initializer, so a new instance holds null here until a Vector3_Proto is
        /// assigned.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private Assets.Common.StructureState _State;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Common.StructureState State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// -1 is both the initializer and the DefaultValue, so -1 is never written and a message
        /// without this field reads back as -1; any other value, 0 included, is sent, which keeps
        /// -1 distinct from 0.
        /// </summary>
        private int _StartTimeForRestore = -1;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(-1)]
        public int StartTimeForRestore
        {
            get { return _StartTimeForRestore; }
            set { _StartTimeForRestore = value; }
        }

        private int _CountOfCells = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CountOfCells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int CountOfCells
        {
            get { return _CountOfCells; }
            set { _CountOfCells = value; }
        }

        /// <summary>
        /// ProducingTeas starts as an empty list, and protobuf-net adds each decoded element to the
        /// existing list, so deserializing into an instance that already has entries appends to
        /// them.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Entities.TeaProducingItem_Proto> _ProducingTeas = new global::System.Collections.Generic.List<Assets.Entities.TeaProducingItem_Proto>();
        [global::ProtoBuf.ProtoMember(7, Name=@"ProducingTeas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.TeaProducingItem_Proto> ProducingTeas
        {
            get { return _ProducingTeas; }
            set { _ProducingTeas = value; }
        }

        /// <summary>
        /// No IsPacked is set, so each int in Garbages is written with its own field tag rather
        /// than as one packed block.
        /// </summary>
        private global::System.Collections.Generic.List<int> _Garbages = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8, Name=@"Garbages", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Garbages
        {
            get { return _Garbages; }
            set { _Garbages = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
