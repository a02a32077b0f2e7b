/*
 * Extension methods over sequences for casting a non-generic sequence, running an action over each
 * item eagerly, and classifying whether a predicate holds for all, some or none of the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace System.Linq
{
    /// <summary>
    /// The .net extensions class contains all extensions that simplify dot net
    /// </summary>
    public static class DotNetExtensions
    {        
        public static IEnumerable<TBase> CastToBase<TBase>(this IEnumerable source)
        {
            // Lazy: nothing is cast until enumeration, and an item of the wrong type throws
            // InvalidCastException at that point.
            foreach (var item in source)
            {
                yield return (TBase)item;
            }
        }

        public static List<TBase> ToList<TBase>(this IEnumerable source)
        {
            // A null source gives null rather than throwing.
            if(source == null)
            {
                return null;
            }
            else
            {
                return source.CastToBase<TBase>().ToList<TBase>();
            }
        }



        /// <summary>
        /// Enumerates (iterates) over each item in the list
        /// </summary>
        /// <param name="source">The list</param>
        /// <param name="func">The function to work on each item</param>
        /// <returns>A new list is returned, no execution is defered</returns>
        public static IEnumerable<T> Foreach<T>(this IEnumerable<T> source, Action<T> func)
        {
            // The source is copied first, so the action runs at once even if the result is
            // ignored, and the action may change the source collection without breaking the loop.
            var list = source.ToList();

            foreach (var item in list)
            {
                func(item);
            }

            return list;
        }

        public static IEnumerable<T> Foreach<T>(this IEnumerable<T> source, Action<T, int> func)
        {
            var list = source.ToList();
            int count = 0;

            foreach (var item in list)
            {
                // The index starts at 0 and counts items in source order.
                func(item, count++);
            }

            return list;
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }

        public static bool? AllOrPartial<T>(this IEnumerable<T> coll, Func<T, bool> predicate)
        {
            bool result = coll.All(predicate);
            // Example: for [1, 2], x > 1 gives null, x > 0 gives true and x > 5 gives false; an
            // empty sequence gives true.
            if (!result && coll.Any(predicate))
            {
                return null;
            }

            return result;
        }

        public static bool? AllOrPartial<T>(this IEnumerable<T> coll, Func<T, bool?> predicate)
        {
            // True only if every item maps to true, and false only if every item maps to false.
            // Mixed or null results give null, an empty sequence gives true, and the predicate may
            // run twice per item.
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
