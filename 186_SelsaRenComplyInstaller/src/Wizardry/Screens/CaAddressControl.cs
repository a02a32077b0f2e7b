/*
 * Wizard screen that collects the address and port of the central instance and writes them into
 * Model.InstallerOptions. The address box is bound straight to CentralComplyInstanceAddress, while
 * the port box is bound to PortAsString on this control, whose setter copies the value to
 * CentralInstancePort only when it parses into 1024–65535. ValidateData checks the address through
 * the model and then rechecks the port text, warning and focusing the box at fault on the first
 * failure. ControlInitialize reads and binds to Model.InstallerOptions, so the model must be set
 * before it runs.
 */
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    /// <summary>
    /// Control wirh UI for entering SelsaRen Comply Central address
    /// </summary>
    public class CaAddressControl : BaseInstallControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpMain;
        private Label lblCaAddress;
        private TextBox txtCaAddress;
        private Label lblCaPortNote;
        private Label lblCaPort;
        private TextBox txtCaPort;
        private Label lblAddressExample;

        /// <summary>
        /// Raw port text last written through PortAsString; it can hold non-numeric or out-of-range
        /// text that never reached the model.
        /// </summary>
        private string m_portAsString;
        /// <summary>
        /// Scratch target for int.TryParse, overwritten by every parse in the setter and in
        /// ValidateData.
        /// </summary>
        private int m_portAsInt = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public CaAddressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Port won't bind properly in Bindings because it is int. Adding PortAsString as holder of the binding value 
        /// since additional validate step is needed for port and string is less error prone when reading from textbox.
        /// </summary>
        public string PortAsString
        {
            get
            {
                return this.m_portAsString;
            }
            set
            {
                this.m_portAsString = value;

                // Text such as "8080" stores 8080 in the model, but "80" or "abc" is kept only
                // here, so the model keeps its last valid port until ValidateData rejects the
                // text.
                if(!m_portAsString.IsNullOrWhiteSpace() && int.TryParse(m_portAsString, out m_portAsInt) && m_portAsInt >= 1024 && m_portAsInt <= 65535)
                {
                    this.Model.InstallerOptions.CentralInstancePort = m_portAsInt;
                }
            }
        }

        /// <summary>
        /// Validates current control data
        /// </summary>
        /// <returns>True if data validates otherwise false</returns>
        public override bool ValidateData()
        {
            // Address check runs first; an empty or null message means the address is accepted.
            string msg = this.Model.ValidateCaAddress();
            if (!string.IsNullOrEmpty(msg))
            {
                SelsaRen.Common.UI.Forms.Messages.ShowWarning(msg);
                txtCaAddress.Focus();

                return false;
            }

            // This checks that the text is a number from 1024 to 65535, the same range the
            // setter requires before it stores the port in the model.
            if(m_portAsString.IsNullOrWhiteSpace() || !int.TryParse(m_portAsString, out m_portAsInt) || m_portAsInt < 1024 || m_portAsInt > 65535)
            {
                SelsaRen.Common.UI.Forms.Messages.ShowWarning(InstallerStrings.CaPortMustBeANumber.FormatWith(64561));
                txtCaPort.Focus();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies selected UI language
        /// </summary>
        protected override void ApplyUILanguage()
        {
            lblAddressExample.Text = InstallerStrings.CaAddressExample;
            lblCaAddress.Text = InstallerStrings.CaAddressLabel;
            lblCaPort.Text = InstallerStrings.CaPort;
            lblCaPortNote.Text = InstallerStrings.CaPortNote;
        }

        /// <summary>
        /// Initialize control specific stuff
        /// </summary>
        protected override void ControlInitialize()
        {
            Gui.Utils.AddBinding(this.txtCaAddress, p => p.Text, this.Model.InstallerOptions, p => p.CentralComplyInstanceAddress);
            
            // Seeds the field from the model before binding so the box shows the current port; an
            // in-range value is written back unchanged.
            PortAsString = this.Model.InstallerOptions.CentralInstancePort.ToString();
            // Bound after seeding, so further edits in the box pass through the range-checking
            // setter.
            Gui.Utils.AddBinding(this.txtCaPort, p => p.Text, this, p => p.PortAsString);
        }

        /// <summary>
        /// Focuses some control in the the wizard
        /// </summary>
        internal override void CustomFocus()
        {
            // Sets the initial focus on the address box when the wizard shows this screen.
            this.ActiveControl = txtCaAddress;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-style dispose pattern: the container is released only when disposing
            // managed resources and only if it exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Four columns with a 7px left margin and 63px right margin; labels sit in column 1 and
        /// inputs in column 2, with the address example under the address and the port note under
        /// the port, and the last 100% row takes the leftover height.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.lblCaAddress = new Label();
            this.txtCaAddress = new TextBox();
            this.lblCaPort = new Label();
            this.txtCaPort = new TextBox();
            this.lblAddressExample = new Label();
            this.lblCaPortNote = new Label();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 4;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 7F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 63F));
            this.tlpMain.Controls.Add(this.lblCaAddress, 1, 1);
            this.tlpMain.Controls.Add(this.txtCaAddress, 2, 1);
            this.tlpMain.Controls.Add(this.lblCaPort, 1, 3);
            this.tlpMain.Controls.Add(this.txtCaPort, 2, 3);
            this.tlpMain.Controls.Add(this.lblAddressExample, 2, 2);
            this.tlpMain.Controls.Add(this.lblCaPortNote, 2, 4);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 6;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(476, 280);
            this.tlpMain.TabIndex = 0;
            // 
            // lblCaAddress
            // 
            this.lblCaAddress.AutoSize = true;
            this.lblCaAddress.Dock = DockStyle.Fill;
            this.lblCaAddress.Location = new System.Drawing.Point(10, 10);
            this.lblCaAddress.Name = "lblCaAddress";
            this.lblCaAddress.Size = new System.Drawing.Size(172, 27);
            this.lblCaAddress.TabIndex = 0;
            this.lblCaAddress.Text = "SelsaRen Comply Central address:";
            this.lblCaAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCaAddress
            // 
            this.txtCaAddress.Dock = DockStyle.Fill;
            this.txtCaAddress.Location = new System.Drawing.Point(188, 13);
            this.txtCaAddress.Name = "txtCaAddress";
            this.txtCaAddress.Size = new System.Drawing.Size(227, 21);
            this.txtCaAddress.TabIndex = 1;
            // 
            // lblCaPort
            // 
            this.lblCaPort.AutoSize = true;
            this.lblCaPort.Dock = DockStyle.Fill;
            this.lblCaPort.Location = new System.Drawing.Point(10, 78);
            this.lblCaPort.Name = "lblCaPort";
            this.lblCaPort.Padding = new Padding(0, 5, 0, 10);
            this.lblCaPort.Size = new System.Drawing.Size(172, 28);
            this.lblCaPort.TabIndex = 4;
            this.lblCaPort.Text = "SelsaRen Comply Central port:";
            // 
            // txtCaPort
            // 
            this.txtCaPort.Dock = DockStyle.Fill;
            this.txtCaPort.Location = new System.Drawing.Point(188, 81);
            this.txtCaPort.Name = "txtCaPort";
            this.txtCaPort.Size = new System.Drawing.Size(227, 21);
            this.txtCaPort.TabIndex = 5;
            // 
            // lblAddressExample
            // 
            this.lblAddressExample.AutoSize = true;
            this.lblAddressExample.Dock = DockStyle.Fill;
            this.lblAddressExample.Location = new System.Drawing.Point(188, 37);
            this.lblAddressExample.Name = "lblAddressExample";
            this.lblAddressExample.Padding = new Padding(0, 5, 0, 10);
            this.lblAddressExample.Size = new System.Drawing.Size(227, 41);
            this.lblAddressExample.TabIndex = 2;
            this.lblAddressExample.Text = "<server name> | <ip address>\r\ne.g. MAINSERVER, 192.168.10.12";
            // 
            // lblCaPortNote
            // 
            this.lblCaPortNote.AutoSize = true;
            this.lblCaPortNote.Dock = DockStyle.Fill;
            this.lblCaPortNote.Location = new System.Drawing.Point(188, 106);
            this.lblCaPortNote.MaximumSize = new System.Drawing.Size(250, 0);
            this.lblCaPortNote.MinimumSize = new System.Drawing.Size(0, 25);
            this.lblCaPortNote.Name = "lblCaPortNote";
            this.lblCaPortNote.Padding = new Padding(0, 5, 0, 0);
            this.lblCaPortNote.Size = new System.Drawing.Size(227, 31);
            this.lblCaPortNote.TabIndex = 3;
            this.lblCaPortNote.Text = "The port SelsaRen Comply Central instance is listening on.\r\n";
            // 
            // CaAddressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "CaAddressControl";
            this.Size = new System.Drawing.Size(476, 280);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
