/*
 * Orders hints by hint type and, if asked, by display name within the same type, for sorting hint
 * lists.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	internal class HintComparer : IComparer<IHint>
    {
        internal HintComparer(bool compareByName)
        {
            this.compareByName = compareByName;
        }

        public int Compare(IHint x, IHint y)
        {
            if (x == null)
                throw new ArgumentNullException("x");
            if (y == null)
                throw new ArgumentNullException("y");

            // Type order decides first, and names are compared without case only on a tie; with
            // compareByName false, two hints of one type compare as equal.
            int result = x.HintType.CompareTo(y.HintType);

            if (result == 0 && compareByName)
                result = StringComparer.OrdinalIgnoreCase.Compare(x.DisplayName, y.DisplayName);

            return result;
        }

        private readonly bool compareByName;
    }
}
