/*
 * Wraps people picker settings and exposes the domains searched for distribution lists and in
 * Active Directory, plus the service account directory paths; the constructor is internal.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class PeoplePickerSettings : AutoSerializingBaseItem
    {
        #region Constructor

        internal PeoplePickerSettings(object spObject) : base(spObject)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Internal and marked Ignore, which sets it apart from the public settings.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]
        internal List<DiagnosticsCondition> DiagnosticsConditions { get; set; }

        public List<string> DistributionListSearchDomains { get; internal set; }

        /// <summary>
        /// Public but marked Ignore and typed as object, so it holds whatever value is assigned
        /// without a typed wrapper.
        /// </summary>
        [Ignore]
        public object ReferralChasingOption { get; internal set; }

        /// <summary>
        /// Each searched domain is held as plain BaseMetadata.
        /// </summary>
        public List<BaseMetadata> SearchActiveDirectoryDomains { get; internal set; }

        public List<string> ServiceAccountDirectoryPaths { get; internal set; }

        #endregion
    }
}
