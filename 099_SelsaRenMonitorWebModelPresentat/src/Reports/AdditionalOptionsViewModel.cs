/*
 * Groups the option lists a report can offer: wait types, alert severities, alert states and
 * fragmentations as Id and Name items, plus a list of metric entries.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class AdditionalOptionsViewModel
    {
        /// <summary>
        /// Every list is created empty at construction, so an option kind with no entries yields an
        /// empty list rather than null.
        /// </summary>
        public List<AdditionalOptionsItemViewModel> WaitTypes { get; set; } = new List<AdditionalOptionsItemViewModel>();
        public List<AdditionalOptionsItemViewModel> AlertSeverities { get; set; } = new List<AdditionalOptionsItemViewModel>();
        public List<AdditionalOptionsItemViewModel> AlertStates { get; set; } = new List<AdditionalOptionsItemViewModel>();
        public List<AdditionalOptionsItemViewModel> Fragmentations { get; set; } = new List<AdditionalOptionsItemViewModel>();
        public List<MetricReportModel> Metrics { get; set; } = new List<MetricReportModel>();
    }
}
