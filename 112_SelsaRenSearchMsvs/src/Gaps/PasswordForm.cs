// Missing from the first commit (in no part; 107's copy of the utilities opens it too): the dialog that asks the
// password of a Server Explorer connection that keeps none, written from its callers: the login is shown, the password
// typed is read back after OK.
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Search.Msvs
{
    public class PasswordForm : Form
    {
        private readonly TextBox m_password;

        public PasswordForm(string userName)
        {
            Text = "Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            var login = new Label { Text = "Login: " + userName, Location = new Point(12, 12), AutoSize = true };
            var label = new Label { Text = "Password:", Location = new Point(12, 40), AutoSize = true };
            m_password = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true, Location = new Point(90, 37), Width = 198 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 75) };
            Controls.AddRange(new Control[] { login, label, m_password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The password typed.
        /// </summary>
        public string Passwrod
        {
            get { return m_password.Text; }
        }
    }
}
