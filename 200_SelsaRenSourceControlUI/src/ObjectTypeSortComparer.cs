/*
 * Non-generic comparer that orders any two objects by their ToString text, using ordinal,
 * case-sensitive comparison.
 */
using System.Collections;

namespace SelsaRen.SourceControlUI
{
    public class ObjectTypeSortComparer: IComparer
    {
        public int Compare(object x, object y)
        {
            string xName = x.ToString();
            string yName = y.ToString();
            return string.Compare(xName, yName, System.StringComparison.Ordinal);
        }
    }
}
