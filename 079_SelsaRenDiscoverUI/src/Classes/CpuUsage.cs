/*
 * Holds one sample that pairs SQL and other CPU usage values with the time they were taken.
 */
using System;

namespace SelsaRen.Discover.UI.Classes
{
    public class CPUUsage
    {
        public CPUUsage(int cpuSQL, int cpuOther, DateTime time)
        {
            CpuSQL = cpuSQL;
            CpuOther = cpuOther;
            Time = time;
        }
        public int CpuSQL { get; set; }
        public int CpuOther { get; set; }
        public DateTime Time { get; set; }
    }

}
