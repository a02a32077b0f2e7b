namespace SelsaRen.Monitor.Shared.Scheduler
{
    /// <summary>
    /// Performance counter measurement kinds, mapped from their GUIDs by MonitorMeasurements.
    /// </summary>
    public static class PerformanceCounter
    {
        public enum PerformanceCounterType
        {
            Unknown,
            SystemProcessorQueueLength,
            ProcessorPercentageProcessorTime,
            NetworkInterfaceBytesTotalPerSec,
            MemoryPagesPerSec,
            MemoryPagesInputPerSec,
            PagingFilePercentageUsage,
            PhysicalDiskAvgDiskReadsPerSec,
            PhysicalDiskDiskWriteBytesPerSec,
            PhysicalDiskCurrentDiskQueueLength,
            PhysicalDiskAvgDiskBytesPerWrite,
            PhysicalDiskAvgDiskBytesPerRead,
            PhysicalDiskAvgDiskSecPerWrite,
            PhysicalDiskAvgDiskSecPerTransfer,
            PhysicalDiskAvgDiskQueueLength,
            PhysicalDiskDiskReadBytesPerSec,
            LogicalDiskPercentageFreeSpace,
            MemoryAvailableMBytes
        }
    }
}
