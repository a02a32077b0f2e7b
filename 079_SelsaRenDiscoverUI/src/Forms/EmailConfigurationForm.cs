using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Edits the mail server the schedule notifications are sent through, saved in the settings.
    /// </summary>
    public class EmailConfigurationForm : XtraForm
    {
        private readonly TextBox m_server = new TextBox { Width = 240 };
        private readonly NumericUpDown m_port = new NumericUpDown { Minimum = 0, Maximum = 65535, Width = 100 };
        private readonly TextBox m_address = new TextBox { Width = 240 };
        private readonly TextBox m_password = new TextBox { Width = 240, UseSystemPasswordChar = true };
        private readonly TextBox m_subject = new TextBox { Width = 240 };
        private readonly CheckBox m_ssl = new CheckBox { Text = "Use SSL", AutoSize = true };

        public EmailConfigurationForm()
        {
            Text = "E-mail configuration";
            Width = 420;
            Height = 300;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Settings settings = Settings.Instance;
            m_server.Text = settings.SmtpServer;
            m_port.Value = settings.Port ?? 25;
            m_address.Text = settings.EmailAddress;
            m_password.Text = settings.EmailPassword;
            m_subject.Text = settings.Subject;
            m_ssl.Checked = settings.EnableSsl;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            string[] captions = { "SMTP server", "Port", "E-mail address", "Password", "Subject" };
            Control[] editors = { m_server, m_port, m_address, m_password, m_subject };
            for (int i = 0; i < captions.Length; i++)
            {
                table.Controls.Add(new Label { Text = captions[i], AutoSize = true }, 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            table.Controls.Add(m_ssl, 1, captions.Length);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Save" };
            ok.Click += OkClick;
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OkClick(object sender, EventArgs e)
        {
            Settings settings = Settings.Instance;
            settings.SmtpServer = m_server.Text;
            settings.Port = (int)m_port.Value;
            settings.EmailAddress = m_address.Text;
            settings.EmailPassword = m_password.Text;
            settings.Subject = m_subject.Text;
            settings.EnableSsl = m_ssl.Checked;
            settings.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
