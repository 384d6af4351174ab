/*
 * Wraps a single required SceneType_Proto as a protobuf-net message under field 1.
 */
using ProtoBuf;
using System;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StaticData_Proto")]
    public class StaticData_Proto : IExtensible
    {
        
        private SceneType_Proto _SceneType;
        
        private IExtension extensionObject;
        
        public StaticData_Proto()
        {
        }
        
        /// <summary>
        /// Required nested message, written on every serialization; the empty constructor leaves it
        /// null until assigned.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="SceneType", DataFormat=DataFormat.Default)]
        public SceneType_Proto SceneType
        {
            get
            {
                return this._SceneType;
            }
            set
            {
                this._SceneType = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
