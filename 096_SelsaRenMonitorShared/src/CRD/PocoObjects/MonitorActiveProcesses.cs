using System;

namespace SelsaRen.Monitor.Shared.CRD.PocoObjects
{
    /// <summary>
    /// One user session of a monitored server, as the active processes query returns it.
    /// </summary>
    [Serializable]
    public class MonitorActiveProcesses
    {
        public string Query { get; set; }
        public int SessionID { get; set; }
        public string UserProcess { get; set; }
        public string Login { get; set; }
        public string Database { get; set; }
        public string TaskState { get; set; }
        public string Command { get; set; }
        public string Application { get; set; }
        public long WaitTime { get; set; }
        public string WaitType { get; set; }
        public string WaitResource { get; set; }
        public string BlockedBy { get; set; }
        public string HeadBlocker { get; set; }
        public int TotalCPU { get; set; }
        public long TotalPhysical { get; set; }
        public int MemoryUse { get; set; }
        public int OpenTransactions { get; set; }
        public DateTime LoginTime { get; set; }
        public DateTime LastRequestStartTime { get; set; }
        public string HostName { get; set; }
        public string NetAddress { get; set; }
        public int ExecutionContextID { get; set; }
        public int RequestID { get; set; }
        public string WorkloadGroup { get; set; }
    }
}
