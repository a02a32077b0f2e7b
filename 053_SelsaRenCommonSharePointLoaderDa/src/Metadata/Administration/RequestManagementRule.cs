/*
 * Describes a request management rule by name, execution group, expiry time and the list of
 * criteria it holds; ThrottlingRule builds on it.
 */
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{

    public class RequestManagementRule : BaseMetadata
    {
        internal RequestManagementRule(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Each entry is a RequestManagementRuleCriteria; holds null until a list is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<RequestManagementRuleCriteria> Criteria
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public int ExecutionGroup
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public DateTime Expiration
        {
            get; internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Name
        {
            get; internal set;
        }
    }
}
