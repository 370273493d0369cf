/*
 * Adds extension methods for List<T>: EqualItem compares two lists as multisets, ignoring order,
 * and IsListValid checks that a list is non-null and non-empty.
 */
using System.Collections.Generic;

namespace Monitor.Common
{
    /// <summary>
    /// 系统常规的一些扩展
    /// </summary>
    public static class ListExpansion
    {
        public static bool EqualItem<T>(this List<T> a, List<T> b)
        {
            // Two empty lists, or a null on either side, count as unequal.
            if (a == null || b == null || a.Count <= 0 || b.Count <= 0 || a.Count != b.Count)
                return false;
            // Works on a copy so that the caller's list is untouched. Each match removes one
            // occurrence, so [1,1,2] and [1,2,2] come out unequal.
            b = new List<T>(b);
            bool result = true;
            foreach (var a_item in a)
            {
                if (b.Exists(b_item => { return b_item.Equals(a_item); }))
                {
                    b.Remove(a_item);
                }
                else
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        public static bool IsListValid<T>(this List<T> list)
        {
            if (list == null || list.Count == 0)
                return false;
            return true;
        }
    }
}
