/*
 * Builds the name-to-value dictionary a report reads its parameters from. It holds the time range,
 * the current machine, server, database and severity selections, the measurement Guids, and lookup
 * tables for a set of enums. The constructor creates the empty selection lists and then fills
 * Parameters in one pass. Selection entries are stored as Func<object> delegates that read the
 * properties when invoked, so items added to the lists after construction still show up. The time
 * range and Guids are stored as plain values, and ExposeEnumAsParameter, called only from the
 * constructor, adds one nested dictionary per enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Reporting.Model
{
    public class ReportParameters
    {
        /// <summary>
        /// Set only by the constructor and copied into Parameters there as a value, so the
        /// dictionary entry and this property agree for the object's whole life.
        /// </summary>
        public DateTimeOffset SelectedStartTime { get; private set; }
        public DateTimeOffset SelectedEndTime { get; private set; }

        /// <summary>
        /// The list instance is fixed after construction but its contents are not: callers fill it
        /// through this getter, and the delegates in Parameters see those additions.
        /// </summary>
        public List<MonitorMachine> SelectedMachines { get; private set; }
        public string SelectedMachineNames
        {
            // Joins with ", ", so an empty selection gives an empty string and machines named "A"
            // and "B" give "A, B".
            get { return string.Join(", ", SelectedMachines.Select(m => m.MachineName)); }
        }
        public IReadOnlyList<Guid> SelectedMachineIds
        {
            // Builds a new list on every read, so the result is a snapshot that later changes to
            // SelectedMachines do not alter.
            get { return SelectedMachines.Select(m => m.Id).ToList(); }
        }

        public List<MonitorServer> SelectedServerInstances { get; private set; }
        public string SelectedServerInstanceNames
        {
            // Uses UserEnteredServerFullName as the display text and joins it the same way as the
            // machine names.
            get { return string.Join(", ", SelectedServerInstances.Select(m => m.UserEnteredServerFullName)); }
        }
        public IReadOnlyList<Guid> SelectedServerInstanceIds
        {
            get { return SelectedServerInstances.Select(inst => inst.Id).ToList(); }
        }
        public List<MonitorServerInfo> SelectedServerInstancesInfo
        {
            get
            {
                // Wraps each selected server in a new MonitorServerInfo on every read, so two
                // reads never return the same objects.
                return SelectedServerInstances
                    .Select(inst => new MonitorServerInfo(inst))
                    .ToList();
            }
        }

        public List<MonitorDatabase> SelectedDatabases { get; private set; }
        public string SelectedDatabaseNames
        {
            get { return string.Join(", ", SelectedDatabases.Select(db => db.DatabaseName)); }
        }
        public IReadOnlyList<Guid> SelectedDatabaseIds
        {
            get { return SelectedDatabases.Select(db => db.Id).ToList(); }
        }

        public List<AlertSeverity> SelectedAlertSeverities { get; private set; }
        public string SelectedAlertSeverityNames
        {
            // Uses each value's ToString, so a defined severity prints as its member name and a
            // value outside the enum prints as its number.
            get { return string.Join(", ", SelectedAlertSeverities.Select(s => s.ToString())); }
        }

        /// <summary>
        /// Every key goes in through Dictionary.Add, so a duplicate key, including an enum type
        /// name that equals an existing key, throws ArgumentException during construction.
        /// </summary>
        public Dictionary<string, object> Parameters { get; private set; }

        public ReportParameters(DateTimeOffset selectedStartTime, DateTimeOffset selectedEndTime)
        {
            SelectedStartTime = selectedStartTime;
            SelectedEndTime = selectedEndTime;
            // The lists must exist before any delegate below is invoked, because the name, id and
            // info properties enumerate them and would throw on null.
            SelectedMachines = new List<MonitorMachine>();
            SelectedServerInstances = new List<MonitorServer>();
            SelectedAlertSeverities = new List<AlertSeverity>();
            SelectedDatabases = new List<MonitorDatabase>();
            // Parameters mixes plain values (times, Guids, enum maps) with delegates for the
            // selections; a consumer must invoke a delegate to get its value, e.g.
            // "SelectedMachineNames" yields "" until machines are added.
            Parameters = new Dictionary<string, object>();

            // Time range
            Parameters.Add("SelectedStartTime", SelectedStartTime);
            Parameters.Add("SelectedEndTime", SelectedEndTime);

            // Machines
            Parameters.Add("SelectedMachines", (Func<object>)(() => SelectedMachines));
            // Each delegate captures this and calls the property when invoked, so names and ids
            // are recomputed from the current list on every call rather than fixed here.
            Parameters.Add("SelectedMachineNames", (Func<object>)(() => SelectedMachineNames));
            Parameters.Add("SelectedMachineIds", (Func<object>)(() => SelectedMachineIds));

            // Instances
            Parameters.Add("SelectedServerInstances", (Func<object>)(() => SelectedServerInstances));
            Parameters.Add("SelectedServerInstanceNames", (Func<object>)(() => SelectedServerInstanceNames));
            Parameters.Add("SelectedServerInstanceIds", (Func<object>)(() => SelectedServerInstanceIds));
            // Invoking this entry creates fresh MonitorServerInfo objects each time, as the
            // property does.
            Parameters.Add("SelectedServerInstancesInfo", (Func<object>)(() => SelectedServerInstancesInfo));

            // Databases
            Parameters.Add("SelectedDatabases", (Func<object>)(() => SelectedDatabases));
            Parameters.Add("SelectedDatabaseNames", (Func<object>)(() => SelectedDatabaseNames));
            Parameters.Add("SelectedDatabaseIds", (Func<object>)(() => SelectedDatabaseIds));

            // Alert severities
            Parameters.Add("SelectedAlertSeverities", (Func<object>)(() => SelectedAlertSeverities));
            Parameters.Add("SelectedAlertSeverityNames", (Func<object>)(() => SelectedAlertSeverityNames));

            // Well-known measurement Guids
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
            // These three keys also map to MeasurementGuid members of the same name, like the Sql
            // entries above them.
            Parameters.Add("OsVersion", MeasurementGuid.OsVersion);
            Parameters.Add("NumberOfProcessors", MeasurementGuid.NumberOfProcessors);
            Parameters.Add("SystemMemory", MeasurementGuid.SystemMemory);

            // AlwaysOn measurements
            Parameters.Add("AlwaysOnNodeRoleChange", MeasurementGuid.AlwaysOnNodeRoleChange);
            Parameters.Add("Failover", MeasurementGuid.Failover);

            // Database measuremets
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

            // Availability group settings
            Parameters.Add("AvailabilityReplicaRole", MeasurementGuid.AvailabilityReplicaRole);
            Parameters.Add("AvailabilityReplicaOperationalState", MeasurementGuid.AvailabilityReplicaOperationalState);
            Parameters.Add("AvailabilityReplicaConnectedState", MeasurementGuid.AvailabilityReplicaConnectedState);
            Parameters.Add("AvailabilityReplicaRecoveryHealth", MeasurementGuid.AvailabilityReplicaRecoveryHealth);
            Parameters.Add("AvailabilityReplicaSynchronizationHealth", MeasurementGuid.AvailabilityReplicaSynchronizationHealth);
            Parameters.Add("AvailabilityDatabaseSynchronizationState", MeasurementGuid.AvailabilityDatabaseSynchronizationState);
            Parameters.Add("AvailabilityDatabaseSynchronizationHealth", MeasurementGuid.AvailabilityDatabaseSynchronizationHealth);
            Parameters.Add("AvailabilityDatabaseState", MeasurementGuid.AvailabilityDatabaseState);
            
            // Expose enum values to report
            ExposeEnumAsParameter(typeof(MeasurementType));
            // Each call adds one key equal to the enum's simple type name, here "AlertSeverity",
            // so two enums sharing a simple name from different namespaces would collide and
            // throw.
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

        /// <summary>
        /// Adds a dictionary under the enum's simple type name mapping each member's integer value,
        /// as a decimal string, to a one-element list holding the member name passed through
        /// AddSpacesToSentence; e.g. a member whose value is 3 is stored under key "3". The map is
        /// inserted before it is filled, which works because Parameters keeps the reference.
        /// GetEnumValues throws for a non-enum type and the (int) unboxing throws for an enum not
        /// backed by int. Members sharing a value write the same key, so the later one replaces the
        /// earlier.
        /// </summary>
        private void ExposeEnumAsParameter(Type en)
        {
            var enumMap = new Dictionary<string, object>();
            Parameters.Add(en.Name, enumMap);
            foreach (var enumValue in en.GetEnumValues())
            {
                var enumValueMap = new List<object>();
                enumValueMap.Add(enumValue.ToString().AddSpacesToSentence());

                enumMap[((int)enumValue).ToString()] = enumValueMap;
            }
        }
    }
}
