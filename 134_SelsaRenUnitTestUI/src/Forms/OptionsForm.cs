using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// The Unit Test options: command shortcuts, and the sample databases installed on a server
    /// </summary>
    public class OptionsForm : Form
    {
        /// <summary>
        /// The look the screens take after SSMS's colour theme
        /// </summary>
        public static string SkinName { get; set; }

        public List<ServerObject> servers;
        public DatabaseTestsManager manager;
        public bool installedPubs;
        public bool installedSampleDb;
        public ServerObject selectedServer;

        private readonly IShortcutCommand[] m_shortcuts;
        private readonly Func<string, string> m_checkShortcuts;
        private readonly ListView m_lstShortcuts = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
        private readonly ComboBox m_cmbServer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, DisplayMember = "Name" };

        public OptionsForm(IShortcutCommand[] shortcuts, Func<string, string> checkShortcuts)
        {
            m_shortcuts = shortcuts;
            m_checkShortcuts = checkShortcuts;

            m_lstShortcuts.Columns.Add("Command", 200);
            m_lstShortcuts.Columns.Add("Shortcut", 150);
            foreach (IShortcutCommand command in shortcuts)
                m_lstShortcuts.Items.Add(new ListViewItem(new[] { command.ButtonText, command.Shortcut }) { Tag = command, ToolTipText = command.ToolTip });
            m_lstShortcuts.KeyDown += ShortcutsOnKeyDown;

            var btnSampleDb = new Button { Text = "Install sample database", Dock = DockStyle.Bottom };
            btnSampleDb.Click += (sender, e) => Install(true);
            var btnPubs = new Button { Text = "Install pubs demo kit", Dock = DockStyle.Bottom };
            btnPubs.Click += (sender, e) => Install(false);
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

            Controls.Add(m_lstShortcuts);
            Controls.Add(new Label { Text = "Select a command and press its new shortcut:", Dock = DockStyle.Top });
            Controls.Add(m_cmbServer);
            Controls.Add(new Label { Text = "Server for the sample databases:", Dock = DockStyle.Top });
            Controls.Add(btnSampleDb);
            Controls.Add(btnPubs);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            Text = "Options";
            ClientSize = new Size(420, 360);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (servers != null)
                m_cmbServer.Items.AddRange(servers.ToArray());
            if (m_cmbServer.Items.Count > 0)
                m_cmbServer.SelectedIndex = 0;
        }

        private void ShortcutsOnKeyDown(object sender, KeyEventArgs e)
        {
            if (m_lstShortcuts.SelectedItems.Count == 0 || e.Modifiers == Keys.None)
                return;

            ListViewItem item = m_lstShortcuts.SelectedItems[0];
            var command = (IShortcutCommand)item.Tag;
            var shortcut = new ShortcutDefinition(e) { Id = command.CommandId };
            string text = new KeysConverter().ConvertToString(e.KeyData);
            string error = m_checkShortcuts == null ? null : m_checkShortcuts(text);
            if (!string.IsNullOrEmpty(error))
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            command.UpdateShortcut(shortcut);
            item.SubItems[1].Text = command.Shortcut;
            e.Handled = true;
        }

        private void Install(bool sampleDatabase)
        {
            var server = m_cmbServer.SelectedItem as ServerObject;
            if (server == null || manager == null)
                return;

            string error = sampleDatabase ? manager.InstallSampleDatabase(server.ConnectionString) : manager.InstallPubsDemoKit(server.ConnectionString);
            if (error != null)
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            if (sampleDatabase)
                installedSampleDb = true;
            else
                installedPubs = true;
            selectedServer = server;
            MetroMessagesUnitTest.Info(this, sampleDatabase ? "The sample database is installed" : "The pubs demo kit is installed");
        }
    }
}
