// Stand-in for the game server: the CEREMONY answers. A restoring sped up is done now; a restored
// pavilion gets its first table with guests (Data/ceremony_table.json, a slot helped by the
// neighbour); a table opened, served out or given other guests gets new guests (new ids, no help
// yet): that table again, of the type asked, under its type's id. A table's drinking sped up comes
// back as the table last handed out for its type, its drinking done (its reward to collect). A
// thank-you letter comes back as its slot, thanked.
using System.Collections.Generic;
using System.IO;
using Assets.Entities;
using Message;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        /// <summary>
        /// The table last handed out for each table type.
        /// </summary>
        private readonly Dictionary<int, CeremonyTableItem_Proto> _ceremonyTables = new Dictionary<int, CeremonyTableItem_Proto>();

        private void AnswerCeremony(CeremonyMessage_Proto message, Message_Proto answer)
        {
            switch (message.Function)
            {
                case CeremonyFunction.CEREMONY_ACCELERATE_RESTORE:
                    answer.Time = Now() - _server.AdminData.CeremonyType.TimeForRestore;
                    break;
                case CeremonyFunction.CEREMONY_COMPLETE_RESTORE:
                    message.Table = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json")));
                    _ceremonyTables[message.Table.TypeId] = message.Table;
                    break;
                case CeremonyFunction.CEREMONY_OPEN_TABLE:
                case CeremonyFunction.CEREMONY_CHANGE_GUESTS_ON_TABLE:
                case CeremonyFunction.CEREMONY_COLLECT_REWARD_ON_TABLE:
                    message.Table = TableWithNewGuests(message.Id);
                    break;
                case CeremonyFunction.CEREMONY_ACCELERATE_CONSUMPTION:
                    message.Table = _ceremonyTables.ContainsKey(message.Id) ? _ceremonyTables[message.Id] : TableWithNewGuests(message.Id);
                    message.Table.State = CeremonyTableState.WAITING_TO_COLLECT_REWARD;
                    break;
                case CeremonyFunction.CEREMONY_THANK_LETTER:
                    message.TollSlot = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json"))).Toll.Find(x => x.Id == message.SlotId);
                    message.TollSlot.ThankLetterSended = true;
                    break;
            }
        }

        private CeremonyTableItem_Proto TableWithNewGuests(int tableTypeId)
        {
            CeremonyTableItem_Proto table = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json")));
            table.TypeId = tableTypeId;
            table.Id = tableTypeId;
            table.Guests.ForEach(g => g.Id = _server.NextId());
            table.Toll.ForEach(x => x.Helper = null);
            _ceremonyTables[tableTypeId] = table;
            return table;
        }
    }
}
