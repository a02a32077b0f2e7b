/*
 * Holds one scheduled discovery job for the UI: its identity, schedule, status text, scan and
 * notification settings, and the instances it found. Only FoundServers starts non-null.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.Discovery;

namespace SelsaRen.Discover.UI.Classes
{
    public class SchedulerClass
    {
        public List<ServiceInstance> FoundServers { get; set; } = new List<ServiceInstance>();

        public SchedulerClass()
        {
            // hh is the 12-hour hour with no AM/PM marker, and two instances created in the same
            // second get equal IDs.
            ID = "SelsaRenDiscover" + DateTime.Now.ToString("yyyyMMddhhmmss");
        }
        public bool Checker { get; set; }
        /// <summary>
        /// Reads through ScheduleInf, so it throws NullReferenceException while ScheduleInf is
        /// null.
        /// </summary>
        public string Description => ScheduleInf.Description;
        public DiscoveryOptions DiscoveryOptions { get; set; }
        public string ID { get; set; }
        public string LastRun { get; set; }
        public string NextRun { get; set; }
        public NotificationInfo NotificationInfo { get; set; }
        public string Result { get; set; }
        public string Schedule { get; set; }
        public bool ScheduleEnable { get; set; }
        public ScheduleInfo ScheduleInf { get; set; }
        public SchedulerClass SchedulerInstance { get => m_ScheduleClass; set => m_ScheduleClass = value; }

        public string Status { get; set; }
        private SchedulerClass m_ScheduleClass;
    }
}
