/*
 * Describes one kind of wheel cell from admin data and can roll a new cell of that kind.
 * GenerateItem picks a reward only for the requirement subtype, using two weighted draws: first a
 * Drop by its Chance, then a DropElement inside that drop by its Chance. The result is a proto
 * that carries the type id and the chosen reward, ready to be turned into a
 * WheelOfFortuneCellItem.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class WheelOfFortuneCellType : Type
    {

        public WheelOfFortuneCellType(WheelOfFortuneCellType_Proto cellType)
        {
            Id = cellType.Id;
            Subtype = cellType.Subtype;
            Drop = new List<Drop>();
            for (int i = 0; i < cellType.Drop.Count; i++)
            {
                Drop.Add(new Drop(cellType.Drop[i]));
            }
        }

        public int Id
        {
            get;
            private set;
        }
        public WheelOfFortuneCellSubtype Subtype
        {
            get;
            private set;
        }
        public List<Drop> Drop
        {
            get;
            private set;
        }

        /// <summary>
        /// Any other subtype returns a cell whose RewardForSelect is null.
        /// </summary>
        public WheelOfFortuneCellItem_Proto GenerateItem(int id = 0)
        {
            Requirement reward = null;
            if (Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_REQUIREMENT)
            {
                double dropTotalChance = 0;
                for (int i = 0; i < Drop.Count; i++)
                {
                    dropTotalChance += Drop[i].Chance;
                }
                Drop selectedDrop = null;
                // The float Random.Range includes both ends. With no drops the total is 0, no drop
                // gets selected, and the reward stays null.
                float randomDrop = UnityEngine.Random.Range(0, (float)dropTotalChance);
                float trackOfPossibilities = 0;
                for (int i = 0; i < Drop.Count; i++)
                {
                    // Each entry whose cumulative start is at or below the roll is taken, so the
                    // last such entry wins. Example: with chances 1 and 3 and a roll of 2.5, the
                    // first entry starts at 0 and is taken, then the second starts at 1 and
                    // replaces it. A roll of 0.5 keeps the first entry.
                    if ((randomDrop >= trackOfPossibilities) && (trackOfPossibilities < trackOfPossibilities + Drop[i].Chance))
                    {
                        selectedDrop = Drop[i];
                    }
                    trackOfPossibilities += (float)Drop[i].Chance;
                }
                if (selectedDrop != null)
                {
                    dropTotalChance = 0;
                    for (int i = 0; i < selectedDrop.Elements.Count; i++)
                    {
                        dropTotalChance += selectedDrop.Elements[i].Chance;
                    }
                    // The same cumulative draw is repeated over the chosen drop's elements, and
                    // the winning element becomes the reward.
                    randomDrop = UnityEngine.Random.Range(0, (float)dropTotalChance);
                    trackOfPossibilities = 0;
                    for (int i = 0; i < selectedDrop.Elements.Count; i++)
                    {
                        DropElement element = selectedDrop.Elements[i];
                        if ((randomDrop >= trackOfPossibilities) && (trackOfPossibilities < trackOfPossibilities + element.Chance))
                        {
                            reward = element.Element;
                        }
                        trackOfPossibilities += (float)element.Chance;
                    }
                }

            }
            return new WheelOfFortuneCellItem_Proto { Id = id, Type = Id, RewardForSelect = reward != null ? reward.ToProto() : null };
        }
    }
}
