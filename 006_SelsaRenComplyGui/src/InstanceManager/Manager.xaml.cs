/*
 * User control that shows the view model's server list in a tree view and passes requests to add
 * instances on to that model. Initialize must run before AddComplyInstances, because until then
 * the model field is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.InstanceManager
{
    /// <summary>
    /// Interaction logic for InstanceManagerControl.xaml
    /// </summary>
    public partial class Manager : UserControl
    {
        private InstanceManagerControlViewModel m_model;

        public Manager()
        {
            InitializeComponent();
        }

        public void Initialize(InstanceManagerControlViewModel model)
        {
            m_model = model;

            treeView.ItemsSource = m_model.Servers;

            model.LoadServers();
        }

        public void AddComplyInstances()
        {
            m_model.AddComplyInstances();
        }
    }
}
