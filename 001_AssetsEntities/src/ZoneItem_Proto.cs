/*
 * Defines a protobuf-net message for one zone entry with four required fields: an id, a type
 * number and the Available and Opened flags. Each one is IsRequired, so it is written even when it
 * holds its default of 0 or false.
 */
using System;
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [Serializable, ProtoContract(Name = @"ZoneItem_Proto")]
    public class ZoneItem_Proto : IExtensible
    {
        private int _Id;
        private int _Type;
        private bool _Available;
        private bool _Opened;
        private IExtension extensionObject;

        public ZoneItem_Proto() { }


        /// <summary>
        /// ZigZag maps signed values to unsigned varints, so -1 is sent as 1 and 1 as 2, keeping
        /// small negative numbers short.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.ZigZag)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.ZigZag)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"Available", DataFormat = DataFormat.Default)]
        public bool Available
        {
            get { return _Available; }
            set { _Available = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"Opened", DataFormat = DataFormat.Default)]
        public bool Opened
        {
            get { return _Opened; }
            set { _Opened = value; }
        }

        /// <summary>
        /// Returns the holder for undeclared fields, creating it only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
}
