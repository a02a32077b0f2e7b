// Gen B's merge-branch dialog (source and target branch, the source's changeset to merge; the caller loads the
// changesets when the source changes and sets the result). 200's merge dialog lists gen A's versions, gen B's
// lists changesets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.SourceControlUI.UI.Forms;

namespace SelsaRen.SourceControl.Presentation.Branches
{
    public class MergeForm : XtraForm
    {
        private readonly ComboBox m_source = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private readonly ComboBox m_target = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private readonly ComboBox m_versions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 280 };
        private List<Changeset> m_changesets = new List<Changeset>();

        public MergeForm(List<string> branches)
        {
            foreach (var branch in branches ?? new List<string>())
            {
                m_source.Items.Add(branch);
                m_target.Items.Add(branch);
            }
            Text = "Merge branches";
            Size = new Size(440, 220);
            StartPosition = FormStartPosition.CenterParent;
            var content = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            content.Controls.Add(new Label { Text = "Source", AutoSize = true });
            content.Controls.Add(m_source);
            content.Controls.Add(new Label { Text = "Version", AutoSize = true });
            content.Controls.Add(m_versions);
            content.Controls.Add(new Label { Text = "Target", AutoSize = true });
            content.Controls.Add(m_target);
            m_source.SelectedIndexChanged += (s, e) => SourceWasChanged?.Invoke(this, EventArgs.Empty);
            var merge = new Button { Text = "Merge" };
            merge.Click += MergeClick;
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(merge);
            Controls.Add(content);
            Controls.Add(buttons);
            AcceptButton = merge;
            CancelButton = cancel;
        }

        public event EventHandler OnMergeBranch;
        public event EventHandler OnValidationFail;
        public event EventHandler SourceWasChanged;

        public string Source => m_source.SelectedItem as string;

        public string Target => m_target.SelectedItem as string;

        /// <summary>
        /// The chosen changeset's version; null when the source has none listed.
        /// </summary>
        public string SelectedVersion => m_versions.SelectedIndex >= 0 ? m_changesets[m_versions.SelectedIndex].Version : null;

        public void SetVersion(List<Changeset> changesets)
        {
            m_changesets = changesets ?? new List<Changeset>();
            m_versions.Items.Clear();
            foreach (var changeset in m_changesets)
                m_versions.Items.Add(string.Format("{0} {1:g} {2}", changeset.Version, changeset.Created, changeset.CommitMessage));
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
