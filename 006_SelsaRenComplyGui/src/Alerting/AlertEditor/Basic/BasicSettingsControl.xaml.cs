using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Basic
{
    /// <summary>
    /// The alert editor's basic page: name, severity, enabled.
    /// </summary>
    public partial class BasicSettingsControl : UserControl
    {
        public BasicSettingsControl(BasicSettingsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
