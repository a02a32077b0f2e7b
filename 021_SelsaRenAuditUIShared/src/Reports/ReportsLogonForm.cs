using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Reports.UserOptions;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    /// <summary>
    /// The reports data source logon dialog, opened by the reporting settings page: edits the
    /// data source's name, server, database and login of the given view model; OK sets them on its connection
    /// parameters (the caller then saves the view model).
    /// </summary>
    public class ReportsLogonForm : Form
    {
        private readonly DataSourceViewModel m_dataSource;
        private readonly TextBox m_name = new TextBox();
        private readonly TextBox m_server = new TextBox();
        private readonly TextBox m_database = new TextBox();
        private readonly CheckBox m_windowsAuthentication = new CheckBox { Text = "Windows authentication", AutoSize = true };
        private readonly TextBox m_username = new TextBox();
        private readonly TextBox m_password = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox m_createLinkedServer = new CheckBox { Text = "Create linked server", AutoSize = true };

        public ReportsLogonForm(DataSourceViewModel dataSource)
        {
            m_dataSource = dataSource;

            Text = "Data source";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 250);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Name:", m_name);
            AddRow(table, "Server:", m_server);
            AddRow(table, "Database:", m_database);
            AddRow(table, string.Empty, m_windowsAuthentication);
            AddRow(table, "Username:", m_username);
            AddRow(table, "Password:", m_password);
            AddRow(table, string.Empty, m_createLinkedServer);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            var parameters = m_dataSource.ConnectionParameters;
            m_name.Text = m_dataSource.Name;
            m_server.Text = parameters.Server;
            m_database.Text = parameters.Database;
            m_windowsAuthentication.Checked = parameters.WindowsAuthentication;
            m_username.Text = parameters.Username;
            m_password.Text = parameters.Password;
            m_createLinkedServer.Checked = m_dataSource.CreateLinkedServer;
            m_windowsAuthentication.CheckedChanged += (s, e) => m_username.Enabled = m_password.Enabled = !m_windowsAuthentication.Checked;
            m_username.Enabled = m_password.Enabled = !m_windowsAuthentication.Checked;

            ok.Click += Ok_Click;
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            m_dataSource.Name = m_name.Text;
            m_dataSource.CreateLinkedServer = m_createLinkedServer.Checked;
            m_dataSource.ConnectionParameters.SetParameters(m_server.Text, m_database.Text, m_windowsAuthentication.Checked,
                m_username.Text, m_password.Text);
            m_dataSource.RefreshLinkedServerStatus();
        }
    }
}
