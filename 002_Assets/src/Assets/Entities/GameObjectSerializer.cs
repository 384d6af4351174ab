/*
 * Reads and writes the protobuf messages of the game (server messages, the static scene data)
 * through protobuf-net's type model, which builds each contract from the message classes'
 * attributes.
 */
using System;
using System.IO;
using ProtoBuf.Meta;

namespace Assets.Entities
{
    public class GameObjectSerializer
    {
        private readonly TypeModel _model;

        public GameObjectSerializer()
        {
            _model = RuntimeTypeModel.Default;
        }

        public object Deserialize(Stream source, object value, Type type)
        {
            return _model.Deserialize(source, value, type);
        }

        public void Serialize(Stream destination, object value)
        {
            _model.Serialize(destination, value);
        }
    }
}
