/*
 * Collects the user name, domain and password for the web service credentials. ControlInitialize
 * binds each edit box to the matching property of Model.InstallerOptions.Web, so what the user
 * types reaches the model without a SaveData step. ValidateData passes the values to
 * Model.ValidateWebCredentials and shows any returned message as a warning, which keeps the user
 * on this step.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Installation;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using System.Management;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    /// <summary>
    /// Authentication control of the web service credentials
    /// </summary>
    public class WebCredentialControl : BaseInstallControl
    {
        #region #region controls

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// This note label is protected rather than private, so derived screens can reach it.
        /// </summary>
        protected Label lblNote;
        private Label lblUser;
        private EditBox edtUser;
        private Label lblPassword;
        private EditBox edtDomain;
        private Label lblDomain;
        private Panel panel1;
        private Label lblLeaveBlankDomainWarning;
        private EditBox edtPassword;
        #endregion

        #region FCL Code
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebCredentialControl));
            this.edtUser = new Janus.Windows.GridEX.EditControls.EditBox();
            this.edtDomain = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.edtPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblLeaveBlankDomainWarning = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // edtUser
            // 
            this.edtUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtUser.Location = new System.Drawing.Point(73, 13);
            this.edtUser.Name = "edtUser";
            this.edtUser.Size = new System.Drawing.Size(244, 21);
            this.edtUser.TabIndex = 1;
            this.edtUser.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // edtDomain
            // 
            this.edtDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtDomain.Location = new System.Drawing.Point(73, 40);
            this.edtDomain.Name = "edtDomain";
            this.edtDomain.Size = new System.Drawing.Size(244, 21);
            this.edtDomain.TabIndex = 2;
            this.edtDomain.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblPassword
            // 
            this.lblPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPassword.Location = new System.Drawing.Point(10, 64);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 27);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUser
            // 
            this.lblUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUser.Location = new System.Drawing.Point(10, 10);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(57, 27);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "User:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDomain
            // 
            this.lblDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDomain.Location = new System.Drawing.Point(10, 37);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(57, 27);
            this.lblDomain.TabIndex = 2;
            this.lblDomain.Text = "Domain:";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNote
            // 
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNote.Location = new System.Drawing.Point(0, 0);
            this.lblNote.Margin = new System.Windows.Forms.Padding(10);
            this.lblNote.Name = "lblNote";
            this.lblNote.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.lblNote.Size = new System.Drawing.Size(528, 63);
            this.lblNote.TabIndex = 0;
            this.lblNote.Text = resources.GetString("lblNote.Text");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNote);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 232);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 63);
            this.panel1.TabIndex = 8;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.edtPassword, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblUser, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.edtUser, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.edtDomain, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDomain, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPassword, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblLeaveBlankDomainWarning, 3, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(528, 232);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // edtPassword
            // 
            this.edtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtPassword.Location = new System.Drawing.Point(73, 67);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(244, 21);
            this.edtPassword.TabIndex = 10;
            this.edtPassword.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblLeaveBlankDomainWarning
            // 
            this.lblLeaveBlankDomainWarning.AutoSize = true;
            this.lblLeaveBlankDomainWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLeaveBlankDomainWarning.Location = new System.Drawing.Point(323, 37);
            this.lblLeaveBlankDomainWarning.Name = "lblLeaveBlankDomainWarning";
            this.lblLeaveBlankDomainWarning.Size = new System.Drawing.Size(202, 27);
            this.lblLeaveBlankDomainWarning.TabIndex = 6;
            this.lblLeaveBlankDomainWarning.Text = "(leave blank if not under a domain)";
            this.lblLeaveBlankDomainWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // WebCredentialControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Name = "WebCredentialControl";
            this.Size = new System.Drawing.Size(528, 295);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public WebCredentialControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Validates user defined data
        /// </summary>
        /// <returns>True on success; False on failure</returns>
        public override bool ValidateData()
        {
            // A non-empty string is the error text; null or empty means the credentials were
            // accepted.
            string error = Model.ValidateWebCredentials();
            if (!string.IsNullOrEmpty(error))
            {
                Messages.ShowWarning(error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Apply all language specific strings to control
        /// </summary>
        protected override void ApplyUILanguage()
        {
            lblLeaveBlankDomainWarning.Text = InstallerStrings.LeaveBlankDomainWarning;
            // This replaces the note text that InitializeComponent loaded from the form's
            // resources.
            lblNote.Text = InstallerStrings.WebCredentialsNote;

            // Focus moves to the password box here too, besides CustomFocus, because it is the
            // field most likely to need typing.
            edtPassword.Focus();
        }

        /// <summary>
        /// Initialize all data-bindings
        /// </summary>
        protected override void ControlInitialize()
        {
            // The bindings write straight into InstallerOptions.Web, so ValidateWebCredentials
            // sees the values the user has just typed.
            Gui.Utils.AddBinding<EditBox, WebCredentials>(edtUser, p => p.Text, Model.InstallerOptions.Web, p => p.Username);
            Gui.Utils.AddBinding<EditBox, WebCredentials>(edtDomain, p => p.Text, Model.InstallerOptions.Web, p => p.Domain);
            // The password is masked with '*' on screen, but the bound Password property holds the
            // plain text.
            Gui.Utils.AddBinding<EditBox, WebCredentials>(edtPassword, p => p.Text, Model.InstallerOptions.Web, p => p.Password);
        }

        /// <summary>
        /// Focus most important control upon page loading
        /// </summary>
        internal override void CustomFocus()
        {
            this.ActiveControl = edtPassword;
        }
        #endregion
    }
}
