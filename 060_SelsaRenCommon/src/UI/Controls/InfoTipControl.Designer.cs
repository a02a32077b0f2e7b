namespace SelsaRen.Common.UI.Controls
{
    partial class InfoTipControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PictureEdit pictureToolTip;
        private DevExpress.Utils.ToolTipController infoToolTip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureToolTip = new DevExpress.XtraEditors.PictureEdit();
            this.infoToolTip = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureToolTip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureToolTip
            // 
            this.pictureToolTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureToolTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureToolTip.Location = new System.Drawing.Point(0, 0);
            this.pictureToolTip.Name = "pictureToolTip";
            this.pictureToolTip.Properties.AllowFocused = false;
            this.pictureToolTip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureToolTip.Properties.Appearance.Options.UseBackColor = true;
            this.pictureToolTip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureToolTip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureToolTip.Properties.ShowMenu = false;
            this.pictureToolTip.Size = new System.Drawing.Size(16, 16);
            this.pictureToolTip.TabIndex = 0;
            this.pictureToolTip.ToolTipController = this.infoToolTip;
            // 
            // infoToolTip
            // 
            this.infoToolTip.AutoPopDelay = 5000;
            // 
            // InfoTipControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseBorderColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pictureToolTip);
            this.Name = "InfoTipControl";
            this.Size = new System.Drawing.Size(16, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pictureToolTip.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
