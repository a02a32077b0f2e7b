/*
 * Builds an alert report from a tampering monitor: copies its id, name and instance, then clones
 * the monitor's report options and fills the clone from the monitor.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [Serializable]
    [DataContract()]
    public class TamperingDetectedReport : AlertReport
    {
        public TamperingDetectedReport(CrdTamperingMonitor monitor)
        {
            this.AlertId = monitor.Id;
            this.AlertName = monitor.Name;
            this.InstanceId = monitor.InstanceId;
            this.Options = monitor.ReportOptions.Clone();
            this.Options.FillInTheReport(monitor);
        }
       
    }
}
