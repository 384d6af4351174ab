/*
 * Holds the shared definition of one kind of tea house, copied field by field from a
 * TeaHouseType_Proto; a null proto is replaced by a default one. List fields are rebuilt as new
 * lists, so each item in them becomes a Vector3 or Requirement. Each TeaHouseItem looks this
 * definition up by key and reads its cell limits, cell price, restore time, restore toll and
 * reward, and level requirement from it.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
	public class TeaHouseType : Type
	{
		public TeaHouseType(TeaHouseType_Proto teaHouseType)
		{
			if (teaHouseType == null)
				teaHouseType = new TeaHouseType_Proto();
			
			this.Shape = new List<Vector3>();

			for (int i = 0; i < teaHouseType.Shape.Count; i++)
			{
				this.Shape.Add(new Vector3(teaHouseType.Shape[i]));
			}

			ComingSoonLocalizationKey = teaHouseType.ComingSoonLocalization;
			
			this.Name = teaHouseType.Name;

			this.Id = teaHouseType.Id;
			
			// TeaHouseItem uses only the Count of this requirement, as the per-cell multiplier in
			// BuyAdditionalCellCost.
			this.IncreaseCostOfCell = new Requirement(teaHouseType.IncreaseCostOfCell);
			
			this.LevelAvaliable = teaHouseType.LevelForAvailable;
			
			this.MaxProducingCellsCount = teaHouseType.MaxCountOfCells;
			
			this.PrefabForSceneName = teaHouseType.PrefabForScene;

			this.SpriteForWorldMap = teaHouseType.SpriteForWorldMap;
			this.ComingSoonSprite = teaHouseType.ComingSoonSprite;
			
			this.RewardForRestore = new List<Requirement>();
			for (int i = 0; i < teaHouseType.RewardForRestore.Count; i++)
			{
				RewardForRestore.Add(new Requirement(teaHouseType.RewardForRestore[i]));
			}
			
			// The number of cells a house starts with; it is the baseline that
			// BuyAdditionalCellCost subtracts from the owned cell count.
			this.StartCountOfCells = teaHouseType.StartCountOfCells;
			
			this.TeaTypeIds = new List<int>();
			for (int i = 0; i < teaHouseType.Teas.Count; i++)
			{
				TeaTypeIds.Add(teaHouseType.Teas[i]);
			}
			
			// Combined with a house's StartTimeForRestore through TimeUtils.CalculateTimeToFinish
			// to get the remaining restore time.
			this.RestoreTime = teaHouseType.TimeForRestore;
			
			this.TollForRestore = new List<Requirement>();
			for (int i = 0; i < teaHouseType.TollForRestore.Count; i++)
			{
				TollForRestore.Add(new Requirement(teaHouseType.TollForRestore[i]));
			}
			
			this.ZoneToPlaceId = teaHouseType.ZoneToPlace;
		}
		
		public string ComingSoonLocalizationKey
		{ 
			get; 
			private set; 
		}
		
		public List<Vector3> Shape
		{ 
			get; 
			private set; 
		}
		
		public int LevelAvaliable
		{ 
			get; 
			private set; 
		}

		public string PrefabForSceneName
		{
			get;
			private set;
		}

		public int RestoreTime
		{ 
			get; 
			private set; 
		}

		public int MaxProducingCellsCount
		{ 
			get; 
			private set; 
		}
		
		public int Id
		{ 
			get; 
			private set; 
		}

		public Requirement IncreaseCostOfCell
		{ 
			get; 
			private set; 
		}

		public List<Requirement> RewardForRestore
		{ 
			get; 
			private set; 
		}

		public int StartCountOfCells
		{ 
			get; 
			private set; 
		}

		public List<int> TeaTypeIds 
		{
			get; 
			private set; 
		}

		public List<Requirement> TollForRestore
		{ 
			get; 
			private set; 
		}

		public string SpriteForWorldMap
		{ 
			get; 
			private set; 
		}
		
		public string ComingSoonSprite
		{ 
			get; 
			private set; 
		}

		public int ZoneToPlaceId
		{
			get; 
			private set; 
		}
	}
}
