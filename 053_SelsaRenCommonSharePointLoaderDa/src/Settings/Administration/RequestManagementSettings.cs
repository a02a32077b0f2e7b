/*
 * Wraps request management settings and passes them to PersistedBaseItem. The properties fall into
 * routing (machine pools, rules, scheme, targets and health score depreciation time), throttling
 * (a switch and rules) and health pings (interval, availability threshold, failure and pass
 * limits), plus request buffering and timeouts. The constructor is internal.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class RequestManagementSettings : PersistedBaseItem
    {
        #region Constructor

        internal RequestManagementSettings(object spObject) : base(spObject)
        {
        }

        #endregion

        #region Properties

        public bool IsInitialized { get; internal set; }

        public List<RoutingMachinePool> MachinePools { get; internal set; }

        public int MaxRequestBufferCount { get; internal set; }

        public TimeSpan MinimumCacheRefreshTime { get; internal set; }

        public string Name { get; internal set; }
        
        /// <summary>
        /// PingAvailabilityThreshold is the only double here; the other limits and counts are ints.
        /// </summary>
        public double PingAvailabilityThreshold { get; internal set; }

        public int PingFailureLimit { get; internal set; }

        public TimeSpan PingInterval { get; internal set; }

        public int PingPassLimit { get; internal set; }

        public int RequestBufferLength { get; internal set; }

        public TimeSpan RequestExecutionTimeout { get; internal set; }

        public TimeSpan RequestTimeout { get; internal set; }

        public bool RoutingEnabled { get; internal set; }

        public TimeSpan RoutingHealthScoreDepreciationTime { get; internal set; }

        /// <summary>
        /// This type never creates the rule and target lists; each stays null until this assembly
        /// assigns it.
        /// </summary>
        public List<RoutingRule> RoutingRules { get; internal set; }

        public RoutingScheme RoutingScheme { get; internal set; }

        public List<RoutingMachineInfo> RoutingTargets { get; internal set; }

        public bool ThrottlingEnabled { get; internal set; }

        public List<ThrottlingRule> ThrottlingRules { get; internal set; }

        #endregion        
    }
}
