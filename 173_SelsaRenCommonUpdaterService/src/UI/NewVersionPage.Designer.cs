using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using Resources = SelsaRen.Common.UpdaterService.Properties.Resources;
using GuiStrings = SelsaRen.Common.UpdaterService.Properties.GuiStrings;

namespace SelsaRen.Common.UpdaterService.UI
{
    partial class NewVersionPage
    {
        private readonly ManifestDetails m_manifest;
        private readonly bool m_isMajorUpdate;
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
            this.mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.lblFreeUpgrade = new DevExpress.XtraEditors.LabelControl();
            this.lblReleaseNotes = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblWarning = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.pbxWarning = new DevExpress.XtraEditors.PictureEdit();
            this.pbxHeader = new DevExpress.XtraEditors.PictureEdit();
            this.mainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.pbxWarningControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutEligibility = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblCurrentVersionLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.pbxLblNewVersionLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblNewVersionLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutFreeUpgrade = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).BeginInit();
            this.mainLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWarningControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEligibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCurrentVersionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLblNewVersionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNewVersionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFreeUpgrade)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainLayoutControl
            // 
            this.mainLayoutControl.AllowCustomization = false;
            this.mainLayoutControl.Controls.Add(this.lblFreeUpgrade);
            this.mainLayoutControl.Controls.Add(this.lblReleaseNotes);
            this.mainLayoutControl.Controls.Add(this.lblWarning);
            this.mainLayoutControl.Controls.Add(this.pbxWarning);
            this.mainLayoutControl.Controls.Add(this.pbxHeader);
            this.mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutControl.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayoutControl.Name = "mainLayoutControl";
            this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(851, 52, 501, 545);
            this.mainLayoutControl.Root = this.mainLayoutControlGroup;
            this.mainLayoutControl.Size = new System.Drawing.Size(480, 242);
            this.mainLayoutControl.TabIndex = 0;
            this.mainLayoutControl.Text = "layoutControl1";
            // 
            // lblFreeUpgrade
            // 
            this.lblFreeUpgrade.Location = new System.Drawing.Point(40, 170);
            this.lblFreeUpgrade.Name = "lblFreeUpgrade";
            this.lblFreeUpgrade.Size = new System.Drawing.Size(438, 13);
            this.lblFreeUpgrade.StyleController = this.mainLayoutControl;
            this.lblFreeUpgrade.TabIndex = 8;
            this.lblFreeUpgrade.Text = "labelControl1";
            // 
            // lblReleaseNotes
            // 
            this.lblReleaseNotes.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblReleaseNotes.Location = new System.Drawing.Point(40, 63);
            this.lblReleaseNotes.Name = "lblReleaseNotes";
            this.lblReleaseNotes.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblReleaseNotes.Size = new System.Drawing.Size(71, 34);
            this.lblReleaseNotes.StyleController = this.mainLayoutControl;
            this.lblReleaseNotes.TabIndex = 7;
            this.lblReleaseNotes.Text = "Release Notes"; 
            this.lblReleaseNotes.HyperlinkClick += new HyperlinkClickEventHandler(lbl_HyperlinkClick);
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblWarning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblWarning.Location = new System.Drawing.Point(40, 138);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(83, 13);
            this.lblWarning.StyleController = this.mainLayoutControl;
            this.lblWarning.TabIndex = 6;
            this.lblWarning.Text = "Version Info here";
            this.lblWarning.HyperlinkClick += new HyperlinkClickEventHandler(lbl_HyperlinkClick);
            // 
            // pbxWarning
            // 
            this.pbxWarning.EditValue = global::SelsaRen.Common.UpdaterService.Properties.Resources.Warning_medium;
            this.pbxWarning.Location = new System.Drawing.Point(2, 138);
            this.pbxWarning.Name = "pbxWarning";
            this.pbxWarning.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbxWarning.Properties.Appearance.Options.UseBackColor = true;
            this.pbxWarning.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbxWarning.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbxWarning.Size = new System.Drawing.Size(34, 28);
            this.pbxWarning.StyleController = this.mainLayoutControl;
            this.pbxWarning.TabIndex = 5;
            // 
            // pbxHeader
            // 
            this.pbxHeader.EditValue = global::SelsaRen.Common.UpdaterService.Properties.Resources.Information_medium;
            this.pbxHeader.Location = new System.Drawing.Point(2, 25);
            this.pbxHeader.Name = "pbxHeader";
            this.pbxHeader.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbxHeader.Properties.Appearance.Options.UseBackColor = true;
            this.pbxHeader.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbxHeader.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbxHeader.Size = new System.Drawing.Size(34, 34);
            this.pbxHeader.StyleController = this.mainLayoutControl;
            this.pbxHeader.TabIndex = 4;
            // 
            // mainLayoutControlGroup
            // 
            this.mainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.mainLayoutControlGroup.GroupBordersVisible = false;
            this.mainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.pbxWarningControlItem,
            this.layoutEligibility,
            this.lblCurrentVersionLabel,
            this.pbxLblNewVersionLabel,
            this.lblNewVersionLabel,
            this.emptySpaceItem2,
            this.emptySpaceItem4,
            this.emptySpaceItem5,
            this.layoutControlItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem6,
            this.layoutFreeUpgrade,
            this.emptySpaceItem7,
            this.emptySpaceItem1});
            this.mainLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutControlGroup.Name = "Root";
            this.mainLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.mainLayoutControlGroup.Size = new System.Drawing.Size(480, 242);
            this.mainLayoutControlGroup.TextVisible = false;
            // 
            // pbxWarningControlItem
            // 
            this.pbxWarningControlItem.Control = this.pbxWarning;
            this.pbxWarningControlItem.Location = new System.Drawing.Point(0, 136);
            this.pbxWarningControlItem.MaxSize = new System.Drawing.Size(38, 32);
            this.pbxWarningControlItem.MinSize = new System.Drawing.Size(38, 32);
            this.pbxWarningControlItem.Name = "pbxWarningControlItem";
            this.pbxWarningControlItem.Size = new System.Drawing.Size(38, 32);
            this.pbxWarningControlItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.pbxWarningControlItem.Text = "Version Info here";
            this.pbxWarningControlItem.TextLocation = DevExpress.Utils.Locations.Right;
            this.pbxWarningControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.pbxWarningControlItem.TextVisible = false;
            // 
            // layoutEligibility
            // 
            this.layoutEligibility.Control = this.lblWarning;
            this.layoutEligibility.Location = new System.Drawing.Point(38, 136);
            this.layoutEligibility.Name = "layoutEligibility";
            this.layoutEligibility.Size = new System.Drawing.Size(442, 32);
            this.layoutEligibility.TextSize = new System.Drawing.Size(0, 0);
            this.layoutEligibility.TextVisible = false;
            // 
            // lblCurrentVersionLabel
            // 
            this.lblCurrentVersionLabel.AllowHotTrack = false;
            this.lblCurrentVersionLabel.Location = new System.Drawing.Point(38, 109);
            this.lblCurrentVersionLabel.Name = "lblCurrentVersionLabel";
            this.lblCurrentVersionLabel.Size = new System.Drawing.Size(442, 17);
            this.lblCurrentVersionLabel.Text = "Current version:";
            this.lblCurrentVersionLabel.TextSize = new System.Drawing.Size(169, 13);
            // 
            // pbxLblNewVersionLabel
            // 
            this.pbxLblNewVersionLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            this.pbxLblNewVersionLabel.AppearanceItemCaption.Options.UseFont = true;
            this.pbxLblNewVersionLabel.Control = this.pbxHeader;
            this.pbxLblNewVersionLabel.Location = new System.Drawing.Point(0, 23);
            this.pbxLblNewVersionLabel.MaxSize = new System.Drawing.Size(38, 38);
            this.pbxLblNewVersionLabel.MinSize = new System.Drawing.Size(38, 38);
            this.pbxLblNewVersionLabel.Name = "pbxLblNewVersionLabel";
            this.pbxLblNewVersionLabel.Size = new System.Drawing.Size(38, 38);
            this.pbxLblNewVersionLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.pbxLblNewVersionLabel.Text = "New version is available";
            this.pbxLblNewVersionLabel.TextLocation = DevExpress.Utils.Locations.Right;
            this.pbxLblNewVersionLabel.TextSize = new System.Drawing.Size(0, 0);
            this.pbxLblNewVersionLabel.TextVisible = false;
            // 
            // lblNewVersionLabel
            // 
            this.lblNewVersionLabel.AllowHotTrack = false;
            this.lblNewVersionLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblNewVersionLabel.AppearanceItemCaption.Options.UseFont = true;
            this.lblNewVersionLabel.Location = new System.Drawing.Point(38, 23);
            this.lblNewVersionLabel.MaxSize = new System.Drawing.Size(303, 38);
            this.lblNewVersionLabel.MinSize = new System.Drawing.Size(303, 38);
            this.lblNewVersionLabel.Name = "lblNewVersionLabel";
            this.lblNewVersionLabel.Size = new System.Drawing.Size(442, 38);
            this.lblNewVersionLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblNewVersionLabel.Text = "New version is available";
            this.lblNewVersionLabel.TextSize = new System.Drawing.Size(169, 19);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 99);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(480, 10);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(480, 23);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 126);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(480, 10);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblReleaseNotes;
            this.layoutControlItem2.Location = new System.Drawing.Point(38, 61);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(75, 38);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(75, 38);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(442, 38);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 61);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(38, 17);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(38, 38);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 109);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(38, 17);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutFreeUpgrade
            // 
            this.layoutFreeUpgrade.Control = this.lblFreeUpgrade;
            this.layoutFreeUpgrade.Location = new System.Drawing.Point(38, 168);
            this.layoutFreeUpgrade.MinSize = new System.Drawing.Size(67, 17);
            this.layoutFreeUpgrade.Name = "layoutFreeUpgrade";
            this.layoutFreeUpgrade.Size = new System.Drawing.Size(442, 17);
            this.layoutFreeUpgrade.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutFreeUpgrade.TextSize = new System.Drawing.Size(0, 0);
            this.layoutFreeUpgrade.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 185);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(480, 57);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 168);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(38, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(38, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(38, 17);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NewVersionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLayoutControl);
            this.Name = "NewVersionPage";
            this.Size = new System.Drawing.Size(480, 242);
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).EndInit();
            this.mainLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxWarningControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutEligibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCurrentVersionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLblNewVersionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNewVersionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFreeUpgrade)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private LayoutControl mainLayoutControl;
        private LayoutControlGroup mainLayoutControlGroup;
        private PictureEdit pbxHeader;
        private LayoutControlItem pbxLblNewVersionLabel;
        private SimpleLabelItem lblCurrentVersionLabel;
        private PictureEdit pbxWarning;
        private LayoutControlItem pbxWarningControlItem;
        private EmptySpaceItem emptySpaceItem3;
        private HyperlinkLabelControl lblWarning;
        private LayoutControlItem layoutEligibility;
        private HyperlinkLabelControl lblReleaseNotes;
        private LayoutControlItem layoutControlItem2;
        private SimpleLabelItem lblNewVersionLabel;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        private LabelControl lblFreeUpgrade;
        private LayoutControlItem layoutFreeUpgrade;
        private EmptySpaceItem emptySpaceItem7;
    }
}
