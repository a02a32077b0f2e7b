using System.Windows.Forms;
using SelsaRen.Common.Metro;
using Janus.Windows.UI;

namespace SelsaRen.Common.UpdaterService.UI
{
    partial class UpdaterOptionsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkCheckForUpdatesAtStartup = new Janus.Windows.EditControls.UICheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblUpdaterOptions = new System.Windows.Forms.Label();
            this.lblProxyOptions = new System.Windows.Forms.Label();
            this.txtPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtUserId = new Janus.Windows.GridEX.EditControls.EditBox();
            this.proxyPwdLabel = new System.Windows.Forms.Label();
            this.localIdLabel = new System.Windows.Forms.Label();
            this.proxyLabel = new System.Windows.Forms.Label();
            this.txtProxy = new Janus.Windows.GridEX.EditControls.EditBox();
            this.domainLabel = new System.Windows.Forms.Label();
            this.txtDomain = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkUseDefault = new Janus.Windows.EditControls.UICheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 303); 
            this.usrBottomBar.Size = new System.Drawing.Size(410, 39);
            // 
            // chkCheckForUpdatesAtStartup
            // 
            this.tlpMain.SetColumnSpan(this.chkCheckForUpdatesAtStartup, 2);
            this.chkCheckForUpdatesAtStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkCheckForUpdatesAtStartup.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkCheckForUpdatesAtStartup.Location = new System.Drawing.Point(23, 30);
            this.chkCheckForUpdatesAtStartup.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkCheckForUpdatesAtStartup.Name = "chkCheckForUpdatesAtStartup";
            this.chkCheckForUpdatesAtStartup.ShowFocusRectangle = false;
            this.chkCheckForUpdatesAtStartup.Size = new System.Drawing.Size(374, 20);
            this.chkCheckForUpdatesAtStartup.TabIndex = 2;
            this.chkCheckForUpdatesAtStartup.Text = "Automatically check for updates on application startup";
            this.chkCheckForUpdatesAtStartup.UseThemes = false;
            this.chkCheckForUpdatesAtStartup.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOK.Location = new System.Drawing.Point(231, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&Save"; 
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(312, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // lblUpdaterOptions
            // 
            this.lblUpdaterOptions.AutoSize = true;
            this.lblUpdaterOptions.BackColor = System.Drawing.Color.Transparent; 
            this.tlpMain.SetColumnSpan(this.lblUpdaterOptions, 2);
            this.lblUpdaterOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUpdaterOptions.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdaterOptions.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblUpdaterOptions.Location = new System.Drawing.Point(13, 3);
            this.lblUpdaterOptions.Margin = new System.Windows.Forms.Padding(3);
            this.lblUpdaterOptions.Name = "lblUpdaterOptions";
            this.lblUpdaterOptions.Size = new System.Drawing.Size(384, 21);
            this.lblUpdaterOptions.TabIndex = 0;
            this.lblUpdaterOptions.Text = "Updater options";
            // 
            // lblProxyOptions
            // 
            this.lblProxyOptions.AutoSize = true;
            this.lblProxyOptions.BackColor = System.Drawing.Color.Transparent; 
            this.tlpMain.SetColumnSpan(this.lblProxyOptions, 2);
            this.lblProxyOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProxyOptions.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProxyOptions.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblProxyOptions.Location = new System.Drawing.Point(13, 76);
            this.lblProxyOptions.Margin = new System.Windows.Forms.Padding(3, 23, 3, 3);
            this.lblProxyOptions.Name = "lblProxyOptions";
            this.lblProxyOptions.Size = new System.Drawing.Size(384, 21); 
            this.lblProxyOptions.TabIndex = 10;
            this.lblProxyOptions.Text = "Proxy options"; 
            // 
            // txtPassword
            // 
            this.txtPassword.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtPassword.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtPassword.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPassword.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtPassword.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtPassword.Location = new System.Drawing.Point(90, 185);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(307, 22);
            this.txtPassword.TabIndex = 6;
            // 
            // txtUserId
            // 
            this.txtUserId.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtUserId.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtUserId.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtUserId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtUserId.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtUserId.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtUserId.Location = new System.Drawing.Point(90, 157);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(307, 22);
            this.txtUserId.TabIndex = 4;
            // 
            // proxyPwdLabel
            // 
            this.proxyPwdLabel.AutoSize = true;
            this.proxyPwdLabel.BackColor = System.Drawing.Color.Transparent;
            this.proxyPwdLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proxyPwdLabel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.proxyPwdLabel.Location = new System.Drawing.Point(23, 185);
            this.proxyPwdLabel.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.proxyPwdLabel.Name = "proxyPwdLabel";
            this.proxyPwdLabel.Size = new System.Drawing.Size(61, 22);
            this.proxyPwdLabel.TabIndex = 5;
            this.proxyPwdLabel.Text = "Password:";
            this.proxyPwdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // localIdLabel
            // 
            this.localIdLabel.AutoSize = true;
            this.localIdLabel.BackColor = System.Drawing.Color.Transparent;
            this.localIdLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.localIdLabel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.localIdLabel.Location = new System.Drawing.Point(23, 157);
            this.localIdLabel.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.localIdLabel.Name = "localIdLabel";
            this.localIdLabel.Size = new System.Drawing.Size(61, 22);
            this.localIdLabel.TabIndex = 3;
            this.localIdLabel.Text = "Username:";
            this.localIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // proxyLabel
            //             
            this.proxyLabel.AutoSize = true;
            this.proxyLabel.BackColor = System.Drawing.Color.Transparent;
            this.proxyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proxyLabel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.proxyLabel.Location = new System.Drawing.Point(23, 103);
            this.proxyLabel.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.proxyLabel.Name = "proxyLabel";
            this.proxyLabel.Size = new System.Drawing.Size(61, 22);
            this.proxyLabel.TabIndex = 0;
            this.proxyLabel.Text = "Proxy:";
            this.proxyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProxy
            // 
            this.txtProxy.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtProxy.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtProxy.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtProxy.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtProxy.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtProxy.Location = new System.Drawing.Point(90, 103);
            this.txtProxy.Name = "txtProxy";
            this.txtProxy.Size = new System.Drawing.Size(307, 22);
            this.txtProxy.TabIndex = 1;
            // 
            // domainLabel
            //             
            this.domainLabel.AutoSize = true;
            this.domainLabel.BackColor = System.Drawing.Color.Transparent;
            this.domainLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.domainLabel.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.domainLabel.Location = new System.Drawing.Point(23, 213);
            this.domainLabel.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new System.Drawing.Size(61, 22);
            this.domainLabel.TabIndex = 7;
            this.domainLabel.Text = "Domain:";
            this.domainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft; 
            // 
            // txtDomain
            // 
            this.txtDomain.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtDomain.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtDomain.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDomain.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtDomain.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtDomain.Location = new System.Drawing.Point(90, 213);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(307, 22);
            this.txtDomain.TabIndex = 8; 
            // 
            // chkUseDefault
            // 
            this.tlpMain.SetColumnSpan(this.chkUseDefault, 2);
            this.chkUseDefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkUseDefault.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkUseDefault.Location = new System.Drawing.Point(23, 131);
            this.chkUseDefault.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.chkUseDefault.Name = "chkUseDefault";
            this.chkUseDefault.ShowFocusRectangle = false;
            this.chkUseDefault.Size = new System.Drawing.Size(374, 20);
            this.chkUseDefault.TabIndex = 2;
            this.chkUseDefault.Text = "Default credentials";
            this.chkUseDefault.UseThemes = false;
            this.chkUseDefault.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkUseDefault.CheckedChanged += new System.EventHandler(this.chkUseDefault_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(390, 29);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.txtDomain, 1, 8);
            this.tlpMain.Controls.Add(this.domainLabel, 0, 8);
            this.tlpMain.Controls.Add(this.proxyPwdLabel, 0, 7);
            this.tlpMain.Controls.Add(this.txtPassword, 1, 7);
            this.tlpMain.Controls.Add(this.lblProxyOptions, 0, 3);
            this.tlpMain.Controls.Add(this.txtUserId, 1, 6);
            this.tlpMain.Controls.Add(this.lblUpdaterOptions, 0, 0);
            this.tlpMain.Controls.Add(this.chkCheckForUpdatesAtStartup, 0, 1);
            this.tlpMain.Controls.Add(this.localIdLabel, 0, 6);
            this.tlpMain.Controls.Add(this.txtProxy, 1, 4);
            this.tlpMain.Controls.Add(this.proxyLabel, 0, 4);
            this.tlpMain.Controls.Add(this.chkUseDefault, 0, 5);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(1, 48);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.tlpMain.RowCount = 10;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(410, 255);
            this.tlpMain.TabIndex = 3;
            // 
            // UpdaterOptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(412, 343);
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdaterOptionsForm";
            this.Text = "Options";
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion 

        private Janus.Windows.EditControls.UICheckBox chkCheckForUpdatesAtStartup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Janus.Windows.GridEX.EditControls.EditBox txtPassword;
        private Janus.Windows.GridEX.EditControls.EditBox txtUserId;
        private System.Windows.Forms.Label proxyPwdLabel;
        private System.Windows.Forms.Label localIdLabel;
        private System.Windows.Forms.Label proxyLabel;
        private Janus.Windows.GridEX.EditControls.EditBox txtProxy;
        private System.Windows.Forms.Label domainLabel;
        private Janus.Windows.GridEX.EditControls.EditBox txtDomain;
        private Janus.Windows.EditControls.UICheckBox chkUseDefault;
        private Label lblUpdaterOptions;
        private Label lblProxyOptions;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tlpMain;
    }
}
