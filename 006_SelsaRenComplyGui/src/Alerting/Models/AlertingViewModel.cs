/*
 * Bundles the alert reports and alerts management view models so both are built together from one
 * main view model.
 */
using SelsaRen.Comply.Gui.Alerting.Tabs.Management;
using SelsaRen.Comply.Gui.Alerting.Tabs.Reports;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class AlertingViewModel
    {
        /// <summary>
        /// Both child view models receive the same mainModel instance, which this constructor does
        /// not check for null.
        /// </summary>
        public AlertingViewModel(MainViewModel mainModel)
        {
            AlertReportsViewModel = new AlertReportsViewModel(mainModel);
            AlertsManagementViewModel = new AlertsManagementViewModel(mainModel);
        }

        public AlertReportsViewModel AlertReportsViewModel { get; set; }

        public AlertsManagementViewModel AlertsManagementViewModel { get; set; }
    }
}
