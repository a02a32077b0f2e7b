/*
 * Tallies low, medium and high alerts for one server and measurement type; all three counts start
 * at zero, and TotalAlerts sums them.
 */
using System;

namespace SelsaRen.Monitor.Shared
{
    public class MonitorAlertSummary
    {
        public MonitorAlertSummary()
        {
            LowAlerts = 0;
            MediumAlerts = 0;
            HighAlerts = 0;
        }

        public MonitorAlertSummary(Guid serverId)
            : this()
        {
            ServerId = serverId;
        }

        public Guid ServerId { get; set; }

        public int LowAlerts { get; set; }
        public int MediumAlerts { get; set; }
        public int HighAlerts { get; set; }

        public MeasurementType Type { get; set; }

        public int TotalAlerts => LowAlerts + MediumAlerts + HighAlerts;
    }
}
