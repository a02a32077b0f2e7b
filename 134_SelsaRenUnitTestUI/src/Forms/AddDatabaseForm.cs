using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Picks a database of one of the connected servers
    /// </summary>
    public class AddDatabaseForm : Form
    {
        private readonly DatabaseTestsManager m_databaseTestsManager;
        private readonly ComboBox m_cmbServer = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, DisplayMember = "Name" };
        private readonly ComboBox m_cmbDatabase = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, DisplayMember = "Name" };

        public AddDatabaseForm(ServerObject[] servers, DatabaseTestsManager databaseTestsManager)
        {
            m_databaseTestsManager = databaseTestsManager;

            m_cmbServer.Items.AddRange(servers);
            m_cmbServer.SelectedIndexChanged += ServerOnSelectedIndexChanged;

            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(m_cmbDatabase);
            Controls.Add(new Label { Text = "Database:", Dock = DockStyle.Top });
            Controls.Add(m_cmbServer);
            Controls.Add(new Label { Text = "Server:", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "Add database";
            ClientSize = new Size(360, 160);
            StartPosition = FormStartPosition.CenterParent;

            if (servers.Length > 0)
                m_cmbServer.SelectedIndex = 0;
        }

        public DatabaseObject SelectedDatabase
        {
            get { return m_cmbDatabase.SelectedItem as DatabaseObject; }
        }

        private void ServerOnSelectedIndexChanged(object sender, EventArgs e)
        {
            m_cmbDatabase.Items.Clear();
            var server = m_cmbServer.SelectedItem as ServerObject;
            if (server == null)
                return;
            DatabaseObject[] databases = m_databaseTestsManager.GetDatabases(server);
            if (databases != null)
                m_cmbDatabase.Items.AddRange(databases);
        }
    }
}
