/*
 * Describes a resource tracking rule: what it applies to, the resource kind, logging and
 * throttling limits, and a set of custom throttling limits keyed by string.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ResourceTrackingRule : BaseMetadata
    {
        internal ResourceTrackingRule(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public string AppliesTo
        {
            get;
            internal set;
        }

        /// <summary>
        /// Values are typed as AutoSerializingBaseItem, so any subtype can be stored; keys follow
        /// the usual Dictionary rule of no duplicates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Dictionary<string,AutoSerializingBaseItem> CustomThrottlingLimits
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public ResourceKind Kind
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int LoggingLimit
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int ThrottlingLimit
        {
            get;
            internal set;
        }
    }
}
