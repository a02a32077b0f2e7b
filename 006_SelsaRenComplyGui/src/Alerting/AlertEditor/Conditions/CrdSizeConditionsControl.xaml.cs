using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// Conditions of the repository size alert.
    /// </summary>
    public partial class CrdSizeConditionsControl : UserControl
    {
        public CrdSizeConditionsControl(CrdSizeConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
