/*
 * Holds a configuration record as a protobuf-net message that mixes required ints with repeated
 * lists. The required ints are Id plus six others, at tags 1, 3, 4, 5, 9, 10 and 11, and are
 * written on every save even when zero. The repeated fields are a list of level records, three
 * lists of Requirement_Proto and a list of strings. Every list is created by its field
 * initializer, so reading appends elements into an empty list. An absent list reads back empty
 * rather than null. Tags are not in declaration order by type, so a new field needs an unused tag
 * number such as 13.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Assets.Entities
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataType_Proto")]
	public class PlayerDataType_Proto : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// Required, so a zero Id is still written, and tag 1 is always present in the output.
        /// </summary>
        private int _Id;
        /// <summary>
        /// Created eagerly so that deserialization can add each level record to it. The order of
        /// elements in the data is kept.
        /// </summary>
        private global::System.Collections.Generic.List<PlayerDataLevelInformation_Proto> _LevelsData = new global::System.Collections.Generic.List<PlayerDataLevelInformation_Proto>();
        private int _MaxCountOfCallHelpForRestorePlant;
        private int _TimeForRefreshCallHelpForPlant;
        private int _TimeForRefreshSujestingFriends;
        /// <summary>
        /// These three lists share the Requirement_Proto element type but have distinct tags, 6, 7
        /// and 8, so their entries never mix on the wire.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _AdditionalRewardForThankedFriend = new global::System.Collections.Generic.List<Requirement_Proto>();
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardForAutorisingInFacebook = new global::System.Collections.Generic.List<Requirement_Proto>();
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardForAutorisingInKongregate = new global::System.Collections.Generic.List<Requirement_Proto>();
        private int _InnerGameMaxFriendsCount;
        private int _RecentHelpersMaxCount;
        private int _SujestingFriendsCount;
        /// <summary>
        /// Each string is written as its own length-delimited entry under tag 12, and an empty list
        /// contributes no bytes.
        /// </summary>
        private global::System.Collections.Generic.List<string> _Avatars = new global::System.Collections.Generic.List<string>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// The list has no IsRequired setting, so it is a repeated field. Merging data into an
        /// instance that already holds entries appends to them rather than replacing them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"LevelsData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.PlayerDataLevelInformation_Proto> LevelsData
        {
            get { return _LevelsData; }
            set { _LevelsData = value;}
        }

        /// <summary>
        /// Tags 3, 4 and 5 are required ints, so each is written even when zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"MaxCountOfCallHelpForRestorePlant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MaxCountOfCallHelpForRestorePlant
        {
            get { return _MaxCountOfCallHelpForRestorePlant; }
            set { _MaxCountOfCallHelpForRestorePlant = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TimeForRefreshCallHelpForPlant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRefreshCallHelpForPlant
        {
            get { return _TimeForRefreshCallHelpForPlant; }
            set { _TimeForRefreshCallHelpForPlant = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TimeForRefreshSujestingFriends", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRefreshSujestingFriends
        {
            get { return _TimeForRefreshSujestingFriends; }
            set { _TimeForRefreshSujestingFriends = value; }
        }

        [global::ProtoBuf.ProtoMember(6, Name=@"AdditionalRewardForThankedFriend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.Requirement_Proto> AdditionalRewardForThankedFriend
        {
            get { return _AdditionalRewardForThankedFriend; }
            set { _AdditionalRewardForThankedFriend = value;}
        }

        [global::ProtoBuf.ProtoMember(7, Name=@"RewardForAutorisingInFacebook", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.Requirement_Proto> RewardForAutorisingInFacebook
        {
            get { return _RewardForAutorisingInFacebook; }
            set { _RewardForAutorisingInFacebook = value;}
        }

        [global::ProtoBuf.ProtoMember(8, Name=@"RewardForAutorisingInKongregate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.Requirement_Proto> RewardForAutorisingInKongregate
        {
            get { return _RewardForAutorisingInKongregate; }
            set { _RewardForAutorisingInKongregate = value;}
        }

        /// <summary>
        /// Tags 9, 10 and 11 are also required, so the message always carries these three ints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"InnerGameMaxFriendsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int InnerGameMaxFriendsCount
        {
            get { return _InnerGameMaxFriendsCount; }
            set { _InnerGameMaxFriendsCount = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"RecentHelpersMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RecentHelpersMaxCount
        {
            get { return _RecentHelpersMaxCount; }
            set { _RecentHelpersMaxCount = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"SujestingFriendsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SujestingFriendsCount
        {
            get { return _SujestingFriendsCount; }
            set { _SujestingFriendsCount = value; }
        }

        /// <summary>
        /// Passing null to this setter leaves nothing to write or append to, so keep the list
        /// instance non-null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name=@"Avatars", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> Avatars
        {
            get { return _Avatars; }
            set { _Avatars = value;}
        }

        /// <summary>
        /// Undeclared tags read in are kept here, so resaving this record preserves them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
