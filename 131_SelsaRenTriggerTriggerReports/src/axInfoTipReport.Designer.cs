namespace SelsaRen.Trigger.TriggerReports
{
    partial class axInfoTipReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbInfoTip = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pbInfoTip
            // 
            this.pbInfoTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbInfoTip.EditValue = global::SelsaRen.Trigger.TriggerReports.Properties.Resources.ToolTip;
            this.pbInfoTip.Location = new System.Drawing.Point(0, 0);
            this.pbInfoTip.Name = "pbInfoTip";
            this.pbInfoTip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbInfoTip.Properties.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.pbInfoTip.Properties.Appearance.Options.UseBackColor = true;
            this.pbInfoTip.Properties.Appearance.Options.UseForeColor = true;
            this.pbInfoTip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoTip.Properties.PictureAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.pbInfoTip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbInfoTip.Size = new System.Drawing.Size(16, 16);
            this.pbInfoTip.TabIndex = 0;
            // 
            // axInfoTipReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pbInfoTip);
            this.Name = "axInfoTipReport";
            this.Size = new System.Drawing.Size(16, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PictureEdit pbInfoTip;
    }
}
