/*
 * Sorts source control items alphabetically by Name, ignoring case; string.Compare with ignoreCase
 * true uses the current culture's rules.
 */
using SelsaRen.Common.SourceControl.Interfaces;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Helpers.Comparer
{
    class SourceControlItemComparer : IComparer<ISourceControlItem>
    {
        public int Compare(ISourceControlItem x, ISourceControlItem y)
        {
            return string.Compare(x.Name, y.Name, true);
        }
    }
}
