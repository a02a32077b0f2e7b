using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the auditing servers' disk space alert.
    /// </summary>
    public partial class AuditingDiskSpaceConditionsControl : UserControl
    {
        public AuditingDiskSpaceConditionsControl(AuditingDiskSpaceConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
