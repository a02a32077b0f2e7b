/*
 * Compares two Version values the same way as the IPAddress comparer: a null pair gives null, a
 * one-sided null keeps the base result, and present pairs are checked field by field.
 */
using System;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Version comparer
    /// </summary>
    public class VersionComparer : BaseComparer<Version>
    {
        public override ComparedObject CompareObjects(Version master, Version target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            
            ComparedObject res = base.CompareObjects(master, target, options);

            // Build and Revision are -1 when unset, so 1.2 against 1.2.0 differs on Build (-1 vs
            // 0).
            if (res.Result == ComparisonResult.Equal)
            {
                BaseComparer<Version>.CompareProps<int>("Major", res);
                BaseComparer<Version>.CompareProps<int>("Minor", res);
                BaseComparer<Version>.CompareProps<int>("Build", res);
                BaseComparer<Version>.CompareProps<int>("Revision", res);
                BaseComparer<Version>.CompareProps<Int16>("MajorRevision", res);
                BaseComparer<Version>.CompareProps<Int16>("MinorRevision", res);
            }

            return res;
        }
    }
}
