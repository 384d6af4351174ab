/*
 * Holds the state of one point in a location as a protobuf-net message: its Id, Type and structure
 * State, two start times, a research reward list and a list of character integers. Id, Type and
 * State are required and are written on every save. Both start times use -1 as the initializer and
 * as the DefaultValue, so -1 is never written and an absent tag reads back as -1. The two lists
 * write nothing while they are empty.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocationPointItem_Proto")]
    public class LocationPointItem_Proto : global::ProtoBuf.IExtensible
    {
        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// Required tag 3. The enum is sent as its integer value even when that value is zero.
        /// </summary>
        private Assets.Common.StructureState _State;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Common.StructureState State
        {
            get { return _State; }
            set { _State = value; }
        }
        /// <summary>
        /// Example: with StartTimeForRestore at -1, nothing is written for tag 4, and a reader that
        /// sees no tag 4 keeps the initializer's -1. A value such as 0 is written normally. If the
        /// initializer and the attribute were changed separately, an omitted field would no longer
        /// read back as the value that was sent.
        /// </summary>
        private int _StartTimeForRestore = (int)-1;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)-1)]
        public int StartTimeForRestore
        {
            get { return _StartTimeForRestore; }
            set { _StartTimeForRestore = value; }
        }
        /// <summary>
        /// Follows the same -1 rule as StartTimeForRestore, using tag 5.
        /// </summary>
        private int _StartTimeForResearch = (int)-1;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"StartTimeForResearch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)-1)]
        public int StartTimeForResearch
        {
            get { return _StartTimeForResearch; }
            set { _StartTimeForResearch = value; }
        }
        /// <summary>
        /// Each reward is a nested Requirement_Proto message under tag 6. The list is created empty
        /// so that decoded entries can be added to it.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardForResearch = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(6, Name = @"RewardForResearch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> RewardForResearch
        {
            get { return _RewardForResearch; }
            set { _RewardForResearch = value; }
        }

        /// <summary>
        /// Each integer in Characters is a separate, unpacked tag 7 entry written in list order. An
        /// empty list sends nothing.
        /// </summary>
        private global::System.Collections.Generic.List<int> _Characters = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name = @"Characters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Characters
        {
            get { return _Characters; }
            set { _Characters = value; }
        }

        /// <summary>
        /// Keeps unrecognised tags, so a point that is read and written again keeps fields that
        /// this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
