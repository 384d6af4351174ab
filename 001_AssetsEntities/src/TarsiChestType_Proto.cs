/*
 * Static definition of a chest type: an id, two durations for opening and burning, a list of
 * drops, and four sprite names for display. The id and durations are required. The drops form a
 * repeated field, and the sprite names are optional strings that start empty.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TarsiChestType_Proto")]
  public class TarsiChestType_Proto : global::ProtoBuf.IExtensible
  {
    public TarsiChestType_Proto() {}
    
    private int _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _TimeToOpen;
    /// <summary>
    /// TimeToOpen and TimeToBurn are required ints, so each is written even when 0. They are kept
    /// as ints like the start times in TarsiChestItem_Proto.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TimeToOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeToOpen
    {
      get { return _TimeToOpen; }
      set { _TimeToOpen = value; }
    }
    private int _TimeToBurn;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TimeToBurn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeToBurn
    {
      get { return _TimeToBurn; }
      set { _TimeToBurn = value; }
    }
    private global::System.Collections.Generic.List<Drop_Proto> _Drop = new global::System.Collections.Generic.List<Drop_Proto>();
    /// <summary>
    /// Each Drop_Proto is written as its own length-delimited entry in list order. Reading appends
    /// the entries to the list that already exists on the instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"Drop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Drop_Proto> Drop
    {
      get { return _Drop; }
      set { _Drop = value; }
    }
  
    private string _SpriteForUI = "";
    /// <summary>
    /// The four sprite strings default to "" and an empty value is left out on write. A reader
    /// therefore gets "" for any sprite that was not sent, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"SpriteForUI", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string SpriteForUI
    {
      get { return _SpriteForUI; }
      set { _SpriteForUI = value; }
    }
    private string _SpriteOpened = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"SpriteOpened", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string SpriteOpened
    {
      get { return _SpriteOpened; }
      set { _SpriteOpened = value; }
    }
    private string _SpriteClosed = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"SpriteClosed", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string SpriteClosed
    {
      get { return _SpriteClosed; }
      set { _SpriteClosed = value; }
    }
    private string _SpriteBase = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SpriteBase", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string SpriteBase
    {
      get { return _SpriteBase; }
      set { _SpriteBase = value; }
    }
  
    /// <summary>
    /// Unknown field numbers received with a chest type are kept here, so writing the instance
    /// again passes them through.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
