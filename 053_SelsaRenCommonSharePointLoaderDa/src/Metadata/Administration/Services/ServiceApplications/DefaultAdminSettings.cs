/*
 * Holds default administration settings for syncing and refreshes: three minimum intervals as
 * TimeSpan values and three unsigned batch and count limits. The constructor only forwards the
 * source object, and every property has an internal setter.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class DefaultAdminSettings : BaseMetadata
    {
        public TimeSpan MinimumTimeBetweenEwsSyncSubscriptionSearches { get; internal set; }

        public TimeSpan MinimumTimeBetweenProviderRefreshes { get; internal set; }

        public TimeSpan MinimumTimeBetweenSearchQueries { get; internal set; }

        public uint NumberOfSubscriptionSyncsPerEwsSyncRun { get; internal set; }

        public uint NumberOfUserEwsSyncWillProcessAtOnce { get; internal set; }

        public uint NumberOfUserPerEwsSyncBatch { get; internal set; }

        public DefaultAdminSettings(object spObject) : base(spObject)
        {
        }
    }
}
