using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the central connectivity alert.
    /// </summary>
    public partial class ConnectivityConditionsControl : UserControl
    {
        public ConnectivityConditionsControl(ConnectivityConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
