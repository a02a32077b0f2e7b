/*
 * Matches hints of a single type whose display name is not in a given list of names.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    internal class FilterConditionNotSpecifiedObjects : FilterCondition
    {
        #region Constructors

        internal FilterConditionNotSpecifiedObjects(HintType hintType, IEnumerable<string> systemNames)
            : base(null, new BitSet(new[] { (int)hintType }))
        {
            // The names are copied and sorted with an ordinal comparer because IsFiltered
            // binary-searches with the same comparer; any other sort order would make lookups
            // miss.
            m_systemObjects = new List<string>(systemNames);
            m_systemObjects.Sort(StringComparer.Ordinal);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Sorted list of system object names.
        /// </summary>
        private readonly List<string> m_systemObjects;
        #endregion

        #region Methods

        public override bool IsFiltered(BaseHint hint)
        {
            // BinarySearch returns a negative value when DisplayName is absent, so only unlisted
            // names match. The comparison is ordinal, so it is case-sensitive.
            return Types.GetBit((int)hint.HintType) && m_systemObjects.BinarySearch(hint.DisplayName, StringComparer.Ordinal) < 0;
        }

        #endregion
    }
}
