using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the central server's disk space alert.
    /// </summary>
    public partial class CentralDiskSpaceConditionsControl : UserControl
    {
        public CentralDiskSpaceConditionsControl(CentralDiskSpaceConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
