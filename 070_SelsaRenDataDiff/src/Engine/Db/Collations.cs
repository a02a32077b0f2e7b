/*
 * Answers questions about collation names: a code page lookup from a shared static dictionary, a
 * case-sensitivity test on the name text, and membership in the list returned by Get. The
 * dictionary is null until assigned, so it must be set before GetCodePage is called.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.DataDiff.Engine.Db
{
    public static partial class Collations
    {
        public static Dictionary<string, int> CollationWithCodePage;
        
        public static int GetCodePage(string collation)
        {
            int codePage;
            if (CollationWithCodePage.TryGetValue(collation, out codePage))
            {
                return codePage;
            }
            else
            {
                // -1 tells the caller the name is not in the map.
                return -1;
            }
        }


        public static bool IsCaseSensitive(string collation)
        {
            if (collation == null)
            {
                throw new ArgumentException(SelsaRen.DataDiff.Properties.strings.SpecifiedCollationCannotBeNull);
            }

            // Only the exact "_CI_" marker counts: "Latin1_General_CI_AS" gives false, while a
            // name lacking it, even one ending in "_CI", gives true.
            return collation.IndexOf("_CI_", StringComparison.Ordinal) < 0;
        }

        public static bool IsKnownCollation(string collation)
        {
            if (collation == null)
            {
                throw new ArgumentException(SelsaRen.DataDiff.Properties.strings.SpecifiedCollationCannotBeNull);
            }

            // Linear scan with exact, case-sensitive string equality, so cost grows with the
            // length of the list.
            foreach (string c in Get())
            {
                if (c == collation)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
