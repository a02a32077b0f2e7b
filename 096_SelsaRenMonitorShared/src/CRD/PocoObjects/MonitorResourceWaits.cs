using System;

namespace SelsaRen.Monitor.Shared.CRD.PocoObjects
{
    /// <summary>
    /// Waits of one wait type on a monitored server, in seconds.
    /// </summary>
    [Serializable]
    public class MonitorResourceWaits
    {
        public string WaitType { get; set; }
        public string WaitCategory { get; set; }
        public int WaitTime { get; set; }
        public int WaiterCount { get; set; }
        public int CumulativeWaitTime { get; set; }
    }
}
