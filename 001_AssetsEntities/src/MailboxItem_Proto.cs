/*
 * Stores a placed mailbox as a protobuf-net message, made of a required Position, the letters it
 * holds as nested Letter_Proto messages, and a required Rotated flag. Each letter is a full
 * embedded message under tag 2, so Letter_Proto's own required and default rules apply inside it.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailboxItem_Proto")]
    public class MailboxItem_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Position is required and has no initializer, so it is null until set or decoded.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        /// <summary>
        /// Each letter is its own tag 2 message, kept in list order. An empty mailbox sends no tag
        /// 2.
        /// </summary>
        private global::System.Collections.Generic.List<Letter_Proto> _Letters = new global::System.Collections.Generic.List<Letter_Proto>();
        [global::ProtoBuf.ProtoMember(2, Name = @"Letters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Letter_Proto> Letters
        {
            get { return _Letters; }
            set { _Letters = value; }
        }

        /// <summary>
        /// Rotated is required, so a false value is written here, whereas MailboxMessage_Proto
        /// leaves a false Rotated out.
        /// </summary>
        private bool _Rotated;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }

        /// <summary>
        /// Keeps undeclared tags so a mailbox that is read and saved again keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
