/*
 * A user control that collects a username, a password and a temporary folder path, plus a response
 * timeout kept in the application options. Callers fill the fields with InitializeData, check them
 * with ValidateData and read them back through the properties. Pressing Enter moves focus from
 * username to password to folder, and Enter in the folder box raises FolderEnterPressed. Timeout
 * edits are written to the options as soon as they change.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using System;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Credentials and folder
    /// </summary>
    public partial class CredentialsAndFolder : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Password
        /// </summary>
        public String Password
        {
            get { return txtPassword.Text; }
        }

        /// <summary>
        /// Temp folder
        /// </summary>
        public String TempFolder
        {
            get { return txtTempFolder.Text; }
            set { txtTempFolder.Text = value; }
        }

        /// <summary>
        /// Username
        /// </summary>
        public String Username
        {
            get { return txtUsername.Text; }
        }

        /// <summary>
        /// Create instance
        /// </summary>
        public CredentialsAndFolder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize data
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="tempFolder">Path to temp folder</param>
        public void InitializeData(String username, String password, String tempFolder)
        {
            // Options are loaded first so the spin edit shows the stored timeout. If that value
            // differs from the current one, assigning it raises intTimeout_EditValueChanged, which
            // saves the options again.
            ApplicationOptions.Instance.Load();

            intTimeout.Value = ApplicationOptions.Instance.InstanceResponseTimeout;

            txtUsername.Text = username;
            txtPassword.Text = password;
            txtTempFolder.Text = tempFolder;

            txtUsername.Focus();
        }

        /// <summary>
        /// Validate data
        /// </summary>
        /// <returns>True, if data are valid</returns>
        public bool ValidateData()
        {
            // Fields are checked in order and only the first failure is reported. A username of
            // only spaces counts as empty. The password is not checked, so an empty password
            // passes.
            if (String.IsNullOrWhiteSpace(txtUsername.Text))
            {
                MetroMessage.Warning(this, GuiStrings.UsernameEmpty, MessageBoxButtons.OK);
                return false;
            }

            if (String.IsNullOrWhiteSpace(txtTempFolder.Text))
            {
                MetroMessage.Warning(this, GuiStrings.TempFolderEmpty, MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        #region Events

        private void intTimeout_EditValueChanged(object sender, EventArgs e)
        {
            // The spin edit takes whole numbers only, up to 600, so this cast loses nothing. The
            // options are saved on every change, not when the control closes.
            ApplicationOptions.Instance.InstanceResponseTimeout = (int)intTimeout.Value;
            ApplicationOptions.Instance.Save();
        }

        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e?.KeyCode == Keys.Enter)
                txtTempFolder.Focus();
        }

        private void txtTempFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The designer gives the favourites button tag 0 and the open-folder button tag 1.
            // Cancelling the dialog leaves the text unchanged. Any other tag takes its path from
            // FolderDefaultPressed; with several handlers, the last one's return value wins.
            if ((int)e.Button.Tag == 1)
            {
                using (FolderBrowserDialog openFileDialog = new FolderBrowserDialog())
                {
                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                        txtTempFolder.Text = openFileDialog.SelectedPath;
                }
            }
            else
                txtTempFolder.Text = FolderDefaultPressed();
        }

        private void txtTempFolder_KeyUp(object sender, KeyEventArgs e)
        {
            // The null-conditional call does nothing when no handler is attached.
            if (e?.KeyCode == Keys.Enter)
                FolderEnterPressed?.Invoke();
        }

        private void txtUsername_KeyUp(object sender, KeyEventArgs e)
        {
            if (e?.KeyCode == Keys.Enter)
                txtPassword.Focus();
        }

        #endregion

        #region FolderDefaultPressed

        /// <summary>
        /// Folder default pressed
        /// </summary>
        public event Func<String> FolderDefaultPressed;

        #endregion

        #region FolderEnterPressed

        /// <summary>
        /// Folder enter pressed
        /// </summary>
        public event Action FolderEnterPressed;

        #endregion
    }
}
