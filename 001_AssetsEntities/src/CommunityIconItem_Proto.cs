/*
 * Describes an icon as three integer texture ids (tags 1 to 3) and three Vector4_Proto colors
 * (tags 4 to 6), grouped by name as background, border and picture. All six members are required.
 * The colors are nested messages, each written as a length-prefixed submessage holding four
 * doubles. Because the color fields have no initializer, they stay null on a new instance until
 * assigned or filled by a read. CommunityItem_Proto carries one of these as its Icon.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommunityIconItem_Proto")]
    public class CommunityIconItem_Proto : global::ProtoBuf.IExtensible
    {
        public CommunityIconItem_Proto() {}

        private int _BackgroundTextureId;
        /// <summary>
        /// Texture ids are written as plain varints, so an id of 0 still goes out because the
        /// member is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BackgroundTextureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BackgroundTextureId
        {
            get { return _BackgroundTextureId; }
            set { _BackgroundTextureId = value; }
        }

        private int _BorderTextureId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BorderTextureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BorderTextureId
        {
            get { return _BorderTextureId; }
            set { _BorderTextureId = value; }
        }

        private int _PictureTextureId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PictureTextureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PictureTextureId
        {
            get { return _PictureTextureId; }
            set { _PictureTextureId = value; }
        }

        private Assets.Common.Vector4_Proto _BackgroundColor;
        /// <summary>
        /// Nested message: 36 bytes for the four doubles plus one length byte and one tag byte.
        /// That makes 38 bytes per color when its extension store is empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"BackgroundColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector4_Proto BackgroundColor
        {
            get { return _BackgroundColor; }
            set { _BackgroundColor = value; }
        }

        private Assets.Common.Vector4_Proto _BorderColor;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"BorderColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector4_Proto BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; }
        }

        private Assets.Common.Vector4_Proto _PictureColor;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PictureColor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector4_Proto PictureColor
        {
            get { return _PictureColor; }
            set { _PictureColor = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps fields with undeclared tags read from the wire so that reserializing the icon does
        /// not drop them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
