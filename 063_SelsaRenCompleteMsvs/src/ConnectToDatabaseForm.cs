using System;
using System.Windows.Forms;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// The query document's connection dialog. It edits the settings it is
    /// given (server, database, Windows or SQL Server login); OK keeps them.
    /// </summary>
    public class ConnectToDatabaseForm : Form
    {
        private readonly ConnectionSettings m_settings;
        private readonly TextBox m_serverName = new TextBox();
        private readonly TextBox m_database = new TextBox();
        private readonly CheckBox m_windowsAuthentication = new CheckBox();
        private readonly TextBox m_login = new TextBox();
        private readonly TextBox m_password = new TextBox();

        public ConnectToDatabaseForm(ConnectionSettings connectionSettings)
        {
            m_settings = connectionSettings;

            Text = "Connect to database";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 200);

            m_windowsAuthentication.Text = "Windows authentication";
            m_password.UseSystemPasswordChar = true;
            m_windowsAuthentication.CheckedChanged += (sender, e) => m_login.Enabled = m_password.Enabled = !m_windowsAuthentication.Checked;

            AddRow("Server:", m_serverName, 10);
            AddRow("Database:", m_database, 40);
            m_windowsAuthentication.SetBounds(100, 70, 210, 22);
            Controls.Add(m_windowsAuthentication);
            AddRow("Login:", m_login, 100);
            AddRow("Password:", m_password, 130);

            Button okButton = new Button { Text = "Connect", DialogResult = DialogResult.OK };
            okButton.SetBounds(150, 165, 75, 25);
            okButton.Click += OkButtonClick;
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(235, 165, 75, 25);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            m_serverName.Text = m_settings.ServerName;
            m_database.Text = m_settings.Database;
            m_windowsAuthentication.Checked = m_settings.AuthenticationType == AuthenticationType.Windows;
            m_login.Text = m_settings.Login;
            m_password.Text = m_settings.StorePassword ? m_settings.Password : string.Empty;
        }

        private void AddRow(string caption, TextBox textBox, int top)
        {
            Label label = new Label { Text = caption };
            label.SetBounds(10, top + 3, 85, 20);
            textBox.SetBounds(100, top, 210, 22);
            Controls.Add(label);
            Controls.Add(textBox);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            m_settings.ServerName = m_serverName.Text;
            m_settings.Database = m_database.Text;
            m_settings.AuthenticationType = m_windowsAuthentication.Checked ? AuthenticationType.Windows : AuthenticationType.SqlLogin;
            m_settings.Login = m_login.Text;
            m_settings.Password = m_password.Text;
        }
    }
}
