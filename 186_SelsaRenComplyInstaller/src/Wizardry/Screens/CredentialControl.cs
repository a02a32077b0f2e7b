/*
 * Wizard screen that collects the service account: user, domain, password and whether to create a
 * SQL login for it. ControlInitialize binds each input two ways to
 * Model.InstallerOptions.Credentials, so edits land in the model right away, and ValidateData
 * hands the check to Model.ValidateCredentials and shows its message. LoadData shows the service
 * note only for central or auditing installs, while the automatic-updates warning follows
 * IsAuditing as read once at initialization.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    /// <summary>
    /// Control with controls for entering username and password
    /// </summary>
	public class CredentialControl : Base.BaseInstallControl
	{
        private System.ComponentModel.IContainer components;
        private Label lblUser;
        private EditBox edtUser;
        private Label lblPassword;
        private EditBox edtPassword;
        private EditBox edtDomain;
        private Label lblDomain;
        private TableLayoutPanel tlpMain;
        private CheckBox chkCreateCredentials;
        private Panel panel1;
        protected Label lblNote;
        private Label lblAutomaticUpdatesWarning;

		/// <summary>
		/// Constructor
		/// </summary>
        public CredentialControl()
		{
            InitializeComponent();
		}

        /// <summary>
        /// Validates current control data
        /// </summary>
        /// <returns>True if data validates otherwise false</returns>
        public override bool ValidateData()
        {
            //validates unser and password
            string msg = Model.ValidateCredentials();
            // A non-empty message keeps the user on this screen; no field is focused, so the user
            // picks which one to correct.
            if (!string.IsNullOrEmpty(msg))
            {
                SelsaRen.Common.UI.Forms.Messages.ShowWarning(msg);
                return false;
            }

            return true;
        }

        internal override void LoadData()
        {
            // The note shows if either flag is set, so a central-only install shows it just as an
            // auditing-only install does.
            lblNote.Visible = Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral) || Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing);
        }

        /// <summary>
        /// Initialize control specific stuff
        /// </summary>
        protected override void ControlInitialize()
        {
            // Localized texts are applied before the bindings are added.
            ApplyUILanguage();

            //SelsaRen user
            Gui.Utils.AddBinding(edtUser, p => p.Text, Model.InstallerOptions.Credentials, p => p.Username);

            //Domain name
            Gui.Utils.AddBinding(edtDomain, p => p.Text, Model.InstallerOptions.Credentials, p => p.Domain);

            //password
            Gui.Utils.AddBinding(edtPassword, p => p.Text, Model.InstallerOptions.Credentials, p => p.Password);

            //create sql login
            Gui.Utils.AddBinding(chkCreateCredentials, p => p.Checked, Model.InstallerOptions.Credentials, p => p.CreateSqlLogin);

            // Read only here, so a later change to IsAuditing does not change the warning until
            // ControlInitialize runs again.
            lblAutomaticUpdatesWarning.Visible = Model.InstallerOptions.IsAuditing;
        }

        /// <summary>
        /// Displayes view of the controls for Credentials
        /// </summary>
        /// <param name="sender">Object that caused the event</param>
        /// <param name="e">Event arguments</param>
        private void cbAccountType_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Every label and box of the user, domain and password pairs is set visible; none is
            // ever hidden.
            const bool visible = true;

                lblUser.Visible = visible;
                edtUser.Visible = visible;
                lblDomain.Visible = visible;
                edtDomain.Visible = visible;
                lblPassword.Visible = visible;
                edtPassword.Visible = visible;
        }

        /// <summary>
        /// Applies selected UI language
        /// </summary>
        protected override void ApplyUILanguage()
        {
            chkCreateCredentials.Text = InstallerStrings.CreateSQLLoginForThisAccountOnAllLocalSQLServerInstancesIfNotPresentAlready;
            lblAutomaticUpdatesWarning.Text = InstallerStrings.AutomaticUpdatesWarning;
            lblNote.Text = InstallerStrings.ServiceCredentialsNote;
        }

        /// <summary>
        /// Focuses some control in the screen
        /// </summary>
        internal override void CustomFocus()
        {
            // Focus starts on the password box, not on the user box that comes first in tab order.
            this.ActiveControl = edtPassword;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows 2–4 hold user, domain and password, row 5 the checkbox spanning two columns and row
        /// 6 the warning spanning three; the panel docks at the bottom with the note and the table
        /// fills the rest. Tab order runs user, domain, password, checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUser = new Label();
            this.edtUser = new EditBox();
            this.lblPassword = new Label();
            this.edtPassword = new EditBox();
            this.edtDomain = new EditBox();
            this.lblDomain = new Label();
            this.tlpMain = new TableLayoutPanel();
            this.chkCreateCredentials = new CheckBox();
            this.lblAutomaticUpdatesWarning = new Label();
            this.panel1 = new Panel();
            this.lblNote = new Label();
            this.tlpMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Dock = DockStyle.Fill;
            this.lblUser.Location = new System.Drawing.Point(10, 10);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(57, 27);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "User:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtUser
            // 
            this.edtUser.Dock = DockStyle.Fill;
            this.edtUser.Location = new System.Drawing.Point(73, 13);
            this.edtUser.Name = "edtUser";
            this.edtUser.Size = new System.Drawing.Size(244, 21);
            this.edtUser.TabIndex = 0;
            this.edtUser.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Dock = DockStyle.Fill;
            this.lblPassword.Location = new System.Drawing.Point(10, 64);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 27);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtPassword
            // 
            this.edtPassword.Dock = DockStyle.Fill;
            this.edtPassword.Location = new System.Drawing.Point(73, 67);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(244, 21);
            this.edtPassword.TabIndex = 2;
            this.edtPassword.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // edtDomain
            // 
            this.edtDomain.Dock = DockStyle.Fill;
            this.edtDomain.Location = new System.Drawing.Point(73, 40);
            this.edtDomain.Name = "edtDomain";
            this.edtDomain.Size = new System.Drawing.Size(244, 21);
            this.edtDomain.TabIndex = 1;
            this.edtDomain.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Dock = DockStyle.Fill;
            this.lblDomain.Location = new System.Drawing.Point(10, 37);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(57, 27);
            this.lblDomain.TabIndex = 2;
            this.lblDomain.Text = "Domain:";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 4;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpMain.Controls.Add(this.edtPassword, 2, 4);
            this.tlpMain.Controls.Add(this.edtDomain, 2, 3);
            this.tlpMain.Controls.Add(this.edtUser, 2, 2);
            this.tlpMain.Controls.Add(this.lblUser, 1, 2);
            this.tlpMain.Controls.Add(this.lblDomain, 1, 3);
            this.tlpMain.Controls.Add(this.lblPassword, 1, 4);
            this.tlpMain.Controls.Add(this.chkCreateCredentials, 2, 5);
            this.tlpMain.Controls.Add(this.lblAutomaticUpdatesWarning, 1, 6);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 7;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(508, 335);
            this.tlpMain.TabIndex = 6;
            // 
            // chkCreateCredentials
            // 
            this.chkCreateCredentials.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.tlpMain.SetColumnSpan(this.chkCreateCredentials, 2);
            this.chkCreateCredentials.Location = new System.Drawing.Point(73, 94);
            this.chkCreateCredentials.Name = "chkCreateCredentials";
            this.chkCreateCredentials.Size = new System.Drawing.Size(401, 30);
            this.chkCreateCredentials.TabIndex = 3;
            this.chkCreateCredentials.Text = "Create SQL login for this account in all local SQL Server instances (if not present already)";
            this.chkCreateCredentials.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkCreateCredentials.UseVisualStyleBackColor = true;
            // 
            // lblAutomaticUpdatesWarning
            // 
            this.tlpMain.SetColumnSpan(this.lblAutomaticUpdatesWarning, 3);
            this.lblAutomaticUpdatesWarning.Location = new System.Drawing.Point(10, 127);
            this.lblAutomaticUpdatesWarning.Name = "lblAutomaticUpdatesWarning";
            this.lblAutomaticUpdatesWarning.Size = new System.Drawing.Size(494, 61);
            this.lblAutomaticUpdatesWarning.TabIndex = 6;
            this.lblAutomaticUpdatesWarning.Text = "Automatic updates warning";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNote);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 335);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(508, 63);
            this.panel1.TabIndex = 7;
            // 
            // lblNote
            // 
            this.lblNote.Dock = DockStyle.Fill;
            this.lblNote.Location = new System.Drawing.Point(0, 0);
            this.lblNote.Margin = new Padding(10);
            this.lblNote.Name = "lblNote";
            this.lblNote.Padding = new Padding(10, 5, 10, 5);
            this.lblNote.Size = new System.Drawing.Size(508, 63);
            this.lblNote.TabIndex = 1;
            this.lblNote.Text = "Account should have \"Log on as a service\" right and access to the SQL Server.";
            // 
            // CredentialControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.panel1);
            this.Name = "CredentialControl";
            this.Size = new System.Drawing.Size(508, 398);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
