/*
 * Defines two protobuf-net wire contracts for character customization. SetElementItem_Proto holds
 * an id, a set element type id and three flags for one set element item. CustomizeMessage_Proto
 * carries a required Function selector and optional parts: a character id, lists of set ids and
 * item ids, full SetElementItem_Proto records, one CustomizeSetItem_Proto and an error code. The
 * field numbers in the ProtoMember attributes are the wire contract, so changing one breaks
 * compatibility with every peer that reads or writes these messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{
	/// <summary>
	/// The contract name and field numbers fix the wire format, so they must stay in step with the
	/// other side's schema.
	/// </summary>
	[ProtoContract(Name = "SetElementItem_Proto"), System.Serializable]
	public class SetElementItem_Proto : IExtensible
	{
		public SetElementItem_Proto()
		{
		}
		
		private int _Id;
		/// <summary>
		/// IsRequired = true makes protobuf-net write the field even when it holds its default, so
		/// Id 0 still goes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = DataFormat.TwosComplement)]
		public int Id
		{
			get { return this._Id; }
			set { this._Id = value; }
		}
		
		private int _SetElementTypeId;
		[ProtoMember(2, IsRequired = true, Name = "SetElementTypeId", DataFormat = DataFormat.TwosComplement)]
		public int SetElementTypeId
		{
			get { return this._SetElementTypeId; }
			set { this._SetElementTypeId = value; }
		}
		
		private bool _Received;
		[ProtoMember(3, IsRequired = true, Name = "Received", DataFormat = DataFormat.Default)]
		public bool Received
		{
			get { return this._Received; }
			set { this._Received = value; }
		}
		
		private bool _Unlocked;
		[ProtoMember(4, IsRequired = true, Name = "Unlocked", DataFormat = DataFormat.Default)]
		public bool Unlocked
		{
			get { return this._Unlocked; }
			set { this._Unlocked = value; }
		}
		
		private bool _Reviewed;
		[ProtoMember(5, IsRequired = true, Name = "Reviewed", DataFormat = DataFormat.Default)]
		public bool Reviewed
		{
			get { return this._Reviewed; }
			set { this._Reviewed = value; }
		}
		
		/// <summary>
		/// Holds fields read from the wire that this class does not declare, so they can survive a
		/// read and write round trip. GetExtensionObject creates the holder only when
		/// createIfMissing is true.
		/// </summary>
		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[ProtoContract(Name = "CustomizeMessage_Proto"), System.Serializable]
	public class CustomizeMessage_Proto : IExtensible
	{
		public CustomizeMessage_Proto()
		{
		}
		
		private CustomizeFunction _Function;
		[ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = DataFormat.TwosComplement)]
		public CustomizeFunction Function
		{
			get { return this._Function; }
			set { this._Function = value; }
		}
		
		/// <summary>
		/// (int)0f is 0. Because the initializer matches DefaultValue, a 0 is not written, and a
		/// message without this field reads back as 0.
		/// </summary>
		private int _CharacterId = (int)0f;
		[global::System.ComponentModel.DefaultValue((int)0f)]
		[ProtoMember(2, IsRequired = false, Name = "CharacterId", DataFormat = DataFormat.TwosComplement)]
		public int CharacterId
		{
			get { return this._CharacterId; }
			set { this._CharacterId = value; }
		}
		
		/// <summary>
		/// A repeated field: an absent field leaves the empty list from the initializer, and
		/// incoming elements are appended to it.
		/// </summary>
		private List<int> _SetIds = new List<int>();
		[ProtoMember(3, Name = "SetIds", DataFormat = DataFormat.TwosComplement)]
		public List<int> SetIds
		{
			get { return this._SetIds; }
			set { this._SetIds = value; }
		}
		
		private List<int> _SetElementItemIds = new List<int>();
		[ProtoMember(4, Name = "SetElementItemIds", DataFormat = DataFormat.TwosComplement)]
		public List<int> SetElementItemIds
		{
			get { return this._SetElementItemIds; }
			set { this._SetElementItemIds = value; }
		}
		
		private List<SetElementItem_Proto> _SetElementItems = new List<SetElementItem_Proto>();
		[ProtoMember(5, Name = "SetElementItems", DataFormat = DataFormat.Default)]
		public List<SetElementItem_Proto> SetElementItems
		{
			get { return this._SetElementItems; }
			set { this._SetElementItems = value; }
		}
		

		/// <summary>
		/// A null SetItem is not written, and an incoming message without field 6 leaves it null,
		/// so readers must check for null.
		/// </summary>
		private CustomizeSetItem_Proto _SetItem = null;
		[ProtoMember(6, IsRequired = false, Name = "SetItem", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public CustomizeSetItem_Proto SetItem
		{
			get { return this._SetItem; }
			set { this._SetItem = value; }
		}	

		/// <summary>
		/// The default is CUSTOMIZE_MISSING_DATA. A sender that never sets Error sends no field,
		/// and the receiver still reads CUSTOMIZE_MISSING_DATA. Any other value is written.
		/// </summary>
		private CustomizeError _Error = CustomizeError.CUSTOMIZE_MISSING_DATA;
		[DefaultValue(CustomizeError.CUSTOMIZE_MISSING_DATA)]
		[ProtoMember(7, IsRequired = false, Name = "Error", DataFormat = DataFormat.TwosComplement)]
		public CustomizeError Error
		{
			get { return this._Error; }
			set { this._Error = value; }
		}

		IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
