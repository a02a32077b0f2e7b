using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the custom SQL alert: the built alerts hold no monitor of this kind, so the page shows the alert.
    /// </summary>
    public partial class CustomSQLConditionsControl : UserControl
    {
        public CustomSQLConditionsControl(CustomSQLConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
