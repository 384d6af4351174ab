/*
 * Builds a recipe in progress from its proto and links it to its template, a KitchenRecipeType
 * looked up by id in the admin data. The constructor copies the cell items and sorts them by
 * Number. It then splits them into ingredient and element lists by matching each cell's Number to
 * the template's cell types, and derives CalledForHelp from the cells. State can change later
 * through SetState, and TimeToFinish combines the start time with the template's making time.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;


namespace Assets.Entities
{
    public class KitchenRecipeItem : Item
    {
        public KitchenRecipeItem(KitchenRecipeItem_Proto proto)
        {
            Id                      = proto.Id;
            StartTimeForMaking      = proto.StartTimeForMaking;
            State                   = proto.State;


            RewardForHelp = new List<Requirement>();
            for (int i = 0; i < proto.RewardForHelp.Count; i++)
            {
                RewardForHelp.Add(new Requirement(proto.RewardForHelp[i]));
            }
            KitchenRecipeType kitchenRecipeType;
            // On a miss the lookup leaves the local null, so KitchenRecipeType stays null and the
            // split below yields two empty lists.
            if (!MonoSingleton<Toolbox>.Instance.AdminData.KitchenRecipeTypes.Rows.TryGetValue(proto.Type, out kitchenRecipeType))
            {
                SystemInformationController.Debug("Couldn't find KitchenRecipeType of Id: " + proto.Type);
            }
            _kitchenRecipeType = kitchenRecipeType;

            CellItems = new List<KitchenRecipeCellItem>();
            IngredientCells = new List<KitchenRecipeCellItem>();
            ElementCells = new List<KitchenRecipeCellItem>();
            if (proto.CellItems != null)
            {
                for (int i = 0; i < proto.CellItems.Count; i++)
                {
                    CellItems.Add(new KitchenRecipeCellItem(proto.CellItems[i]));
                }
            }

            // Sort
            if (CellItems.Count > 0)
            {
                // Exchange sort into ascending Number: on each pass i, any later cell with a
                // smaller Number is swapped into place i. With numbers 3,1,2, pass 0 gives 1,3,2
                // and pass 1 gives 1,2,3. The ingredient and element lists built below inherit
                // this order.
                KitchenRecipeCellItem tmp = CellItems[0];
                for (int i = 0; i < CellItems.Count; i++)
                {
                    for (int j = i + 1; j < CellItems.Count; j++)
                    {
                        if (CellItems[i].Number > CellItems[j].Number)
                        {
                            tmp = CellItems[i];
                            CellItems[i] = CellItems[j];
                            CellItems[j] = tmp;
                        }
                    }
                }
            }


            if (CellItems.Count > 0)
            {
                for (int i = 0; i < CellItems.Count; i++)
                {

                    // A cell goes to IngredientCells if the matching cell type's Toll is a
                    // KITCHEN_DISH_INGREDIENT resource, and to ElementCells otherwise. A cell
                    // whose Number has no cell type lands in neither list, and a cell matching
                    // several cell types is added once per match.
                    for (int j = 0; KitchenRecipeType != null && j < KitchenRecipeType.CellTypes.Count; j++)
                    {
                        if (CellItems[i].Number == KitchenRecipeType.CellTypes[j].Number)
                        {
                            if (KitchenRecipeType.CellTypes[j].Toll.ResourceType.GenesisType == ResourceSubtypes.KITCHEN_DISH_INGREDIENT)
                            {
                                IngredientCells.Add(CellItems[i]);
                            }
                            else
                            {
                                ElementCells.Add(CellItems[i]);
                            }
                        }
                    }
                }
            }

            // The item counts as having called for help as soon as any one cell has, and the loop
            // stops at the first such cell.
            for (var i = 0; i < CellItems.Count; i++)
            {
                if (CellItems[i].CalledForHelp)
                {
                    _calledForHelp = true;
                    break;
                }
            }
        }
        private KitchenRecipeType _kitchenRecipeType;
        public long Id { get; private set; }
        public int StartTimeForMaking { get; private set; }
        public List<KitchenRecipeCellItem> CellItems { get; private set; }
        public KitchenRecipeType KitchenRecipeType { get { return _kitchenRecipeType; } }
        private bool _calledForHelp;
        public bool CalledForHelp { get { return _calledForHelp; } }
        public List<Requirement> RewardForHelp { get; private set; }
        public Common.StructureState State { get; private set; }
        public List<KitchenRecipeCellItem> IngredientCells { get;  private set; }
        public List<KitchenRecipeCellItem> ElementCells { get; private set; }

        /// <summary>
        /// State is the only value that can change after construction.
        /// </summary>
        public void SetState(Common.StructureState state)
        {
            State = state;
        }

        /// <summary>
        /// Needs the template lookup to have succeeded. The making time comes from the template's
        /// difficulty and is -1 when that difficulty has no configured time.
        /// </summary>
        public int TimeToFinish
        {
            get { return TimeUtils.CalculateTimeToFinish(StartTimeForMaking, _kitchenRecipeType.TimeForMaking); }
        }

    }
}
