/*
 * Wraps an array of Guid identifiers so they travel as one object.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class CustomMetricsMeasurements
    {
        public Guid[] Ids { get; set; }
    }
}
