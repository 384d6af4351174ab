/*
 * Declares an envelope contract and a one-field error contract for protobuf-net, neither with
 * logic of its own. Message_Proto carries a result code, a module code, a query id, two integer
 * times and an opaque byte array in Data that this contract does not interpret. NoneMessage_Proto
 * holds only an error code.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Message
{
	
	[global::System.SerializableAttribute]
	[global::ProtoBuf.ProtoContract(Name=@"Message_Proto")]
	public class Message_Proto : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// OK is both initializer and DefaultValue, so an OK result is not written and any message
		/// arriving without tag 1 reads as OK.
		/// </summary>
		private MessageResult _Result = MessageResult.OK;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(MessageResult.OK)]
		public MessageResult Result
		{
			get { return _Result; }
			set { _Result = value; }
		}
		
		/// <summary>
		/// The envelope's only required field, so it is always written even when it holds the
		/// enum's zero value.
		/// </summary>
		private MessageModule _Module;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Module", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public MessageModule Module
		{
			get { return _Module; }
			set { _Module = value; }
		}

		/// <summary>
		/// Declared as ulong but written under TwosComplement as a plain varint; zero matches the
		/// default and is omitted, so a message without tag 3 reads as query id 0.
		/// </summary>
		private ulong _QueryId = (ulong)0;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"QueryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong QueryId
		{
			get { return _QueryId; }
			set { _QueryId = value; }
		}

		private int _Time = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Time
		{
			get { return _Time; }
			set { _Time = value; }
		}
		
		private int _DepartureTime = 0;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"DepartureTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int DepartureTime
		{
			get { return _DepartureTime; }
			set { _DepartureTime = value; }
		}
		
		/// <summary>
		/// Written as a length-delimited byte field; null is omitted and reads back as null, so
		/// callers must check Data before decoding it.
		/// </summary>
		private byte[] _Data = null;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public byte[] Data
		{
			get { return _Data; }
			set { _Data = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContract(Name=@"NoneMessage_Proto")]
  public class NoneMessage_Proto : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// A NoneMessage_Proto whose Error was never assigned is sent with no fields at all and reads
    /// back as NONE_INTERNAL_ERROR.
    /// </summary>
    private NoneError _Error = NoneError.NONE_INTERNAL_ERROR;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(NoneError.NONE_INTERNAL_ERROR)]
    public NoneError Error
    {
      get { return _Error;   }
      set { _Error = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
