/*
 * Orders labels by version number, returning the difference of the two VersionNumber values
 * narrowed to int as the comparison result.
 */
using SelsaRen.Common.SourceControl.Interfaces;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Helpers.Comparer
{
    class SourceControlLabelComparer : IComparer<ISourceControlLabel>
    {
        public int Compare(ISourceControlLabel x, ISourceControlLabel y)
        {
            return (int)(x.VersionNumber - y.VersionNumber);
        }
    }
}
