/*
 * Matches keyword hints whose display name is in a fixed word list. The comparison is
 * case-insensitive under the invariant culture and uses a private dictionary-backed set.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionWrongFromKeywords : IFilterCondition
    {
        private static readonly HashSet<string> s_wrongKeywords = new HashSet<string>(
            new[] {"CASE", "CAST", "CHANGETABLE", "CONTAINSTABLE", "CONVERT", "FREETEXTTABLE", "IDENTITY", "NULL", "SELECT"}, 
            System.StringComparer.InvariantCultureIgnoreCase);

        public bool IsFiltered(BaseHint hint)
        {
            // "select" and "Select" both match; a null DisplayName would make ContainsKey throw.
            return hint.HintType == HintType.Keyword && s_wrongKeywords.Contains(hint.DisplayName);
        }

        /// <summary>
        /// Inside this class it hides System.Collections.Generic.HashSet, so the field above uses
        /// this type. Add throws on entries that are duplicates under the comparer, so the word
        /// list must stay distinct.
        /// </summary>
        private class HashSet<T> : Dictionary<T, bool>
        {
            public HashSet(ICollection<T> collection, IEqualityComparer<T> comparer) : base(collection.Count, comparer)
            {
                foreach (T item in collection)
                {
                    Add(item, true);
                }
            }

            public bool Contains(T item) => ContainsKey(item);
        }
    }
}
