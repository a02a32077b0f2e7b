using SelsaRen.Audit.Shared.Alerts;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement
{
    // For the alerts page: the summary of the selected alert composed of the view model's own parts.
    public partial class AlertsManagementViewModel
    {
        /// <summary>
        /// The alert's name and category, its servers, its conditions with action and severity, its e-mail and
        /// event-log notifications, then its dates.
        /// </summary>
        public SummaryModel SummaryOfSelectedAlert(AlertsManagementWrapper alert)
        {
            var summary = new SummaryModel();
            var alertMonitor = alert.AlertMonitor;
            SetAlertNameAndType(alert, summary);
            SetAlertServerSummary(alert, summary);
            var dataMonitor = alertMonitor as DataMonitor;
            SetAlertConditionsSummary(alertMonitor, summary, dataMonitor != null && dataMonitor.AlertConditions != null
                ? SetAdvancedFilterConditionsSummary(dataMonitor.AlertConditions)
                : alertMonitor.Description ?? string.Empty);
            if (alertMonitor.ReportOptions.NotificationOptions.HasFlag(InformMe.ByEmail))
                SetAlertSendEmailRecipientListSummary(alertMonitor, summary);
            if (alertMonitor.ReportOptions.NotificationOptions.HasFlag(InformMe.ThroughEventLog))
                SetWriteToWindowsEventLogSummary(summary);
            SetAlertCreatedAndModifiedDate(alertMonitor, summary);
            return summary;
        }
    }
}
