/*
 * Holds one row of kitchen bonus quest configuration. Each field is copied from the proto at
 * construction and is read-only afterwards; QuestIcon takes the proto's PrefabForUI value.
 */
namespace Assets.Entities
{
    public class KitchenBonusQuestType
    {
        public KitchenBonusQuestType(KitchenBonusQuestType_Proto proto)
        {
            Id = proto.Id;
            TotalPoints = proto.TotalPoints;
            Type = proto.Type;
            QuestIcon = proto.PrefabForUI;
            Description = proto.Description;
        }

        public int Id { get; private set; }

        public int TotalPoints { get; private set; }

        public KitchenBonusQuest Type {get; private set;}

        public string QuestIcon {get; private set;}

        public string Description {get; private set;}

        
    }
}
