// Stand-in for the game server: the CEREMONY answers. A restoring sped up is done now; a restored
// pavilion gets its first table with guests (Data/ceremony_table.json, a slot helped by the
// neighbour); a table opened, served out, sped up or given other guests gets new guests (new ids,
// no help yet): that table again, of the type asked, under its type's id. A thank-you letter comes
// back as its slot, thanked.
using System.IO;
using Assets.Entities;
using Message;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerCeremony(CeremonyMessage_Proto message, Message_Proto answer)
        {
            switch (message.Function)
            {
                case CeremonyFunction.CEREMONY_ACCELERATE_RESTORE:
                    answer.Time = Now() - _server.AdminData.CeremonyType.TimeForRestore;
                    break;
                case CeremonyFunction.CEREMONY_COMPLETE_RESTORE:
                    message.Table = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json")));
                    break;
                case CeremonyFunction.CEREMONY_OPEN_TABLE:
                case CeremonyFunction.CEREMONY_CHANGE_GUESTS_ON_TABLE:
                case CeremonyFunction.CEREMONY_COLLECT_REWARD_ON_TABLE:
                case CeremonyFunction.CEREMONY_ACCELERATE_CONSUMPTION:
                    message.Table = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json")));
                    message.Table.TypeId = message.Id;
                    message.Table.Id = message.Id;
                    message.Table.Guests.ForEach(g => g.Id = _server.NextId());
                    message.Table.Toll.ForEach(x => x.Helper = null);
                    break;
                case CeremonyFunction.CEREMONY_THANK_LETTER:
                    message.TollSlot = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json"))).Toll.Find(x => x.Id == message.SlotId);
                    message.TollSlot.ThankLetterSended = true;
                    break;
            }
        }
    }
}
