using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Reports
{
    /// <summary>
    /// Interaction logic for ReportsPreview.xaml
    /// </summary>
    public partial class ReportsPreview : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML, where the layout is defined.
        /// </summary>
        public ReportsPreview()
        {
            InitializeComponent();
        }
    }
}
