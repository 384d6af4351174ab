/*
 * Holds one chest type read once from its prototype: its id, opening and burning durations, and
 * sprite names for the UI icon and the opened, closed and base looks.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class TarsiChestType : Type
    {
        public TarsiChestType(TarsiChestType_Proto proto)
        {
            Id = proto.Id;
            TimeToOpen = proto.TimeToOpen;
            TimeToBurn = proto.TimeToBurn;
            PrefabForUIName = proto.SpriteForUI;
            SpriteOpened = proto.SpriteOpened;
            SpriteClosed = proto.SpriteClosed;
            SpriteBase = proto.SpriteBase;
        }

        public int Id { get; private set; }
        public int TimeToOpen { get; private set; }
        public int TimeToBurn { get; private set; }
        public string SpriteOpened { get; private set; }
        public string SpriteClosed { get; private set; }
        public string SpriteBase { get; private set; }
    }
}
