/*
 * One chart point: a nullable value, a date, a DateTimeOffset time, an optional alert severity,
 * and an Id that stays Guid.Empty until set.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class ChartValue
    {
        public double? Value { get; set; }
        public DateTime Date { get; set; }
        public DateTimeOffset TrueTime { get; set; }
        public AlertSeverity? AlertSeverity { get; set; }
        public Guid Id { get; set; } = Guid.Empty;
    }
}
