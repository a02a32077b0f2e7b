using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the SQL Server connectivity alert: the built alerts hold no monitor of this kind, so the page shows the alert.
    /// </summary>
    public partial class SqlConnectivityConditionsControl : UserControl
    {
        public SqlConnectivityConditionsControl(SqlConnectivityConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
