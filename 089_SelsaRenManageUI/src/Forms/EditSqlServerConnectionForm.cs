// Used by the edit server button, the connection retry of the inventory, like 079's form of the
// same name: edits how a registered instance is connected to (Windows or SQL Server authentication, login and
// password) and saves it with its server in the central repository.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
    public class EditSqlServerConnectionForm : XtraForm
    {
        private readonly ServerInstance m_instance;
        private readonly ComboBox m_authentication = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly TextBox m_login = new TextBox { Width = 220 };
        private readonly TextBox m_password = new TextBox { Width = 220, UseSystemPasswordChar = true };
        private readonly CheckBox m_remember = new CheckBox { Text = "Remember password", AutoSize = true };

        public EditSqlServerConnectionForm(ServerInstance instance)
        {
            m_instance = instance;
            Text = "Connection to " + instance.ServerName;
            Width = 380;
            Height = 240;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            m_authentication.Items.AddRange(new object[] { "Windows authentication", "SQL Server authentication" });
            m_authentication.SelectedIndex = instance.Authentication == AuthenticationType.Windows ? 0 : 1;
            m_authentication.SelectedIndexChanged += (s, e) => UpdateCredentials();
            m_login.Text = instance.Login;
            m_password.Text = instance.Password;
            m_remember.Checked = instance.RememberPassword;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.Controls.Add(new Label { Text = "Authentication", AutoSize = true }, 0, 0);
            table.Controls.Add(m_authentication, 1, 0);
            table.Controls.Add(new Label { Text = "Login", AutoSize = true }, 0, 1);
            table.Controls.Add(m_login, 1, 1);
            table.Controls.Add(new Label { Text = "Password", AutoSize = true }, 0, 2);
            table.Controls.Add(m_password, 1, 2);
            table.Controls.Add(m_remember, 1, 3);
            Controls.Add(table);
            AcceptButton = DialogLayout.AddButtons(this, "OK", OkClick);
            UpdateCredentials();
        }

        private void UpdateCredentials()
        {
            m_login.Enabled = m_password.Enabled = m_remember.Enabled = m_authentication.SelectedIndex == 1;
        }

        private void OkClick(object sender, EventArgs e)
        {
            m_instance.Authentication = m_authentication.SelectedIndex == 0 ? AuthenticationType.Windows : AuthenticationType.CustomCredential;
            m_instance.Login = m_authentication.SelectedIndex == 0 ? "" : m_login.Text;
            m_instance.Password = m_authentication.SelectedIndex == 0 ? "" : m_password.Text;
            m_instance.RememberPassword = m_remember.Checked;
            SqlServerInfo server = XController.Repository?.GetAllServers().FirstOrDefault(x => x.Id == m_instance.ParameterID);
            if (server?.DiscoveryParams != null)
            {
                server.DiscoveryParams.ServerInstance = m_instance;
                XController.Repository.AddOrUpdateInstance(server);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
