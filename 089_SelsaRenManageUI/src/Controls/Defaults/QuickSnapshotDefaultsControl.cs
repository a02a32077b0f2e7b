// Used by 089's quick action defaults: the quick snapshot's name template and filters (the snapshot
// object types), shown from the saved quick options.
using System.Windows.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;

namespace SelsaRen.Manage.UI.Controls.Defaults
{
    public class QuickSnapshotDefaultsControl : axBaseControl
    {
        private readonly TextBox m_nameTemplate = new TextBox { Dock = DockStyle.Top };

        public QuickSnapshotDefaultsControl()
        {
            TreeListControl = new treeListControl { Dock = DockStyle.Fill };
            Controls.Add(TreeListControl);
            Controls.Add(m_nameTemplate);
            TreeListControl.InitializeSnapshotFiltersNodes();
            m_nameTemplate.Text = ManageOptions.Instance.QuickSnapshotOptions.NameTemplate;
        }

        public treeListControl TreeListControl { get; }

        public void SetTemplateName()
        {
            m_nameTemplate.Text = ManageOptions.Instance.QuickSnapshotViewModelDefault().NameTemplate;
        }

        public QuickSnapshotViewModel GetQuickSnapshotSettings()
        {
            return new QuickSnapshotViewModel { NameTemplate = m_nameTemplate.Text, QuickActionFilterNodes = TreeListControl.GetCheckedNames() };
        }
    }
}
