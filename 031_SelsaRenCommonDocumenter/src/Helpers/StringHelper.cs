/*
 * Compares strings ignoring case under the invariant culture and returns zero for equal strings
 * such as "AS" and "as".
 */
using System.Collections;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class StringHelper
    {
        private StringHelper()
        {
        }

        internal static int CaseInsensitiveCompareString(string s1, string s2)
        {
            return caseInsensitiveComparer.Compare(s1, s2);
        }

        private static readonly CaseInsensitiveComparer caseInsensitiveComparer = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);
    }
}
