// The source-control logon dialog (the add-in asks for new credentials when a repository refuses the saved ones).
using System.Windows.Forms;
using SelsaRen.SourceControlTool.ViewModel;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class NativeLogonForm : Form
    {
        private readonly TextBox m_username = new TextBox();
        private readonly TextBox m_password = new TextBox { UseSystemPasswordChar = true };
        private readonly CheckBox m_rememberPassword = new CheckBox { Text = "Remember password", AutoSize = true };

        public NativeLogonForm(string username, SourceControlConnectionInfoViewModel connection)
        {
            Text = "Log on";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            m_username.Text = username;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            layout.Controls.Add(new Label { Text = "Server", AutoSize = true });
            layout.Controls.Add(new Label { Text = connection.Server ?? connection.RepositoryUrl, AutoSize = true });
            layout.Controls.Add(new Label { Text = "User name", AutoSize = true });
            layout.Controls.Add(m_username);
            layout.Controls.Add(new Label { Text = "Password", AutoSize = true });
            layout.Controls.Add(m_password);
            layout.Controls.Add(new Label());
            layout.Controls.Add(m_rememberPassword);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public string Username => m_username.Text;

        public string Password => m_password.Text;

        public bool RememberPassword => m_rememberPassword.Checked;
    }
}
