/*
 * Builds a fresh default monitor list for central use, holding one CrdSizeMonitor set to 5
 * gigabytes.
 */
using System.Collections.Generic;



namespace SelsaRen.Comply.Shared.Alerts
{
    public static class BuildDefaultAlerts
    {
        public static List<AlertsMonitor> ForCentral()
        {
            return new List<AlertsMonitor>()
            {
                new CrdSizeMonitor(5, DiskSpaceUnit.Gigabyte),
            };
        }
    }
}
