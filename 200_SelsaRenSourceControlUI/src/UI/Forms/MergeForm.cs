// The merge-branch dialog (source and target branch, the source version; the caller loads the versions when the source changes and sets the result).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class MergeForm : XtraForm
    {
        private readonly ComboBox m_source = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private readonly ComboBox m_target = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private readonly ComboBox m_versions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private List<ISCVersion> m_versionList = new List<ISCVersion>();

        public MergeForm(List<string> branches)
        {
            foreach (var branch in branches ?? new List<string>())
            {
                m_source.Items.Add(branch);
                m_target.Items.Add(branch);
            }
            Text = "Merge branches";
            Size = new Size(440, 220);
            var content = new TableLayoutPanel { ColumnCount = 2 };
            content.Controls.Add(new Label { Text = "Source", AutoSize = true });
            content.Controls.Add(m_source);
            content.Controls.Add(new Label { Text = "Version", AutoSize = true });
            content.Controls.Add(m_versions);
            content.Controls.Add(new Label { Text = "Target", AutoSize = true });
            content.Controls.Add(m_target);
            m_source.SelectedIndexChanged += (s, e) => SourceWasChanged?.Invoke(this, EventArgs.Empty);
            var merge = new Button { Text = "Merge" };
            merge.Click += MergeClick;
            DialogLayout.Arrange(this, content, merge, new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
        }

        public event EventHandler OnMergeBranch;
        public event EventHandler OnValidationFail;
        public event EventHandler SourceWasChanged;

        public string Source => m_source.SelectedItem as string;

        public string Target => m_target.SelectedItem as string;

        public ISCVersion SelectedVersion => m_versions.SelectedIndex >= 0 ? m_versionList[m_versions.SelectedIndex] : null;

        public void SetVersion(List<ISCVersion> versions)
        {
            m_versionList = versions ?? new List<ISCVersion>();
            m_versions.Items.Clear();
            foreach (var version in m_versionList)
                m_versions.Items.Add(string.Format("{0} {1:g} {2}", version.VersionNumber, version.Date, version.Comment));
            if (m_versions.Items.Count > 0)
                m_versions.SelectedIndex = 0;
        }

        private void MergeClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Source) || string.IsNullOrEmpty(Target) || Source == Target)
            {
                OnValidationFail?.Invoke(this, new CreateBranchValidationEventArgs("Choose two different branches."));
                return;
            }
            OnMergeBranch?.Invoke(this, EventArgs.Empty);
        }
    }
}
