using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Manage
{
    public partial class ManageContainer : UserControl
    {
        /// <summary>
        /// Hosts the status, filter and before-and-after views as tabs.
        /// </summary>
        public ManageContainer()
        {
            InitializeComponent();
        }
    }
}
