using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Installs the pubs demo kit or the sample database on one of the given servers
    /// </summary>
    public class AddDemoKits : Form
    {
        private readonly ComboBox m_cmbServer = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly DatabaseTestsManager m_manager;

        public bool installedPubs;
        public bool installedSample;
        public ServerObject selectedServer;

        public AddDemoKits(List<ServerObject> servers, DatabaseTestsManager manager)
        {
            m_manager = manager;
            foreach (ServerObject server in servers)
                m_cmbServer.Items.Add(server);
            if (m_cmbServer.Items.Count > 0)
                m_cmbServer.SelectedIndex = 0;
            selectedServer = m_cmbServer.SelectedItem as ServerObject;

            var btnPubs = new Button { Text = "Install the pubs demo kit", Dock = DockStyle.Top };
            btnPubs.Click += (sender, e) => Install(false);
            var btnSample = new Button { Text = "Install the sample database", Dock = DockStyle.Top };
            btnSample.Click += (sender, e) => Install(true);
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnClose);
            Controls.Add(btnSample);
            Controls.Add(btnPubs);
            Controls.Add(m_cmbServer);
            Controls.Add(new Label { Text = "Server:", Dock = DockStyle.Top });
            CancelButton = btnClose;
            Text = "Demo kits";
            ClientSize = new Size(360, 140);
            StartPosition = FormStartPosition.CenterParent;
        }

        private void Install(bool sampleDatabase)
        {
            var server = m_cmbServer.SelectedItem as ServerObject;
            if (server == null || m_manager == null)
                return;

            string error = sampleDatabase ? m_manager.InstallSampleDatabase(server.ConnectionString) : m_manager.InstallPubsDemoKit(server.ConnectionString);
            if (error != null)
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            if (sampleDatabase)
                installedSample = true;
            else
                installedPubs = true;
            selectedServer = server;
            MetroMessagesUnitTest.Info(this, sampleDatabase ? "The sample database is installed" : "The pubs demo kit is installed");
        }
    }
}
