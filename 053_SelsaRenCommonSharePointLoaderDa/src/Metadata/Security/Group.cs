/*
 * Represents a SharePoint group as a Principal and adds its member users.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class Group : Principal
    {
        internal Group(object spObject) : base(spObject) { }

        #region Properties

        [ExcludeFromCodeCoverage, Ignore]
        internal object DistributionGroupPendingJobData { get; set; }
        

        /// <summary>
        /// A list of User metadata under the Topology attribute; it is null until code in this
        /// assembly assigns it, since the constructor sets nothing.
        /// </summary>
        [Topology]
        public List<User> Users { get; internal set; }
        #endregion


    }
}
