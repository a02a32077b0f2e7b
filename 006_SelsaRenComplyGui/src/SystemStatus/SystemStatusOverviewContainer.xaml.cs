using System.Windows.Controls;
using SelsaRen.Comply.Gui.Status;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// The overview tab: the system's status as the central reports it.
    /// </summary>
    public partial class SystemStatusOverviewContainer : UserControl
    {
        public SystemStatusOverviewContainer()
        {
            InitializeComponent();
        }

        public void InitializeFromModel(MainViewModel model)
        {
            var statusModel = new StatusControlViewModel(model);
            DataContext = statusModel;
            GlobalStatusControl.ControlInitialize(statusModel);
        }
    }
}
