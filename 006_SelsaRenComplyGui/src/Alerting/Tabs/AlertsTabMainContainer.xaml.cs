using SelsaRen.Comply.Gui.Alerting.Tabs.Management;
using SelsaRen.Comply.Gui.Alerting.Tabs.Reports;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.Tabs
{
    /// <summary>
    /// Main alerting container that consists of reports and management tab
    /// </summary>
    public partial class AlertsTabMainContainer : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlertsTabMainContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize from alerting main view model
        /// </summary>
        /// <param name="model">Alerting main view model</param>
        public void InitializeFromModel(MainViewModel model)
        {
            // Each tab gets its own sub-model, so AlertingViewModel must already be set on the
            // given model.
            TabAlertReports.InitializeFromModel(model.AlertingViewModel.AlertReportsViewModel);
            TabAlertsManagement.InitializeFromModel(model.AlertingViewModel.AlertsManagementViewModel);
        }
    }
}
