/*
 * Matches keyword hints whose display name is one of a fixed list of keywords, compared
 * case-insensitively under the invariant culture; hints of any other type never match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    class FilterConditionWrongFromKeywords : IFilterCondition
    {
        /// <summary>
        /// HashSet here resolves to the nested Dictionary-backed type below, which takes precedence
        /// over any framework type of that name. A duplicate entry, ignoring case, would make its
        /// constructor throw.
        /// </summary>
        private static readonly HashSet<string> s_wrongKeywords =
            new HashSet<string>(
                new[] { "CASE", "CAST", "CHANGETABLE", "CONTAINSTABLE", "CONVERT", "FREETEXTTABLE", "IDENTITY", "NULL", "SELECT" },
                StringComparer.InvariantCultureIgnoreCase);

        #region Methods


        /// <summary>
        /// Determinees whether [is filtered] [the specified hint]. 
        /// </summary>
        /// <param name="hint">The hint.</param>
        /// <returns>
        /// 	<c>true</c> if [is filtered] [the specified hint]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFiltered(BaseHint hint)
        {
            return hint.HintType == HintType.Keyword && s_wrongKeywords.Contains(hint.DisplayName);
        }

        #endregion

        #region Nested type: HashSet

        private class HashSet<T> : Dictionary<T, bool>
        {
            public HashSet(ICollection<T> collection, IEqualityComparer<T> comparer)
                : base(collection.Count, comparer)
            {
                foreach (T item in collection)
                    Add(item, true);
            }

            /// <summary>
            /// Membership is a key lookup, so the stored true values are never read.
            /// </summary>
            public bool Contains(T item)
            {
                return ContainsKey(item);
            }
        }

        #endregion
    }
}
