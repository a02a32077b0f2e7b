/*
 * Translates between measurement GUIDs and the typed measurement enums: performance counters, SQL
 * Server measurements, database measurements and index measurements. The static constructor fills
 * every lookup table once. After that, the public methods only read those tables. Each forward
 * lookup reads a GUID-keyed dictionary; each GetGuid overload goes the other way with a switch
 * that pairs the same values. Unmatched input never throws from these methods. It is logged and
 * answered with an Unknown enum member or Guid.Empty, so callers must test for those results.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using static SelsaRen.Monitor.Shared.Scheduler.PerformanceCounter;
using static SelsaRen.Monitor.Shared.Scheduler.SqlMeasurement;

namespace SelsaRen.Monitor.Shared.Scheduler
{
    public static class MonitorMeasurements
    {
        /// <summary>
        /// Because this is a const, its value is copied into every calling assembly at build time,
        /// so changing it requires rebuilding those callers too.
        /// </summary>
        public const string MeasurementTypeJobMapKey = "MeasurementType";

        /// <summary>
        /// Master table for performance counters, with 17 entries. GetPcMeasurementType resolves
        /// through it, and GetMonitorType checks it first. These dictionaries are written only in
        /// the static constructor and only read afterwards, so concurrent reads need no locking.
        /// </summary>
        private static readonly Dictionary<Guid, PerformanceCounterType> s_measurementGuidToPcTypeMap;
        /// <summary>
        /// Master table for SQL Server measurements, with 24 entries. GetSqlMeasurementType reads
        /// it, and GetMonitorType checks it second.
        /// </summary>
        private static readonly Dictionary<Guid, SqlMeasurementType> s_measurementGuidToSqlTypeMap;
        /// <summary>
        /// Master table for database measurements, with six entries. GetDbMeasurementType reads it,
        /// and GetMonitorType checks it third.
        /// </summary>
        private static readonly Dictionary<Guid, DbMeasurementType> s_measurementGuidToDbTypeMap;

        /// <summary>
        /// The group maps split the master tables. Every performance counter GUID is listed in
        /// exactly one of the four counter group maps (CPU, paging, disk, memory), with 3 + 3 + 10
        /// + 1 = 17 entries. GetMeasurementGroup only checks their keys, so their values just
        /// repeat the master table.
        /// </summary>
        private static readonly Dictionary<Guid, PerformanceCounterType> s_measurementGuidToCpuGroupMap;
        private static readonly Dictionary<Guid, PerformanceCounterType> s_measurementGuidToPagingGroupMap;
        private static readonly Dictionary<Guid, PerformanceCounterType> s_measurementGuidToDiskGroupMap;
        private static readonly Dictionary<Guid, PerformanceCounterType> s_measurementGuidToMemoryGroupMap;
        /// <summary>
        /// The three SQL group maps split the 24 SQL entries into 15 statistics, 4 memory and 5
        /// buffer-and-pages entries. Each SQL GUID appears in exactly one of them.
        /// </summary>
        private static readonly Dictionary<Guid, SqlMeasurementType> s_measurementGuidToSqlStatisticsGroupMap;
        private static readonly Dictionary<Guid, SqlMeasurementType> s_measurementGuidToSqlMemoryGroupMap;
        private static readonly Dictionary<Guid, SqlMeasurementType> s_measurementGuidToBufferPagesGroupMap;
        /// <summary>
        /// Holds the same six GUIDs as the database master table. A hit here makes
        /// GetMeasurementGroup return MeasurementGroup.Database.
        /// </summary>
        private static readonly Dictionary<Guid, DbMeasurementType> s_measurementGuidToGeneralGroupMap;
        /// <summary>
        /// This is the only table for index measurements, so it serves as both the type table and
        /// the group table. GetIndexMeasurementType, GetMonitorType and GetMeasurementGroup all
        /// read it.
        /// </summary>
        private static readonly Dictionary<Guid, IndexMeasurementType> s_measurementGuidToIndexesGroupMap;

        /// <summary>
        /// The runtime runs this once, before any member is first used, and it is thread-safe.
        /// Dictionary.Add throws on a duplicate key. If two GUID constants in one map were equal,
        /// the type initializer would fail, and every later use of the class would throw
        /// TypeInitializationException.
        /// </summary>
        static MonitorMeasurements()
        {
            // All maps are created before any of them is filled, because the group maps below
            // reuse the same GUID keys as the master tables.
            s_measurementGuidToPcTypeMap = new Dictionary<Guid, PerformanceCounterType>();
            s_measurementGuidToSqlTypeMap = new Dictionary<Guid, SqlMeasurementType>();
            s_measurementGuidToDbTypeMap = new Dictionary<Guid, DbMeasurementType>();

            s_measurementGuidToCpuGroupMap = new Dictionary<Guid, PerformanceCounterType>();
            s_measurementGuidToPagingGroupMap = new Dictionary<Guid, PerformanceCounterType>();
            s_measurementGuidToDiskGroupMap = new Dictionary<Guid, PerformanceCounterType>();
            s_measurementGuidToMemoryGroupMap = new Dictionary<Guid, PerformanceCounterType>();
            s_measurementGuidToSqlStatisticsGroupMap = new Dictionary<Guid, SqlMeasurementType>();
            s_measurementGuidToSqlMemoryGroupMap = new Dictionary<Guid, SqlMeasurementType>();
            s_measurementGuidToBufferPagesGroupMap = new Dictionary<Guid, SqlMeasurementType>();
            s_measurementGuidToGeneralGroupMap = new Dictionary<Guid, DbMeasurementType>();
            s_measurementGuidToIndexesGroupMap = new Dictionary<Guid, IndexMeasurementType>();

            // Each pair here must match a case in GetGuid(PerformanceCounterType), so that a
            // GUID-to-type-to-GUID round trip returns the starting GUID. Adding a counter means
            // adding it here, to one group map, and to that switch.
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcSystemProcessorQueueLength, PerformanceCounterType.SystemProcessorQueueLength);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcProcessorPercentageProcessorTime, PerformanceCounterType.ProcessorPercentageProcessorTime);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec, PerformanceCounterType.NetworkInterfaceBytesTotalPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcMemoryPagesPerSec, PerformanceCounterType.MemoryPagesPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcMemoryPagesInputPerSec, PerformanceCounterType.MemoryPagesInputPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPagingFilePercentageUsage, PerformanceCounterType.PagingFilePercentageUsage);
            // GetGuid pairs PhysicalDiskAvgDiskReadsPerSec back to this same
            // PcPhysicalDiskAvgDiskSecPerRead GUID. The pair is therefore consistent in both
            // directions, and editing only one side would break the round trip.
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead, PerformanceCounterType.PhysicalDiskAvgDiskReadsPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskWriteBytesPerSec, PerformanceCounterType.PhysicalDiskDiskWriteBytesPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskCurrentDiskQueueLength, PerformanceCounterType.PhysicalDiskCurrentDiskQueueLength);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerWrite, PerformanceCounterType.PhysicalDiskAvgDiskBytesPerWrite);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerRead, PerformanceCounterType.PhysicalDiskAvgDiskBytesPerRead);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerWrite, PerformanceCounterType.PhysicalDiskAvgDiskSecPerWrite);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerTransfer, PerformanceCounterType.PhysicalDiskAvgDiskSecPerTransfer);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskQueueLength, PerformanceCounterType.PhysicalDiskAvgDiskQueueLength);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcPhysicalDiskReadBytesPerSec, PerformanceCounterType.PhysicalDiskDiskReadBytesPerSec);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcLogicalDiskPercentageFreeSpace, PerformanceCounterType.LogicalDiskPercentageFreeSpace);
            s_measurementGuidToPcTypeMap.Add(MeasurementGuid.PcMemoryAvailableMBytes, PerformanceCounterType.MemoryAvailableMBytes);
            
            // These lists decide a counter's group, not its name. For example,
            // NetworkInterfaceBytesTotalPerSec is in the CPU group and resolves to
            // MeasurementGroup.CpuAndNetworking.
            s_measurementGuidToCpuGroupMap.Add(MeasurementGuid.PcSystemProcessorQueueLength, PerformanceCounterType.SystemProcessorQueueLength);
            s_measurementGuidToCpuGroupMap.Add(MeasurementGuid.PcProcessorPercentageProcessorTime, PerformanceCounterType.ProcessorPercentageProcessorTime);
            s_measurementGuidToCpuGroupMap.Add(MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec, PerformanceCounterType.NetworkInterfaceBytesTotalPerSec);
            // The paging group holds the two memory-paging rates and the paging-file usage.
            s_measurementGuidToPagingGroupMap.Add(MeasurementGuid.PcMemoryPagesPerSec, PerformanceCounterType.MemoryPagesPerSec);
            s_measurementGuidToPagingGroupMap.Add(MeasurementGuid.PcMemoryPagesInputPerSec, PerformanceCounterType.MemoryPagesInputPerSec);
            s_measurementGuidToPagingGroupMap.Add(MeasurementGuid.PcPagingFilePercentageUsage, PerformanceCounterType.PagingFilePercentageUsage);
            // The disk group holds all ten physical and logical disk counters, including
            // LogicalDiskPercentageFreeSpace.
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead, PerformanceCounterType.PhysicalDiskAvgDiskReadsPerSec);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskWriteBytesPerSec, PerformanceCounterType.PhysicalDiskDiskWriteBytesPerSec);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskCurrentDiskQueueLength, PerformanceCounterType.PhysicalDiskCurrentDiskQueueLength);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerWrite, PerformanceCounterType.PhysicalDiskAvgDiskBytesPerWrite);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerRead, PerformanceCounterType.PhysicalDiskAvgDiskBytesPerRead);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerWrite, PerformanceCounterType.PhysicalDiskAvgDiskSecPerWrite);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskSecPerTransfer, PerformanceCounterType.PhysicalDiskAvgDiskSecPerTransfer);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskAvgDiskQueueLength, PerformanceCounterType.PhysicalDiskAvgDiskQueueLength);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcPhysicalDiskReadBytesPerSec, PerformanceCounterType.PhysicalDiskDiskReadBytesPerSec);
            s_measurementGuidToDiskGroupMap.Add(MeasurementGuid.PcLogicalDiskPercentageFreeSpace, PerformanceCounterType.LogicalDiskPercentageFreeSpace);
            // The memory group has a single entry. GetMeasurementGroup checks it after the buffer,
            // CPU, disk and general maps have missed.
            s_measurementGuidToMemoryGroupMap.Add(MeasurementGuid.PcMemoryAvailableMBytes, PerformanceCounterType.MemoryAvailableMBytes);
            
            // Each pair must match a case in GetGuid(SqlMeasurementType), and each GUID must also
            // go into exactly one of the three SQL group maps below.
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlBatchRequestsPerSec, SqlMeasurementType.BatchRequestsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlFullScans, SqlMeasurementType.FullScans);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlDeadlocks, SqlMeasurementType.Deadlocks);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlLongestRunningTransaction, SqlMeasurementType.LongestRunningTransaction);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlLazyWritesPerSec, SqlMeasurementType.LazyWritesPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlFreeListStalls, SqlMeasurementType.FreeListStalls);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlLockRequestsPerSec, SqlMeasurementType.LockRequestsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlUserConnections, SqlMeasurementType.UserConnections);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlServerAvailability, SqlMeasurementType.ServerAvailability);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlServerAgentStatus, SqlMeasurementType.SqlServerAgentStatus);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlCompilationsPerSec, SqlMeasurementType.CompilationsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlRecompilationsPerSec, SqlMeasurementType.RecompilationsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlIndexSearches, SqlMeasurementType.IndexSearches);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlForwardedRecords, SqlMeasurementType.ForwardedRecords);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlWaitStats, SqlMeasurementType.WaitStats);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlMemoryGrantsPending, SqlMeasurementType.MemoryGrantsPending);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlTotalServerMemory, SqlMeasurementType.TotalServerMemory);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlTargetServerMemory, SqlMeasurementType.TargetServerMemory);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlConfiguredMemory, SqlMeasurementType.ConfiguredMemory);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlBufferCacheHitRatio, SqlMeasurementType.BufferCacheHitRatio);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlBufferPageLifeExpectancy, SqlMeasurementType.BufferPageLifeExpectancy);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlPageSplitsPerSec, SqlMeasurementType.PageSplitsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlPageReadsPerSec, SqlMeasurementType.PageReadsPerSec);
            s_measurementGuidToSqlTypeMap.Add(MeasurementGuid.SqlPageWritesPerSec, SqlMeasurementType.PageWritesPerSec);
            
            // The statistics group takes 15 of the 24 SQL measurements, including server
            // availability and agent status.
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlBatchRequestsPerSec, SqlMeasurementType.BatchRequestsPerSec);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlFullScans, SqlMeasurementType.FullScans);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlDeadlocks, SqlMeasurementType.Deadlocks);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlLongestRunningTransaction, SqlMeasurementType.LongestRunningTransaction);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlLazyWritesPerSec, SqlMeasurementType.LazyWritesPerSec);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlFreeListStalls, SqlMeasurementType.FreeListStalls);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlLockRequestsPerSec, SqlMeasurementType.LockRequestsPerSec);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlUserConnections, SqlMeasurementType.UserConnections);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlServerAvailability, SqlMeasurementType.ServerAvailability);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlServerAgentStatus, SqlMeasurementType.SqlServerAgentStatus);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlCompilationsPerSec, SqlMeasurementType.CompilationsPerSec);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlRecompilationsPerSec, SqlMeasurementType.RecompilationsPerSec);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlIndexSearches, SqlMeasurementType.IndexSearches);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlForwardedRecords, SqlMeasurementType.ForwardedRecords);
            s_measurementGuidToSqlStatisticsGroupMap.Add(MeasurementGuid.SqlWaitStats, SqlMeasurementType.WaitStats);
            // The SQL memory group has four entries, and GetMeasurementGroup resolves them to
            // MeasurementGroup.SqlServerMemory.
            s_measurementGuidToSqlMemoryGroupMap.Add(MeasurementGuid.SqlMemoryGrantsPending, SqlMeasurementType.MemoryGrantsPending);
            s_measurementGuidToSqlMemoryGroupMap.Add(MeasurementGuid.SqlTotalServerMemory, SqlMeasurementType.TotalServerMemory);
            s_measurementGuidToSqlMemoryGroupMap.Add(MeasurementGuid.SqlTargetServerMemory, SqlMeasurementType.TargetServerMemory);
            s_measurementGuidToSqlMemoryGroupMap.Add(MeasurementGuid.SqlConfiguredMemory, SqlMeasurementType.ConfiguredMemory);
            // The buffer-and-pages group has five entries. GetMeasurementGroup checks this map
            // before any other.
            s_measurementGuidToBufferPagesGroupMap.Add(MeasurementGuid.SqlBufferCacheHitRatio, SqlMeasurementType.BufferCacheHitRatio);
            s_measurementGuidToBufferPagesGroupMap.Add(MeasurementGuid.SqlBufferPageLifeExpectancy, SqlMeasurementType.BufferPageLifeExpectancy);
            s_measurementGuidToBufferPagesGroupMap.Add(MeasurementGuid.SqlPageSplitsPerSec, SqlMeasurementType.PageSplitsPerSec);
            s_measurementGuidToBufferPagesGroupMap.Add(MeasurementGuid.SqlPageReadsPerSec, SqlMeasurementType.PageReadsPerSec);
            s_measurementGuidToBufferPagesGroupMap.Add(MeasurementGuid.SqlPageWritesPerSec, SqlMeasurementType.PageWritesPerSec);

            // Each pair must match a case in GetGuid(DbMeasurementType). The same six GUIDs are
            // then repeated in the general group map.
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbTotalSize, DbMeasurementType.TotalSize);
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbDataSize, DbMeasurementType.DataSize);
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbLogSize, DbMeasurementType.LogSize);
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbLogGrowths, DbMeasurementType.LogGrowths);
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbDatabaseStatus, DbMeasurementType.DatabaseStatus);
            s_measurementGuidToDbTypeMap.Add(MeasurementGuid.DbTransactionsPerSec, DbMeasurementType.TransactionsPerSec);
            // This is the same key set as the database master table, so every database GUID
            // resolves to MeasurementGroup.Database.
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbTotalSize, DbMeasurementType.TotalSize);
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbDataSize, DbMeasurementType.DataSize);
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbLogSize, DbMeasurementType.LogSize);
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbLogGrowths, DbMeasurementType.LogGrowths);
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbDatabaseStatus, DbMeasurementType.DatabaseStatus);
            s_measurementGuidToGeneralGroupMap.Add(MeasurementGuid.DbTransactionsPerSec, DbMeasurementType.TransactionsPerSec);


            // This is the only index entry. GetGuid(IndexMeasurementType) returns this GUID for
            // AvgFragmentationInPercent, which closes the round trip.
            s_measurementGuidToIndexesGroupMap.Add(MeasurementGuid.AvgFragmentationInPercent, IndexMeasurementType.AvgFragmentationInPercent);
            
        }

        /// <summary>
        /// Get performance counter type
        /// </summary>
        /// <param name="measurementGuid">Measurement GUID</param>
        /// <returns>PerformanceCounter.PerformanceCounterType</returns>
        public static PerformanceCounterType GetPcMeasurementType(Guid measurementGuid)
        {
            // TryGetValue finds and fetches the value in a single hash lookup. A GUID from another
            // family, such as an SQL one, misses here, because each master table holds only its
            // own GUIDs.
            if (s_measurementGuidToPcTypeMap.TryGetValue(measurementGuid, out var result))
            {
                return result;
            }

            // A miss is logged and mapped to PerformanceCounterType.Unknown instead of throwing.
            // Callers must therefore check for Unknown before using the result.
            Logger.Error("Unknown performance counter type GUID: {0}", measurementGuid);
            return PerformanceCounterType.Unknown;
        }

        /// <summary>
        /// Get Sql measurement type
        /// </summary>
        /// <param name="measurementGuid">Measurement GUID</param>
        /// <returns>SqlMeasurement.SqlMeasurementType</returns>
        public static SqlMeasurementType GetSqlMeasurementType(Guid measurementGuid)
        {
            // Only the 24 SQL GUIDs hit. A database GUID such as DbTotalSize misses, because it
            // lives in a different table.
            if (s_measurementGuidToSqlTypeMap.TryGetValue(measurementGuid, out var result))
            {
                return result;
            }

            // On a miss this returns SqlMeasurementType.Unknown, which IsMeasurementtDBType
            // reports as false.
            Logger.Error("Unknown Sql measurement type GUID: {0}", measurementGuid);
            return SqlMeasurementType.Unknown;
        }

        /// <summary>
        /// Get database measurement type
        /// </summary>
        /// <param name="measurementGuid">Measurement GUID</param>
        /// <returns>SqlMeasurement.DbMeasurementType</returns>
        public static DbMeasurementType GetDbMeasurementType(Guid measurementGuid)
        {
            // Only the six database GUIDs hit; any other GUID falls through to the error path.
            if (s_measurementGuidToDbTypeMap.TryGetValue(measurementGuid, out var result))
            {
                return result;
            }

            // On a miss this returns DbMeasurementType.Unknown, and the unmatched GUID is written
            // to the log.
            Logger.Error("Unknown database measurement type GUID: {0}", measurementGuid);
            return DbMeasurementType.Unknown;
        }

        /// <summary>
        /// Get index measurement type
        /// </summary>
        /// <param name="measurementGuid">Measurement GUID</param>
        /// <returns>SqlMeasurement.IndexMeasurementType</returns>
        public static IndexMeasurementType GetIndexMeasurementType(Guid measurementGuid)
        {
            // This reads the index group map, because no separate index type table exists.
            if (s_measurementGuidToIndexesGroupMap.TryGetValue(measurementGuid, out var result))
            {
                return result;
            }

            // Only the single AvgFragmentationInPercent GUID avoids this path.
            Logger.Error("Unknown index measurement type GUID: {0}", measurementGuid);
            return IndexMeasurementType.Unknown;
        }

        /// <summary>
        /// Finds which master table holds the GUID, checking in a fixed order: performance
        /// counters, SQL, database, then indexes. For example, MeasurementGuid.DbLogSize misses the
        /// first two tables and returns MeasurementType.Database.
        /// </summary>
        public static MeasurementType GetMonitorType(Guid measurementType)
        {
            // The first matching table wins. The order only matters if a GUID were listed in more
            // than one family's table, since Add rejects duplicates only within a single map.
            if (s_measurementGuidToPcTypeMap.ContainsKey(measurementType))
                return MeasurementType.PerformanceCounter;
            else if (s_measurementGuidToSqlTypeMap.ContainsKey(measurementType))
                return MeasurementType.SqlServer;
            else if (s_measurementGuidToDbTypeMap.ContainsKey(measurementType))
                return MeasurementType.Database;
            else if (s_measurementGuidToIndexesGroupMap.ContainsKey(measurementType))
                return MeasurementType.Indexes;

            // Reached only when none of the four tables contains the GUID. The result is
            // MeasurementType.Unknown.
            Logger.Error("Unknown monitor type GUID: {0}", measurementType);
            return MeasurementType.Unknown;
        }

        /// <summary>
        /// Finds the GUID's group by checking the group maps in a fixed order, and the first hit
        /// wins. For example, MeasurementGuid.PcMemoryAvailableMBytes misses the buffer, CPU, disk
        /// and general maps, then matches the memory map and returns MeasurementGroup.Memory.
        /// </summary>
        public static MeasurementGroup GetMeasurementGroup(Guid measurementGuid)
        {
            // The buffer-and-pages map is checked first. As filled, no GUID sits in two group
            // maps, so this order changes no current result.
            if (s_measurementGuidToBufferPagesGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.BufferAndPages;
            }
            else if (s_measurementGuidToCpuGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.CpuAndNetworking;
            }
            else if (s_measurementGuidToDiskGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.Disk;
            }
            else if (s_measurementGuidToGeneralGroupMap.ContainsKey(measurementGuid))
            {
                // This is the general map, but the group it reports is MeasurementGroup.Database.
                return MeasurementGroup.Database;
            }
            else if (s_measurementGuidToMemoryGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.Memory;
            }
            else if (s_measurementGuidToPagingGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.Paging;
            }
            else if (s_measurementGuidToSqlMemoryGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.SqlServerMemory;
            }
            else if (s_measurementGuidToSqlStatisticsGroupMap.ContainsKey(measurementGuid))
            {
                return MeasurementGroup.SqlServerStatistics;
            }
            else if (s_measurementGuidToIndexesGroupMap.ContainsKey(measurementGuid))
            {
                // Index GUIDs are checked last, and the only one resolves to
                // MeasurementGroup.Indexes.
                return MeasurementGroup.Indexes;
            }

            // Reached for any GUID absent from all nine group maps. The result is
            // MeasurementGroup.Unknown.
            Logger.Error("Unknown monitor group GUID: {0}", measurementGuid);
            return MeasurementGroup.Unknown;
        }

        /// <summary>
        /// Get measurement GUID
        /// </summary>
        /// <param name="measurementType">Measurement type</param>
        /// <returns>Guid</returns>
        public static Guid GetGuid(PerformanceCounterType measurementType)
        {
            // This switch is the reverse of the constructor's performance counter table. Its 17
            // cases pair the same values, so GetGuid(GetPcMeasurementType(g)) returns g for every
            // registered g.
            switch (measurementType)
            {
                case PerformanceCounterType.SystemProcessorQueueLength:
                    return MeasurementGuid.PcSystemProcessorQueueLength;

                case PerformanceCounterType.ProcessorPercentageProcessorTime:
                    return MeasurementGuid.PcProcessorPercentageProcessorTime;

                case PerformanceCounterType.NetworkInterfaceBytesTotalPerSec:
                    return MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec;

                case PerformanceCounterType.MemoryPagesPerSec:
                    return MeasurementGuid.PcMemoryPagesPerSec;

                case PerformanceCounterType.MemoryPagesInputPerSec:
                    return MeasurementGuid.PcMemoryPagesInputPerSec;

                case PerformanceCounterType.PagingFilePercentageUsage:
                    return MeasurementGuid.PcPagingFilePercentageUsage;

                // This is the reverse of the pairing in the constructor: the ReadsPerSec enum
                // member returns the SecPerRead GUID.
                case PerformanceCounterType.PhysicalDiskAvgDiskReadsPerSec:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead;

                case PerformanceCounterType.PhysicalDiskDiskWriteBytesPerSec:
                    return MeasurementGuid.PcPhysicalDiskWriteBytesPerSec;

                case PerformanceCounterType.PhysicalDiskCurrentDiskQueueLength:
                    return MeasurementGuid.PcPhysicalDiskCurrentDiskQueueLength;

                case PerformanceCounterType.PhysicalDiskAvgDiskBytesPerWrite:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerWrite;

                case PerformanceCounterType.PhysicalDiskAvgDiskBytesPerRead:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskBytesPerRead;

                case PerformanceCounterType.PhysicalDiskAvgDiskSecPerWrite:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskSecPerWrite;

                case PerformanceCounterType.PhysicalDiskAvgDiskSecPerTransfer:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskSecPerTransfer;

                case PerformanceCounterType.PhysicalDiskAvgDiskQueueLength:
                    return MeasurementGuid.PcPhysicalDiskAvgDiskQueueLength;

                case PerformanceCounterType.PhysicalDiskDiskReadBytesPerSec:
                    return MeasurementGuid.PcPhysicalDiskReadBytesPerSec;

                case PerformanceCounterType.MemoryAvailableMBytes:
                    return MeasurementGuid.PcMemoryAvailableMBytes;

                case PerformanceCounterType.LogicalDiskPercentageFreeSpace:
                    return MeasurementGuid.PcLogicalDiskPercentageFreeSpace;
            }

            // Reached for PerformanceCounterType.Unknown and for any member without a case. It
            // logs the value and returns Guid.Empty instead of throwing.
            Logger.Error("Unknown performance counter measurement type: {0}", measurementType);
            return Guid.Empty;
        }

        /// <summary>
        /// Get measurement GUID
        /// </summary>
        /// <param name="measurementType">Measurement type</param>
        /// <returns>Guid</returns>
        public static Guid GetGuid(SqlMeasurementType measurementType)
        {
            // The 24 cases mirror the SQL table in the constructor, though in a different order. A
            // new SQL measurement needs a case here as well as an entry there.
            switch (measurementType)
            {
                case SqlMeasurementType.BatchRequestsPerSec:
                    return MeasurementGuid.SqlBatchRequestsPerSec;

                case SqlMeasurementType.FullScans:
                    return MeasurementGuid.SqlFullScans;

                case SqlMeasurementType.Deadlocks:
                    return MeasurementGuid.SqlDeadlocks;

                case SqlMeasurementType.LongestRunningTransaction:
                    return MeasurementGuid.SqlLongestRunningTransaction;

                case SqlMeasurementType.LazyWritesPerSec:
                    return MeasurementGuid.SqlLazyWritesPerSec;

                case SqlMeasurementType.FreeListStalls:
                    return MeasurementGuid.SqlFreeListStalls;

                case SqlMeasurementType.LockRequestsPerSec:
                    return MeasurementGuid.SqlLockRequestsPerSec;

                case SqlMeasurementType.UserConnections:
                    return MeasurementGuid.SqlUserConnections;

                case SqlMeasurementType.MemoryGrantsPending:
                    return MeasurementGuid.SqlMemoryGrantsPending;

                case SqlMeasurementType.TotalServerMemory:
                    return MeasurementGuid.SqlTotalServerMemory;

                case SqlMeasurementType.TargetServerMemory:
                    return MeasurementGuid.SqlTargetServerMemory;

                case SqlMeasurementType.ConfiguredMemory:
                    return MeasurementGuid.SqlConfiguredMemory;

                case SqlMeasurementType.BufferCacheHitRatio:
                    return MeasurementGuid.SqlBufferCacheHitRatio;

                case SqlMeasurementType.BufferPageLifeExpectancy:
                    return MeasurementGuid.SqlBufferPageLifeExpectancy;

                case SqlMeasurementType.PageSplitsPerSec:
                    return MeasurementGuid.SqlPageSplitsPerSec;

                case SqlMeasurementType.PageReadsPerSec:
                    return MeasurementGuid.SqlPageReadsPerSec;

                case SqlMeasurementType.PageWritesPerSec:
                    return MeasurementGuid.SqlPageWritesPerSec;

                case SqlMeasurementType.ServerAvailability:
                    return MeasurementGuid.SqlServerAvailability;

                case SqlMeasurementType.SqlServerAgentStatus:
                    return MeasurementGuid.SqlServerAgentStatus;

                case SqlMeasurementType.CompilationsPerSec:
                    return MeasurementGuid.SqlCompilationsPerSec;

                case SqlMeasurementType.RecompilationsPerSec:
                    return MeasurementGuid.SqlRecompilationsPerSec;

                case SqlMeasurementType.IndexSearches:
                    return MeasurementGuid.SqlIndexSearches;

                case SqlMeasurementType.ForwardedRecords:
                    return MeasurementGuid.SqlForwardedRecords;

                case SqlMeasurementType.WaitStats:
                    return MeasurementGuid.SqlWaitStats;
            }

            // Unknown and every unlisted member, such as those checked by IsMeasurementtDBType,
            // land here and return Guid.Empty.
            Logger.Error("Unknown server measurement type: {0}", measurementType);
            return Guid.Empty;
        }

        /// <summary>
        /// Get measurement GUID
        /// </summary>
        /// <param name="measurementType">Measurement type</param>
        /// <returns>Guid</returns>
        public static Guid GetGuid(DbMeasurementType measurementType)
        {
            // The six cases mirror the database table in the constructor one for one.
            switch (measurementType)
            {
                case DbMeasurementType.TotalSize:
                    return MeasurementGuid.DbTotalSize;

                case DbMeasurementType.DataSize:
                    return MeasurementGuid.DbDataSize;

                case DbMeasurementType.LogSize:
                    return MeasurementGuid.DbLogSize;

                case DbMeasurementType.LogGrowths:
                    return MeasurementGuid.DbLogGrowths;

                case DbMeasurementType.DatabaseStatus:
                    return MeasurementGuid.DbDatabaseStatus;

                case DbMeasurementType.TransactionsPerSec:
                    return MeasurementGuid.DbTransactionsPerSec; 

            }

            // DbMeasurementType.Unknown ends here and gets Guid.Empty.
            Logger.Error("Unknown database measurement type: {0}", measurementType);
            return Guid.Empty;
        }

        /// <summary>
        /// Get measurement GUID
        /// </summary>
        /// <param name="measurementType">Measurement type</param>
        /// <returns>Guid</returns>
        public static Guid GetGuid(IndexMeasurementType measurementType)
        {
            // There is a single case, matching the single entry in the index map.
            switch (measurementType)
            {
                case IndexMeasurementType.AvgFragmentationInPercent:
                    return MeasurementGuid.AvgFragmentationInPercent;
            }

            // Any index type other than AvgFragmentationInPercent is logged and answered with
            // Guid.Empty.
            Logger.Error("Unknown index measurement type: {0}", measurementType);
            return Guid.Empty;
        }

        /// <summary>
        /// Returns true for eleven SqlMeasurementType members that describe per-database data, and
        /// false for all others. None of these eleven names appears in the SQL master table. It
        /// uses no table and never logs.
        /// </summary>
        public static bool IsMeasurementtDBType(SqlMeasurement.SqlMeasurementType sm)
        {
            switch (sm)
            {
                // The stacked case labels share one return, so each listed member gives true.
                case SqlMeasurementType.TotalSize:
                case SqlMeasurementType.DataSize:
                case SqlMeasurementType.LogSize:
                case SqlMeasurementType.LogSpaceUsed:
                case SqlMeasurementType.ActiveTransactions:
                case SqlMeasurementType.TransactionsSec:
                case SqlMeasurementType.LogBytesFlushedSec:
                case SqlMeasurementType.LogFlushesSec:
                case SqlMeasurementType.LogFlushesWaitsSec:
                case SqlMeasurementType.SlowestAdHocQueries:
                case SqlMeasurementType.SlowestQueries:
                    return true;
            }

            // Any member not listed, including SqlMeasurementType.Unknown, falls out of the switch
            // and returns false.
            return false;
           
        }
    }
}
