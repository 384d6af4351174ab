/*
 * Carries a mailbox request or reply for protobuf-net. The required Function enum selects the
 * action, and every other member is optional. Each optional member defaults to 0, false, null or
 * MAILBOX_MISSING_DATA and is left off the wire while it holds that value, so a reader that finds
 * no tag gets the same value back from the field initializer. Letters is the only list. Position
 * and Rotated share their names with members of MailboxItem_Proto but are optional here.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailboxMessage_Proto")]
    public class MailboxMessage_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required tag 1, written as the enum's integer value even when that value is zero.
        /// </summary>
        private MailboxFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MailboxFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        /// <summary>
        /// A long, like Letter_Proto.Id. A value of 0 is not written and reads back as 0.
        /// </summary>
        private long _Id = (long)0L;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((long)0L)]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// A value of 0 is omitted, so a sender that never sets DateToStartFrom and one that sets
        /// it to 0 produce the same bytes.
        /// </summary>
        private int _DateToStartFrom = (int)0;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"DateToStartFrom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
        public int DateToStartFrom
        {
            get { return _DateToStartFrom; }
            set { _DateToStartFrom = value; }
        }
        /// <summary>
        /// LettersCountToFetch follows the same rule, so a count of 0 and an unset count cannot be
        /// told apart on receipt.
        /// </summary>
        private int _LettersCountToFetch = (int)0;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"LettersCountToFetch", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
        public int LettersCountToFetch
        {
            get { return _LettersCountToFetch; }
            set { _LettersCountToFetch = value; }
        }
        /// <summary>
        /// Each letter is a nested tag 5 message. The list is created empty so decoding can add to
        /// it.
        /// </summary>
        private global::System.Collections.Generic.List<Letter_Proto> _Letters = new global::System.Collections.Generic.List<Letter_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"Letters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Letter_Proto> Letters
        {
            get { return _Letters; }
            set { _Letters = value; }
        }

        /// <summary>
        /// Both the initializer and the attribute use MAILBOX_MISSING_DATA. A message without tag 6
        /// therefore reads as MAILBOX_MISSING_DATA, and setting Error to that value also sends no
        /// tag 6.
        /// </summary>
        private MailboxError _Error = MailboxError.MAILBOX_MISSING_DATA;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MailboxError.MAILBOX_MISSING_DATA)]
        public MailboxError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// A null Position writes no tag 7, and a reader that finds none leaves it null.
        /// </summary>
        private Assets.Common.Vector3_Proto _Position = null;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        /// <summary>
        /// A false Rotated is omitted and reads back as false.
        /// </summary>
        private bool _Rotated = false;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }

        /// <summary>
        /// Keeps fields with undeclared tags so they are preserved through a read and a rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
