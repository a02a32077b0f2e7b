namespace SelsaRen.DiffEngine.UI.Controls
{
    partial class StructSyncOwnersOptions
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer

        private void InitializeComponent()
        {
            this.gbxIncludeOwners = new DevExpress.XtraEditors.GroupControl();
            this.axInfoTipManageOwners = new InfoTipControl();
            this.gbxManageOwners = new DevExpress.XtraEditors.GroupControl();
            this.gbxExclude = new DevExpress.XtraEditors.GroupControl();
            this.rbtExcludeIfDifferentFromConnected = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExcludeAlways = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExcludeIfDifferentFromDbo = new DevExpress.XtraEditors.CheckEdit();
            this.rbtInclude = new DevExpress.XtraEditors.CheckEdit();
            this.rbtExclude = new DevExpress.XtraEditors.CheckEdit();
            this.chkManageOwners = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxIncludeOwners)).BeginInit();
            this.gbxIncludeOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxManageOwners)).BeginInit();
            this.gbxManageOwners.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxExclude)).BeginInit();
            this.gbxExclude.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromConnected.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeAlways.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromDbo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtInclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExclude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManageOwners.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxIncludeOwners
            // 
            this.gbxIncludeOwners.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxIncludeOwners.Appearance.Options.UseBackColor = true;
            this.gbxIncludeOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxIncludeOwners.Controls.Add(this.axInfoTipManageOwners);
            this.gbxIncludeOwners.Controls.Add(this.gbxManageOwners);
            this.gbxIncludeOwners.Controls.Add(this.chkManageOwners);
            this.gbxIncludeOwners.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxIncludeOwners.Location = new System.Drawing.Point(0, 0);
            this.gbxIncludeOwners.Margin = new System.Windows.Forms.Padding(4);
            this.gbxIncludeOwners.Name = "gbxIncludeOwners";
            this.gbxIncludeOwners.Size = new System.Drawing.Size(632, 235);
            this.gbxIncludeOwners.TabIndex = 0;
            // 
            // axInfoTipManageOwners
            // 
            this.axInfoTipManageOwners.Cursor = System.Windows.Forms.Cursors.Default;
            this.axInfoTipManageOwners.Location = new System.Drawing.Point(150, 3);
            this.axInfoTipManageOwners.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.axInfoTipManageOwners.Name = "axInfoTipManageOwners";
            this.axInfoTipManageOwners.Size = new System.Drawing.Size(27, 27);
            this.axInfoTipManageOwners.TabIndex = 2;
            this.axInfoTipManageOwners.TabStop = false;
            this.axInfoTipManageOwners.TooltipText = null;
            this.axInfoTipManageOwners.TooltipTitle = null;
            this.axInfoTipManageOwners.Click += new System.EventHandler(this.axInfoTip1_Click);
            // 
            // gbxManageOwners
            // 
            this.gbxManageOwners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxManageOwners.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxManageOwners.Controls.Add(this.gbxExclude);
            this.gbxManageOwners.Controls.Add(this.rbtInclude);
            this.gbxManageOwners.Controls.Add(this.rbtExclude);
            this.gbxManageOwners.Location = new System.Drawing.Point(30, 28);
            this.gbxManageOwners.Margin = new System.Windows.Forms.Padding(4);
            this.gbxManageOwners.Name = "gbxManageOwners";
            this.gbxManageOwners.Size = new System.Drawing.Size(566, 174);
            this.gbxManageOwners.TabIndex = 3;
            // 
            // gbxExclude
            // 
            this.gbxExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxExclude.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxExclude.Controls.Add(this.rbtExcludeIfDifferentFromConnected);
            this.gbxExclude.Controls.Add(this.rbtExcludeAlways);
            this.gbxExclude.Controls.Add(this.rbtExcludeIfDifferentFromDbo);
            this.gbxExclude.Location = new System.Drawing.Point(30, 39);
            this.gbxExclude.Margin = new System.Windows.Forms.Padding(4);
            this.gbxExclude.Name = "gbxExclude";
            this.gbxExclude.Size = new System.Drawing.Size(536, 100);
            this.gbxExclude.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromConnected
            // 
            this.rbtExcludeIfDifferentFromConnected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeIfDifferentFromConnected.Location = new System.Drawing.Point(0, 36);
            this.rbtExcludeIfDifferentFromConnected.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeIfDifferentFromConnected.Name = "rbtExcludeIfDifferentFromConnected";
            this.rbtExcludeIfDifferentFromConnected.Properties.AutoWidth = true;
            this.rbtExcludeIfDifferentFromConnected.Properties.Caption = "Only if different from the connected user";
            this.rbtExcludeIfDifferentFromConnected.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeIfDifferentFromConnected.Properties.RadioGroupIndex = 1;
            this.rbtExcludeIfDifferentFromConnected.Size = new System.Drawing.Size(312, 25);
            this.rbtExcludeIfDifferentFromConnected.TabIndex = 3;
            this.rbtExcludeIfDifferentFromConnected.TabStop = false;
            // 
            // rbtExcludeAlways
            // 
            this.rbtExcludeAlways.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeAlways.EditValue = true;
            this.rbtExcludeAlways.Location = new System.Drawing.Point(0, 2);
            this.rbtExcludeAlways.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeAlways.Name = "rbtExcludeAlways";
            this.rbtExcludeAlways.Properties.AutoWidth = true;
            this.rbtExcludeAlways.Properties.Caption = "Always";
            this.rbtExcludeAlways.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeAlways.Properties.RadioGroupIndex = 1;
            this.rbtExcludeAlways.Size = new System.Drawing.Size(74, 25);
            this.rbtExcludeAlways.TabIndex = 2;
            // 
            // rbtExcludeIfDifferentFromDbo
            // 
            this.rbtExcludeIfDifferentFromDbo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExcludeIfDifferentFromDbo.Location = new System.Drawing.Point(0, 70);
            this.rbtExcludeIfDifferentFromDbo.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExcludeIfDifferentFromDbo.Name = "rbtExcludeIfDifferentFromDbo";
            this.rbtExcludeIfDifferentFromDbo.Properties.AutoWidth = true;
            this.rbtExcludeIfDifferentFromDbo.Properties.Caption = "Only if different from the database owner";
            this.rbtExcludeIfDifferentFromDbo.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExcludeIfDifferentFromDbo.Properties.RadioGroupIndex = 1;
            this.rbtExcludeIfDifferentFromDbo.Size = new System.Drawing.Size(317, 25);
            this.rbtExcludeIfDifferentFromDbo.TabIndex = 4;
            this.rbtExcludeIfDifferentFromDbo.TabStop = false;
            // 
            // rbtInclude
            // 
            this.rbtInclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtInclude.Location = new System.Drawing.Point(0, 144);
            this.rbtInclude.Margin = new System.Windows.Forms.Padding(4);
            this.rbtInclude.Name = "rbtInclude";
            this.rbtInclude.Properties.AutoWidth = true;
            this.rbtInclude.Properties.Caption = "Include owners";
            this.rbtInclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtInclude.Properties.RadioGroupIndex = 0;
            this.rbtInclude.Size = new System.Drawing.Size(132, 25);
            this.rbtInclude.TabIndex = 1;
            this.rbtInclude.TabStop = false;
            this.rbtInclude.CheckedChanged += new System.EventHandler(this.rbtIncludeExclude_CheckedChanged);
            // 
            // rbtExclude
            // 
            this.rbtExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtExclude.EditValue = true;
            this.rbtExclude.Location = new System.Drawing.Point(0, 6);
            this.rbtExclude.Margin = new System.Windows.Forms.Padding(4);
            this.rbtExclude.Name = "rbtExclude";
            this.rbtExclude.Properties.AutoWidth = true;
            this.rbtExclude.Properties.Caption = "Exclude owners";
            this.rbtExclude.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtExclude.Properties.RadioGroupIndex = 0;
            this.rbtExclude.Size = new System.Drawing.Size(134, 25);
            this.rbtExclude.TabIndex = 1;
            this.rbtExclude.CheckedChanged += new System.EventHandler(this.rbtIncludeExclude_CheckedChanged);
            // 
            // chkManageOwners
            // 
            this.chkManageOwners.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkManageOwners.Location = new System.Drawing.Point(0, 0);
            this.chkManageOwners.Margin = new System.Windows.Forms.Padding(4);
            this.chkManageOwners.Name = "chkManageOwners";
            this.chkManageOwners.Properties.AutoWidth = true;
            this.chkManageOwners.Properties.Caption = "Manage owners";
            this.chkManageOwners.Size = new System.Drawing.Size(134, 25);
            this.chkManageOwners.TabIndex = 0;
            this.chkManageOwners.CheckedChanged += new System.EventHandler(this.chkManageOwners_CheckedChanged);
            // 
            // StructSyncOwnersOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbxIncludeOwners);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "AxStructSyncOwnersOptions";
            this.Size = new System.Drawing.Size(632, 235);
            ((System.ComponentModel.ISupportInitialize)(this.gbxIncludeOwners)).EndInit();
            this.gbxIncludeOwners.ResumeLayout(false);
            this.gbxIncludeOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxManageOwners)).EndInit();
            this.gbxManageOwners.ResumeLayout(false);
            this.gbxManageOwners.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxExclude)).EndInit();
            this.gbxExclude.ResumeLayout(false);
            this.gbxExclude.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromConnected.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeAlways.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExcludeIfDifferentFromDbo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtInclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtExclude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkManageOwners.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl gbxIncludeOwners;
        private DevExpress.XtraEditors.GroupControl gbxManageOwners;
        private DevExpress.XtraEditors.GroupControl gbxExclude;
        private DevExpress.XtraEditors.CheckEdit rbtExclude;
        private DevExpress.XtraEditors.CheckEdit chkManageOwners;
        private DevExpress.XtraEditors.CheckEdit rbtInclude;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeAlways;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeIfDifferentFromConnected;
        private DevExpress.XtraEditors.CheckEdit rbtExcludeIfDifferentFromDbo;
        private InfoTipControl axInfoTipManageOwners;
    }
}
