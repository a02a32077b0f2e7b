/*
 * Kinds of measurement; IMonitorType exposes one as its Type. Numbers are mostly implicit, with
 * explicit jumps that leave ranges without a name, so the value of a member depends on its
 * position up to the next explicit number.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    public enum MeasurementType
    {
        Unknown,
        /// <summary>
        /// PerformanceCounter is 1 but is labelled "System", not by its name.
        /// </summary>
        [Description("System")]
        PerformanceCounter,
        [Description("SQL Server")]
        SqlServer,
        [Description("Database")]
        Database,
        /// <summary>
        /// ServerDetails is pinned to 5, so 4 has no member, and QueryWaits through Deadlocks run 6
        /// to 16.
        /// </summary>
        ServerDetails = 5,
        [Description("Query")]
        QueryWaits,
        DatabaseDetails,
        [Description("Wait stats")]
        WaitStats,
        [Description("Indexes")]
        Indexes,
        [Description("Availability replica")]
        AvailabilityReplica,
        [Description("Availability database")]
        AvailabilityDatabase,
        AvailabilityReplicaDetails,
        AvailabilityDatabaseDetails,
        IndexDetails,
        [Description("Azure")]
        Azure,
        Deadlocks,
        /// <summary>
        /// Machine = 17 matches where counting would land anyway, then Device through AGStatus run
        /// 18 to 44.
        /// </summary>
        Machine = 17,
        Device,
        Virtualized,
        SystemDatabase,
        Status,
        StatisticsValue,
        Rate,
        Processor,
        Percentage,
        Partition,
        Numeric,
        LogicalDisk,
        Host,
        Grid,
        Details,
        DatabaseSize,
        CpuUsage,
        Connections,
        ByteSize,
        BooleanValue,
        AzureMachine,
        Availability,
        Any,
        AlwaysOn,
        AGSize,
        AGReplicaStatus,
        AGNodeStatus,
        AGStatus,
        /// <summary>
        /// Jumps to 50, leaving 45 to 49 without a name.
        /// </summary>
        DlmObjectCount = 50,
        QueryResourceConsumption,
        /// <summary>
        /// Jumps to 60, leaving 52 to 59 without a name; Alert through WaitsPerRMP then run 61 to
        /// 82.
        /// </summary>
        Agent = 60,
        Alert,
        AlwaysOnStatistics,
        ClusterInstance,
        GroupingSetStates,
        LogShipping,
        Memory,
        MirroringAndRecovery,
        OSWindowsProcesses,
        OSWindowsResources,
        OSWindowsVolumes,
        Os,
        Replication,
        ResourceDistribution,
        ResponseTimeMsPerRMP,
        SQLServerInstrumentation,
        SQLServerStatus,
        ServerAgCluster,
        ServerAgGroup,
        ServerPerformance,
        ServerPerformanceAlwaysOn,
        Table,
        WaitsPerRMP
    }
}
