/*
 * Describes one achievement level as a protobuf-net message: a required id, name and activity
 * count, a repeated list of Requirement_Proto entries and an optional description. Field tags 1 to
 * 5 fix the wire layout, so renumbering any of them breaks data written earlier.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using System.ComponentModel;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementLevel_Proto")]
    public class AchievementLevel_Proto : IExtensible
    {
        /// <summary>
        /// Starts empty rather than null, so callers can add requirements without checking first.
        /// Each tag 4 entry read from the wire is appended here as a nested message, in wire order.
        /// </summary>
        private List<Requirement_Proto> _RewardForPerformance = new List<Requirement_Proto>();

        private int _Id;
        private string _Name;
        private int _CountOfActivities;
        /// <summary>
        /// An empty string is both the initial value and the declared default, so an empty
        /// description is never written and a missing one reads back as empty, not null.
        /// </summary>
        private string _Description = "";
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
        [ProtoMember(3, IsRequired = true, Name=@"CountOfActivities", DataFormat = DataFormat.TwosComplement)]
        public int CountOfActivities
        {
            get { return _CountOfActivities; }
            set { _CountOfActivities = value; }
        }
        [ProtoMember(4, Name=@"RewardForPerformance", DataFormat = DataFormat.Default)]
        public List<Requirement_Proto> RewardForPerformance
        {
            get { return _RewardForPerformance; }
            set { _RewardForPerformance = value; }
        }
        [DefaultValue("")]
        [ProtoMember(5, IsRequired = false, Name=@"Description", DataFormat = DataFormat.Default)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
