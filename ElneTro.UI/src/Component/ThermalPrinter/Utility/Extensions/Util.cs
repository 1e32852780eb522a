/*
 * Adds mixed arguments to a typed list. Items of type T are added, and IEnumerable<T> items are
 * added element by element. Anything else, including null, is skipped and makes the result false,
 * while items already added stay.
 */
using System.Collections.Generic;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Extensions
{
    public static class Util
    {
        public static bool AddRange<T>(this List<T> list, params object[] items)
        {
            bool failed = false;
            foreach (var item in items)
            {
                if (item is T typedItem)
                {
                    list.Add(typedItem);
                }
                else if (item is IEnumerable<T> enumerable)
                {
                    // This resolves to List<T>'s own AddRange, because instance methods win over
                    // extensions. For List<int>, AddRange(1, new[]{2,3}, "x") adds 1, 2 and 3,
                    // then returns false.
                    list.AddRange(enumerable);
                }
                else
                {
                    failed = true;
                }
            }

            return !failed;
        }
    }
}
