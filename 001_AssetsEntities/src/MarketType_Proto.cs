/*
 * Declares a protobuf-net contract describing one kind of item. It holds an id, a name, a shape as
 * a list of vectors, an update interval, a skip time, an availability level, a zone number and a
 * cell count. It also holds several string references to prefabs, a sprite and a localization key.
 * It has no behaviour; protobuf-net fills and writes it through the properties by tag number, and
 * any tag it does not know is kept in the extension object for a later write.
 */
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;


namespace Assets.Entities
{
    
    /// <summary>
    /// Tags 1, 2, 4, 5 and 6 are required and always written, zero values included; tags 7 to 13
    /// are optional and left off the wire when they equal their defaults, and an empty Shape writes
    /// nothing.
    /// </summary>
    [global::System.SerializableAttribute]
    [global::ProtoBuf.ProtoContract(Name = @"MarketType_Proto")]
    public class MarketType_Proto : global::ProtoBuf.IExtensible
    {

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id;  }
            set { _Id = value; }
        }

        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name;  }
            set { _Name = value; }
        }

        /// <summary>
        /// Each point is a nested Vector3_Proto under tag 3, kept in list order; a message with no
        /// points reads back as an empty list rather than null.
        /// </summary>
        private global::System.Collections.Generic.List<Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Vector3_Proto>();
        [global::ProtoBuf.ProtoMember(3, Name = @"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Vector3_Proto> Shape
        {
            get { return _Shape;  }
           set { this._Shape = value; }
        }

        private int _TimeBetweenUpdate;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"TimeBetweenUpdate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeBetweenUpdate
        {
            get { return _TimeBetweenUpdate;  }
            set { _TimeBetweenUpdate = value; }
        }

        private int _TimeToSkipAfterAds;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"TimeToSkipAfterAds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeToSkipAfterAds
        {
            get { return _TimeToSkipAfterAds;  }
            set { _TimeToSkipAfterAds = value; }
        }

        private int _LevelForAvaliable;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvaliable
        {
            get { return _LevelForAvaliable;  }
            set { _LevelForAvaliable = value; }
        }

        /// <summary>
        /// Initializer and DefaultValue are the same string, so an unchanged value is omitted on
        /// write and a reader missing the tag keeps a non-null string; the string fields at tags 8,
        /// 9, 10 and 13 follow the same rule.
        /// </summary>
        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene;  }
            set { _PrefabForScene = value; }
        }

        private string _ComingSoonLocalizationKey = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ComingSoonLocalizationKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ComingSoonLocalizationKey
        {
            get { return _ComingSoonLocalizationKey;  }
            set { _ComingSoonLocalizationKey = value; }
        }

        private string _SpriteForWorldMap = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap;  }
            set { _SpriteForWorldMap = value; }
        }

        private string _PrefabForComingSoonDialog = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"PrefabForComingSoonDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForComingSoonDialog
        {
            get { return _PrefabForComingSoonDialog;  }
            set { _PrefabForComingSoonDialog = value; }
        }

        /// <summary>
        /// ZoneToPlace and MarketCellsCount default to 0: a zero is omitted on write and restored
        /// by the initializer on read, so a receiver cannot tell an explicit 0 from an absent
        /// value.
        /// </summary>
        private int _ZoneToPlace = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"ZoneToPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ZoneToPlace
        {
            get { return _ZoneToPlace;  }
            set { _ZoneToPlace = value; }
        }

        private int _MarketCellsCount = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"MarketCellsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int MarketCellsCount
        {
            get { return _MarketCellsCount;  }
            set { _MarketCellsCount = value; }
        }

        private string _PrefabForUIName = "";
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"PrefabForUIName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PrefabForUIName
        {
            get { return _PrefabForUIName;  }
            set { _PrefabForUIName = value; }
        }
        /// <summary>
        /// Holds fields with tags this contract does not declare, so they are written back if the
        /// instance is serialized again; GetExtensionObject creates it only when createIfMissing is
        /// true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
