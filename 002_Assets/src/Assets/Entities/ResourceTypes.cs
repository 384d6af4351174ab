/*
 * Indexes resource types by Id, built once from the proto list, and offers lookups by level and
 * subtype. Each named getter scans the whole table for the first entry of one subtype and throws
 * when there is none, so the table must hold those subtypes before they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
	public class ResourceTypes
	{
		/// <summary>
		/// A null list yields an empty table; duplicate Ids make Dictionary.Add throw, so the
		/// protos need unique Ids.
		/// </summary>
		public ResourceTypes(List<ResourceType_Proto> resourceTypes)
		{
			Rows = new Dictionary<int, ResourceType>();

			if (resourceTypes == null)
			{
				resourceTypes = new List<ResourceType_Proto>();
			}
			else
			{
				for (int i = 0; i < resourceTypes.Count; i++)
					Rows.Add(resourceTypes[i].Id, new ResourceType(resourceTypes[i]));
			}
		}

		public Dictionary<int, ResourceType> Rows { get; private set; }

        /// <summary>
        /// Returns types unlocked at or below the given level and of exactly the given subtype;
        /// entries keyed 2000 and above are left out whatever their level.
        /// </summary>
        public List<ResourceType> AvailableResourcesAtLevel(int level, ResourceSubtypes subtype)
        {
            var list = new List<ResourceType>();

            for (int j = 0; j < Rows.Count; ++j)
            {
                var pair = Rows.ElementAt(j);
                if (pair.Value.LevelAvaliable <= level && subtype == pair.Value.GenesisType && pair.Key < 2000)
                {
                    list.Add(pair.Value);
                }
            }

            return list;
        }

        public ResourceType CrystallsType
		{
			get
			{
				// FirstOrDefault on a dictionary returns a default pair when nothing matches, and
				// that pair's Value is null, which the check below detects; if several types share
				// the subtype, the first in enumeration order wins.
				var crystalls = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE );
				if (crystalls.Value == null)
					throw new Exception("Resource not found!");
				return crystalls.Value;
			}
		}

		public ResourceType LeafsType
		{
			get
			{
				var leafs = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.TEA_LEAF_RESOURCE );
				if (leafs.Value == null)
					throw new Exception("Resource not found!");
				return leafs.Value;
			}
		}

		public ResourceType CoinsType
		{
			get
			{
				var coins = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.MONEY_RESOURCE );
				if (coins.Value == null)
					throw new Exception("Resource not found!");
				return coins.Value;
			}
		}

		public ResourceType MerchantScoreType
		{
			get
			{
				var mercherntingPoints = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.MERCHANT_SCORE );
				if (mercherntingPoints.Value == null)
					throw new Exception("Resource not found!");
				return mercherntingPoints.Value;
			}
		}

		public ResourceType ExpirienceType
		{
			get
			{
				var experiencePoints = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.EXPERIENCE_RESOURCE );
				if (experiencePoints.Value == null)
					throw new Exception("Resource not found!");
				return experiencePoints.Value;
			}
		}

		public ResourceType TeaFarmType
		{
			get
			{
				var teaFarmType = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.TEA_FARM_SCORE_RESOURCE );
				if (teaFarmType.Value == null)
					throw new Exception("Resource not found!");
				return teaFarmType.Value;
			}
		}

		public ResourceType ElementOfFireType
		{
			get
			{
				var elementOfFire = Rows.FirstOrDefault( elem => elem.Value.GenesisType == ResourceSubtypes.ELEMENT_OF_FIRE_RESOURCE );
				if (elementOfFire.Value == null)
					throw new Exception("Resource not found!");
				return elementOfFire.Value;
			}
		}

	}
}
