/*
 * Hosts the servers editor view, setting the given ServersViewModel as DataContext before
 * InitializeComponent loads the XAML.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers
{
    /// <summary>
    /// Interaction logic for ServersControl.xaml
    /// </summary>
    public partial class ServersControl : UserControl
    {
        public ServersControl(ServersViewModel model)
        {
            DataContext = model;
            InitializeComponent();
        }
    }
}
