/*
 * One baseline setting for a measurement: enabled and calculated flags, an optional DateTimeOffset
 * range, and an integer group id.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class BaseLineModel
    {
        public Guid Id { get; set; }
        public Guid MeasurementId { get; set; }
        public string Name { get; set; }
        public bool BaselineEnabled { get; set; }
        public bool Calculated { get; set; }
        public DateTimeOffset? From { get; set; }
        public DateTimeOffset? To { get; set; }
        public int GroupId { get; set; }
    }
}
