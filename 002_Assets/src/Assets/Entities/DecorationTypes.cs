/*
 * Builds the table of decoration types keyed by id from the server list; a null list gives an
 * empty table, and a repeated id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    /// <summary>
    /// хранит коллекцию типажей для магазинных предметов
    /// </summary>
    public class DecorationTypes
    {
        public Dictionary<int, DecorationType> Rows { get; private set; } 

		public DecorationTypes(List<DecorationType_Proto> StageSceneryTypes)
		{
			this.Rows = new Dictionary<int, DecorationType>();
			if (StageSceneryTypes != null)
			{
				for (int index = 0; index < StageSceneryTypes.Count; index++)
				{
					DecorationType_Proto proto = StageSceneryTypes[index];
					this.Rows.Add(proto.Id, new DecorationType(proto));
				}
			}
		}
    }
}
