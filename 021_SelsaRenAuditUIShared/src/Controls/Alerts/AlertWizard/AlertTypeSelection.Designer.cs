namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    partial class AlertTypeSelection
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
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem1 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem2 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraBars.Ribbon.GalleryItem galleryItem3 = new DevExpress.XtraBars.Ribbon.GalleryItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.gcMain = new DevExpress.XtraBars.Ribbon.GalleryControl();
            this.galleryControlClient1 = new DevExpress.XtraBars.Ribbon.GalleryControlClient();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            this.gcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcMain
            // 
            this.gcMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gcMain.Controls.Add(this.galleryControlClient1);
            this.gcMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcMain.DesignGalleryGroupIndex = 0;
            this.gcMain.DesignGalleryItemIndex = 0;
            this.gcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Options.UseFont = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.Options.UseTextOptions = true;
            this.gcMain.Gallery.Appearance.ItemDescriptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gcMain.Gallery.AutoSize = DevExpress.XtraBars.Ribbon.GallerySizeMode.Default;
            this.gcMain.Gallery.BackColor = System.Drawing.Color.Transparent;
            this.gcMain.Gallery.ColumnCount = 1;
            this.gcMain.Gallery.DistanceBetweenItems = 30;
            this.gcMain.Gallery.DistanceItemCaptionToDescription = 20;
            this.gcMain.Gallery.DistanceItemImageToText = 10;
            this.gcMain.Gallery.DrawImageBackground = false;
            this.gcMain.Gallery.FirstItemVertAlignment = DevExpress.XtraBars.Ribbon.Gallery.GalleryItemAlignment.Stretch;
            this.gcMain.Gallery.FixedImageSize = false;
            galleryItemGroup1.Caption = "Main";
            galleryItem1.Caption = "Auditing alert";
            galleryItem1.Description = "Create a new alert based on regular audited events";
            galleryItem1.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.dbTable_Filter_32;
            toolTipTitleItem1.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.dbTable_Filter_16;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.dbTable_Filter_16;
            toolTipTitleItem1.Text = "Auditing alert";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "\r\nCreates a new alert based on properties of the event that occured on the SQL server";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            galleryItem1.SuperTip = superToolTip1;
            galleryItem1.Value = SelectedAlertType.Data;
            galleryItem2.Caption = "Before-After alert";
            galleryItem2.Description = "Create a new alert based on before-after DML events";
            galleryItem2.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Before_After_32;
            toolTipTitleItem2.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Before_After_16;
            toolTipTitleItem2.Appearance.Options.UseImage = true;
            toolTipTitleItem2.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Before_After_16;
            toolTipTitleItem2.Text = "Before-After alert";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "\r\nCreates a new alert based on properties of the before-after event that occured on the SQL server";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            galleryItem2.SuperTip = superToolTip2;
            galleryItem2.Value = SelectedAlertType.BeforeAfterData;
            galleryItem3.Caption = "Custom script alert";
            galleryItem3.Description = "Create a new custom alert";
            galleryItem3.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Code_Snippet_32;
            toolTipTitleItem3.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Code_Snippet_16;
            toolTipTitleItem3.Appearance.Options.UseImage = true;
            toolTipTitleItem3.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Code_Snippet_16;
            toolTipTitleItem3.Text = "Custom script alert";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "\r\nCreates a new alert based on a return value of the custom SQL script executed on SQL server";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            galleryItem3.SuperTip = superToolTip3;
            galleryItem3.Value = SelectedAlertType.CustomSQL;
            galleryItemGroup1.Items.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItem[] {
            galleryItem1,
            galleryItem2,
            galleryItem3});
            this.gcMain.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1});
            this.gcMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.Default;
            this.gcMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Left;
            this.gcMain.Gallery.RowCount = 4;
            this.gcMain.Gallery.ShowGroupCaption = false;
            this.gcMain.Gallery.ShowItemText = true;
            this.gcMain.Gallery.ShowScrollBar = DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar.Auto;
            this.gcMain.Gallery.StretchItems = true;
            this.gcMain.Gallery.ItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.gcMain_Gallery_ItemClick);
            this.gcMain.Location = new System.Drawing.Point(0, 0);
            this.gcMain.Name = "gcMain";
            this.gcMain.Size = new System.Drawing.Size(785, 265);
            this.gcMain.TabIndex = 1;
            // 
            // galleryControlClient1
            // 
            this.galleryControlClient1.GalleryControl = this.gcMain;
            this.galleryControlClient1.Location = new System.Drawing.Point(1, 1);
            this.galleryControlClient1.Size = new System.Drawing.Size(783, 354);
            // 
            // AlertTypeSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcMain);
            this.Name = "AlertTypeSelection";
            this.Size = new System.Drawing.Size(785, 265);
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            this.gcMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.GalleryControl gcMain;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
    }
}
