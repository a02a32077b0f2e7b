/*
 * Holds one grouped-alert row: Guids for itself, its measurement and its source, string names and
 * types, an integer source type, high, medium and low alert counters, and a Sort integer.
 * GroupedAlertId is a string, unlike the Guid Id beside it.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class GroupedAlertView
    {
        public string Comment { get; set; }

        public string Description { get; set; }

        public Guid Id { get; set; }

        public Guid MeasurementId { get; set; }

        public string MeasurementType { get; set; }

        public string MeasurementGroup { get; set; }
        
        public string Name { get; set; }

        public Guid SourceId { get; set; }

        public string SourceName { get; set; }

        public int SourceType { get; set; }

        public DateTime DateRaised { get; set; }

        public int HighAlerts { get; set; }

        public int MediumAlerts { get; set; }

        public int LowAlerts { get; set; }

        public string GroupedAlertId { get; set; }

        public bool Checked { get; set; }

        public int Sort { get; set; }
    }
}
