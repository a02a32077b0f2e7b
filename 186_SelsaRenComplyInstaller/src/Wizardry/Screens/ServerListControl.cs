/*
 * Shows the wizard screen where the user picks the local SQL Server instance from Model.Servers.
 * It also sets whether that instance is audited, the Central instance TCP port and whether a
 * firewall exception is added. ControlInitialize binds the checkboxes to InstallerOptions and
 * sends the port text box through PortAsString, which copies a value into CentralInstancePort only
 * when it parses into the range 1024–65535. ValidateData checks, in order, that a server is
 * selected, then the login, the SQL Server version, the repository database and finally the port;
 * a login error sends the wizard back to the Login step. While that jump runs, m_dontSave makes
 * validation pass and stops saving. SaveData stores only the selected server name in the session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Common.UI.Forms;


namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    /// <summary>
    /// Screen used in case of Central or Auditing installation
    /// </summary>
    public class ServerListControl : BaseInstallControl
    {
        #region FCL Code
        
        private System.ComponentModel.IContainer components;
        private ComboBox cboSqlServerInstance;
        private Label lblLocalSqlServerInstance;
        private Panel panel1;
        private Label lblAuditOtherInstancesInstructions;
        private Label lblCentralInstancePort;
        private TextBox txtCentralInstancePort;
        private Label lblCentralInstancePortNote;
        private CheckBox chkAuditCentral;
        private Label lblDescription;
        private CheckBox chkAddFirewallException;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Field members

        /// <summary>
        /// In case there's no selected server or in case Central server is added
        /// and back button is pressed this flag is used so data isn't saved
        /// </summary>
        private bool m_dontSave;

        /// <summary>
        /// Central Comply instance port represented as a string
        /// </summary>
        private string m_portAsString;

        /// <summary>
        /// Central Comply instance port represented as a int
        /// </summary>
        private int m_portAsInt;
        #endregion
        #region Methods
        
        
        private void InitializeComponent()
        {
            this.cboSqlServerInstance = new System.Windows.Forms.ComboBox();
            this.lblLocalSqlServerInstance = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAuditOtherInstancesInstructions = new System.Windows.Forms.Label();
            this.lblCentralInstancePort = new System.Windows.Forms.Label();
            this.txtCentralInstancePort = new System.Windows.Forms.TextBox();
            this.lblCentralInstancePortNote = new System.Windows.Forms.Label();
            this.chkAuditCentral = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.chkAddFirewallException = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboSqlServerInstance
            // 
            this.cboSqlServerInstance.DisplayMember = "ServerName";
            this.cboSqlServerInstance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSqlServerInstance.FormattingEnabled = true;
            this.cboSqlServerInstance.Location = new System.Drawing.Point(148, 38);
            this.cboSqlServerInstance.Name = "cboSqlServerInstance";
            this.cboSqlServerInstance.Size = new System.Drawing.Size(311, 21);
            this.cboSqlServerInstance.TabIndex = 0;
            this.cboSqlServerInstance.ValueMember = "ServerName";
            // 
            // lblLocalSqlServerInstance
            // 
            this.lblLocalSqlServerInstance.AutoSize = true;
            this.lblLocalSqlServerInstance.Location = new System.Drawing.Point(7, 41);
            this.lblLocalSqlServerInstance.Name = "lblLocalSqlServerInstance";
            this.lblLocalSqlServerInstance.Size = new System.Drawing.Size(135, 13);
            this.lblLocalSqlServerInstance.TabIndex = 0;
            this.lblLocalSqlServerInstance.Text = "Local &SQL Server instance:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAuditOtherInstancesInstructions);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 305);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 63);
            this.panel1.TabIndex = 25;
            // 
            // lblAuditOtherInstancesInstructions
            // 
            this.lblAuditOtherInstancesInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAuditOtherInstancesInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblAuditOtherInstancesInstructions.Margin = new System.Windows.Forms.Padding(10);
            this.lblAuditOtherInstancesInstructions.Name = "lblAuditOtherInstancesInstructions";
            this.lblAuditOtherInstancesInstructions.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.lblAuditOtherInstancesInstructions.Size = new System.Drawing.Size(594, 63);
            this.lblAuditOtherInstancesInstructions.TabIndex = 25;
            this.lblAuditOtherInstancesInstructions.Text = "To audit other local SQL Server instances add them inside the main application afte" +
    "r installation. To audit remote SQL Server instances install SelsaRen Comply Audi" +
    "ting instance on those machines.";
            // 
            // lblCentralInstancePort
            // 
            this.lblCentralInstancePort.AutoSize = true;
            this.lblCentralInstancePort.Location = new System.Drawing.Point(7, 137);
            this.lblCentralInstancePort.Name = "lblCentralInstancePort";
            this.lblCentralInstancePort.Size = new System.Drawing.Size(112, 13);
            this.lblCentralInstancePort.TabIndex = 26;
            this.lblCentralInstancePort.Text = "Central instance port:";
            // 
            // txtCentralInstancePort
            // 
            this.txtCentralInstancePort.Location = new System.Drawing.Point(148, 134);
            this.txtCentralInstancePort.Name = "txtCentralInstancePort";
            this.txtCentralInstancePort.Size = new System.Drawing.Size(78, 21);
            this.txtCentralInstancePort.TabIndex = 2;
            // 
            // lblCentralInstancePortNote
            // 
            this.lblCentralInstancePortNote.Location = new System.Drawing.Point(7, 99);
            this.lblCentralInstancePortNote.Name = "lblCentralInstancePortNote";
            this.lblCentralInstancePortNote.Size = new System.Drawing.Size(465, 32);
            this.lblCentralInstancePortNote.TabIndex = 28;
            this.lblCentralInstancePortNote.Text = "TCP port on which SelsaRen Comply Auditing instances (installed on remote machines" +
    ") connect to SelsaRen Comply Central instance.";
            // 
            // chkAuditCentral
            // 
            this.chkAuditCentral.AutoSize = true;
            this.chkAuditCentral.Location = new System.Drawing.Point(148, 65);
            this.chkAuditCentral.Name = "chkAuditCentral";
            this.chkAuditCentral.Size = new System.Drawing.Size(194, 17);
            this.chkAuditCentral.TabIndex = 1;
            this.chkAuditCentral.Text = "&Audit selected SQL Server instance";
            this.chkAuditCentral.UseVisualStyleBackColor = true;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(7, 16);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(541, 19);
            this.lblDescription.TabIndex = 30;
            this.lblDescription.Text = "The selected SQL Server instance is used to host Central Repository Database (aud" +
    "ited data).";
            // 
            // chkAddFirewallException
            // 
            this.chkAddFirewallException.AutoSize = true;
            this.chkAddFirewallException.Location = new System.Drawing.Point(148, 161);
            this.chkAddFirewallException.Name = "chkAddFirewallException";
            this.chkAddFirewallException.Size = new System.Drawing.Size(315, 17);
            this.chkAddFirewallException.TabIndex = 3;
            this.chkAddFirewallException.Text = "Add firewall exception for SelsaRen Comply Central instance";
            this.chkAddFirewallException.UseVisualStyleBackColor = true;
            // 
            // ServerListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAddFirewallException);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.chkAuditCentral);
            this.Controls.Add(this.lblCentralInstancePortNote);
            this.Controls.Add(this.txtCentralInstancePort);
            this.Controls.Add(this.lblCentralInstancePort);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblLocalSqlServerInstance);
            this.Controls.Add(this.cboSqlServerInstance);
            this.Name = "ServerListControl";
            this.Size = new System.Drawing.Size(594, 368);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ServerListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Currently selected server
        /// </summary>
        public ServerData CurrentServer
        {
            get
            {
                // The as cast also gives null when the selected item is not a ServerData, so
                // callers see that case the same as no selection.
                if (cboSqlServerInstance.SelectedItem != null)
                    return cboSqlServerInstance.SelectedItem as ServerData;
                else
                    return null;
            }
        }

        /// <summary>
        /// Central Comply instance port represented as a string
        /// </summary>
        public string PortAsString
        {
            get
            {
                return m_portAsString;
            }
            set
            {
                // The raw text is kept even when it is invalid, so the bound text box shows back
                // what the user typed and ValidateData can reject it later.
                m_portAsString = value;
                // Example: "8080" parses and is in range, so CentralInstancePort becomes 8080;
                // "80" or "abc" leaves the option unchanged. TryParse still overwrites
                // m_portAsInt, with 0 when parsing fails.
                if (!StringHelper.IsNullOrWhiteSpace(m_portAsString) && int.TryParse(m_portAsString, out m_portAsInt) && (m_portAsInt >= 1024 && m_portAsInt <= 65535))
                {
                    Model.InstallerOptions.CentralInstancePort = m_portAsInt;
                }
            }
        }

        /// <summary>
        /// Validates user defined data
        /// </summary>
        /// <returns>True on success; False on failure</returns>
        public override bool ValidateData()
        {
            // While m_dontSave is set, the screen is being left by a jump to the Login step, so
            // validation passes with no prompts.
            if (m_dontSave)
                return true;

            if (CurrentServer == null)
            {
                MessageBox.Show(this.ParentForm, InstallerStrings.PleaseSelectAServer,
                    InstallerStrings.MissingReferenceToAddedServer);
                cboSqlServerInstance.Focus();
                return false;
            }

            // The Model.Validate* calls report an error as a non-empty string; null or empty means
            // the check passed.
            string error = Model.ValidateLogin();

            if (!string.IsNullOrEmpty(error))
            {
                // The flag is raised around GoToStep so that any ValidateData or SaveData call
                // made during the jump returns early instead of prompting again or saving. It is
                // lowered afterwards so that normal checks come back.
                m_dontSave = true;
                Form.GoToStep(InstallStep.Login, false);
                m_dontSave = false;
                // This returns false even though the wizard has already moved to the Login step.
                return false;
            }

            // An unsupported SQL Server version is shown as a warning and keeps the user on this
            // screen.
            var result = Model.ValidateSqlServerVersion();
            if (!string.IsNullOrEmpty(result))
            {
                Messages.ShowWarning(result);
                return false;
            }

            error = Model.ValidateCrd();

            if (!String.IsNullOrEmpty(error))
            {
                MessageBox.Show(error);
                return false;
            }

            // This requires that the text parses as an int in the same 1024–65535 range that the
            // PortAsString setter accepts.
            if (StringHelper.IsNullOrWhiteSpace(m_portAsString) || !int.TryParse(m_portAsString, out m_portAsInt)
                || m_portAsInt < 1024 || m_portAsInt > 65535)
            {
                Messages.ShowWarning(MiscFormatting.FormatWith(InstallerStrings.CaPortMustBeANumber, new object[] { 64561 }));
                txtCentralInstancePort.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads data from local persisting object
        /// </summary>
        internal override void LoadData()
        {
            // Auditing is tested before Central, so an install type that carries both flags loads
            // instances with false rather than true.
            if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing))
            {
                Model.LoadAvailableInstances(false);
            }
            else if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral))
            {
                Model.LoadAvailableInstances(true);
            }
            else if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing))
            {
                Model.LoadInstalledInstances(false);
            }
            else
            {
                // This is reached when the install type has neither the Auditing nor the Central
                // flag.
                throw new ArgumentException("wrong parameter Install Type");
            }
        }


        /// <summary>
        /// Saves data to local persisting object
        /// </summary>
        internal override void SaveData()
        {
            // Nothing is written when no server is selected or when the screen is being left by a
            // jump to the Login step.
            if (CurrentServer == null || m_dontSave)
                return;

            // The other options on this screen reach InstallerOptions through their bindings, so
            // only the server name has to be copied here.
            Model.InstallerOptions.Session.ServerName = CurrentServer.ServerName;

        }

        /// <summary>
        /// Apply all language specific strings to control
        /// </summary>
        protected override void ApplyUILanguage()
        {
            lblDescription.Text = InstallerStrings.AuditCentralInstanceDescription;
            chkAuditCentral.Text = InstallerStrings.AuditCentralComplyInstance;
            lblAuditOtherInstancesInstructions.Text = InstallerStrings.AuditOtherInstancesInstruction;
            lblLocalSqlServerInstance.Text = InstallerStrings.LocalSqlServerInstance;
            lblCentralInstancePort.Text = InstallerStrings.CentralInstancePort;
            lblCentralInstancePortNote.Text = InstallerStrings.PortNote;
            chkAddFirewallException.Text = InstallerStrings.AddFirewallException;
            // The tooltip stays up to 60 seconds (60000 ms), shows after 1 second and re-shows
            // after half a second, even when the control is not focused.
            var toolTip = new ToolTip();
            toolTip.AutoPopDelay = 60000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 500;
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(chkAddFirewallException, InstallerStrings.FirewallWarningTooltip);
        }

        /// <summary>
        /// Initialize all data-bindings
        /// </summary>
        protected override void ControlInitialize()
        {
            // The combo box shows and returns ServerData items by ServerName, as set in
            // InitializeComponent.
            cboSqlServerInstance.DataSource = Model.Servers;

            Gui.Utils.AddBinding<CheckBox, InstallerOptions>(chkAuditCentral, p => p.Checked, Model.InstallerOptions, p => p.AuditCentralComplyInstance);

            // The setter runs before the binding is added, so the text box starts with the current
            // port and that value is checked against the 1024–65535 range.
            PortAsString = Model.InstallerOptions.CentralInstancePort.ToString();
            Gui.Utils.AddBinding<TextBox, ServerListControl>(txtCentralInstancePort, p => p.Text, this, p => p.PortAsString);

            Gui.Utils.AddBinding<CheckBox, InstallerOptions>(chkAddFirewallException, p => p.Checked, Model.InstallerOptions, p => p.ShouldAddFirewallException);
        }

        private void lnkAddCustom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This uses the same m_dontSave pattern as ValidateData, and it also clears the
            // session server name so the Login step starts with no server chosen.
            m_dontSave = true;
            //empty selection
            Model.InstallerOptions.Session.ServerName = string.Empty;
            Form.GoToStep(InstallStep.Login, false);
            m_dontSave = false;
        }

        /// <summary>
        /// Focus most important control upon page loading
        /// </summary>
        internal override void CustomFocus()
        {
            // The server combo box gets focus first because choosing a server is the first thing
            // ValidateData requires.
            this.ActiveControl = cboSqlServerInstance;
        }


        #endregion
    }
}
