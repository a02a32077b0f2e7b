/*
 * One subsystem's detail: Id, Name, value converters, alert counts, chart elements, config ids and
 * chart type.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Shared.Classes;
using MetricValueConverter = SelsaRen.Monitor.Shared.Classes.MetricValueConverter;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
 public class SubsystemDetail
    {
        public SubsystemDetail()
        {
            // Only ChartElements starts empty, while ValueConverter, AlertsCount and ConfigIds
            // start null.
            ChartElements = new List<ChartElement>();
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<MetricValueConverter> ValueConverter { get; set; }
        public AlertsCount AlertsCount { get; set; }
        public List<ChartElement> ChartElements { get; set; }
        public List<Guid> ConfigIds { get; set; }
        public string ChartType { get; set; }
    }
}
