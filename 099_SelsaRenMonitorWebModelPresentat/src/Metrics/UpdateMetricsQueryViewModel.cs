/*
 * Carries a batch of metric settings to update; the list starts empty in the constructor.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class UpdateMetricsQueryViewModel
    {
        public UpdateMetricsQueryViewModel()
        {
            MetricsList = new List<MetricsViewModel>();
        }
        public List<MetricsViewModel> MetricsList { get; set; }
    }
}
