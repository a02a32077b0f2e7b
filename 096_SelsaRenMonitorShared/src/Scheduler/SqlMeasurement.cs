namespace SelsaRen.Monitor.Shared.Scheduler
{
    /// <summary>
    /// SQL Server, database and index measurement kinds, mapped from their GUIDs by MonitorMeasurements.
    /// </summary>
    public static class SqlMeasurement
    {
        public enum SqlMeasurementType
        {
            Unknown,
            BatchRequestsPerSec,
            FullScans,
            Deadlocks,
            LongestRunningTransaction,
            LazyWritesPerSec,
            FreeListStalls,
            LockRequestsPerSec,
            UserConnections,
            ServerAvailability,
            SqlServerAgentStatus,
            CompilationsPerSec,
            RecompilationsPerSec,
            IndexSearches,
            ForwardedRecords,
            WaitStats,
            MemoryGrantsPending,
            TotalServerMemory,
            TargetServerMemory,
            ConfiguredMemory,
            BufferCacheHitRatio,
            BufferPageLifeExpectancy,
            PageSplitsPerSec,
            PageReadsPerSec,
            PageWritesPerSec,
            TotalSize,
            DataSize,
            LogSize,
            LogSpaceUsed,
            ActiveTransactions,
            TransactionsSec,
            LogBytesFlushedSec,
            LogFlushesSec,
            LogFlushesWaitsSec,
            SlowestAdHocQueries,
            SlowestQueries
        }

        public enum DbMeasurementType
        {
            Unknown,
            TotalSize,
            DataSize,
            LogSize,
            LogGrowths,
            DatabaseStatus,
            TransactionsPerSec
        }

        public enum IndexMeasurementType
        {
            Unknown,
            AvgFragmentationInPercent
        }
    }
}
