// Used by 089's quick action defaults: the quick documentation's file name template, output folder,
// output format (the index of the documentation output list: help file, HTML, Word 97, Word 2007, PDF) and filters,
// shown from the saved quick options.
using System.Windows.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;

namespace SelsaRen.Manage.UI.Controls.Defaults
{
    public class QuickDocumentDefaultsControl : axBaseControl
    {
        private readonly TextBox m_nameTemplate = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox m_folder = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox m_format = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        public treeListControl treelistControl = new treeListControl { Dock = DockStyle.Fill };

        public QuickDocumentDefaultsControl()
        {
            m_format.Items.AddRange(new object[] { "CHM", "HTML", "DOC", "DOCX", "PDF" });
            Controls.Add(treelistControl);
            Controls.Add(m_format);
            Controls.Add(m_folder);
            Controls.Add(m_nameTemplate);
            treelistControl.InitializeDocumenterFiltersNodes();
            Show(ManageOptions.Instance.QuickDocumentationOptions);
        }

        public void SetDefaultValue()
        {
            Show(ManageOptions.Instance.QuickDocumenterViewModelDefault());
        }

        public QuickDocumentationViewModel GetQuickDocumentationSettings()
        {
            return new QuickDocumentationViewModel
            {
                NameTemplate = m_nameTemplate.Text,
                FolderName = m_folder.Text,
                SelectedItem = m_format.SelectedIndex < 0 ? 0 : m_format.SelectedIndex,
                QuickActionFilterNodes = treelistControl.GetCheckedNames()
            };
        }

        private void Show(QuickDocumentationViewModel settings)
        {
            m_nameTemplate.Text = settings.NameTemplate;
            m_folder.Text = settings.FolderName;
            m_format.SelectedIndex = settings.SelectedItem >= 0 && settings.SelectedItem < m_format.Items.Count ? settings.SelectedItem : 0;
        }
    }
}
