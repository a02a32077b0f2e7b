/*
 * Code-behind for the alert management preview view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Management
{
    /// <summary>
    /// Interaction logic for ManagementPreview.xaml
    /// </summary>
    public partial class ManagementPreview : UserControl
    {
        public ManagementPreview()
        {
            InitializeComponent();
        }
    }
}
