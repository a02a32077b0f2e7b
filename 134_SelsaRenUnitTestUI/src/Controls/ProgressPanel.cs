/*
 * A DevExpress user control that shows progress either as a skin busy image or as a progress bar.
 * Setting Mode immediately shows one of the two and resizes the panel to fit it. CenterParent uses
 * the panel's current size, so call it after setting Mode.
 */
namespace SelsaRen.UnitTest.UI.Controls
{
    using DevExpress.Skins;
    using DevExpress.XtraEditors;
    using System;
    using System.Windows.Forms;
    using SelsaRen.UnitTest.UI.Properties;

    public class ProgressPanel : XtraUserControl
    {
        private ProgressMode m_mode;
        private System.ComponentModel.IContainer components;
        private LabelControl lblMessage;
        private PictureEdit pbInfinite;
        private ProgressBarControl uiProgressBar;

        public ProgressPanel()
        {
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates pbInfinite. It replaces the
            // designer's resource image with the active skin's "LoadingBig" image.
            SetProgressImage();
        }

        private void SetProgressImage()
        {
            ISkinProvider provider = DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel;
            SkinElement element = CommonSkins.GetSkin(provider)["LoadingBig"];
            pbInfinite.EditValue = element.Image.Image;
        }

        public ProgressMode Mode
        {
            get
            {
                return this.m_mode;
            }
            set
            {
                this.m_mode = value;
                this.UpdatePanel();
            }
        }

        public void CenterParent()
        {
            if (Parent == null)
                return;

            // Integer division centres the panel; for example, a parent 800 wide and a panel 356
            // wide give Left 222.
            Left = (Parent.Width - Width) / 2;
            Top = (Parent.Height - Height) / 2;
        }

        private void UpdatePanel()
        {
            // Any other mode value leaves visibility and size unchanged.
            switch (this.m_mode)
            {
                case ProgressMode.Infinite:
                    this.pbInfinite.Visible = true;
                    this.uiProgressBar.Visible = false;
                    this.pbInfinite.Left = 0;
                    this.pbInfinite.Top = 0;
                    // The panel shrinks to the picture's size, so the label and bar fall outside
                    // the visible area.
                    this.Width = this.pbInfinite.Width;
                    this.Height = this.pbInfinite.Height;
                    break;

                case ProgressMode.Percent:
                    this.pbInfinite.Visible = false;
                    this.uiProgressBar.Visible = true;
                    // The bar is anchored to the bottom, so shrinking the height from 106 to 51
                    // keeps its 12-pixel bottom gap and moves its top from 71 to 16.
                    this.Width = 356;
                    this.Height = 51;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.pbInfinite = new DevExpress.XtraEditors.PictureEdit();
            this.uiProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfinite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiProgressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(-6, 52);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 13);
            this.lblMessage.TabIndex = 0;
            // 
            // pbInfinite
            // 
            this.pbInfinite.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbInfinite.EditValue = global::SelsaRen.UnitTest.UI.Properties.Resources.Progress;
            this.pbInfinite.Location = new System.Drawing.Point(19, 31);
            this.pbInfinite.Name = "pbInfinite";
            this.pbInfinite.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbInfinite.Properties.Appearance.Options.UseBackColor = true;
            this.pbInfinite.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfinite.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbInfinite.Properties.ZoomAccelerationFactor = 1D;
            this.pbInfinite.Size = new System.Drawing.Size(35, 34);
            this.pbInfinite.TabIndex = 1;
            // 
            // uiProgressBar
            // 
            this.uiProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiProgressBar.Location = new System.Drawing.Point(19, 71);
            this.uiProgressBar.Name = "uiProgressBar";
            this.uiProgressBar.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.uiProgressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.uiProgressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.uiProgressBar.Size = new System.Drawing.Size(319, 23);
            this.uiProgressBar.TabIndex = 2;
            // 
            // ProgressPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiProgressBar);
            this.Controls.Add(this.pbInfinite);
            this.Controls.Add(this.lblMessage);
            this.Name = "ProgressPanel";
            this.Size = new System.Drawing.Size(356, 106);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfinite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiProgressBar.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
