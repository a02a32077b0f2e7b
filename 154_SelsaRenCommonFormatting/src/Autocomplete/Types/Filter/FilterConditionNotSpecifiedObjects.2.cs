using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a FilterConditionNotSpecifiedObjects class with the necessary
    /// functionality for filter objects in autocomplete
    /// </summary>
    internal class FilterConditionNotSpecifiedObjects : FilterCondition
    {
        #region Local Variable

        /// <summary>
        /// Kept sorted with the ordinal comparer so BinarySearch with the same comparer is valid.
        /// </summary>
        private readonly List<string> m_systemObjects;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FilterConditionNotSpecifiedObjects class
        /// </summary>
        /// <param name="hintType">This hint type unique value for parameter</param>
        /// <param name="systemNames">The names of the objects to exclude</param>
        internal FilterConditionNotSpecifiedObjects(HintType hintType, IEnumerable<string> systemNames)
            : base(null, new BitSet(new[] { (int)hintType }))
        {
            // Names are copied so later changes to the caller's sequence do not affect the filter.
            m_systemObjects = new List<string>(systemNames);
            m_systemObjects.Sort(StringComparer.Ordinal);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Filter hint by name
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is non system object else false</returns>
        public override bool IsFiltered(BaseHint hint)
        {
            // Matches hints of the given type whose display name is not in the list; the
            // comparison is ordinal and case sensitive.
            return (Types.GetBit((int)hint.HintType)) &&
                    m_systemObjects.BinarySearch(hint.DisplayName, StringComparer.Ordinal) < 0;
        }

        #endregion
    }
}
