/*
 * Wizard screen that collects the SQL Server connection: server, authentication type, user and
 * password. ControlInitialize fills the authentication list from Model.LoginAuthentication, whose
 * items pair a bool with display text. It also binds each control to
 * Model.InstallerOptions.Session, so the user's edits go straight into the session. ValidateData
 * checks the login first, then the SQL Server version, and calls base validation only when both
 * pass.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;

using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
	[ToolboxItem(false), DesignTimeVisible(false)]
	public partial class LoginControl : BaseInstallControl
	{
		public LoginControl()
		{
			InitializeComponent();
		}

		protected override void ApplyUILanguage()
		{
			lblServerTitle.Text = InstallerStrings.LabelServer;
			lblAuth.Text = InstallerStrings.LableAuthentication;
			lblUser.Text = InstallerStrings.LabelUser;
			lblPassword.Text = InstallerStrings.LabelPassword;
		}

		protected override void ControlInitialize()
		{
			this.cbLogonType.DataSource = Model.LoginAuthentication;
			// Member names come from lambdas, so the tuple's bool (Item1) is the selected value
			// bound to TrustedConnection, while Item2 is the text shown.
			this.cbLogonType.ValueMember = cbLogonType.ValueMember = Meta.GetName<Tuple<bool, string>>(p => p.Item1);
			this.cbLogonType.DisplayMember = Meta.GetName<Tuple<bool, string>>(p => p.Item2);
			Gui.Utils.AddBinding(cbLogonType, x => x.SelectedValue, Model.InstallerOptions.Session, p => p.TrustedConnection);
			Gui.Utils.AddBinding(edtServer, p => p.Text, Model.InstallerOptions.Session, p => p.ServerName);
			Gui.Utils.AddBinding(edtUser, p => p.Text, Model.InstallerOptions.Session, p => p.Login);
			Gui.Utils.AddBinding(edtPassword, p => p.Text, Model.InstallerOptions.Session, p => p.Password);

            // Refresh the enabled state of the user and password fields
            cbLogonType_SelectedValueChanged(null, null);
		}

		private void cbLogonType_SelectedValueChanged(object sender, EventArgs e)
		{
            // A true Item1 means a trusted connection, so user and password are disabled.
            // SelectedItem must be a Tuple<bool, string> here, or Item1 cannot be read.
            bool enabled = !(cbLogonType.SelectedItem as Tuple<bool, string>).Item1;
            edtUser.Enabled = enabled;
            edtPassword.Enabled = enabled;
		}

		public override bool ValidateData()
		{
			var loginError = Model.ValidateLogin();
		    if (!string.IsNullOrEmpty(loginError))
		    {
		        // A login error is shown in a plain message box and keeps the wizard on this
		        // screen.
		        MessageBox.Show(loginError);
		        return false;
		    }

            var sqlVersionError = Model.ValidateSqlServerVersion();
            if (!string.IsNullOrEmpty(sqlVersionError))
            {
                // A version problem is shown as a warning and also stops the wizard from moving
                // on.
                Messages.ShowWarning(sqlVersionError);
                return false;
            }

			return base.ValidateData();
		}

		internal override void CustomFocus()
		{
			// Focus goes to the server box, the first field on the screen.
			this.ActiveControl = edtServer;
		}
	}
}
