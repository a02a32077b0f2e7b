// Used by MainForm's scan and schedule paths, like 079's dialog of the same name: lists the instances
// a scan found (all checked) for adding to the server list, asking for credentials when AskForCredential is set, and
// optionally into a folder.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.UI.Forms
{
    public class AddConnection : XtraForm
    {
        private readonly List<ServerInstance> m_found;
        private readonly CheckedListBox m_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly CheckBox m_askForCredential = new CheckBox { Text = "Ask for credentials", Dock = DockStyle.Bottom };
        private readonly CheckBox m_addToFolder = new CheckBox { Text = "Add to folder:", Dock = DockStyle.Left, AutoSize = true };
        private readonly ComboBox m_folder = new ComboBox { Dock = DockStyle.Fill, Enabled = false };

        public AddConnection(List<ServerInstance> found)
        {
            m_found = found;
            Text = "Add servers";
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            var folderRow = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            folderRow.Controls.Add(m_folder);
            folderRow.Controls.Add(m_addToFolder);
            m_folder.Items.AddRange(ManageOptions.Instance.Folders.ToArray());
            m_addToFolder.CheckedChanged += (s, e) => m_folder.Enabled = m_addToFolder.Checked;
            Controls.Add(m_list);
            Controls.Add(m_askForCredential);
            Controls.Add(folderRow);
            AcceptButton = DialogLayout.AddButtons(this, new Button { Text = "Add", DialogResult = DialogResult.OK });
        }

        public bool AskForCredential => m_askForCredential.Checked;

        public List<ServerInstance> InstanceToAdd => m_list.CheckedItems.Cast<Item>().Select(i => i.Instance).ToList();

        /// <summary>Whether the instances go into the chosen folder.</summary>
        public bool SQLConnectionFolder { get { return m_addToFolder.Checked; } set { m_addToFolder.Checked = value; } }

        public string SQLConnectionFolderCustom { get { return m_folder.Text; } set { m_folder.Text = value; } }

        public bool AddSQLConnection => SQLConnectionFolder && !string.IsNullOrEmpty(SQLConnectionFolderCustom);

        public string AddSQLConnectionFolder => AddSQLConnection ? SQLConnectionFolderCustom : string.Empty;

        public void InitGrid()
        {
            m_list.Items.Clear();
            foreach (ServerInstance instance in m_found)
                m_list.Items.Add(new Item(instance), true);
        }

        private class Item
        {
            public Item(ServerInstance instance)
            {
                Instance = instance;
            }

            public ServerInstance Instance { get; }

            public override string ToString()
            {
                return Instance.ServerName + "  (" + Instance.Type + " " + Instance.Version + ")";
            }
        }
    }
}
