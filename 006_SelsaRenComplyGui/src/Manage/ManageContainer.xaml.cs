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

        /// <summary>
        /// Binds the filter and before-and-after views to the server's models (the all-servers container has no before-and-after model).
        /// </summary>
        public void ControlInitialize(ManageContainerViewModel model)
        {
            mainFilterControl.ControlInitialize(model.MainFilterModel);
            if (model.BeforeAfterModel != null)
            {
                baControl.ControlInitialize(model.BeforeAfterModel);
            }
        }
    }
}
