using System;
using System.Linq;
using System.Collections.Generic;
using ValvoLin.Utilities;

namespace Torritix.MineLia.Mobile.Domain
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when the counts differ, or when an item has no item with the same Id and the same
        /// modified time (milliseconds trimmed) in the other list.
        /// </summary>
        public static bool IsModified<T, K>(this List<T> list1, List<T> list2) where T : ISyncableModel<K>
        {
            if (list1.Count != list2.Count)
            {
                return true;
            }

            return list1.Where(p => !list2.Any(i => i.Id.Equals(p.Id) && i.DateModified.TrimMilis() == p.DateModified.TrimMilis())).Count() > 0;
        }

        /// <summary>
        /// Null or empty gives an empty string. For example, ["a", "b"] gives "a, b".
        /// </summary>
        public static string SafeJoin(this List<string> items, string separator = ", ")
        {
            string ret = string.Empty;
            if (items != null && items.Count > 0)
            {
                ret = items.Aggregate((a, b) => a + separator + b);
            }

            return ret;
        }
    }
}
