/*
 * Lets the user enter a SQL Server name and choose an authentication kind, with the server, user
 * and password fields bound straight into Model.InstallerOptions.Session. ControlInitialize sets
 * up the bindings and then sets which fields start enabled. ValidateData checks the login before
 * the server version, then defers to the base class.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.Helpers.Sql;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    public partial class LoginControl : BaseInstallControl
    {
        #region Constructors
        public LoginControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Private functions
        #endregion Private functions

        #region Protected functions
        protected override void ApplyUILanguage()
        {
            lblServerTitle.Text = InstallerStrings.LabelServer;
            lblAuth.Text = InstallerStrings.LableAuthentication;
            lblUser.Text = InstallerStrings.LabelUser;
            lblPassword.Text = InstallerStrings.LabelPassword;
        }

        protected override void ControlInitialize()
        {
            cbLogonType.DataSource = Model.LoginAuthentication;
            // With ValueMember set, SelectedValue is the tuple's bool rather than the whole tuple,
            // so the binding below writes a bool into TrustedConnection.
            cbLogonType.ValueMember = Meta.GetName<Tuple<bool, string>>(p => p.Item1); // "Item1"
            cbLogonType.DisplayMember = Meta.GetName<Tuple<bool, string>>(p => p.Item2); // "Item2";

            cbLogonType.AddBinding(p => p.SelectedValue, Model.InstallerOptions.Session, p => p.TrustedConnection);
            edtServer.AddBinding(p => p.Text, Model.InstallerOptions.Session, p => p.ServerName);
            edtUser.AddBinding(p => p.Text, Model.InstallerOptions.Session, p => p.Login);
            edtPassword.AddBinding(p => p.Text, Model.InstallerOptions.Session, p => p.Password);

            // The handler ignores its arguments, so calling it directly applies the enabled state
            // for the initial bound selection.
            cbLogonType_SelectedValueChanged(null, null);
        }

        void cbLogonType_SelectedValueChanged(object sender, EventArgs e)
        {
            // A true Item1 disables user and password: selecting a (true, ...) entry greys out
            // both fields, and a (false, ...) entry enables them.
            var enabled = !(cbLogonType.SelectedItem as Tuple<bool, string>).Item1;
            edtUser.Enabled = enabled;
            edtPassword.Enabled = enabled;
        }

        public override bool ValidateData()
        {
            var error = Model.ValidateLogin();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error);
                return false;
            }

            // This check only runs after the login check passes.
            var sqlVersionError = Model.ValidateSqlServerVersion();
            if (!string.IsNullOrEmpty(sqlVersionError))
            {
                MetroMessage.Warning(sqlVersionError, MessageBoxButtons.OK);
                return false;
            }

            return base.ValidateData();
        }
        #endregion Protected functions

        internal override void CustomFocus()
        {
            ActiveControl = edtServer;
        }
    }
}
