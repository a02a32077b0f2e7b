/*
 * Names the pages of the alert setup wizard, with None as the last value, after SummaryPage.
 */
namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public enum SetupWizardPage
    {
        BasicSettingsPage,
        ServerSelectionPage,
        SimpleConditionsPage,
        CustomSQLScriptConditionsPage,
        AdvancedConditionsPage,
        CheckIntervalPage,
        ActionsPage,
        SummaryPage,
        None
    }
}
