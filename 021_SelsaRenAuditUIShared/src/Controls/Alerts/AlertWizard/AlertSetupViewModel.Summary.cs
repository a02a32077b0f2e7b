using System.Linq;
using SelsaRen.Audit.Shared.Alerts;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    // For the wizard's summary and advanced-conditions pages: the summary composed of the view model's
    // own parts, and the data alert's conditions moved between the alert and the advanced filter's model.
    public partial class AlertSetupViewModel
    {
        /// <summary>The alert's servers, conditions with action and severity, then its e-mail and event-log notifications.</summary>
        public SummaryModel CreateAlertSummary()
        {
            var summary = new SummaryModel();
            SetAlertServerSummary(summary);
            var dataMonitor = m_alert as DataMonitor;
            SetAlertConditionsSummary(summary, dataMonitor != null && dataMonitor.AlertConditions != null
                ? SetAdvancedFilterConditionsSummary(dataMonitor.AlertConditions)
                : m_alert.Description ?? string.Empty);
            if (UseEmailSending)
                SetAlertSendEmailRecipientListSummary(summary);
            if (WriteReportToEventLog)
                SetWriteToWindowsEventLogSummary(summary);
            return summary;
        }

        /// <summary>Whether any of the data alert's conditions compares case-sensitively.</summary>
        public bool IsAdvancedFilterCaseSensitive
        {
            get
            {
                var dataMonitor = m_alert as DataMonitor;
                return dataMonitor?.AlertConditions != null && dataMonitor.AlertConditions.Any(c => c.IsCaseSensitive);
            }
        }

        /// <summary>Puts the data alert's conditions into the advanced filter's model.</summary>
        public void LoadAdvancedFilterSettings()
        {
            var dataMonitor = m_alert as DataMonitor;
            AdvancedFilterModelView.Refresh(dataMonitor?.AlertConditions ?? Enumerable.Empty<Condition>());
        }

        /// <summary>Stores the advanced filter's conditions as the data alert's, all with the given case sensitivity.</summary>
        public void SaveAdvancedFilterSettings(bool isCaseSensitive)
        {
            var dataMonitor = m_alert as DataMonitor;
            if (dataMonitor == null)
                return;

            var conditions = AdvancedFilterModelView.GetAuditingConfiguration().FilterConditions;
            SetAdvancedFilterConditionsCaseSensitivity(conditions, isCaseSensitive);
            dataMonitor.AlertConditions = conditions;
        }
    }
}
