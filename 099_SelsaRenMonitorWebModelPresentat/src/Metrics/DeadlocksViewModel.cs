/*
 * Holds deadlock monitoring settings for a server and group chosen by Guid: whether monitoring and
 * alert triggering are on, a nullable counter period, an event code, three nullable alert
 * thresholds, an optional alert action profile Guid and a user Guid.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class DeadlocksViewModel
    {
        public Guid SelectedServer { get; set; }
        public Guid SelectedGroup { get; set; }
        public bool EnableDeadlockMonitoring { get; set; }
        public int? DeadlockCounterPeriod { get; set; }
        public int DeadlockEvent { get; set; }
        public bool EnableTriggerAlerts { get; set; }
        public int? DeadlockThresholdValueLow { get; set; }
        public int? DeadlockThresholdValueMedium { get; set; }
        public int? DeadlockThresholdValueHigh { get; set; }
        public Guid? AlertActionProfileId { get; set; }
        public Guid UserId { get; set; }
    }
}
