using System.Windows.Controls;
using SelsaRen.Comply.Gui.Alerting.Models;

namespace SelsaRen.Comply.Gui.Alerting.Dialogs
{
    /// <summary>
    /// One alert report's details, shown in the container form from the alert reports grid.
    /// </summary>
    public partial class AlertReportDetails : UserControl
    {
        public AlertReportDetails()
        {
            InitializeComponent();
        }

        public void ControlInitialize(AlertReportViewModel report)
        {
            DataContext = report;
        }
    }
}
