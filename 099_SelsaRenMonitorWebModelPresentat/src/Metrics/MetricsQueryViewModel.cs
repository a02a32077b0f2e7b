/*
 * Query for metrics: an optional group and server Guid and the selected metric category.
 */
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Shared;
using System;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricsQueryViewModel
    {
        public Guid? GroupId { get; set; }
        public Guid? ServerId { get; set; }
        public ConfigMetricCategory SelectedConfigMetricCategory { get; set; }
    }
}
