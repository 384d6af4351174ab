/*
 * Defines a protobuf-net message for one placed item: a required integer id and type, plus a
 * required Vector3_Proto position written as a nested message under tag 3.
 */
using ProtoBuf;
using System;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementRoomItem_Proto")]
    public class AchievementRoomItem_Proto : IExtensible
    {
        private int _Id;
        private int _Type;
        /// <summary>
        /// Has no initializer, so it stays null on a new instance until it is assigned; as a
        /// required member it must hold a value before the instance is serialized.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
