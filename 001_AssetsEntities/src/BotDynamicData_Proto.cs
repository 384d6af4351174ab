/*
 * Declares a protobuf-net contract holding two lists, plant items and roadside shop cells, which
 * start empty and are filled in wire order on read. There are no scalar fields, so an instance
 * with both lists empty writes no field data apart from any preserved unknown tags.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BotDynamicData_Proto")]
    [Serializable]
    public partial class BotDynamicData_Proto : IExtensible
    {
        [ProtoMember(1, Name = "Plants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlantItem_Proto> Plants
        {
            get { return _Plants; }
            set { _Plants = value; }
        }
        private List<PlantItem_Proto> _Plants = new List<PlantItem_Proto>();
        
        
        [ProtoMember(2, Name = "RoadsideShopCells", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RoadsideShopCell_Proto> RoadsideShopCells
        {
            get { return _RoadsideShopCells; }
            set { _RoadsideShopCells = value; }
        }
        private List<RoadsideShopCell_Proto> _RoadsideShopCells = new List<RoadsideShopCell_Proto>();
        
        /// <summary>
        /// Keeps tags not declared above so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
