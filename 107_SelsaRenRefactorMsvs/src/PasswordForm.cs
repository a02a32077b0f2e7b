using System.Windows.Forms;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// For Utils.CheckConnectionForSelectedNode: asks for the password of a Server Explorer
    /// connection's login; the entered password is Passwrod once the dialog closes with OK.
    /// </summary>
    internal class PasswordForm : Form
    {
        private readonly TextBox m_password = new TextBox();

        internal PasswordForm(string userName)
        {
            Text = "Password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 100);

            var label = new Label { Text = "Password for " + userName + ":", Left = 10, Top = 12, Width = 280 };
            m_password.UseSystemPasswordChar = true;
            m_password.SetBounds(10, 35, 280, 20);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 134, Top = 66, Width = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 215, Top = 66, Width = 75 };
            Controls.AddRange(new Control[] { label, m_password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        internal string Passwrod
        {
            get { return m_password.Text; }
        }
    }
}
