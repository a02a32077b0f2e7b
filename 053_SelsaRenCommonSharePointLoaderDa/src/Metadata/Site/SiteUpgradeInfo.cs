/*
 * Reports a site's upgrade status and upgrade type as SharePoint enums, with no other data of its
 * own.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class SiteUpgradeInfo : BaseMetadata
    {
        internal SiteUpgradeInfo(object spObject) : base(spObject) { }

        #region Properties
        /// <summary>
        /// Both values are set through internal setters; the constructor only passes the object to
        /// BaseMetadata.
        /// </summary>
        public SiteUpgradeStatus Status { get; internal set; }


        public SiteUpgradeType UpgradeType { get; internal set; }
        #endregion


    }
}
