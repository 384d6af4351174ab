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
  /// Общие данные по уровню заказов
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderTreeType_Proto")]
  public class OrderTreeType_Proto : IExtensible
  {
    private int _Id;
    private int _LevelForAvailable;
    private string _Name = "";
    private List<Vector3_Proto> _Shape = new List<Vector3_Proto>();
    private List<CountAtLevel_Proto> _IncreaseCountOfOrderCellsAtLevels = new List<CountAtLevel_Proto>();
    private string _PrefabForScene = "";
    private string _SpriteForWorldMap = "";
    private List<string> _OrderPhrases = new List<string>();
    private int _ZoneToPlace = (int)0;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderTreeType_Proto(){}
    
    /// <summary>
    ///Идентификатор уровня заказов
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Название уровня заказов
    /// </summary>
    [DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    /// <summary>
    ///Смещения ячеек от корневой
    /// </summary>
    [ProtoMember(3, Name = @"Shape", DataFormat = DataFormat.Default)]
    public List<Vector3_Proto> Shape
    {
      get { return _Shape; }
      set { _Shape = value; }
    }
    /// <summary>
    ///Уровень, с которого доступен заказ
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"LevelForAvailable", DataFormat = DataFormat.TwosComplement)]
    public int LevelForAvailable
    {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }
    /// <summary>
    ///Количество дополнительных ячеек заказов в дереве при переходе на следующие уровни
    /// </summary>
    [ProtoMember(5, Name = @"IncreaseCountOfOrderCellsAtLevels", DataFormat = DataFormat.Default)]
    public List<CountAtLevel_Proto> IncreaseCountOfOrderCellsAtLevels
    {
      get { return _IncreaseCountOfOrderCellsAtLevels; }
      set { _IncreaseCountOfOrderCellsAtLevels = value; }
    }
    /// <summary>
    ///Префаб для рендеринга сцены
    /// </summary>
    [DefaultValue("")]
    [ProtoMember(6, IsRequired = false, Name = @"PrefabForScene", DataFormat = DataFormat.Default)]
    public string PrefabForScene
    {
      get { return _PrefabForScene; }
      set { _PrefabForScene = value; }
    }
    /// <summary>
    ///Название спрайта для карты мира
    /// </summary>
    [DefaultValue("")]
    [ProtoMember(7, IsRequired = false, Name = @"SpriteForWorldMap", DataFormat = DataFormat.Default)]
    public string SpriteForWorldMap
    {
      get { return _SpriteForWorldMap; }
      set { _SpriteForWorldMap = value; }
    }
    /// <summary>
    ///Фразы, за которые отвечает уровень дерева заказов
    /// </summary>
    [ProtoMember(8, Name = @"OrderPhrases", DataFormat = DataFormat.Default)]
    public List<string> OrderPhrases
    {
      get { return _OrderPhrases; }
      set { _OrderPhrases = value; }
    }
    /// <summary>
    ///Номер зоны, в которой расположено дерево заказов
    /// </summary>
    [ProtoMember(9, IsRequired = false, Name = @"ZoneToPlace", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue((int)0)]
    public int ZoneToPlace
    {
      get { return _ZoneToPlace; }
      set { _ZoneToPlace = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Данные о ячейке дерева заказов
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderTreeCellType_Proto")]
  public class OrderTreeCellType_Proto : IExtensible
  {
    private int _Id;
    private List<OrderSubtype> _AvailableOrderSubTypes = new List<OrderSubtype>();
    private int _TimeForRecovery = (int)0;
    private int _TimeForRecoveryGivenByAds = (int)0;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderTreeCellType_Proto(){}
    
    /// <summary>
    ///Идентификатор отрисовываемого элемента на ячейке заказа
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Идентификаторы доступных подвидов заказов
    /// </summary>
    [ProtoMember(2, Name = @"AvailableOrderSubTypes", DataFormat = DataFormat.TwosComplement)]
    public List<OrderSubtype> AvailableOrderSubTypes
    {
      get { return _AvailableOrderSubTypes; }
      set { _AvailableOrderSubTypes = value; }
    }
    /// <summary>
    ///Время восстановления приготовления заказа
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(3, IsRequired = false, Name = @"TimeForRecovery", DataFormat = DataFormat.TwosComplement)]
    public int TimeForRecovery
    {
      get { return _TimeForRecovery; }
      set { _TimeForRecovery = value; }
    }
    /// <summary>
    ///Время восстановления приготовления заказа с учетом просмотра рекламы
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(4, IsRequired = false, Name = @"TimeForRecoveryGivenByAds", DataFormat = DataFormat.TwosComplement)]
    public int TimeForRecoveryGivenByAds
    {
      get { return _TimeForRecoveryGivenByAds; }
      set { _TimeForRecoveryGivenByAds = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Данные о заказе
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderType_Proto")]
  public class OrderType_Proto : IExtensible
  {
    private int _Id;
    private List<ChanceAtLevel_Proto> _ChanceAtLevels = new List<ChanceAtLevel_Proto>();
    private List<Drop_Proto> _Drop = new List<Drop_Proto>();
    private OrderSubtype _Subtype;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderType_Proto(){}
    
    /// <summary>
    ///Идетификатор заказа
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Подвид заказа
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"Subtype", DataFormat = DataFormat.TwosComplement)]
    public OrderSubtype Subtype
    {
      get { return _Subtype; }
      set { _Subtype = value; }
    }
    /// <summary>
    ///Шанс появления заказа в зависимости от текущего уровня заказов
    /// </summary>
    [ProtoMember(3, Name = @"ChanceAtLevels", DataFormat = DataFormat.Default)]
    public List<ChanceAtLevel_Proto> ChanceAtLevels
    {
      get { return _ChanceAtLevels; }
      set { _ChanceAtLevels = value; }
    }
    /// <summary>
    ///Элементы, которые могут выпасть из ячеек при выполнении данного заказа
    /// </summary>
    [ProtoMember(4, Name = @"Drop", DataFormat = DataFormat.Default)]
    public List<Drop_Proto> Drop
    {
      get { return _Drop; }
      set { _Drop = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Записанные данные о элементе дерева заказов
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderTreeItem_Proto")]
  public class OrderTreeItem_Proto : IExtensible
  {
    private int _Id;
    private int _Type;
    private Vector3_Proto _Position;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderTreeItem_Proto(){}
    
    /// <summary>
    ///Идентификатор элемента
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Номер зоны, в которой находится элемент
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    ///Координаты в игровом пространстве
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = DataFormat.Default)]
    public Vector3_Proto Position
    {
      get { return _Position; }
      set { _Position = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Записанные данные о ячейке дерева заказов
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderTreeCellItem_Proto")]
  public class OrderTreeCellItem_Proto : IExtensible
  {
    private int _Id;
    private int _Type;
    private int _StartTimeForRecovery = (int)-1;
    private int _Order = (int)0;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderTreeCellItem_Proto(){}
    
    /// <summary>
    ///Идентификатор ячейки
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Тип отображаемого элемента на ячейке. Например, купленный, недоступный или доступный
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    ///Время начала восстановления заказов на ячейке
    /// </summary>
    [DefaultValue((int)-1)]
    [ProtoMember(3, IsRequired = false, Name = @"StartTimeForRecovery", DataFormat = DataFormat.TwosComplement)]
    public int StartTimeForRecovery
    {
      get { return _StartTimeForRecovery; }
      set { _StartTimeForRecovery = value; }
    }
    /// <summary>
    ///Порядковый номер заказа, сделанный в течение сессии с начала запуска игры
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(4, IsRequired = false, Name = @"Order", DataFormat = DataFormat.TwosComplement)]
    public int Order
    {
      get { return _Order; }
      set { _Order = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Свойства заказа
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderItem_Proto")]
  public class OrderItem_Proto : IExtensible
  {
    private int _Id;
    private int _Type;
    private int _Character;
    private List<Requirement_Proto> _TollForPerformance = new List<Requirement_Proto>();
    private List<Requirement_Proto> _RewardForPerformance = new List<Requirement_Proto>();
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderItem_Proto(){}
    
    /// <summary>
    ///Идетификатор заказа
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Тип заказа
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    /// <summary>
    ///Идентификатор персонажа, для которого создается заказ
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"Character", DataFormat = DataFormat.TwosComplement)]
    public int Character
    {
      get { return _Character; }
      set { _Character = value; }
    }
    /// <summary>
    ///Плата за выполнение заказа с учетом заранее оплаченных ресурсов, если достаточно времени для приготовления
    /// </summary>
    [ProtoMember(4, Name = @"TollForPerformance", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> TollForPerformance
    {
      get { return _TollForPerformance; }
      set { _TollForPerformance = value; }
    }
    /// <summary>
    ///Полная награда за выполнение заказа
    /// </summary>
    [ProtoMember(5, Name = @"RewardForPerformance", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> RewardForPerformance
    {
      get { return _RewardForPerformance; }
      set { _RewardForPerformance = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Класс общения между сервером и клиентом
  /// </summary>
  [Serializable, ProtoContract(Name = @"OrderMessage_Proto")]
  public class OrderMessage_Proto : IExtensible
  {
    private OrderFunction _Function;
    private int _Id = (int)0;
    private OrderItem_Proto _Order = null;
    private int _Cell = (int)0;
    private OrderError _Error = OrderError.ORDER_MISSING_DATA;
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public OrderMessage_Proto(){}
    
    /// <summary>
    ///Вид сервисной функции
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = DataFormat.TwosComplement)]
    public OrderFunction Function
    {
      get { return _Function; }
      set { _Function = value; }
    }
    /// <summary>
    ///Идентификатор заказа
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    ///Заказ
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(3, IsRequired = false, Name = @"Order", DataFormat = DataFormat.Default)]
    public OrderItem_Proto Order
    {
      get { return _Order; }
      set { _Order = value; }
    }
    /// <summary>
    ///Ячейка, на которой происходит заказ
    /// </summary>
    [DefaultValue((int)0)]
    [ProtoMember(4, IsRequired = false, Name = @"Cell", DataFormat = DataFormat.TwosComplement)]
    public int Cell
    {
      get { return _Cell; }
      set { _Cell = value; }
    }
    /// <summary>
    ///Код ошибки при выполнении операции
    /// </summary>
    [DefaultValue(OrderError.ORDER_MISSING_DATA)]
    [ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = DataFormat.TwosComplement)]
    public OrderError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
  
    IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  

}
