using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
namespace SelsaRen.Activation.UI
{
    partial class ActivationNoticeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GalleryControl gcMain;
        private GalleryControlClient galleryControlClient1;
        private DevExpress.XtraEditors.HyperlinkLabelControl lblHelp;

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
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationNoticeForm));
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem3 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem4 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem5 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            this.gcMain = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            this.lblHelp = new DevExpress.XtraEditors.HyperlinkLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            this.gcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gcMain.Controls.Add(this.galleryControlClient1);
            this.gcMain.DesignGalleryGroupIndex = 0;
            this.gcMain.DesignGalleryItemIndex = 0;
            // 
            // 
            // 
            this.gcMain.Gallery.AllowFilter = false;
            this.gcMain.Gallery.Appearance.GroupCaption.BackColor = System.Drawing.Color.Transparent;
            this.gcMain.Gallery.Appearance.GroupCaption.FontSizeDelta = 3;
            this.gcMain.Gallery.Appearance.GroupCaption.Options.UseBackColor = true;
            this.gcMain.Gallery.Appearance.GroupCaption.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.FontSizeDelta = 3;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.FontSizeDelta = 3;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.FontSizeDelta = 3;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Default;
            this.gcMain.Gallery.BackColor = System.Drawing.Color.Transparent;
            this.gcMain.Gallery.ColumnCount = 1;
            this.gcMain.Gallery.DistanceBetweenItems = 10;
            this.gcMain.Gallery.DistanceItemImageToText = 10;
            this.gcMain.Gallery.DrawImageBackground = false;
            this.gcMain.Gallery.FixedImageSize = false;
            galleryItemGroup1.Caption = "Main";
            galleryItem1.Caption = "Community mode";
            galleryItem1.Image = ((System.Drawing.Image)(resources.GetObject("galleryItem1.Image")));
            galleryItem1.Value = 0;
            galleryItem2.Caption = "Evaluate";
            galleryItem2.Image = ((System.Drawing.Image)(resources.GetObject("galleryItem2.Image")));
            galleryItem2.Value = 1;
            galleryItem3.Caption = "Activate";
            galleryItem3.Image = ((System.Drawing.Image)(resources.GetObject("galleryItem3.Image")));
            galleryItem3.Value = 2;
            galleryItem4.Caption = "Purchase";
            galleryItem4.Image = ((System.Drawing.Image)(resources.GetObject("galleryItem4.Image")));
            galleryItem4.Value = 3;
            galleryItem5.Enabled = false;
            galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3,
            galleryItem4,
            galleryItem5});
            this.gcMain.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.gcMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.TopCenter;
            this.gcMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
            this.gcMain.Gallery.RowCount = 5;
            this.gcMain.Gallery.ShowItemText = true;
            this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Hide;
            this.gcMain.Gallery.StretchItems = true;
            this.gcMain.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.galleryControl1_Gallery_ItemClick);
            this.gcMain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.gcMain.Location = new System.Drawing.Point(0, 0);
            this.gcMain.Name = "gcMain";
            this.gcMain.Padding = new System.Windows.Forms.Padding(40, 20, 40, 0);
            this.gcMain.Size = new System.Drawing.Size(280, 310);
            this.gcMain.TabIndex = 6;
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.gcMain;
            this.galleryControlClient1.Location = new System.Drawing.Point(40, 20);
            this.galleryControlClient1.Size = new System.Drawing.Size(200, 290);
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblHelp.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lblHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblHelp.Location = new System.Drawing.Point(0, 308);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Padding = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.lblHelp.Size = new System.Drawing.Size(284, 33);
            this.lblHelp.TabIndex = 8;
            this.lblHelp.TabStop = true;
            this.lblHelp.Text = "Have a question? <href=\"mailto:\" + SERVICE_EMAIL>Contact us</href>";
            this.lblHelp.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblHelp_HyperlinkClick);
            // 
            // ActivationNoticeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(284, 341);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.gcMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 39);
            this.Name = "ActivationNoticeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Evaluation Notice";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActivationNoticeForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            this.gcMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
