namespace SelsaRen.Common.UpdaterService.UI
{
    partial class AutoUpdateWizard
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnOptions = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.chkCheckForUpdatesAtStartup = new Janus.Windows.EditControls.UICheckBox();
            this.usrBottomBar.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 219);
            this.usrBottomBar.Size = new System.Drawing.Size(467, 61);
            // 
            // btnOptions
            // 
            this.btnOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOptions.BackColor = System.Drawing.Color.White;
            this.btnOptions.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOptions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOptions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOptions.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOptions.Location = new System.Drawing.Point(3, 23);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(75, 25);
            this.btnOptions.TabIndex = 1;
            this.btnOptions.Text = "Options";
            this.btnOptions.UseVisualStyleBackColor = false;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.White;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnNext.Location = new System.Drawing.Point(288, 23);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 25);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Upgrade";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(369, 23);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.ColumnCount = 5;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnOptions, 0, 1);
            this.tlpButtons.Controls.Add(this.btnNext, 3, 1);
            this.tlpButtons.Controls.Add(this.btnCancel, 4, 1);
            this.tlpButtons.Controls.Add(this.chkCheckForUpdatesAtStartup, 0, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(447, 51);
            this.tlpButtons.TabIndex = 0;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(1, 1);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(15, 5, 15, 5);
            this.pnlMain.Size = new System.Drawing.Size(467, 279);
            this.pnlMain.TabIndex = 3;
            // 
            // chkCheckForUpdatesAtStartup
            // 
            this.chkCheckForUpdatesAtStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkCheckForUpdatesAtStartup.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkCheckForUpdatesAtStartup.Location = new System.Drawing.Point(3, 3);
            this.chkCheckForUpdatesAtStartup.Name = "chkCheckForUpdatesAtStartup";
            this.chkCheckForUpdatesAtStartup.ShowFocusRectangle = false;
            this.chkCheckForUpdatesAtStartup.Size = new System.Drawing.Size(374, 14);
            this.chkCheckForUpdatesAtStartup.TabIndex = 5;
            this.chkCheckForUpdatesAtStartup.Text = "Automatically check for updates on application startup";
            this.chkCheckForUpdatesAtStartup.UseThemes = false;
            this.chkCheckForUpdatesAtStartup.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.chkCheckForUpdatesAtStartup.CheckedChanged += new System.EventHandler(this.chkCheckForUpdatesAtStartup_CheckedChanged);
            // 
            // AutoUpdateWizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(469, 281);
            this.Controls.Add(this.pnlMain);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoUpdateWizard";
            this.Text = "SelsaRen automatic update service";
            this.Resize += new System.EventHandler(this.AutoUpdateWizard_Resize);
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Panel pnlMain;
        private Janus.Windows.EditControls.UICheckBox chkCheckForUpdatesAtStartup;
    }
}
