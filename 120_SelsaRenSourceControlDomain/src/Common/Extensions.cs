using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// Small helpers the domain calls on strings, collections and framework rows.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Null and empty count as the same value.
        /// </summary>
        public static bool CompareNullOrEmpty(this string value, string other)
        {
            return string.IsNullOrEmpty(value) ? string.IsNullOrEmpty(other) : value.Equals(other);
        }

        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                set.Add(item);
            }
        }

        /// <summary>
        /// The entries of the last snapshot that the comparer does not find equal to the previous snapshot's entry under
        /// the same key (null when the key is new) and that pass the filter.
        /// </summary>
        public static IEnumerable<TValue> Differences<TKey, TValue>(this Dictionary<TKey, TValue> previous,
            Dictionary<TKey, TValue> last, Func<TValue, TValue, bool> equal, Func<TValue, bool> filter)
            where TValue : class
        {
            foreach (var entry in last)
            {
                previous.TryGetValue(entry.Key, out var before);
                if (!equal(entry.Value, before) && filter(entry.Value))
                    yield return entry.Value;
            }
        }

        public static T CastTo<T>(this IPocoSqlObject row) where T : class, IPocoSqlObject
        {
            return (T)row;
        }

        /// <summary>
        /// Two framework rows are equal when they are of one type and every public property holds the same value.
        /// </summary>
        public static bool EqualsWith(this IPocoSqlObject row, IPocoSqlObject other)
        {
            if (row == null || other == null || row.GetType() != other.GetType())
                return ReferenceEquals(row, other);

            return row.GetType().GetProperties().All(p => Equals(p.GetValue(row), p.GetValue(other)));
        }

        /// <summary>
        /// A static data script is named "&lt;table&gt; [Data].sql".
        /// </summary>
        public static bool IsStaticDataFile(this string path)
        {
            return !string.IsNullOrEmpty(path) && Path.GetFileName(path).EndsWith("[Data].sql", StringComparison.OrdinalIgnoreCase);
        }
    }
}
