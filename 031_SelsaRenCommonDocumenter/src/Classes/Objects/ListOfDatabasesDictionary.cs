/*
 * A sorted list keyed by database name, whose key comparison follows the constructor flag:
 * invariant-culture comparison when case-sensitive, ordinal ignore-case otherwise.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class ListOfDatabasesDictionary<T> : SortedList<string, T>
    {
        public ListOfDatabasesDictionary(bool isCaseSensitive):base (isCaseSensitive ? StringComparer.InvariantCulture : StringComparer.OrdinalIgnoreCase)
        {
            CaseSensitive = isCaseSensitive;
        }

        public bool CaseSensitive { get; }

        public bool Contains(string db)
        {
            return ContainsKey(db);
        }
    }
}
