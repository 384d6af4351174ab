/*
 * Builds the fixed settings of the roadside shop from its proto. These are the placement shape and
 * zone, the prefabs and sprites, the level gate, the cell prices and counts, the return fee and
 * the advertising timings. RoadsideShopItem reads this one shared instance from admin data for its
 * pricing and cooldowns. Several properties take different names than their proto fields.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;



namespace Assets.Entities
{
    public class RoadsideShopType : Type
    {
        public RoadsideShopType(RoadsideShopType_Proto roadsideShopType)
        {
            // A null proto is replaced by a default one, so every property is still assigned.
            if (roadsideShopType == null)
            {
                roadsideShopType = new RoadsideShopType_Proto();
            }

            Shape = new List<Vector3>();
            for (int i = 0; i < roadsideShopType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(roadsideShopType.Shape[i]));
            }

            // The proto's CostOfReturnItem becomes the fee charged when an item is taken back off
            // sale.
            CostReturnResources = new Requirement(roadsideShopType.CostOfReturnItem);

            Id = roadsideShopType.Id;
            // IncreaseCostOfCell is the per-step amount that RoadsideShopItem.CostCell multiplies.
            CostOneCell = new Requirement(roadsideShopType.IncreaseCostOfCell);
            MaxCountOfCells = roadsideShopType.MaxCountOfCells;
            Name = roadsideShopType.Name;
            PrefabForSceneName = roadsideShopType.PrefabForScene;
            // StartCountOfCells becomes CountFreeCells, the number of cells that CostCell treats
            // as free.
            CountFreeCells = roadsideShopType.StartCountOfCells;
            ComingSoonLocalizationKey = roadsideShopType.ComingSoonLocalizationKey;
            PrefabForComingSoonDialog = roadsideShopType.PrefabForComingSoonDialog;
            LevelAvaliable = roadsideShopType.LevelAvaliable;

            SpriteForWorldMap = roadsideShopType.SpriteForWorldMap;
            ZoneToPlaceId = roadsideShopType.ZoneToPlace;
            TimeToAdvertise = roadsideShopType.TimeToAdvertise;
            TimeBetweenAds = roadsideShopType.TimeBetweenAds;
        }

        #region Properties

        public int Id { get; set; }

        public string ComingSoonLocalizationKey { get; private set; }

        public List<Vector3> Shape { get; set; }

        public string PrefabForSceneName { get; set; }

        public Requirement CostOneCell { get; set; }

        public Requirement CostReturnResources { get; set; }

        public int CountFreeCells { get; set; }

        public string PrefabForComingSoonDialog { get; set; }

        public int LevelAvaliable { get; set; }

        public int MaxCountOfCells { get; set; }

        public string SpriteForWorldMap { get; private set; }

        public int ZoneToPlaceId { get; private set; }

        public int TimeToAdvertise { get; private set; }

        public int TimeBetweenAds { get; private set; }

        #endregion
    }
}
