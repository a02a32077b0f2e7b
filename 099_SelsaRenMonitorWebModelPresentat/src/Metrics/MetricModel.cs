/*
 * Names a metric with an optional Guid, a measurement type number and a sort position.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public int MeasurementTypeId { get; set; }
        public int SortOrder { get; set; }
    }
}
