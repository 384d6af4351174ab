/*
 * Table of all location point types keyed by id, built from their protos, with a reverse lookup
 * from a drop element to the point types whose drop tables contain it.
 */
using System.Collections.Generic;
using Assets.Common;
using System.Linq;

namespace Assets.Entities
{
	public class LocationPointTypes 
	{
      #region Constructors
        public LocationPointTypes(List<LocationPointType_Proto> locationPointTypes)
		{
            Rows = new Dictionary<int, LocationPointType>();

            if (locationPointTypes != null)
            {
                for (int i = 0; i < locationPointTypes.Count; i++)
                {
                    Rows.Add(locationPointTypes[i].Id, new LocationPointType(locationPointTypes[i]));
                }
            }
        }
        #endregion

        #region Properties
        public Dictionary<int, LocationPointType> Rows {get; private set;}
        #endregion

        #region PublicMethods
        /// <summary>
        /// Returns null, not an empty list, when the table is empty or no type matches. The break
        /// after a match adds each type at most once, even if several of its drops contain the
        /// element.
        /// </summary>
        public List<LocationPointType> FindLocationPointsByContainingDropElement(RequirementType requirementType, int typeId)
        {
            if (Rows == null || Rows.Count < 1)
            {
                return null;
            }

            List<LocationPointType> result = null;

            foreach (var point in Rows.Values)
            {
                foreach (var drop in point.AwaliableDrop)
                {
                    Requirement req = drop.FindElementWithType(typeId, requirementType);
                    if (req != null)
                    {
                        if (result == null)
                        {
                            result = new List<LocationPointType>(1);
                        }
                        result.Add(point);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses requirement.Element as the type id for the lookup.
        /// </summary>
        public List<LocationPointType> FindLocationPointsByContainingDropElement(Requirement requirement)
        {
            return FindLocationPointsByContainingDropElement(requirement.Type, requirement.Element);
        }
        #endregion
    }
}
