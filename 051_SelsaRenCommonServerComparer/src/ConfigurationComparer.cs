/*
 * Compares the server configuration of a master and a target by running one configuration-property
 * comparer over each pair of matching settings. The base comparison creates the result first, and
 * the result is tagged with the server object type. Per-setting work happens only when the base
 * reports Equal. Every setting call writes into that same result, so all configuration checks end
 * up under one server-level entry rather than one entry per setting.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// This class is internal, so only code in this assembly can create it, and it has no fields of
    /// its own.
    /// </summary>
    internal class ConfigurationComparer : BaseComparer<SelsaRen.Common.ServerLoader.Configuration>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.Configuration  master, SelsaRen.Common.ServerLoader.Configuration  target, ComparisonOptions options)
        {
            // Two missing configurations give no result at all. If only one is missing, the base
            // comparison still runs and decides the outcome.
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            // The result is tagged as SERVER rather than with a type of its own, so configuration
            // checks are reported against the server itself.
            res.Type = ObjectType.SERVER;           

            // All setting comparisons are skipped unless the base reports Equal, so any other base
            // outcome is returned with no setting-level checks.
            if (res.Result == ComparisonResult.Equal)
            {
                // One comparer instance is reused for every setting below, and each call is handed
                // the same res. Adding a setting therefore means adding one line that pairs the
                // property on both sides.
                ConfigPropertyComparer cg_comparer = new ConfigPropertyComparer();
                // Seventy-one calls follow, one per configuration setting. Each pairs the master's
                // property with the target's property of the same name. A mismatched pairing would
                // compare unrelated settings and raise no error.
                cg_comparer.CompareSubObjects(master.ContainmentEnabled, target.ContainmentEnabled, options, res);
                cg_comparer.CompareSubObjects(master.RecoveryInterval, target.RecoveryInterval, options, res);
                cg_comparer.CompareSubObjects(master.AllowUpdates, target.AllowUpdates, options, res);
                cg_comparer.CompareSubObjects(master.UserConnections, target.UserConnections, options, res);
                cg_comparer.CompareSubObjects(master.Locks, target.Locks, options, res);
                cg_comparer.CompareSubObjects(master.OpenObjects, target.OpenObjects, options, res);
                cg_comparer.CompareSubObjects(master.FillFactor, target.FillFactor, options, res);
                cg_comparer.CompareSubObjects(master.NestedTriggers, target.NestedTriggers, options, res);
                cg_comparer.CompareSubObjects(master.RemoteAccess, target.RemoteAccess, options, res);
                cg_comparer.CompareSubObjects(master.DefaultLanguage, target.DefaultLanguage, options, res);
                cg_comparer.CompareSubObjects(master.DefaultTraceEnabled, target.DefaultTraceEnabled, options, res);
                cg_comparer.CompareSubObjects(master.CrossDBOwnershipChaining, target.CrossDBOwnershipChaining, options, res);
                cg_comparer.CompareSubObjects(master.MaxWorkerThreads, target.MaxWorkerThreads, options, res);
                cg_comparer.CompareSubObjects(master.NetworkPacketSize, target.NetworkPacketSize, options, res);
                cg_comparer.CompareSubObjects(master.ShowAdvancedOptions, target.ShowAdvancedOptions, options, res);
                cg_comparer.CompareSubObjects(master.RemoteProcTrans, target.RemoteProcTrans, options, res);
                cg_comparer.CompareSubObjects(master.C2AuditMode, target.C2AuditMode, options, res);
                cg_comparer.CompareSubObjects(master.DefaultFullTextLanguage, target.DefaultFullTextLanguage, options, res);
                cg_comparer.CompareSubObjects(master.TwoDigitYearCutoff, target.TwoDigitYearCutoff, options, res);
                cg_comparer.CompareSubObjects(master.IndexCreateMemory, target.IndexCreateMemory, options, res);
                cg_comparer.CompareSubObjects(master.PriorityBoost, target.PriorityBoost, options, res);
                cg_comparer.CompareSubObjects(master.RemoteLoginTimeout, target.RemoteLoginTimeout, options, res);
                cg_comparer.CompareSubObjects(master.RemoteQueryTimeout, target.RemoteQueryTimeout, options, res);
                cg_comparer.CompareSubObjects(master.CursorThreshold, target.CursorThreshold, options, res);
                cg_comparer.CompareSubObjects(master.SetWorkingSetSize, target.SetWorkingSetSize, options, res);
                cg_comparer.CompareSubObjects(master.UserOptions, target.UserOptions, options, res);
                // Each affinity variant is its own setting and gets its own call: the plain, IO
                // and both 64-bit masks. A change to one of them is not covered by the others.
                cg_comparer.CompareSubObjects(master.AffinityMask, target.AffinityMask, options, res);
                cg_comparer.CompareSubObjects(master.ReplicationMaxTextSize, target.ReplicationMaxTextSize, options, res);
                cg_comparer.CompareSubObjects(master.MediaRetention, target.MediaRetention, options, res);
                // The parallelism and memory limits follow. Minimum and maximum values are
                // separate settings with separate calls, and nothing here relates one to the
                // other.
                cg_comparer.CompareSubObjects(master.CostThresholdForParallelism, target.CostThresholdForParallelism, options, res);
                cg_comparer.CompareSubObjects(master.MaxDegreeOfParallelism, target.MaxDegreeOfParallelism, options, res);
                cg_comparer.CompareSubObjects(master.MinMemoryPerQuery, target.MinMemoryPerQuery, options, res);
                cg_comparer.CompareSubObjects(master.QueryWait, target.QueryWait, options, res);
                cg_comparer.CompareSubObjects(master.MinServerMemory, target.MinServerMemory, options, res);
                cg_comparer.CompareSubObjects(master.MaxServerMemory, target.MaxServerMemory, options, res);
                cg_comparer.CompareSubObjects(master.QueryGovernorCostLimit, target.QueryGovernorCostLimit, options, res);
                cg_comparer.CompareSubObjects(master.LightweightPooling, target.LightweightPooling, options, res);
                cg_comparer.CompareSubObjects(master.ScanForStartupProcedures, target.ScanForStartupProcedures, options, res);
                cg_comparer.CompareSubObjects(master.Affinity64Mask, target.Affinity64Mask, options, res);
                cg_comparer.CompareSubObjects(master.AffinityIOMask, target.AffinityIOMask, options, res);
                cg_comparer.CompareSubObjects(master.TransformNoiseWords, target.TransformNoiseWords, options, res);
                cg_comparer.CompareSubObjects(master.PrecomputeRank, target.PrecomputeRank, options, res);
                cg_comparer.CompareSubObjects(master.ProtocolHandlerTimeout, target.ProtocolHandlerTimeout, options, res);
                cg_comparer.CompareSubObjects(master.IsSqlClrEnabled, target.IsSqlClrEnabled, options, res);
                cg_comparer.CompareSubObjects(master.RemoteDacConnectionsEnabled, target.RemoteDacConnectionsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.CommonCriteriaComplianceEnabled, target.CommonCriteriaComplianceEnabled, options, res);
                cg_comparer.CompareSubObjects(master.ExtensibleKeyManagementEnabled, target.ExtensibleKeyManagementEnabled, options, res);
                cg_comparer.CompareSubObjects(master.DefaultBackupCompression, target.DefaultBackupCompression, options, res);
                cg_comparer.CompareSubObjects(master.FilestreamAccessLevel, target.FilestreamAccessLevel, options, res);
                cg_comparer.CompareSubObjects(master.OptimizeAdhocWorkloads, target.OptimizeAdhocWorkloads, options, res);
                // Each extended-procedure and feature switch from here on is its own configuration
                // property. Each goes through ConfigPropertyComparer exactly like the numeric
                // settings.
                cg_comparer.CompareSubObjects(master.AgentXPsEnabled, target.AgentXPsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.AdHocDistributedQueriesEnabled, target.AdHocDistributedQueriesEnabled, options, res);
                cg_comparer.CompareSubObjects(master.XPCmdShellEnabled, target.XPCmdShellEnabled, options, res);
                cg_comparer.CompareSubObjects(master.SmoAndDmoXPsEnabled, target.SmoAndDmoXPsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.SqlMailXPsEnabled, target.SqlMailXPsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.DatabaseMailEnabled, target.DatabaseMailEnabled, options, res);
                cg_comparer.CompareSubObjects(master.OleAutomationProceduresEnabled, target.OleAutomationProceduresEnabled, options, res);
                cg_comparer.CompareSubObjects(master.ReplicationXPsEnabled, target.ReplicationXPsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.WebXPsEnabled, target.WebXPsEnabled, options, res);
                cg_comparer.CompareSubObjects(master.BlockedProcessThreshold, target.BlockedProcessThreshold, options, res);
                cg_comparer.CompareSubObjects(master.Affinity64IOMask, target.Affinity64IOMask, options, res);
                cg_comparer.CompareSubObjects(master.DisallowResultsFromTriggers, target.DisallowResultsFromTriggers, options, res);
                // The full-text bandwidth limits are four separate settings, a minimum and a
                // maximum for crawl and for notify, and each is compared on its own.
                cg_comparer.CompareSubObjects(master.FullTextCrawlBandwidthMin, target.FullTextCrawlBandwidthMin, options, res);
                cg_comparer.CompareSubObjects(master.FullTextCrawlBandwidthMax, target.FullTextCrawlBandwidthMax, options, res);
                cg_comparer.CompareSubObjects(master.FullTextNotifyBandwidthMin, target.FullTextNotifyBandwidthMin, options, res);
                cg_comparer.CompareSubObjects(master.FullTextNotifyBandwidthMax, target.FullTextNotifyBandwidthMax, options, res);
                cg_comparer.CompareSubObjects(master.InDoubtTransactionResolution, target.InDoubtTransactionResolution, options, res);
                cg_comparer.CompareSubObjects(master.FullTextCrawlRangeMax, target.FullTextCrawlRangeMax, options, res);
                cg_comparer.CompareSubObjects(master.ServerTriggerRecursionEnabled, target.ServerTriggerRecursionEnabled, options, res);
                cg_comparer.CompareSubObjects(master.UserInstanceTimeout, target.UserInstanceTimeout, options, res);
                // This is the last setting compared. A new configuration property is only compared
                // if its own call is added inside this block.
                cg_comparer.CompareSubObjects(master.UserInstancesEnabled, target.UserInstancesEnabled, options, res);
            }

            // Returns res, the one object that the base created and that every setting call was
            // handed.
            return res;
        }
    }
}
