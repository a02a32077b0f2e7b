/*
 * Gathers the selections made for a report: chosen servers, databases and devices, one chosen
 * value each for wait type, alert severity, alert state and fragmentation, and chosen metrics.
 * Every property starts as a new empty instance, so a fresh object, or one read by XmlSerializer
 * when an element is absent, has no null members.
 */
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ViewForSelectElement
    {
        #region Properties

        public List<ReportViewItem> SelectedServers { get; set; } = new List<ReportViewItem>();
        public List<ReportViewItem> SelectedDatabases { get; set; } = new List<ReportViewItem>();
        public List<ReportViewItem> SelectedDevices { get; set; } = new List<ReportViewItem>();
        public AdditionalOptionsItemViewModel SelectedWaitType { get; set; } = new AdditionalOptionsItemViewModel();
        public AdditionalOptionsItemViewModel SelectedAlertSeverity { get; set; } = new AdditionalOptionsItemViewModel();
        public AdditionalOptionsItemViewModel SelectedAlertState { get; set; } = new AdditionalOptionsItemViewModel();
        public AdditionalOptionsItemViewModel SelectedFragmentation { get; set; } = new AdditionalOptionsItemViewModel();
        public List<MetricReportModel> SelectedMetrics { get; set; } = new List<MetricReportModel>();

        #endregion
    }
}
