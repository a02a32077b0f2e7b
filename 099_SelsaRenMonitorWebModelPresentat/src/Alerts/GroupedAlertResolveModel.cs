/*
 * Names a grouped alert to resolve by measurement, source and DateTimeOffset raise time.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class GroupedAlertResolveModel
    {
        public Guid MeasurementId { get; set; }

        public Guid SourceId { get; set; }

        public DateTimeOffset DateRaised { get; set; }
    }
}
