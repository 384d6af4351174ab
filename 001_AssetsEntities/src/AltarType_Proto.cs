/*
 * Declares the protobuf-net contract for an altar type definition. It holds a name and shape, an
 * unlock level, restore toll, time and reward, and per-level capacities. It also holds a block of
 * minigame settings: cell cost and drop, chest count and order queue, pointer and obstacle types,
 * extra-energy costs, an advertisement energy reward, prefab names, a zone and optional generation
 * data. Nothing here computes or checks values; the class only fixes which tag each value travels
 * under and whether that tag must be present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"AltarType_Proto")]
    [Serializable]
    public partial class AltarType_Proto : IExtensible
    {
        /// <summary>
        /// Name has no initializer, so a new instance holds null until it is assigned or read,
        /// unlike the optional strings below that start as "".
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Name;
        
        
        /// <summary>
        /// A repeated list of points that starts empty. Elements keep their wire order, so the list
        /// reads back in the order it was written.
        /// </summary>
        [ProtoMember(2, Name = "Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }
        private List<global::Assets.Common.Vector3_Proto> _Shape = new List<global::Assets.Common.Vector3_Proto>();
        
        
        /// <summary>
        /// Required int, written even when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "LevelForAvaliable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelForAvaliable
        {
            get { return _LevelForAvaliable; }
            set { _LevelForAvaliable = value; }
        }
        private int _LevelForAvaliable;
        
        
        /// <summary>
        /// TollForRestore and RewardForRestore (tag 6) share the Requirement_Proto element type but
        /// use separate tags. Swapping their numbers would swap their meaning for existing data.
        /// </summary>
        [ProtoMember(4, Name = "TollForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> TollForRestore
        {
            get { return _TollForRestore; }
            set { _TollForRestore = value; }
        }
        private List<Requirement_Proto> _TollForRestore = new List<Requirement_Proto>();
        
        
        /// <summary>
        /// A required int written even when 0. This class states no unit for it.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = "TimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get { return _TimeForRestore; }
            set { _TimeForRestore = value; }
        }
        private int _TimeForRestore;
        
        
        [ProtoMember(6, Name = "RewardForRestore", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> RewardForRestore
        {
            get { return _RewardForRestore; }
            set { _RewardForRestore = value; }
        }
        private List<Requirement_Proto> _RewardForRestore = new List<Requirement_Proto>();
        
        
        /// <summary>
        /// Tags skip from 7 to 13 here, and later also skip 21, 22, 25, 26 and 29. Undeclared tags
        /// in incoming data go to the extension object instead of being dropped.
        /// </summary>
        [ProtoMember(7, Name = "CapacitiesAtLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarCapacityAtLevel_Proto> CapacitiesAtLevels
        {
            get { return _CapacitiesAtLevels; }
            set { _CapacitiesAtLevels = value; }
        }
        private List<AltarCapacityAtLevel_Proto> _CapacitiesAtLevels = new List<AltarCapacityAtLevel_Proto>();
        
        
        /// <summary>
        /// Required double, written even when 0.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name = "MinigameCellOpenCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double MinigameCellOpenCost
        {
            get { return _MinigameCellOpenCost; }
            set { _MinigameCellOpenCost = value; }
        }
        private double _MinigameCellOpenCost;
        
        
        /// <summary>
        /// Required int. This class does not check it against the length of
        /// MinigameOrderChestTypesQueue or any other list.
        /// </summary>
        [ProtoMember(14, IsRequired = true, Name = "MinigameChestsCountToGenerate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MinigameChestsCountToGenerate
        {
            get { return _MinigameChestsCountToGenerate; }
            set { _MinigameChestsCountToGenerate = value; }
        }
        private int _MinigameChestsCountToGenerate;
        
        
        /// <summary>
        /// Required reference with no initializer, so a new instance holds null until a Drop_Proto
        /// is assigned or read.
        /// </summary>
        [ProtoMember(15, IsRequired = true, Name = "MinigameCellDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Drop_Proto MinigameCellDrop
        {
            get { return _MinigameCellDrop; }
            set { _MinigameCellDrop = value; }
        }
        private Drop_Proto _MinigameCellDrop;
        
        
        /// <summary>
        /// Repeated ints kept in list order. This class places no limit on the list's length.
        /// </summary>
        [ProtoMember(16, Name = "MinigameOrderChestTypesQueue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MinigameOrderChestTypesQueue
        {
            get { return _MinigameOrderChestTypesQueue; }
            set { _MinigameOrderChestTypesQueue = value; }
        }
        private List<int> _MinigameOrderChestTypesQueue = new List<int>();
        
        
        /// <summary>
        /// PointersTypes, ObstaclesTypes and MinigameAdditionalEnergyCost each start as an empty
        /// list and are filled by appending on read.
        /// </summary>
        [ProtoMember(17, Name = "PointersTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarMinigamePointer_Proto> PointersTypes
        {
            get { return _PointersTypes; }
            set { _PointersTypes = value; }
        }
        private List<AltarMinigamePointer_Proto> _PointersTypes = new List<AltarMinigamePointer_Proto>();
        
        
        [ProtoMember(18, Name = "ObstaclesTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarMinigameObstacle_Proto> ObstaclesTypes
        {
            get { return _ObstaclesTypes; }
            set { _ObstaclesTypes = value; }
        }
        private List<AltarMinigameObstacle_Proto> _ObstaclesTypes = new List<AltarMinigameObstacle_Proto>();
        
        
        [ProtoMember(19, Name = "MinigameAdditionalEnergyCost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarMinigameAdditionalEnergy_Proto> MinigameAdditionalEnergyCost
        {
            get { return _MinigameAdditionalEnergyCost; }
            set { _MinigameAdditionalEnergyCost = value; }
        }
        private List<AltarMinigameAdditionalEnergy_Proto> _MinigameAdditionalEnergyCost = new List<AltarMinigameAdditionalEnergy_Proto>();
        
        
        /// <summary>
        /// Required double, written even when 0.
        /// </summary>
        [ProtoMember(20, IsRequired = true, Name = "AdvertisimentEnergyReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double AdvertisimentEnergyReward
        {
            get { return _AdvertisimentEnergyReward; }
            set { _AdvertisimentEnergyReward = value; }
        }
        private double _AdvertisimentEnergyReward;
        
        
        /// <summary>
        /// PrefabForScene, PrefabForUI and PrefabForComingSoonDialog default to "". Unset ones are
        /// omitted when writing and read back as "" rather than null.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(23, IsRequired = false, Name = "PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }
        private string _PrefabForScene = "";
        
        
        [DefaultValue("")]
        [ProtoMember(24, IsRequired = false, Name = "PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }
        private string _PrefabForUI = "";
        
        
        [DefaultValue("")]
        [ProtoMember(27, IsRequired = false, Name = "PrefabForComingSoonDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PrefabForComingSoonDialog
        {
            get { return _PrefabForComingSoonDialog; }
            set { _PrefabForComingSoonDialog = value; }
        }
        private string _PrefabForComingSoonDialog = "";
        
        
        /// <summary>
        /// A ZoneToPlace of 0 is omitted when writing, so a reader cannot tell an explicit 0 from
        /// an absent tag.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(28, IsRequired = false, Name = "ZoneToPlace", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ZoneToPlace
        {
            get { return _ZoneToPlace; }
            set { _ZoneToPlace = value; }
        }
        private int _ZoneToPlace = default(int);
        
        
        /// <summary>
        /// Optional nested message defaulting to null. It is written only when assigned, and after
        /// reading data without tag 30 it stays null, so it needs a null check before use.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(30, IsRequired = false, Name = "MinigameGenerationData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AltarMinigameGenerationData MinigameGenerationData
        {
            get { return _MinigameGenerationData; }
            set { _MinigameGenerationData = value; }
        }
        private AltarMinigameGenerationData _MinigameGenerationData = null;
        
        /// <summary>
        /// Stores unrecognized tags, including any among the skipped numbers, so re-serializing
        /// keeps them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
