// Used by 089's notification and e-mail list controls: asks for one e-mail address; OK only with an
// address of the form name@domain.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI.Forms
{
    public class EmailAddressForm : XtraForm
    {
        private readonly TextBox m_address = new TextBox();
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };

        public EmailAddressForm() : this(string.Empty) { }

        public EmailAddressForm(string emailAddress)
        {
            Text = "E-mail address";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 80);
            m_address.SetBounds(12, 12, 336, 21);
            m_ok.SetBounds(192, 46, 75, 23);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 46, 75, 23);
            m_address.TextChanged += (s, e) => m_ok.Enabled = IsAddress(m_address.Text.Trim());
            Controls.AddRange(new Control[] { m_address, m_ok, cancel });
            AcceptButton = m_ok;
            CancelButton = cancel;
            EmailAddress = emailAddress;
        }

        public string EmailAddress
        {
            get { return m_address.Text.Trim(); }
            set { m_address.Text = value ?? string.Empty; m_ok.Enabled = IsAddress(m_address.Text.Trim()); }
        }

        public string EmailAddressFormText { get { return Text; } set { Text = value; } }

        private static bool IsAddress(string text)
        {
            int at = text.IndexOf('@');
            return at > 0 && at < text.Length - 1 && text.IndexOf('@', at + 1) < 0 && text.IndexOf(' ') < 0;
        }
    }
}
