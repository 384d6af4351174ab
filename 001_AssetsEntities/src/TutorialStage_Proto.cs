/*
 * Holds one tutorial stage as a protobuf-net message: a required enum Id, two required ints and a
 * repeated list of Requirement_Proto. The three required fields are written on every save, even
 * when zero. The list is created up front, so reading appends to it, and a stage with no entries
 * reads back with an empty list. Extension data keeps tags this class does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TutorialStage_Proto")]
    public class TutorialStage_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The enum is written as its underlying int value under tag 1. Changing the numeric value
        /// of an enum member therefore changes how existing data is read.
        /// </summary>
        private TutorialStageName _Id;
        private int _LevelForAvailable;
        /// <summary>
        /// Created eagerly so that deserialization appends to an empty list; an empty list writes
        /// nothing for tag 3.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardsAtStage = new global::System.Collections.Generic.List<Requirement_Proto>();
        private int _RepeatStageActionsCount;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public TutorialStageName Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvailable
        {
            get { return _LevelForAvailable; }
            set { _LevelForAvailable = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name=@"RewardsAtStage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.Requirement_Proto> RewardsAtStage
        {
            get { return _RewardsAtStage; }
            set { _RewardsAtStage = value;}
        }

        /// <summary>
        /// Required, so a zero count is still written under tag 4.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"RepeatStageActionsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RepeatStageActionsCount
        {
            get { return _RepeatStageActionsCount; }
            set { _RepeatStageActionsCount = value; }
        }

        /// <summary>
        /// Returns the lazily created store that carries undeclared tags through a round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
