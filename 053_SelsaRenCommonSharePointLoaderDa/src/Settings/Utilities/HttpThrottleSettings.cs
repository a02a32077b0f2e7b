/*
 * Wraps HTTP throttle settings, passing them to PersistedBaseItem: the throttle switch, the sample
 * count and the refresh interval, plus lists of performance monitor entries and request
 * classifiers held as wrapper types from this namespace.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Utilities;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Utilities
{
    public class HttpThrottleSettings : PersistedBaseItem
    {
        #region Constructor

        internal HttpThrottleSettings(object spObject) : base(spObject)
        {
        }

        #endregion        

        #region Properties

        public int NumberOfSamples { get; internal set; }

        /// <summary>
        /// Both lists stay null until this assembly assigns them.
        /// </summary>
        public List<PerformanceMonitorCreationData> PerformanceMonitors { get; internal set; }

        public bool PerformThrottle { get; internal set; }

        public int RefreshInterval { get; internal set; }

        public List<RequestThrottleClassifier> ThrottleClassifiers { get; internal set; }

        #endregion
    }
}
