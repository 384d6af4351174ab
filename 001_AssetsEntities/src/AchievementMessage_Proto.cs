/*
 * Defines a protobuf-net message that pairs a required AchievementFunction with an optional
 * integer id and an optional AchievementError, each encoded as a varint.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace Assets.Entities
{

    [Serializable, ProtoContract(Name=@"AchievementMessage_Proto")]
    public class AchievementMessage_Proto : IExtensible
    {
        private AchievementFunction _Function;
        private int _Id = default(int);
        /// <summary>
        /// Matches the DefaultValue attribute below, so ACHIEVEMENT_MISSING_DATA is never written.
        /// A message with no tag 3 reads back with this value, and a receiver cannot tell it apart
        /// from one that set the value on purpose.
        /// </summary>
        private AchievementError _Error = AchievementError.ACHIEVEMENT_MISSING_DATA;
        [ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = DataFormat.TwosComplement)]
        public AchievementFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        [ProtoMember(3, IsRequired = false, Name=@"Error", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(AchievementError.ACHIEVEMENT_MISSING_DATA)]
        public AchievementError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
