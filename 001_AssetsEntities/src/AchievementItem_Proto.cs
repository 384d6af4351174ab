/*
 * Carries one record of achievement progress for protobuf-net serialization. It has four required
 * integers, a repeated bool list and an optional integer, each bound to a fixed field tag that
 * both writer and reader must agree on. Fields read from the wire that this class does not declare
 * are kept in the extension object, so they survive a later re-serialize.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using System.ComponentModel;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementItem_Proto")]
    public class AchievementItem_Proto : IExtensible
    {
        /// <summary>
        /// Starts as an empty list, so a new instance never returns null here. Each tag 5 element
        /// that protobuf-net decodes is appended to this list, so merging data into an existing
        /// instance adds to whatever is already in it.
        /// </summary>
        private List<bool> _ObservedLevels = new List<bool>();

        private int _Id;
        private int _Type;
        private int _Level;
        private int _Progress;
        /// <summary>
        /// Zero is both the initial value and the declared default, so a zero is not written and a
        /// missing tag 6 reads back as zero; absent and zero cannot be told apart.
        /// </summary>
        private int _TimeOfLastUpdate = default(int);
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
        [ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"Progress", DataFormat = DataFormat.TwosComplement)]
        public int Progress
        {
            get { return _Progress; }
            set { _Progress = value; }
        }
        [ProtoMember(5, Name=@"ObservedLevels", DataFormat = DataFormat.Default)]
        public List<bool> ObservedLevels
        {
            get { return _ObservedLevels; }
            set { _ObservedLevels = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name=@"TimeOfLastUpdate", DataFormat = DataFormat.TwosComplement)]
        public int TimeOfLastUpdate
        {
            get { return _TimeOfLastUpdate; }
            set { _TimeOfLastUpdate = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
