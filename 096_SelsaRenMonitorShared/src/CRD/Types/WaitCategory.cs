namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Category of a wait type; the numbers are the category ids the wait types are stored with.
    /// </summary>
    public enum WaitCategory
    {
        OtherDiskIO = 1,
        Network = 2,
        Memory = 3,
        CPU = 4,
        WorkerThread = 5,
        Lock = 6,
        Latch = 7,
        BufferLatch = 8,
        BufferIO = 9,
        Compilation = 10,
        SqlCLR = 11,
        Mirroring = 12,
        Transaction = 13,
        Idle = 14,
        Preemptive = 15,
        Broker = 16,
        LogDiskIO = 17,
        Parallelism = 18,
        UserWait = 19,
        Tracing = 20,
        FullTextSearch = 21,
        Other = 22
    }
}
