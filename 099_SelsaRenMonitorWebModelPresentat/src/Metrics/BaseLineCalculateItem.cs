/*
 * Holds a measurement's Guid alongside a boolean baseline-enabled flag.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class BaseLineCalculateItem
    {
        public Guid MeasurementId { get; set; }

        public bool BaselineEnabled { get; set; }
    }
}
