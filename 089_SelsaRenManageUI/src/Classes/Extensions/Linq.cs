/*
 * Adds WhereIf overloads that apply a Where filter only when the condition is true and otherwise
 * return the source sequence unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Manage.UI.Classes.Extensions
{
    internal static class Linq
    {
        public static IEnumerable<TSource> WhereIf<TSource>(
            this IEnumerable<TSource> source,
            bool condition,
            Func<TSource, bool> predicate)
        {
            return condition
                ? source.Where(predicate)
                : source;
        }

        /// <summary>
        /// In this overload the predicate also receives each element's zero-based position.
        /// </summary>
        public static IEnumerable<TSource> WhereIf<TSource>(
            this IEnumerable<TSource> source,
            bool condition,
            Func<TSource, Int32, bool> predicate)
        {
            return condition
                ? source.Where(predicate)
                : source;
        }
    }
}
