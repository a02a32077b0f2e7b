/*
 * Holds a report's user selections (time ranges, instances, metrics, machines, server instances,
 * databases, devices and alert filters) and publishes them through the string-keyed Parameters
 * dictionary. The constructor fills that dictionary with three kinds of value. The first kind is
 * Func<object> delegates that read a property only when invoked, so they reflect whatever the
 * selections hold at lookup time. The second is fixed MeasurementGuid values. The third is one
 * nested dictionary per enum, mapping each numeric value to a spaced display name. The computed
 * properties below turn the selection lists into joined strings or fresh Guid lists, and Clone
 * gives a copy its own dictionary.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Monitor.Reporting.Model.ReportParams
{
    [Serializable]
    public class ReportParameters
    {
        /// <summary>
        /// Instants that SelectedStartTime and SelectedStartTimeReportDetails format and join; an
        /// empty list makes both of those properties return an empty string.
        /// </summary>
        public List<DateTimeOffset> SelectedStartTimeExpoprt { get; set; } = new List<DateTimeOffset>();
        public List<DateTimeOffset> SelectedEndTimeExport { get; set; } = new List<DateTimeOffset>();
        public List<SelectedInstance> SelectedInstances { get; set; } = new List<SelectedInstance>();
        public List<Guid> SelectedMetrics { get; set; } = new List<Guid>();
        /// <summary>
        /// The setter is private, so callers fill or clear this existing list in place. The Names
        /// and Ids properties read it on every access.
        /// </summary>
        public List<SelectedInstance> SelectedMachines { get; private set; } = new List<SelectedInstance>();
        public List<SelectedInstance> SelectedServerInstances { get; private set; } = new List<SelectedInstance>();
        public List<SelectedInstance> SelectedDatabases { get; private set; } = new List<SelectedInstance>();
        public List<SelectedInstance> SelectedDevices { get; private set; } = new List<SelectedInstance>();
        public List<AlertSeverity> SelectedAlertSeverities { get; private set; } = new List<AlertSeverity>();
        public List<AlertState> SelectedAlertStates { get; private set; } = new List<AlertState>();
        /// <summary>
        /// A consumer must check each value's type before using it. Selection keys hold a
        /// Func&lt;object&gt; to invoke, measurement keys hold a MeasurementGuid value, and
        /// enum-name keys hold a Dictionary&lt;string, object&gt;.
        /// </summary>
        public Dictionary<string, object> Parameters { get; private set; } = new Dictionary<string, object>();

        /// <summary>
        /// Every key is added with Dictionary.Add, which throws ArgumentException on a duplicate
        /// key. Keys added by ExposeEnumAsParameter (the enum's type name) must therefore not clash
        /// with any literal key here.
        /// </summary>
        public ReportParameters()
        {
            // The lambda captures the instance, so the string is rebuilt each time a consumer
            // invokes the delegate rather than frozen at construction.
            Parameters.Add("SelectedStartTime", new Func<object>(() => SelectedStartTime));
            Parameters.Add("SelectedEndTime", new Func<object>(() => SelectedEndTime));
            Parameters.Add("SelectedStartTimeReportDetails", new Func<object>(() => SelectedStartTimeReportDetails));
            Parameters.Add("SelectedEndTimeReportDetails", new Func<object>(() => SelectedEndTimeReportDetails));
            Parameters.Add("SelectedInstances", new Func<object>(() => SelectedInstances));
            Parameters.Add("SelectedWaitType", new Func<object>(() => SelectedWaitType));
            Parameters.Add("SelectedAlertSeverity", new Func<object>(() => SelectedAlertSeverity));
            Parameters.Add("SelectedAlertState", new Func<object>(() => SelectedAlertState));
            Parameters.Add("SelectedFragmentation", new Func<object>(() => SelectedFragmentation));
            // Under the "SelectedMetrics" key the consumer gets the space-joined string from
            // SelectedMetricsIds, not the Guid list itself.
            Parameters.Add("SelectedMetrics", new Func<object>(() => SelectedMetricsIds));
            // Machines, server instances and databases are each exposed three ways: the raw list,
            // a comma-joined name string, and a Guid list.
            Parameters.Add("SelectedMachines", new Func<object>(() => SelectedMachines));
            Parameters.Add("SelectedMachineNames", new Func<object>(() => SelectedMachineNames));
            Parameters.Add("SelectedMachineIds", new Func<object>(() => SelectedMachineIds));
            Parameters.Add("SelectedServerInstances", new Func<object>(() => SelectedServerInstances));
            Parameters.Add("SelectedServerInstanceNames", new Func<object>(() => SelectedServerInstanceNames));
            Parameters.Add("SelectedServerInstanceIds", new Func<object>(() => SelectedServerInstanceIds));
            Parameters.Add("SelectedDatabases", new Func<object>(() => SelectedDatabases));
            Parameters.Add("SelectedDatabaseNames", new Func<object>(() => SelectedDatabaseNames));
            Parameters.Add("SelectedDatabaseIds", new Func<object>(() => SelectedDatabaseIds));
            Parameters.Add("SelectedDevices", new Func<object>(() => SelectedDevices));
            Parameters.Add("SelectedAlertSeverities", new Func<object>(() => SelectedAlertSeverities));
            Parameters.Add("SelectedAlertSeverityNames", new Func<object>(() => SelectedAlertSeverityNames));
            Parameters.Add("SelectedAlertStates", new Func<object>(() => SelectedAlertStates));

            // Unlike the entries above, these are stored values, not delegates, so they do not
            // change after construction.
            Parameters.Add("PcAvailability", MeasurementGuid.PcAvailability);
            Parameters.Add("PcSystemProcessorQueueLength", MeasurementGuid.PcSystemProcessorQueueLength);
            Parameters.Add("PcProcessorPercentageProcessorTime", MeasurementGuid.PcProcessorPercentageProcessorTime);
            Parameters.Add("PcNetworkInterfaceBytesTotalPerSec", MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec);
            Parameters.Add("PcMemoryPagesPerSec", MeasurementGuid.PcMemoryPagesPerSec);
            Parameters.Add("PcMemoryPagesInputPerSec", MeasurementGuid.PcMemoryPagesInputPerSec);
            Parameters.Add("PcPagingFilePercentageUsage", MeasurementGuid.PcPagingFilePercentageUsage);
            Parameters.Add("PcPhysicalDiskAvgDiskSecPerRead", MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead);
            Parameters.Add("PcPhysicalDiskWriteBytesPerSec", MeasurementGuid.PcPhysicalDiskWriteBytesPerSec);
            Parameters.Add("PcPhysicalDiskCurrentDiskQueueLength", MeasurementGuid.PcPhysicalDiskCurrentDiskQueueLength);
            Parameters.Add("PcPhysicalDiskAvgDiskBytesPerWrite", MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerWrite);
            Parameters.Add("PcPhysicalDiskAvgDiskBytesPerRead", MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerRead);
            Parameters.Add("PcPhysicalDiskAvgDiskSecPerWrite", MeasurementGuid.PcPhysicalDiskAvgDiskSecPerWrite);
            Parameters.Add("PcPhysicalDiskAvgDiskSecPerTransfer", MeasurementGuid.PcPhysicalDiskAvgDiskSecPerTransfer);
            Parameters.Add("PcPhysicalDiskAvgDiskQueueLength", MeasurementGuid.PcPhysicalDiskAvgDiskQueueLength);
            Parameters.Add("PcPhysicalDiskReadBytesPerSec", MeasurementGuid.PcPhysicalDiskReadBytesPerSec);
            Parameters.Add("PcLogicalDiskPercentageFreeSpace", MeasurementGuid.PcLogicalDiskPercentageFreeSpace);
            Parameters.Add("PcMemoryAvailableMBytes", MeasurementGuid.PcMemoryAvailableMBytes);
            Parameters.Add("SqlBatchRequestsPerSec", MeasurementGuid.SqlBatchRequestsPerSec);
            Parameters.Add("SqlFullScans", MeasurementGuid.SqlFullScans);
            Parameters.Add("SqlDeadlocks", MeasurementGuid.SqlDeadlocks);
            Parameters.Add("SqlLongestRunningTransaction", MeasurementGuid.SqlLongestRunningTransaction);
            Parameters.Add("SqlLazyWritesPerSec", MeasurementGuid.SqlLazyWritesPerSec);
            Parameters.Add("SqlFreeListStalls", MeasurementGuid.SqlFreeListStalls);
            Parameters.Add("SqlLockRequestsPerSec", MeasurementGuid.SqlLockRequestsPerSec);
            Parameters.Add("SqlUserConnections", MeasurementGuid.SqlUserConnections);
            Parameters.Add("SqlServerAvailability", MeasurementGuid.SqlServerAvailability);
            Parameters.Add("SqlServerAgentStatus", MeasurementGuid.SqlServerAgentStatus);
            Parameters.Add("SqlCompilationsPerSec", MeasurementGuid.SqlCompilationsPerSec);
            Parameters.Add("SqlRecompilationsPerSec", MeasurementGuid.SqlRecompilationsPerSec);
            Parameters.Add("SqlIndexSearches", MeasurementGuid.SqlIndexSearches);
            Parameters.Add("SqlForwardedRecords", MeasurementGuid.SqlForwardedRecords);
            Parameters.Add("SqlWaitStats", MeasurementGuid.SqlWaitStats);
            Parameters.Add("SqlMemoryGrantsPending", MeasurementGuid.SqlMemoryGrantsPending);
            Parameters.Add("SqlTotalServerMemory", MeasurementGuid.SqlTotalServerMemory);
            Parameters.Add("SqlTargetServerMemory", MeasurementGuid.SqlTargetServerMemory);
            Parameters.Add("SqlConfiguredMemory", MeasurementGuid.SqlConfiguredMemory);
            Parameters.Add("SqlBufferCacheHitRatio", MeasurementGuid.SqlBufferCacheHitRatio);
            Parameters.Add("SqlBufferPageLifeExpectancy", MeasurementGuid.SqlBufferPageLifeExpectancy);
            Parameters.Add("SqlPageSplitsPerSec", MeasurementGuid.SqlPageSplitsPerSec);
            Parameters.Add("SqlPageReadsPerSec", MeasurementGuid.SqlPageReadsPerSec);
            Parameters.Add("SqlPageWritesPerSec", MeasurementGuid.SqlPageWritesPerSec);
            Parameters.Add("SqlMaximumServerMemory", MeasurementGuid.SqlMaximumServerMemory);
            Parameters.Add("SqlMinimumServerMemory", MeasurementGuid.SqlMinimumServerMemory);
            Parameters.Add("SqlNetworkPackageSize", MeasurementGuid.SqlNetworkPackageSize);
            Parameters.Add("SqlRemoteLoginTimeout", MeasurementGuid.SqlRemoteLoginTimeout);
            Parameters.Add("SqlServerVersion", MeasurementGuid.SqlServerVersion);
            Parameters.Add("SqlServerEdition", MeasurementGuid.SqlServerEdition);
            Parameters.Add("SqlServerStartTime", MeasurementGuid.SqlServerStartTime);
            Parameters.Add("SqlIsClustered", MeasurementGuid.SqlIsClustered);
            Parameters.Add("OsVersion", MeasurementGuid.OsVersion);
            Parameters.Add("NumberOfProcessors", MeasurementGuid.NumberOfProcessors);
            Parameters.Add("SystemMemory", MeasurementGuid.SystemMemory);
            Parameters.Add("AlwaysOnNodeRoleChange", MeasurementGuid.AlwaysOnNodeRoleChange);
            Parameters.Add("Failover", MeasurementGuid.Failover);
            Parameters.Add("DbDataSize", MeasurementGuid.DbDataSize);
            Parameters.Add("DbTotalSize", MeasurementGuid.DbTotalSize);
            Parameters.Add("DbLogSize", MeasurementGuid.DbLogSize);
            Parameters.Add("DbLogGrowths", MeasurementGuid.DbLogGrowths);
            Parameters.Add("DbDatabaseStatus", MeasurementGuid.DbDatabaseStatus);
            Parameters.Add("DbTransactionsPerSec", MeasurementGuid.DbTransactionsPerSec);
            Parameters.Add("DbLastBackup", MeasurementGuid.DbLastBackup);
            Parameters.Add("DbRecoveryModel", MeasurementGuid.DbRecoveryModel);
            Parameters.Add("DbCreateDate", MeasurementGuid.DbCreateDate);
            Parameters.Add("DbCollation", MeasurementGuid.DbCollation);
            Parameters.Add("DbCompatibilityLevel", MeasurementGuid.DbCompatibilityLevel);
            Parameters.Add("AvailabilityReplicaRole", MeasurementGuid.AvailabilityReplicaRole);
            Parameters.Add("AvailabilityReplicaOperationalState", MeasurementGuid.AvailabilityReplicaOperationalState);
            Parameters.Add("AvailabilityReplicaConnectedState", MeasurementGuid.AvailabilityReplicaConnectedState);
            Parameters.Add("AvailabilityReplicaRecoveryHealth", MeasurementGuid.AvailabilityReplicaRecoveryHealth);
            Parameters.Add("AvailabilityReplicaSynchronizationHealth", MeasurementGuid.AvailabilityReplicaSynchronizationHealth);
            Parameters.Add("AvailabilityDatabaseSynchronizationState", MeasurementGuid.AvailabilityDatabaseSynchronizationState);
            Parameters.Add("AvailabilityDatabaseSynchronizationHealth", MeasurementGuid.AvailabilityDatabaseSynchronizationHealth);
            Parameters.Add("AvailabilityDatabaseState", MeasurementGuid.AvailabilityDatabaseState);

            // Each call adds one entry keyed by the enum's type name, for example "AlertSeverity",
            // whose value is that enum's code-to-display-name dictionary.
            ExposeEnumAsParameter(typeof(MeasurementType));
            ExposeEnumAsParameter(typeof(AlertSeverity));
            ExposeEnumAsParameter(typeof(AlertState));
            ExposeEnumAsParameter(typeof(DatabaseStatus));
            ExposeEnumAsParameter(typeof(SystemAvailability));
            ExposeEnumAsParameter(typeof(ServerAvailability));
            ExposeEnumAsParameter(typeof(ServerAgentStatus));
            ExposeEnumAsParameter(typeof(AlwaysOnStatusChange));
            ExposeEnumAsParameter(typeof(FailoverMode));
            ExposeEnumAsParameter(typeof(ReplicaRole));
            ExposeEnumAsParameter(typeof(ReplicaOperationalState));
            ExposeEnumAsParameter(typeof(ReplicaConnectedState));
            ExposeEnumAsParameter(typeof(ReplicaRecoveryHealth));
            ExposeEnumAsParameter(typeof(ReplicaSynchronizationHealth));
            ExposeEnumAsParameter(typeof(DatabaseSynchronizationHealth));
            ExposeEnumAsParameter(typeof(DatabaseSynchronizationState));
        }

        public string SelectedStartTime
        {
            get
            {
                // Uses a 24-hour clock with seven fractional-second digits and omits the offset,
                // so the clock time is shown in each value's own offset. Two instants join as
                // "a|b", one gives a single timestamp, and none gives "".
                return string.Join("|", SelectedStartTimeExpoprt.Select(t => t.ToString("yyyy-MM-dd HH:mm:ss.fffffff")));
            }
        }

        public string SelectedEndTime
        {
            get
            {
                return string.Join("|", SelectedEndTimeExport.Select(t => t.ToString("yyyy-MM-dd HH:mm:ss.fffffff")));
            }
        }

        public string SelectedStartTimeReportDetails
        {
            get
            {
                // The quoted slashes stay literal slashes whatever the current culture. The AM/PM
                // designator from "tt" comes from CultureInfo.CurrentCulture and follows a 24-hour
                // "HH" hour. Values are joined with " - ", so two instants read as a range.
                return string.Join(" - ", SelectedStartTimeExpoprt.Select(t =>t.ToString("MM'/'dd'/'yyyy HH:mm tt", CultureInfo.CurrentCulture)));
            }
        }

        public string SelectedEndTimeReportDetails
        {
            get
            {
                return string.Join(" - ", SelectedEndTimeExport.Select(t => t.ToString("MM'/'dd'/'yyyy HH:mm tt", CultureInfo.CurrentCulture)));
            }
        }

        public string SelectedWaitType { get; set; }

        public int SelectedAlertState { get; set; }

        public int SelectedAlertSeverity { get; set; }

        public int SelectedFragmentation { get; set; }

        public string SelectedMetricsIds
        {
            get
            {
                // An empty metric list gives an empty string rather than going through the join.
                if (SelectedMetrics.IsNullOrEmpty())
                {
                    return string.Empty;
                }

                // Each Guid is written in its default hyphenated form, separated by single spaces,
                // so three metrics give three Guids with two spaces between them.
                return string.Join(" ", SelectedMetrics.Select(m => m.ToString()).ToList()) ?? "";
            }
        }

        public string SelectedMachineNames
        {
            get
            {
                // Comma-space separated, so machines named A and B give "A, B"; an empty selection
                // gives "".
                return string.Join(", ", SelectedMachines.Select(m => m.Name));
            }
        }

        public IReadOnlyList<Guid> SelectedMachineIds
        {
            get
            {
                // A new list is built on each read, so changing SelectedMachines later does not
                // change a list already handed out.
                return SelectedMachines.Select(m => m.Id).ToList();
            }
        }

        public string SelectedServerInstanceNames
        {
            get
            {
                // Uses FullName, whereas machine and database names use Name.
                return string.Join(", ", SelectedServerInstances.Select(inst => inst.FullName));
            }
        }

        public IReadOnlyList<Guid> SelectedServerInstanceIds
        {
            get
            {
                // Like SelectedMachineIds, each read builds a new list of the instances' Ids in
                // selection order.
                return SelectedServerInstances.Select(inst => inst.Id).ToList();
            }
        }

        public string SelectedDatabaseNames
        {
            get
            {
                return string.Join(", ", SelectedDatabases.Select(db => db.Name));
            }
        }

        public IReadOnlyList<Guid> SelectedDatabaseIds
        {
            get
            {
                return SelectedDatabases.Select(db => db.Id).ToList();
            }
        }

        public string SelectedAlertSeverityNames
        {
            get
            {
                // Joins the enum members' plain names; unlike ExposeEnumAsParameter, no spaces are
                // added, so the text can differ from the display names in the enum dictionaries.
                return string.Join(", ", SelectedAlertSeverities.Select(s => s.ToString()));
            }
        }

        /// <summary>
        /// A copy with its own parameter dictionary holding the same entries; the selections are shared.
        /// </summary>
        public ReportParameters Clone()
        {
            var clone = (ReportParameters)MemberwiseClone();
            // MemberwiseClone alone would leave both objects pointing at one dictionary, so a key
            // added or removed on the clone would also show up in the original.
            clone.Parameters = new Dictionary<string, object>(Parameters);
            return clone;
        }

        /// <summary>
        /// Builds a nested dictionary for one enum type. Its keys are the members' numeric values
        /// as strings, and each value is a one-element list holding the member name passed through
        /// AddSpacesToSentence. The inner dictionary is registered in Parameters before it is
        /// filled, which works because the same reference is stored.
        /// </summary>
        private void ExposeEnumAsParameter(Type en)
        {
            var dict = new Dictionary<string, object>();

            Parameters.Add(en.Name, dict);
            foreach (var e in en.GetEnumValues())
            {
                var displayNames = new List<object>
                {
                    e.ToString().AddSpacesToSentence()
                };

                // Unboxing to int succeeds only for enums whose underlying type is int; other
                // underlying types raise InvalidCastException here. Two members sharing a value
                // map to one key, and the later member overwrites the earlier one through the
                // indexer.
                dict[((int)e).ToString()] = displayNames;
            }
        }
    }
}
