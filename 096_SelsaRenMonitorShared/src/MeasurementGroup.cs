/*
 * Groups that measurements are sorted into. Values 0 to 26 are implicit and most carry a display
 * label in Description. From AvailabilityGroup on, members have no label and the numbering jumps
 * in places, so the numbers are not one unbroken run.
 */
using System.ComponentModel;
namespace SelsaRen.Monitor.Shared
{
    [System.Serializable]
    public enum MeasurementGroup
    {
        /// <summary>
        /// Unknown is 0, the default of an unset field, and has no label.
        /// </summary>
        Unknown,
        [Description("CPU and networking")]
        CpuAndNetworking,
        [Description("Paging")]
        Paging,
        [Description("Disk")]
        Disk,
        [Description("Memory")]
        Memory,
        [Description("SQL server statistics")]
        SqlServerStatistics,
        [Description("SQL server memory")]
        SqlServerMemory,
        [Description("Buffer and pages")]
        BufferAndPages,
        [Description("Database")]
        Database,
        [Description("SQL server configuration")]
        SqlServerConfiguration,
        [Description("Server details")]
        ServerDetails,
        [Description("Query waits")]
        QueryWaits,
        [Description("Availability replica")]
        AvailabilityReplica,
        [Description("Database details")]
        DatabaseDetails,
        [Description("Failover cluster")]
        FailoverCluster,
        [Description("Indexes")]
        Indexes,
        [Description("Availability database")]
        AvailabilityDatabase,
        [Description("Availability replica details")]
        AvailabilityReplicaDetails,
        [Description("Availability database details")]
        AvailabilityDatabaseDetails,
        [Description("Index details")]
        IndexDetails,
        [Description("Availability")]
        Availability,
        /// <summary>
        /// The labels here differ from the names: Top10QueryWaits shows as "Top 10 queries" and
        /// Top10WaitsStats as "Top 10 waits".
        /// </summary>
        [Description("Top 10 queries")]
        Top10QueryWaits,
        [Description("Top 10 waits")]
        Top10WaitsStats,
        [Description("Top 10 alerts")]
        Top10Alerts,
        [Description("Top 10 indexes")]
        Top10Indexes,
        [Description("Top 10 databases")]
        Top10Databases,
        [Description("Time slice comparison")]
        TimeSliceComparison,
        /// <summary>
        /// 27 pins the value TimeSliceComparison's successor would get anyway; adding a member
        /// before this line without a number would give it 27 as well and quietly duplicate
        /// AvailabilityGroup.
        /// </summary>
        AvailabilityGroup = 27,
        AvailabilityGroupListener,
        LogicalDisk,
        MissingIndexes,
        /// <summary>
        /// Agent jumps to 32, leaving 31 without a name; Cpu through Performance then run 33 to 42.
        /// </summary>
        Agent = 32,
        Cpu,
        CustomCategory,
        Device,
        DiskFile,
        Instance,
        Metrics,
        NetworkInterface,
        OperatingSystem,
        Pagefile,
        Performance
    }
}
