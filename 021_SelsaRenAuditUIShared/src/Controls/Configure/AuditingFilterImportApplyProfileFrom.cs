using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// Chooses where a predefined compliance profile is applied, for the auditing filter
    /// screen: the server and its databases as a checked list, and whether the profile is merged with the
    /// existing filter. The checked items are given back as SelectedItems.
    /// </summary>
    public class AuditingFilterImportApplyProfileFrom : Form
    {
        private readonly CheckedListBox m_items = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox m_merge = new CheckBox { Text = "Merge with existing filter", Dock = DockStyle.Bottom, Checked = true };

        public AuditingFilterImportApplyProfileFrom()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 320);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_items);
            Controls.Add(m_merge);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_items.DisplayMember = nameof(ServersTreeItemWrapper.Text);
        }

        public List<ServersTreeItemWrapper> SelectedItems { get; } = new List<ServersTreeItemWrapper>();

        public bool MergeWithExistingFilter => m_merge.Checked;

        public DialogResult ShowForm(IWin32Window owner, ServersTreeItemWrapper server, string profileName)
        {
            Text = profileName;
            m_items.Items.Clear();
            m_items.Items.Add(server, true);
            if (server.Children != null)
            {
                foreach (var child in server.Children)
                {
                    if (child.Type == ServerItemType.Database)
                        m_items.Items.Add(child, child.IsAudited);
                }
            }

            var result = ShowDialog(owner);
            SelectedItems.Clear();
            foreach (ServersTreeItemWrapper item in m_items.CheckedItems)
                SelectedItems.Add(item);
            return result;
        }
    }
}
