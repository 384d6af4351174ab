/*
 * Describes one placed location as a protobuf-net message: an integer Id and Type, a required
 * Position sub-message and a list of integers named Points. Id, Type and Position are written on
 * every save. Points is a repeated field that writes nothing while it is empty. Unrecognised tags
 * are kept in the extension object, so they survive a read and a rewrite.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocationItem_Proto")]
    public class LocationItem_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// Position has no initializer, so a new instance holds null until the property is assigned
        /// or filled from data.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        /// <summary>
        /// No packed format is requested, so each integer is written as its own tag 4 entry, in
        /// list order. The list starts empty so that decoded values have a list to go into.
        /// </summary>
        private global::System.Collections.Generic.List<int> _Points = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name = @"Points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Points
        {
            get { return _Points; }
            set { _Points = value; }
        }

        /// <summary>
        /// Keeps unknown tags from incoming data so they are written back out unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
