// Used by the credentials button: adds a domain credential (display name, domain, user name,
// password) to the saved options, where the scan control offers it.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;

namespace SelsaRen.Manage.UI.Forms
{
    public class AddCredentialForm : XtraForm
    {
        private readonly TextBox m_displayName = new TextBox { Width = 220 };
        private readonly TextBox m_domain = new TextBox { Width = 220 };
        private readonly TextBox m_userName = new TextBox { Width = 220 };
        private readonly TextBox m_password = new TextBox { Width = 220, UseSystemPasswordChar = true };

        public AddCredentialForm()
        {
            Text = "Add credential";
            Width = 380;
            Height = 220;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            string[] captions = { "Display name", "Domain", "User name", "Password" };
            Control[] editors = { m_displayName, m_domain, m_userName, m_password };
            for (int i = 0; i < captions.Length; i++)
            {
                table.Controls.Add(new Label { Text = captions[i], AutoSize = true }, 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            Controls.Add(table);
            AcceptButton = DialogLayout.AddButtons(this, "Add", OkClick);
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (m_userName.Text.Trim().Length == 0)
                return;
            string displayName = m_displayName.Text.Trim().Length > 0 ? m_displayName.Text.Trim() : m_domain.Text.Trim() + "\\" + m_userName.Text.Trim();
            ManageOptions.Instance.DomainCredentials.Add(new CredentialsViewModel(displayName, m_domain.Text.Trim(), m_userName.Text.Trim(), m_password.Text));
            ManageOptions.Instance.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
