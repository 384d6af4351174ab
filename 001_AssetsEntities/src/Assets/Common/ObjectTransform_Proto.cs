using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using ProtoBuf;
using Vector3_Proto = Assets.Common.Vector3_Proto;
using Column_Proto = Assets.Common.Column_Proto;
using Row_Proto = Assets.Common.Row_Proto;
using ExchangeMove_Proto = Assets.Entities.ExchangeMove_Proto;

namespace Assets.Common
{
  // ReSharper disable InconsistentNaming
  // ReSharper disable RedundantUsingDirective
  // ReSharper disable UseObjectOrCollectionInitializer
  // ReSharper disable RedundantNameQualifier
  // ReSharper disable AccessToStaticMemberViaDerivedType
  // ReSharper disable PartialMethodWithSinglePart
  // ReSharper disable RedundantExtendsListEntry
  // ReSharper disable RedundantNameQualifier
  // ReSharper disable InconsistentNaming
  
  /// <summary>
  /// Структура информации о трансформе объекта
  /// </summary>
  [Serializable, ProtoContract(Name = @"ObjectTransform_Proto")]
  public class ObjectTransform_Proto : IExtensible
  {
    private Vector3_Proto _Position;
    private Vector3_Proto _Rotation;
    private Vector3_Proto _Scale;
    private List<int> _ChildrenNumbes = new List<int>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public ObjectTransform_Proto(){}
    
    /// <summary>
    ///Позиция объекта
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Position", DataFormat = DataFormat.Default)]
    public Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
    /// <summary>
    ///Вращение объекта
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"Rotation", DataFormat = DataFormat.Default)]
    public Vector3_Proto Rotation
    {
      get { return _Rotation; }
      set { _Rotation = value; }
    }
    /// <summary>
    ///Масштаб объекта
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"Scale", DataFormat = DataFormat.Default)]
    public Vector3_Proto Scale
    {
      get { return _Scale; }
      set { _Scale = value; }
    }
    /// <summary>
    ///Порядковые номера потомков в общем массиве объектов
    /// </summary>
    [ProtoMember(4, Name = @"ChildrenNumbes", DataFormat = DataFormat.TwosComplement)]
    public List<int> ChildrenNumbes
    {
      get { return _ChildrenNumbes; }
      set { _ChildrenNumbes = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  

}
