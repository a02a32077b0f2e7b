using System;

namespace SelsaRen.Monitor.Shared.CRD.PocoObjects
{
    /// <summary>
    /// One running request of a monitored server, as the expensive queries query returns it.
    /// </summary>
    [Serializable]
    public class MonitorActiveExpensiveQueries
    {
        public string LocalId { get; set; }
        public string Query { get; set; }
        public string Database { get; set; }
        public int SPID { get; set; }
        public byte[] SqlHandle { get; set; }
        public int PhysicalReads { get; set; }
        public int LogicalWrites { get; set; }
        public int CPUTime { get; set; }
        public int LogicalReads { get; set; }
        public int ElapsedTime { get; set; }
        public int RowCount { get; set; }
    }
}
