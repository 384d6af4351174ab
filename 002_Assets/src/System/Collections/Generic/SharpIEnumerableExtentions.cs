/*
 * List and dictionary helpers: an emptiness check, and debug strings that give the count first and
 * then one element per line.
 */
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class SharpIEnumerableExtentions
    {
        public static bool isEmpty<T>(this List<T> list)
        {
            // A null list reports false, so only a real list with no items counts as empty.
            return list != null && list.Count == 0;
        }

        public static string ToString<T>(this List<T> list)
        {
            string value = "Count = " + list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                value = value + "\n" + list[i].ToString();
            }
            return value;
        }

        public static string ToString<T,G>(this Dictionary<T, G> dict)
        {
            string value = "Count = " + dict.Count;
            for (int i = 0; i < dict.Count; i++)
            {
                var r = dict.ElementAt(i);
                // Each entry becomes one line reading Key = k Value = v.
                value += "\n Key = "+ r.Key.ToString() +  " Value = "+ r.Value.ToString();
            }
            return value;
        }
    }
}
