using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Actions
{
    /// <summary>
    /// The alert editor's actions page: how the alert informs.
    /// </summary>
    public partial class ActionsControl : UserControl
    {
        public ActionsControl(ActionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
