/*
 * Holds one alert-list row: Guids for the alert, source and group, separate DateTimeOffset date,
 * time and end values, a comment and a checked flag. AlertSeverity is a plain int here, not the
 * shared enum used by AlertDetailsViewModel.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertView
    {
        public Guid AlertId { get; set; }

        public Guid SourceId { get; set; }

        public Guid GroupId { get; set; }

        public string AlertInstance { get; set; }

        public DateTimeOffset AlertDate { get; set; }

        public DateTimeOffset AlertTime { get; set; }

        public DateTimeOffset ToDate { get; set; }

        public int AlertSeverity { get; set; }

        public string AlertType { get; set; }

        public bool Checked { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Subsystem type
        /// </summary>
        public string SubsystemType { get; set; }

        /// <summary>
        /// ID of the measurement.
        /// </summary>
        public string MeasurementId { get; set; }

        /// <summary>
        /// Alert state
        /// </summary>
        public string AlertState { get; set; }         
    }
}
