/*
 * Holds one alert for a detail view: Guids for the alert, source, measured value and measurement,
 * severity as the shared AlertSeverity enum, read and state fields, and the raise time.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertDetailsViewModel
    {
        public Guid AlertId { get; set; }

        public Guid SourceId { get; set; }

        public string AlertType { get; set; }

        public bool IsQueryAlert { get; set; }

        public Guid MeasuredValueId { get; set; }

        public Guid MeasurementId { get; set; }

        public SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity AlertSeverity { get; set; }

        public bool Checked { get; set; }

        public string State { get; set; }

        public string Comment { get; set; }

        public DateTimeOffset TimeRaised { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, so an alert with no resolve time holds null here, unlike the non-nullable
        /// TimeRaised.
        /// </summary>
        public DateTimeOffset? TimeResolved { get; set; }

        public string UserResolved { get; set; }

        public AlertDetailsInfoModel AlertInfo { get; set; }
    }
}
