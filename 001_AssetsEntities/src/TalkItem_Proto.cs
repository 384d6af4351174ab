/*
 * One spoken line as a protobuf-net message: the phrase text, an emotion value, the ids of the
 * characters involved and an integer index for the active character.
 */
namespace Assets.Entities
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TalkItem_Proto")]
  public class TalkItem_Proto : global::ProtoBuf.IExtensible
  {
    public TalkItem_Proto() {}
    
    private string _Phrase;
    /// <summary>
    /// Phrase is required but has no initializer, so it is null on a new instance until it is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Phrase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Phrase
    {
      get { return _Phrase; }
      set { _Phrase = value; }
    }
    private Assets.Common.CharacterEmotion _Emotion;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Emotion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Assets.Common.CharacterEmotion Emotion
    {
      get { return _Emotion; }
      set { _Emotion = value; }
    }
    private global::System.Collections.Generic.List<int> _IdCharacters = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Each id is written as its own non-packed varint in list order. An empty list writes nothing
    /// and reads back empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"IdCharacters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> IdCharacters
    {
      get { return _IdCharacters; }
      set { _IdCharacters = value; }
    }
  
    private int _IndexActiveCharacter;
    /// <summary>
    /// Required, so index 0 is written explicitly. This class does not compare it with the length
    /// of IdCharacters.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"IndexActiveCharacter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int IndexActiveCharacter
    {
      get { return _IndexActiveCharacter; }
      set { _IndexActiveCharacter = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
