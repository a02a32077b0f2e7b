/*
 * Abstract base for system monitors that adds an AlertTimer to the common alert settings; the
 * parameterless constructor leaves Timer null, while the other builds it from a start time and a
 * check period.
 */
#region Directives
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
#endregion

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Base class for alert monitors.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(DiskSpaceMonitor))]
    [KnownType(typeof(ConnectivityMonitorCentral))]
    [KnownType(typeof(CrdSizeMonitor))]
    [KnownType(typeof(CrdTamperingMonitor))]
    abstract public class SystemMonitor :  AlertsMonitor
    {
        #region Constructors
        /// <summary>
        /// Default constructor for alert monitor
        /// </summary>
        protected SystemMonitor() { }

        protected SystemMonitor(DateTimeOffset startTime, TimeSpan alertCheckPeriod)
        {
            Timer = new AlertTimer(startTime, alertCheckPeriod);

            // ReportOptions already exists here because the AlertsMonitor constructor runs first;
            // system alerts are kept unaggregated.
            ReportOptions.ShouldBeAggregated = false;
        }
        #endregion

        #region Properties
        [DataMember]
        public AlertTimer Timer { get; set; }

        #endregion
    }
}
