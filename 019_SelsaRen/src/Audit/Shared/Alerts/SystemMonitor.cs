/*
 * Abstract base for monitors that run on an AlertTimer. The KnownType attributes let the data
 * contract serializer recognize the listed monitor subclasses when a SystemMonitor is
 * deserialized.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Audit.Shared.Alerts.Monitors;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared.Alerts
{
    [DataContract]
    [KnownType(typeof(CrdSizeMonitor))]
    [KnownType(typeof(CrdTamperingMonitor))]
    [KnownType(typeof(DiskSpaceMonitor))]
    [KnownType(typeof(ConnectivityMonitorCentral))]
    [KnownType(typeof(SqlConnectivityMonitor))]
    [KnownType(typeof(CustomSqlAlertMonitor))]
    public abstract class SystemMonitor : AlertsMonitor
    {
        /// <summary>
        /// Schedules the monitor every 30 seconds, starting now.
        /// </summary>
        protected SystemMonitor()
        {
            Timer = new AlertTimer(DateTimeOffset.Now, 30, TimeUnit.Second);
        }

        protected SystemMonitor(DateTimeOffset startTime, int repeatLength, TimeUnit repeatUnit = TimeUnit.Second)
        {
            Timer = new AlertTimer(startTime, repeatLength, repeatUnit);
            // Unlike the parameterless constructor, this one also turns off aggregation on
            // ReportOptions.
            ReportOptions.ShouldBeAggregated = false;
        }

        [DataMember]
        public AlertTimer Timer { get; set; }


    } 
}
