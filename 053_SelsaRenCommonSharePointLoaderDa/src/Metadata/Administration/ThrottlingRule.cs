/*
 * Extends the request management rule with an internal threshold read in the constructor from the
 * wrapped throttling rule.
 */
using Microsoft.SharePoint.Administration;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ThrottlingRule : RequestManagementRule
    {
        internal ThrottlingRule(object spObject) : base(spObject)
        {
            // For any other object type, or null, Threshold keeps its default of 0; the same holds
            // if the read throws.
            if (spObject is SPThrottlingRule throttlingRule)
            {
                try
                {
                    Threshold = throttlingRule.Threshold;
                }
                catch
                {
                    // May access denied, not important data
                }
            }
        }

        [Ignore]
        [ExcludeFromCodeCoverage]
        internal int Threshold
        {
            get; set;
        }
    }
}
