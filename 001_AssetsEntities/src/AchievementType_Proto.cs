/*
 * Defines a protobuf-net achievement type that nests its levels: a required id and Resetable flag,
 * a repeated list of AchievementLevel_Proto messages and three optional share strings. Each level
 * is encoded as an embedded message under tag 3, so a type and all of its levels travel together
 * in one payload.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using System.ComponentModel;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementType_Proto")]
    public class AchievementType_Proto : IExtensible
    {
        /// <summary>
        /// Starts empty, so a type with no levels deserializes to an empty list rather than null.
        /// The list order follows the order of the tag 3 entries on the wire.
        /// </summary>
        private List<AchievementLevel_Proto> _Levels = new List<AchievementLevel_Proto>();

        private int _Id;
        private bool _Resetable;
        /// <summary>
        /// The empty-string defaults match the DefaultValue attributes, so unset share fields are
        /// skipped when writing and come back as empty strings when they are absent.
        /// </summary>
        private string _ShareName = "";
        private string _ShareDescription = "";
        private string _SharePictureLink = "";
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"Resetable", DataFormat = DataFormat.Default)]
        public bool Resetable
        {
            get { return _Resetable; }
            set { _Resetable = value; }
        }
        [ProtoMember(3, Name=@"Levels", DataFormat = DataFormat.Default)]
        public List<AchievementLevel_Proto> Levels
        {
            get { return _Levels; }
            set { _Levels = value; }
        }
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name=@"ShareName", DataFormat = DataFormat.Default)]
        public string ShareName
        {
            get { return _ShareName; }
            set { _ShareName = value; }
        }
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name=@"ShareDescription", DataFormat = DataFormat.Default)]
        public string ShareDescription
        {
            get { return _ShareDescription; }
            set { _ShareDescription = value; }
        }
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name=@"SharePictureLink", DataFormat = DataFormat.Default)]
        public string SharePictureLink
        {
            get { return _SharePictureLink; }
            set { _SharePictureLink = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
