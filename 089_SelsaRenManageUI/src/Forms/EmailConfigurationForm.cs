// Used by the e-mail button, the notification and e-mail list controls, like 079's form of the same
// name: edits the mail server the notifications are sent through and saves it in the central repository.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes.Controller;

namespace SelsaRen.Manage.UI.Forms
{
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
            EmailConfiguration configuration = XController.Repository?.GetEmailConfiguration() ?? new EmailConfiguration();
            m_server.Text = configuration.SmtpServerAddress;
            m_port.Value = configuration.SmtpServerPort ?? 25;
            m_address.Text = configuration.EmailAddress;
            m_password.Text = configuration.Password;
            m_subject.Text = configuration.Subject;
            m_ssl.Checked = configuration.EnableSsl;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            string[] captions = { "SMTP server", "Port", "E-mail address", "Password", "Subject" };
            Control[] editors = { m_server, m_port, m_address, m_password, m_subject };
            for (int i = 0; i < captions.Length; i++)
            {
                table.Controls.Add(new Label { Text = captions[i], AutoSize = true }, 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            table.Controls.Add(m_ssl, 1, captions.Length);
            Controls.Add(table);
            AcceptButton = DialogLayout.AddButtons(this, "Save", OkClick);
        }

        /// <summary>
        /// The settings entered, set when the form closes with OK.
        /// </summary>
        public EmailConfiguration EmailConfiguration { get; private set; }

        /// <summary>
        /// True when the repository holds a mail server to send through.
        /// </summary>
        public static bool isConfigured()
        {
            return !string.IsNullOrEmpty(XController.Repository?.GetEmailConfiguration()?.SmtpServerAddress);
        }

        private void OkClick(object sender, EventArgs e)
        {
            EmailConfiguration = new EmailConfiguration
            {
                SmtpServerAddress = m_server.Text,
                SmtpServerPort = (int)m_port.Value,
                EmailAddress = m_address.Text,
                Password = m_password.Text,
                Subject = m_subject.Text,
                EnableSsl = m_ssl.Checked
            };
            XController.Instance.UpdateEmailConfiguration(EmailConfiguration);
            DialogResult = DialogResult.OK;
        }
    }
}
