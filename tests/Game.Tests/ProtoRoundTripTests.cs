using System.IO;
using Assets.Entities;
using Message;
using ProtoBuf;
using Xunit;

namespace Game.Tests
{
    // The framing RPCDispatcher speaks: one Message_Proto carrying a module message as bytes.
    public class ProtoRoundTripTests
    {
        [Fact]
        public void BedPlantMessageSurvivesTheFraming()
        {
            var bed = new BedMessage_Proto { Function = BedFunction.BED_PLANT, Id = 7, Planterable = 3 };
            var inner = new MemoryStream();
            Serializer.Serialize(inner, bed);
            var message = new Message_Proto { Module = MessageModule.BED, QueryId = 5, Data = inner.ToArray() };
            var wire = new MemoryStream();
            Serializer.Serialize(wire, message);

            wire.Position = 0;
            var read = Serializer.Deserialize<Message_Proto>(wire);
            var readBed = Serializer.Deserialize<BedMessage_Proto>(new MemoryStream(read.Data));

            Assert.Equal(MessageModule.BED, read.Module);
            Assert.Equal(5UL, read.QueryId);
            Assert.Equal(BedFunction.BED_PLANT, readBed.Function);
            Assert.Equal(7, readBed.Id);
            Assert.Equal(3, readBed.Planterable);
        }
    }
}
