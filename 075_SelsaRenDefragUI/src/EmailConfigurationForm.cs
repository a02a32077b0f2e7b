using System;
using System.Data.Entity;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Edits the mail server the agent sends policy notifications through (the repository's shared SMTP settings).
    /// </summary>
    public class EmailConfigurationForm : XtraForm
    {
        private readonly TextEdit m_host = new TextEdit { Dock = DockStyle.Fill };
        private readonly SpinEdit m_port = new SpinEdit { Dock = DockStyle.Fill };
        private readonly CheckEdit m_ssl = new CheckEdit { Text = "Use SSL", AutoSize = true };
        private readonly TextEdit m_login = new TextEdit { Dock = DockStyle.Fill };
        private readonly TextEdit m_password = new TextEdit { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly TextEdit m_subject = new TextEdit { Dock = DockStyle.Fill };
        private SettingsViewModel m_settings;

        public EmailConfigurationForm()
        {
            Text = "E-mail configuration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 260);

            m_port.Properties.MinValue = 1;
            m_port.Properties.MaxValue = 65535;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 7, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow(layout, 0, "SMTP server", m_host);
            AddRow(layout, 1, "Port", m_port);
            layout.Controls.Add(m_ssl, 1, 2);
            AddRow(layout, 3, "Login", m_login);
            AddRow(layout, 4, "Password", m_password);
            AddRow(layout, 5, "Subject", m_subject);
            var ok = new SimpleButton { Text = "OK" };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += btnOk_Click;
            layout.Controls.Add(ok, 0, 6);
            layout.Controls.Add(cancel, 1, 6);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, Control editor)
        {
            layout.Controls.Add(new LabelControl { Text = caption, AutoSize = true }, 0, row);
            layout.Controls.Add(editor, 1, row);
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (var db = Program.Services.DataContextFactory.Create())
                m_settings = new SettingsViewModel(await db.Settings.ToArrayAsync());
            m_host.Text = m_settings.SmtpHost ?? string.Empty;
            m_port.EditValue = m_settings.SmtpPort == 0 ? 25 : m_settings.SmtpPort;
            m_ssl.Checked = m_settings.SmtpUseSsl;
            m_login.Text = m_settings.SmtpLogin ?? string.Empty;
            m_password.Text = m_settings.SmtpPassword ?? string.Empty;
            m_subject.Text = m_settings.SmtpSubject ?? string.Empty;
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            if (m_settings == null)
                return;
            m_settings.SmtpHost = m_host.Text;
            m_settings.SmtpPort = Convert.ToInt32(m_port.EditValue);
            m_settings.SmtpUseSsl = m_ssl.Checked;
            m_settings.SmtpLogin = m_login.Text;
            m_settings.SmtpPassword = m_password.Text;
            m_settings.SmtpSubject = m_subject.Text;
            try
            {
                using (var db = Program.Services.DataContextFactory.Create())
                    await m_settings.SaveSharedSettingsAsync(db, CancellationToken.None);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
