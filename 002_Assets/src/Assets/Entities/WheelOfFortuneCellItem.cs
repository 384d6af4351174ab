/*
 * Builds a runtime wheel cell from its proto. The cell type is looked up in the admin table by
 * key, so an unknown type key throws KeyNotFoundException, and the reward proto is wrapped in a
 * Requirement.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class WheelOfFortuneCellItem : Item
    {
        public WheelOfFortuneCellItem(WheelOfFortuneCellItem_Proto cellItem)
        {
            Id = cellItem.Id;
            CellType = Toolbox.Instance.AdminData.WheelOfFortuneCellTypes.Rows[cellItem.Type];
            Reward = new Requirement(cellItem.RewardForSelect);
        }

        public int Id
        {
            get;
            private set;
        }
        public WheelOfFortuneCellType CellType
        {
            get;
            private set;
        }
        public Requirement Reward
        {
            get;
            set;
        }
    }
}
