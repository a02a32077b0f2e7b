/*
 * Holds one process row as plain auto-properties with no logic. Identity comes from a Guid Id plus
 * the integers SessionID, ExecutionContextID and RequestID. Blocking is carried as the strings
 * BlockedBy and HeadBlocker. Wait time, CPU, physical and memory figures are floats, while
 * OpenTransactions is an integer. LoginTime and LastRequestStartTime are DateTime values, so they
 * are DateTime.MinValue when not set.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activity
{
    public class ActiveProcessesDetail
    {
        public Guid Id { get; set; }
        
        public string Query { get; set; }

        public int SessionID { get; set; }

        public string UserProcess { get; set; }

        public string Database { get; set; }

        public string Login { get; set; }

        public string TaskState { get; set; }

        public string Command { get; set; }

        public string Application { get; set; }

        public float WaitTime { get; set; }

        public string WaitType { get; set; }

        public string WaitResource { get; set; }

        public string BlockedBy { get; set; }

        public string HeadBlocker { get; set; }

        public float TotalCPU { get; set; }

        public float TotalPhysical { get; set; }

        public float MemoryUse { get; set; }

        public int OpenTransactions { get; set; }

        public string HostName { get; set; }

        public DateTime LoginTime { get; set; }

        public DateTime LastRequestStartTime { get; set; }

        public string NetAddress { get; set; }

        public int ExecutionContextID { get; set; }

        public int RequestID { get; set; }

        public string WorkloadGroup { get; set; }
    }
}
