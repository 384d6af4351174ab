using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using Assets.Entities;
using ProtoBuf;
using Vector3_Proto = Assets.Common.Vector3_Proto;
using Column_Proto = Assets.Common.Column_Proto;
using Row_Proto = Assets.Common.Row_Proto;
using ExchangeMove_Proto = Assets.Entities.ExchangeMove_Proto;

namespace Assets.Entities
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
  /// Элемент, который нужно добавить к предмету, его стоимость и бонус, получаемый за установку элемента
  /// </summary>
  [Serializable, ProtoContract(Name = @"SetElementType_Proto")]
  public class SetElementType_Proto : IExtensible
  {
    private int _Id;
    private ElementType _ElementType;
    private string _ElementCommonSprite;
    private string _ElementName;
    private int _LevelForAvailable = (int)0;
    private int _ZonesOpenedForAvaliable = (int)0;
    private Requirement_Proto _PurchasePrice = null;
    private Requirement_Proto _UnlockPrice = null;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public SetElementType_Proto(){}
    
    /// <summary>
    ///Идентификатор элемента кастомизации
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Тип элемента предмета
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"ElementType", DataFormat = DataFormat.TwosComplement)]
    public ElementType ElementType
    {
      get { return _ElementType; }
      set { _ElementType = value; }
    }
    /// <summary>
    ///Спрайт элемента, если тот состоит из одного спрайта
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"ElementCommonSprite", DataFormat = DataFormat.Default)]
    public string ElementCommonSprite
    {
      get { return _ElementCommonSprite; }
      set { _ElementCommonSprite = value; }
    }
    /// <summary>
    ///Название элемента, если он является одиночным
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"ElementName", DataFormat = DataFormat.Default)]
    public string ElementName
    {
      get { return _ElementName; }
      set { _ElementName = value; }
    }
    /// <summary>
    ///Уровень, с которого становится доступным к покупке
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(5, IsRequired = false, Name = @"LevelForAvailable", DataFormat = DataFormat.TwosComplement)]
    public int LevelForAvailable
    {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }
    /// <summary>
    ///Номер зоны, начиная с которой становится доступным элемент для покупки
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(6, IsRequired = false, Name = @"ZonesOpenedForAvaliable", DataFormat = DataFormat.TwosComplement)]
    public int ZonesOpenedForAvaliable
    {
      get { return _ZonesOpenedForAvaliable; }
      set { _ZonesOpenedForAvaliable = value; }
    }
    /// <summary>
    ///Цена покупки
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(7, IsRequired = false, Name = @"PurchasePrice", DataFormat = DataFormat.Default)]
    public Requirement_Proto PurchasePrice
    {
      get { return _PurchasePrice; }
      set { _PurchasePrice = value; }
    }
    /// <summary>
    ///Цена открытия, если уровень еще не достиг достаточного для покупки
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(8, IsRequired = false, Name = @"UnlockPrice", DataFormat = DataFormat.Default)]
    public Requirement_Proto UnlockPrice
    {
      get { return _UnlockPrice; }
      set { _UnlockPrice = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Тип менеджера кастомизации
  /// </summary>
  [Serializable, ProtoContract(Name = @"CustomizeManagerType_Proto")]
  public class CustomizeManagerType_Proto : IExtensible
  {
    private List<CustomizeStyle_Proto> _AllStyles = new List<CustomizeStyle_Proto>();
    private List<int> _UncustomizableCharacterTypeIds = new List<int>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public CustomizeManagerType_Proto(){}
    
    /// <summary>
    ///Все стили кастомизации, в которых может кастомизировать персонаж
    /// </summary>
    [ProtoMember(1, Name = @"AllStyles", DataFormat = DataFormat.Default)]
    public List<CustomizeStyle_Proto> AllStyles
    {
      get { return _AllStyles; }
      set { _AllStyles = value; }
    }
    /// <summary>
    ///Идентификаторы персонажей, не подлежащих кастомизации
    /// </summary>
    [ProtoMember(2, Name = @"UncustomizableCharacterTypeIds", DataFormat = DataFormat.TwosComplement)]
    public List<int> UncustomizableCharacterTypeIds
    {
      get { return _UncustomizableCharacterTypeIds; }
      set { _UncustomizableCharacterTypeIds = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Описание набора кастомизации
  /// </summary>
  [Serializable, ProtoContract(Name = @"CustomizeSetType_Proto")]
  public class CustomizeSetType_Proto : IExtensible
  {
    private int _Id;
    private int _CharacterTypeId;
    private string _SriptableObjectName = "";
    private List<SetElementType_Proto> _SetElements = new List<SetElementType_Proto>();
    private List<Requirement_Proto> _RewardForCompleteSet = new List<Requirement_Proto>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public CustomizeSetType_Proto(){}
    
    /// <summary>
    ///Идентификатор набора кастомизации
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Идентификатор типа персонажа, на котором кастомизируется предмет
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"CharacterTypeId", DataFormat = DataFormat.TwosComplement)]
    public int CharacterTypeId
    {
      get { return _CharacterTypeId; }
      set { _CharacterTypeId = value; }
    }
    /// <summary>
    ///Название скриптового объекта, которым описан кастомизируемый предмет
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name = @"SriptableObjectName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string SriptableObjectName
    {
      get { return _SriptableObjectName; }
      set { _SriptableObjectName = value; }
    }
    /// <summary>
    ///Элементы кастомизации, которые можно наложить на предмет
    /// </summary>
    [ProtoMember(4, Name = @"SetElements", DataFormat = DataFormat.Default)]
    public List<SetElementType_Proto> SetElements
    {
      get { return _SetElements; }
      set { _SetElements = value; }
    }
    /// <summary>
    ///Награда за полное заполнение набора
    /// </summary>
    [ProtoMember(5, Name = @"RewardForCompleteSet", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> RewardForCompleteSet
    {
      get { return _RewardForCompleteSet; }
      set { _RewardForCompleteSet = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Стиль кастомизации
  /// </summary>
  [Serializable, ProtoContract(Name = @"CustomizeStyle_Proto")]
  public class CustomizeStyle_Proto : IExtensible
  {
    private int _Id;
    private string _StyleIconSpriteName = "";
    private string _StyleName = "";
    private List<CustomizeSetType_Proto> _Sets = new List<CustomizeSetType_Proto>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public CustomizeStyle_Proto(){}
    
    /// <summary>
    ///Идентификатор стиля
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Идентификатор спрайта, отображающийся в информации о стиле кастомизации
    /// </summary>
    [DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name = @"StyleIconSpriteName", DataFormat = DataFormat.Default)]
    public string StyleIconSpriteName
    {
      get { return _StyleIconSpriteName; }
      set { _StyleIconSpriteName = value; }
    }
    /// <summary>
    ///Название стиля, отображающийся в информации о стиле кастомизации
    /// </summary>
    [DefaultValue("")]
    [ProtoMember(3, IsRequired = false, Name = @"StyleName", DataFormat = DataFormat.Default)]
    public string StyleName
    {
      get { return _StyleName; }
      set { _StyleName = value; }
    }
    /// <summary>
    ///Наборы, включенные в данный стиль
    /// </summary>
    [ProtoMember(4, Name = @"Sets", DataFormat = DataFormat.Default)]
    public List<CustomizeSetType_Proto> Sets
    {
      get { return _Sets; }
      set { _Sets = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Описание выбранного набора кастомизации
  /// </summary>
  [Serializable, ProtoContract(Name = @"CustomizeSetItem_Proto")]
  public class CustomizeSetItem_Proto : IExtensible
  {
    private int _SetTypeId;
    private bool _RewardForSetReceived = (bool)false;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public CustomizeSetItem_Proto(){}
    
    /// <summary>
    ///Идентификатор набора кастомизации
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"SetTypeId", DataFormat = DataFormat.TwosComplement)]
    public int SetTypeId
    {
      get { return _SetTypeId; }
      set { _SetTypeId = value; }
    }
    /// <summary>
    ///Получена ли награда за заполнения набора
    /// </summary>
    [DefaultValue((bool)false)]
    [ProtoMember(2, IsRequired = false, Name = @"RewardForSetReceived", DataFormat = DataFormat.Default)]
    public bool RewardForSetReceived
    {
      get { return _RewardForSetReceived; }
      set { _RewardForSetReceived = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Запись менеджера кастомизации
  /// </summary>
  [Serializable, ProtoContract(Name = @"CustomizeManagerItem_Proto")]
  public class CustomizeManagerItem_Proto : IExtensible
  {
    private List<SetElementItem_Proto> _AllElements = new List<SetElementItem_Proto>();
    private List<CustomizeSetItem_Proto> _CustomizeSetItems = new List<CustomizeSetItem_Proto>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public CustomizeManagerItem_Proto(){}
    
    /// <summary>
    ///Записанные данные об установленных элементах кастомизации
    /// </summary>
    [ProtoMember(1, Name = @"AllElements", DataFormat = DataFormat.Default)]
    public List<SetElementItem_Proto> AllElements
    {
      get { return _AllElements; }
      set { _AllElements = value; }
    }
    /// <summary>
    ///Данные о занятых наборах кастомизации
    /// </summary>
    [ProtoMember(2, Name = @"CustomizeSetItems", DataFormat = DataFormat.Default)]
    public List<CustomizeSetItem_Proto> CustomizeSetItems
    {
      get { return _CustomizeSetItems; }
      set { _CustomizeSetItems = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  

}
