/*
 * Options dialog that edits an UpdaterOptions object supplied through CurrentOptions. OnLoad
 * copies its values into the controls, and OnClosing copies them back only after an OK close that
 * passes validation. CurrentOptions must be set before the form is shown, because OnLoad and
 * OnClosing both dereference it. Change handlers attached at the end of OnLoad set IsProxyModified
 * when any proxy field or the default-credentials box is edited.
 */
using System;
using System.ComponentModel;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UpdaterService.UI
{
    internal partial class UpdaterOptionsForm : MetroForm
    {
        private readonly AutoUpdateWizard m_wizard;
        /// <summary>
        /// Becomes true on the first user edit to a proxy-related control after OnLoad.
        /// </summary>
        private bool m_isProxyModified;

        /// <summary>
        /// OnClosing writes accepted values into this object, which the caller reads back through
        /// CurrentOptions.
        /// </summary>
        private UpdaterOptions m_options;

        /// <summary>
        /// UpdaterOptionsForm
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="hideGeneralTab"></param>
        public UpdaterOptionsForm(AutoUpdateWizard wizard, bool hideGeneralTab)
        {
            m_wizard = wizard;
            InitializeComponent();
        }

        public bool IsProxyModified
        {
            get { return m_isProxyModified; }
        }

        public UpdaterOptions CurrentOptions
        {
            get { return m_options; }
            set
            {
                m_options = value;
            }
        }

        /// <summary>
        /// Called when form is closing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
             base.OnClosing(e);
            // Only the OK result validates and commits; any other result leaves m_options
            // unchanged.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {        
                //validate                
                string proxy = txtProxy.Text;
                if (proxy != null)
                    proxy = proxy.Trim();
                else
                    proxy = string.Empty;

                // A user name is required only when default credentials are off and the trimmed
                // proxy is non-empty. For example, a proxy of "  " trims to empty and needs no
                // user name.
                if(chkUseDefault.Checked==false && string.IsNullOrEmpty(proxy) == false && txtUserId.Text.Trim().Length == 0)
                {
                    txtUserId.Focus();
                    MetroMessage.Warning(this, "Please specify 'Local Id'.",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    // Cancelling the close keeps the dialog open for correction, and nothing is
                    // committed.
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // The proxy is stored trimmed, while the user, domain and password text is
                    // stored exactly as typed.
                    m_options.Proxy = proxy;
                    m_options.DefaultCredentials = chkUseDefault.Checked;
                    m_options.UserId = txtUserId.Text;
                    m_options.Domain = txtDomain.Text;
                    m_options.Password = txtPassword.Text;
                    m_options.CheckAtStart = chkCheckForUpdatesAtStartup.Checked;
                }
            }
        }

        /// <summary>
        /// Called when form is loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            chkCheckForUpdatesAtStartup.Checked = m_options.CheckAtStart;
          
            if (String.IsNullOrEmpty(m_options.Proxy))
                txtProxy.Text = string.Empty;
            else
                txtProxy.Text = m_options.Proxy;

            // When this changes the value, it fires the designer-wired
            // chkUseDefault_CheckedChanged, so the credential boxes start enabled or disabled to
            // match.
            chkUseDefault.Checked = m_options.DefaultCredentials;
            txtUserId.Text = m_options.UserId;
            txtDomain.Text = m_options.Domain;
            txtPassword.Text = m_options.Password;

            // These handlers are attached only after the controls are filled, so loading the
            // stored values is not counted as a modification.
            txtProxy.TextChanged += ProxyOptionModified;
            chkUseDefault.CheckedChanged += ProxyOptionModified;
            txtUserId.TextChanged += ProxyOptionModified;
            txtPassword.TextChanged += ProxyOptionModified;
            txtDomain.TextChanged += ProxyOptionModified;

            m_isProxyModified = false;
        }

        /// <summary>
        /// Called when chkUseDefault control is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the boxes keeps their text, and OnClosing still saves it.
            bool enableCredentials = (chkUseDefault.Checked == false);

            txtUserId.Enabled = enableCredentials;
            txtPassword.Enabled = enableCredentials;
            txtDomain.Enabled = enableCredentials;
        }

        private void ProxyOptionModified(object sender, EventArgs e)
        {
            // The flag stays set even if the user later restores the original value.
            m_isProxyModified = true;
        }
  }
}
