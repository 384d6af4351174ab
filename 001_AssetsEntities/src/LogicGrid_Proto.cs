/*
 * Pairs a required four-component ColorComponent with a list of cell coordinates, as a
 * protobuf-net message. ColorComponent is written on every save. CellsCoordinates writes one tag 2
 * sub-message per entry and writes nothing while the list is empty. Unrecognised tags survive in
 * the extension object.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LogicGrid_Proto")]
    public class LogicGrid_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// ColorComponent has no initializer, so it is null until it is assigned or decoded.
        /// </summary>
        private Assets.Common.Vector4_Proto _ColorComponent;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ColorComponent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector4_Proto ColorComponent
        {
            get { return _ColorComponent; }
            set { _ColorComponent = value; }
        }
        /// <summary>
        /// The list starts empty so that decoded cells are appended to an existing list. Entry
        /// order on the wire matches list order.
        /// </summary>
        private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _CellsCoordinates = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(2, Name = @"CellsCoordinates", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> CellsCoordinates
        {
            get { return _CellsCoordinates; }
            set { _CellsCoordinates = value; }
        }

        /// <summary>
        /// Stores unknown fields so they round-trip with the grid.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
