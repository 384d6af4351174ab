/*
 * Describes a room type as a protobuf-net message: a required id and name, an ordered list of
 * Vector3_Proto points under Shape, three optional asset-name strings and an optional integer
 * zone. Each optional member has a DefaultValue attribute that matches its initializer, so default
 * values are left out on write and restored on read. Tags this class does not declare are kept in
 * the extension object.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using System.ComponentModel;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementRoomType_Proto")]
    public class AchievementRoomType_Proto : IExtensible
    {
        /// <summary>
        /// Never null on a new instance. Tag 3 entries are appended in the order they appear on the
        /// wire, so the order of the points is preserved.
        /// </summary>
        private List<Assets.Common.Vector3_Proto> _Shape = new List<Assets.Common.Vector3_Proto>();

        private int _Id;
        private string _Name;
        /// <summary>
        /// These three strings start empty, not null, so readers can use them without null checks
        /// even when the sender left out tags 4 to 6.
        /// </summary>
        private string _PrefabForScene = "";
        private string _PrefabForUI = "";
        private string _SpriteForWorldMap = "";
        /// <summary>
        /// Zero is the default, so a zone of 0 is not written and a missing tag 7 reads back as 0.
        /// </summary>
        private int _Zone = default(int);
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        [ProtoMember(3, Name=@"Shape", DataFormat = DataFormat.Default)]
        public List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name=@"PrefabForScene", DataFormat = DataFormat.Default)]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name=@"PrefabForUI", DataFormat = DataFormat.Default)]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name=@"SpriteForWorldMap", DataFormat = DataFormat.Default)]
        public string SpriteForWorldMap
        {
            get { return _SpriteForWorldMap; }
            set { _SpriteForWorldMap = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name=@"Zone", DataFormat = DataFormat.TwosComplement)]
        public int Zone
        {
            get { return _Zone; }
            set { _Zone = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
