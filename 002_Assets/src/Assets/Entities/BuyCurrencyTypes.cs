/*
 * Indexes currency pack types by proto Id, wrapping each proto in a BuyCurrencyType.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
	public class BuyCurrencyTypes
	{
		public Dictionary<int, BuyCurrencyType> Rows { get; private set; }

		public BuyCurrencyTypes (List<BuyCurrency_Proto> buyCurrencyTypes)
		{
			Rows = new Dictionary<int, BuyCurrencyType>();
			// A null list leaves Rows empty. A duplicate Id makes Dictionary.Add throw.
			if (buyCurrencyTypes != null)
			{
				for (int i = 0; i < buyCurrencyTypes.Count; i++)
				{
					Rows.Add(buyCurrencyTypes[i].Id, new BuyCurrencyType(buyCurrencyTypes[i]));
				}
			}
		}
	}
}
