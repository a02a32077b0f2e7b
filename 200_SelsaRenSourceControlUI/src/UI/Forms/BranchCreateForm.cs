// The create-branch dialog (source, the version to branch from, the new branch's name; a name that is empty or taken is refused).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class BranchCreateForm : XtraForm
    {
        private readonly List<string> m_branches;
        private readonly Label m_source = new Label { AutoSize = true };
        private readonly ComboBox m_versions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private readonly List<ISCVersion> m_versionList;
        public TextBox tbTarget = new TextBox { Width = 280 };

        public BranchCreateForm(List<string> branches, ISCItem item)
        {
            m_branches = branches ?? new List<string>();
            m_versionList = item?.Versions == null ? new List<ISCVersion>() : item.Versions.Cast<ISCVersion>().ToList();
            foreach (var version in m_versionList)
                m_versions.Items.Add(string.Format("{0} {1:g} {2}", version.VersionNumber, version.Date, version.Comment));
            if (m_versions.Items.Count > 0)
                m_versions.SelectedIndex = 0;
            Text = "Create branch";
            Size = new Size(440, 220);
            var content = new TableLayoutPanel { ColumnCount = 2 };
            content.Controls.Add(new Label { Text = "Source", AutoSize = true });
            content.Controls.Add(m_source);
            content.Controls.Add(new Label { Text = "Version", AutoSize = true });
            content.Controls.Add(m_versions);
            content.Controls.Add(new Label { Text = "Branch", AutoSize = true });
            content.Controls.Add(tbTarget);
            var create = new Button { Text = "Create" };
            create.Click += CreateClick;
            DialogLayout.Arrange(this, content, create, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        public event EventHandler onCreateBranch;
        public event EventHandler onValidationFail;

        public string Source
        {
            get => m_source.Text;
            set => m_source.Text = value;
        }

        public string Target
        {
            get => tbTarget.Text;
            set => tbTarget.Text = value;
        }

        public ISCVersion SelectedVersion => m_versions.SelectedIndex >= 0 ? m_versionList[m_versions.SelectedIndex] : null;

        private void CreateClick(object sender, EventArgs e)
        {
            string target = Target.Trim();
            if (target.Length == 0 || m_branches.Any(b => string.Equals(b, target, StringComparison.OrdinalIgnoreCase)))
            {
                onValidationFail?.Invoke(this, new CreateBranchValidationEventArgs(target.Length == 0 ? "Enter a branch name." : string.Format("The branch {0} exists.", target)));
                return;
            }
            onCreateBranch?.Invoke(this, EventArgs.Empty);
        }
    }
}
