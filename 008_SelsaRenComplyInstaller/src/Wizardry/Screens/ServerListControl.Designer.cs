namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    partial class ServerListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboSqlServerInstance = new Janus.Windows.EditControls.UIComboBox();
            this.lblLocalSqlServerInstance = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCentralInstancePort = new System.Windows.Forms.Label();
            this.txtCentralInstancePort = new System.Windows.Forms.TextBox();
            this.chkAuditCentral = new System.Windows.Forms.CheckBox();
            this.chkAddFirewallException = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cboSqlServerInstance
            // 
            this.cboSqlServerInstance.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboSqlServerInstance.DisplayMember = "ServerName";
            this.cboSqlServerInstance.Location = new System.Drawing.Point(148, 14);
            this.cboSqlServerInstance.Name = "cboSqlServerInstance";
            this.cboSqlServerInstance.Size = new System.Drawing.Size(311, 20);
            this.cboSqlServerInstance.TabIndex = 0;
            this.cboSqlServerInstance.ValueMember = "ServerName";
            // 
            // lblLocalSqlServerInstance
            // 
            this.lblLocalSqlServerInstance.AutoSize = true;
            this.lblLocalSqlServerInstance.Location = new System.Drawing.Point(7, 17);
            this.lblLocalSqlServerInstance.Name = "lblLocalSqlServerInstance";
            this.lblLocalSqlServerInstance.Size = new System.Drawing.Size(137, 13);
            this.lblLocalSqlServerInstance.TabIndex = 0;
            this.lblLocalSqlServerInstance.Text = "Local &SQL Server instance:";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 305);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 63);
            this.panel1.TabIndex = 25;
            // 
            // lblCentralInstancePort
            // 
            this.lblCentralInstancePort.AutoSize = true;
            this.lblCentralInstancePort.Location = new System.Drawing.Point(7, 83);
            this.lblCentralInstancePort.Name = "lblCentralInstancePort";
            this.lblCentralInstancePort.Size = new System.Drawing.Size(107, 13);
            this.lblCentralInstancePort.TabIndex = 26;
            this.lblCentralInstancePort.Text = "Central instance port:";
            // 
            // txtCentralInstancePort
            // 
            this.txtCentralInstancePort.Location = new System.Drawing.Point(148, 80);
            this.txtCentralInstancePort.Name = "txtCentralInstancePort";
            this.txtCentralInstancePort.Size = new System.Drawing.Size(78, 20);
            this.txtCentralInstancePort.TabIndex = 2;
            // 
            // chkAuditCentral
            // 
            this.chkAuditCentral.AutoSize = true;
            this.chkAuditCentral.Location = new System.Drawing.Point(148, 41);
            this.chkAuditCentral.Name = "chkAuditCentral";
            this.chkAuditCentral.Size = new System.Drawing.Size(194, 17);
            this.chkAuditCentral.TabIndex = 1;
            this.chkAuditCentral.Text = "&Audit selected SQL Server instance";
            this.chkAuditCentral.UseVisualStyleBackColor = true;
            // 
            // chkAddFirewallException
            // 
            this.chkAddFirewallException.AutoSize = true;
            this.chkAddFirewallException.Location = new System.Drawing.Point(148, 107);
            this.chkAddFirewallException.Name = "chkAddFirewallException";
            this.chkAddFirewallException.Size = new System.Drawing.Size(129, 17);
            this.chkAddFirewallException.TabIndex = 3;
            this.chkAddFirewallException.Text = "Add firewall exception";
            this.chkAddFirewallException.UseVisualStyleBackColor = true;
            // 
            // ServerListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAddFirewallException);
            this.Controls.Add(this.chkAuditCentral);
            this.Controls.Add(this.txtCentralInstancePort);
            this.Controls.Add(this.lblCentralInstancePort);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblLocalSqlServerInstance);
            this.Controls.Add(this.cboSqlServerInstance);
            this.Name = "ServerListControl";
            this.Size = new System.Drawing.Size(594, 368);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Janus.Windows.EditControls.UIComboBox cboSqlServerInstance;
        private System.Windows.Forms.Label lblLocalSqlServerInstance;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblCentralInstancePort;
        private System.Windows.Forms.TextBox txtCentralInstancePort;
        private System.Windows.Forms.CheckBox chkAuditCentral;
        private System.Windows.Forms.CheckBox chkAddFirewallException;
        #endregion
    }
}
