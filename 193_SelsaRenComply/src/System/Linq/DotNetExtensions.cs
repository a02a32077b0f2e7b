/*
 * LINQ helpers for casting non-generic sequences, running an action over a snapshot, and three-way
 * all-or-some checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Linq
{
    public static class DotNetExtensions
    {
        public static IEnumerable<TBase> CastToBase<TBase>(this System.Collections.IEnumerable source)
        {
            foreach (var item in source)
                yield return (TBase)item;
        }

        /// <summary>
        /// Null input gives null rather than an exception; an item of the wrong type throws
        /// InvalidCastException while the list is built.
        /// </summary>
        public static List<TBase> ToList<TBase>(this System.Collections.IEnumerable source)
        {
            if (source == null)
                return null;

            return source.CastToBase<TBase>().ToList();
        }

        public static IEnumerable<T> Foreach<T>(this IEnumerable<T> source, Action<T> func)
        {
            // The snapshot lets func change the source without breaking the loop, and it is what
            // the method returns.
            var list = source.ToList(); //create disposable copy of the input list

            foreach (var s in list)
                func(s);
            
            return list;
        }

        /// <summary>
        /// True when the predicate holds for every item, false when for none, null when for some;
        /// an empty collection gives true.
        /// </summary>
        public static bool? AllOrPartial<T>(this IEnumerable<T> coll, Func<T, bool> predicate)
        {
            // The sequence may be enumerated twice. Example with "is even": [2, 4] gives true, [1,
            // 3] false, [1, 2] null.
            bool result = coll.All(predicate);
            if (!result && coll.Any(predicate))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// A null predicate result is neither true nor false, so any null in a non-empty collection
        /// makes the answer null; an empty collection gives true.
        /// </summary>
        public static bool? AllOrPartial<T>(this IEnumerable<T> coll, Func<T, bool?> predicate)
        {
            bool result = coll.All(p => predicate(p) == true);
            if (result)
            {
                return true;
            }

            result = coll.All(p => predicate(p) == false);

            if (result)
            {
                return false;
            }

            return null;
        }
    }
}
