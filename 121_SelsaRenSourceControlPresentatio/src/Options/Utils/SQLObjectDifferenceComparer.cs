/*
 * Reports two filter entries as equal only when SQLObjectEqualityComparer matches them and their
 * Checked flags differ, so a set operation with it finds objects whose checked state has changed;
 * every other pair is reported as not equal.
 */
using System.Collections.Generic;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;

namespace SelsaRen.SourceControl.Presentation.Options.Utils
{
    public class SQLObjectDifferenceComparer : IEqualityComparer<FilterInfoModel>
    {
        public bool Equals(FilterInfoModel b1, FilterInfoModel b2)
        {
            //search through grid consist of: schema, types and objects and compare only objects
            if (new SQLObjectEqualityComparer().Equals(b1, b2))
                return b1?.Checked != b2?.Checked;

            return false;
        }

        public int GetHashCode(FilterInfoModel obj)
        {
            // For a given comparer instance the hash depends only on the entry's Type, so entries
            // of the same Type share a hash.
            return base.GetHashCode() ^ (int) obj.Type;
        }
    }
}
