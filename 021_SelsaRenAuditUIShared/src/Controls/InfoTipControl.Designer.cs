namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Control assigns description for other controls
    /// </summary>
    partial class InfoTipControl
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
            this.pictureToolTip = new DevExpress.XtraEditors.PictureEdit();
            this.infoToolTip = new DevExpress.Utils.ToolTipController();
            ((System.ComponentModel.ISupportInitialize)(this.pictureToolTip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureToolTip
            // 
            this.pictureToolTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureToolTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureToolTip.EditValue = global::SelsaRen.Audit.UI.Shared.Properties.Resources.InfoTip_16;
            this.pictureToolTip.Location = new System.Drawing.Point(0, 0);
            this.pictureToolTip.Name = "pictureToolTip";
            this.pictureToolTip.Properties.AllowFocused = false;
            this.pictureToolTip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureToolTip.Properties.Appearance.Options.UseBackColor = true;
            this.pictureToolTip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureToolTip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureToolTip.Properties.ShowMenu = false;
            this.pictureToolTip.Properties.ZoomAccelerationFactor = 1D;
            this.pictureToolTip.Size = new System.Drawing.Size(16, 16);
            this.pictureToolTip.TabIndex = 0;
            // 
            // InfoTipControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseBorderColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureToolTip);
            this.Name = "InfoTipControl";
            this.Size = new System.Drawing.Size(16, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pictureToolTip.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit pictureToolTip;
        private DevExpress.Utils.ToolTipController infoToolTip;
    }
}
