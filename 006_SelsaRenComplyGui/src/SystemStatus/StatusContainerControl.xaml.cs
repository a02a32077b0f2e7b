using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// A server's status tab: the problems its last status reports (bound through the server's view model).
    /// </summary>
    public partial class StatusContainerControl : UserControl
    {
        public StatusContainerControl()
        {
            InitializeComponent();
        }
    }
}
