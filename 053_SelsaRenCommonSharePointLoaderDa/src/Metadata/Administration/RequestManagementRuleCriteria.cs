/*
 * Describes one condition of a request management rule: which property it tests, how it matches,
 * the value to compare with, whether case matters, and a custom header name.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class RequestManagementRuleCriteria : BaseMetadata
    {
        internal RequestManagementRuleCriteria(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Holds the case setting as assigned; false is the default when never set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool CaseSensitive
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public string CustomHeaderName
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public RequestManagementRuleMatchType MatchType
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public RequestManagementRulePropertyType PropertyType
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Value
        {
            get; internal set;
        }
    }
}
