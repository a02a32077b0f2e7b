/*
 * Wraps site upgrade throttle settings, passing them to PersistedBaseItem, and exposes three
 * unsigned limits: concurrent upgrade sessions per application pool, subweb count and usage
 * storage.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class SiteUpgradeThrottleSettings : PersistedBaseItem
    {
        internal SiteUpgradeThrottleSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public uint AppPoolConcurrentUpgradeSessionLimit { get; internal set; }

        public uint SubwebCountLimit { get; internal set; }

        public uint UsageStorageLimit { get; internal set; }

        #endregion        
    }
}
