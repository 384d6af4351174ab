/*
 * Keeps the admin table of tea types keyed by proto Id and offers linear lookups over it in
 * dictionary order. The lookups count the types of one subtype, find the type whose main produced
 * resource is a given resource, and find the first type whose chip list holds a given chip type
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    /// <summary>
    /// Класс, хранящий в себе чай
    /// </summary>
    public class TeaTypes
    {

        public Dictionary<int, TeaType> Rows
        {
            get;
            private set;
        }

        public TeaTypes(List<TeaType_Proto> teaTypes)
        {
            Rows = new Dictionary<Int32, TeaType>();
            if (teaTypes != null)
            {
                for (Int32 i = 0; i < teaTypes.Count; i++)
                {
                    Rows.Add(teaTypes[i].Id, new TeaType(teaTypes[i]));
                }
            }
        }

        public int CountTeaBySortType(TeaSubtype sort)
        {
            int result = 0;
            for (int i = 0; i < Rows.Count; i++)
            {
                if (Rows.ElementAt(i).Value.TeaSubtype == sort)
                {
                    result++;
                }
            }
            return result;

        }

        public TeaType FindTeaTypeByResource(ResourceType teaResource)
        {
            for(int i = 0; i < Rows.Count; i++)
            {
                TeaType type = Rows.ElementAt(i).Value;
                // Compares the ResourceType of whatever ProducingTea.FindMainResource returns, and
                // returns the first match.
                if(type.ProducingTea.FindMainResource().ResourceType == teaResource)
                {
                    return type;
                }
            }
            return null;
        }

        public TeaType FindTeaTypeByTeaChipTypeId(Int32 teaChipTypeId)
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                TeaType type = Rows.ElementAt(i).Value;
                // When several types share a chip id, only the first in dictionary order is
                // returned; the result is null when none matches.
                if (type.TeaChipsId.Contains(teaChipTypeId))
                {
                    return type;
                }
            }
            return null;
        }
    }
}
