namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    partial class AlertBasicSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertBasicSettings));
            this.lcAlertBasicSettings = new DevExpress.XtraLayout.LayoutControl();
            this.txtTitle = new DevExpress.XtraRichEdit.RichEditControl();
            this.chkNotificationLimit = new DevExpress.XtraEditors.CheckEdit();
            this.ieSeverityLevel = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.icSeverityLevel = new DevExpress.Utils.ImageCollection(this.components);
            this.txtDescription = new DevExpress.XtraRichEdit.RichEditControl();
            this.lcgAlertBasicSettings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciNotificationLimit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSeverityLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgAlertingVarsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertBasicSettings)).BeginInit();
            this.lcAlertBasicSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNotificationLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ieSeverityLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icSeverityLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertBasicSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotificationLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSeverityLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertingVarsGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertBasicSettings
            // 
            this.lcAlertBasicSettings.AllowCustomization = false;
            this.lcAlertBasicSettings.Controls.Add(this.txtTitle);
            this.lcAlertBasicSettings.Controls.Add(this.chkNotificationLimit);
            this.lcAlertBasicSettings.Controls.Add(this.ieSeverityLevel);
            this.lcAlertBasicSettings.Controls.Add(this.txtDescription);
            this.lcAlertBasicSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertBasicSettings.Location = new System.Drawing.Point(0, 0);
            this.lcAlertBasicSettings.Name = "lcAlertBasicSettings";
            this.lcAlertBasicSettings.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(608, 408, 458, 350);
            this.lcAlertBasicSettings.Root = this.lcgAlertBasicSettings;
            this.lcAlertBasicSettings.Size = new System.Drawing.Size(1065, 382);
            this.lcAlertBasicSettings.TabIndex = 0;
            // 
            // txtTitle
            // 
            this.txtTitle.AcceptsReturn = false;
            this.txtTitle.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTitle.Location = new System.Drawing.Point(31, 0);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Options.Export.Rtf.ExportTheme = true;
            this.txtTitle.Options.HorizontalRuler.ShowLeftIndent = false;
            this.txtTitle.Options.HorizontalRuler.ShowRightIndent = false;
            this.txtTitle.Options.HorizontalRuler.ShowTabs = false;
            this.txtTitle.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.txtTitle.Options.HorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.txtTitle.Options.Layout.SimpleView.AllowTablesToExtendIntoMargins = false;
            this.txtTitle.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.txtTitle.Size = new System.Drawing.Size(1024, 24);
            this.txtTitle.TabIndex = 0;
            this.txtTitle.Views.SimpleView.Padding = new System.Windows.Forms.Padding(15, 1, 4, 0);
            this.txtTitle.TextChanged += new System.EventHandler(this.TextControl_TextChanged);
            this.txtTitle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtControl_KeyUp);
            // 
            // chkNotificationLimit
            // 
            this.chkNotificationLimit.EditValue = true;
            this.chkNotificationLimit.Location = new System.Drawing.Point(195, 363);
            this.chkNotificationLimit.Name = "chkNotificationLimit";
            this.chkNotificationLimit.Properties.AllowFocused = false;
            this.chkNotificationLimit.Properties.Caption = "Limit the number of notifications to one per minute (for each server)  ";
            this.chkNotificationLimit.Size = new System.Drawing.Size(858, 19);
            this.chkNotificationLimit.StyleController = this.lcAlertBasicSettings;
            this.chkNotificationLimit.TabIndex = 4;
            // 
            // ieSeverityLevel
            // 
            this.ieSeverityLevel.EditValue = ((short)(1));
            this.ieSeverityLevel.Location = new System.Drawing.Point(51, 361);
            this.ieSeverityLevel.Name = "ieSeverityLevel";
            this.ieSeverityLevel.Properties.AllowFocused = false;
            this.ieSeverityLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.ieSeverityLevel.Properties.DropDownRows = 3;
            this.ieSeverityLevel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Low ", ((short)(0)), 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Medium", ((short)(1)), 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("High", ((short)(2)), 2)});
            this.ieSeverityLevel.Properties.SmallImages = this.icSeverityLevel;
            this.ieSeverityLevel.Size = new System.Drawing.Size(92, 20);
            this.ieSeverityLevel.StyleController = this.lcAlertBasicSettings;
            this.ieSeverityLevel.TabIndex = 3;
            // 
            // icSeverityLevel
            // 
            this.icSeverityLevel.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icSeverityLevel.ImageStream")));
            this.icSeverityLevel.InsertImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Circle_Low_16, "Circle_Low_16", typeof(global::SelsaRen.Audit.UI.Shared.Properties.Resources), 0);
            this.icSeverityLevel.Images.SetKeyName(0, "Circle_Low_16");
            this.icSeverityLevel.InsertImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Triangle_Medium_16, "Triangle_Medium_16", typeof(global::SelsaRen.Audit.UI.Shared.Properties.Resources), 1);
            this.icSeverityLevel.Images.SetKeyName(1, "Triangle_Medium_16");
            this.icSeverityLevel.InsertImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Circle_High_16, "Circle_High_16", typeof(global::SelsaRen.Audit.UI.Shared.Properties.Resources), 2);
            this.icSeverityLevel.Images.SetKeyName(2, "Circle_High_16");
            // 
            // txtDescription
            // 
            this.txtDescription.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.txtDescription.Location = new System.Drawing.Point(2, 50);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Options.Export.Rtf.ExportTheme = true;
            this.txtDescription.Size = new System.Drawing.Size(1053, 211);
            this.txtDescription.TabIndex = 1;
            this.txtDescription.TextChanged += new System.EventHandler(this.TextControl_TextChanged);
            this.txtDescription.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtControl_KeyUp);
            // 
            // lcgAlertBasicSettings
            // 
            this.lcgAlertBasicSettings.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertBasicSettings.GroupBordersVisible = false;
            this.lcgAlertBasicSettings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDescription,
            this.lciNotificationLimit,
            this.lciSeverityLevel,
            this.lciTitle,
            this.lcgAlertingVarsGroup,
            this.emptySpaceItem2,
            this.emptySpaceItem1,
            this.emptySpaceItem3});
            this.lcgAlertBasicSettings.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertBasicSettings.Name = "Root";
            this.lcgAlertBasicSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertBasicSettings.Size = new System.Drawing.Size(1065, 382);
            // 
            // lciDescription
            // 
            this.lciDescription.Control = this.txtDescription;
            this.lciDescription.Location = new System.Drawing.Point(0, 24);
            this.lciDescription.MinSize = new System.Drawing.Size(112, 46);
            this.lciDescription.Name = "lciDescription";
            this.lciDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 10, 0);
            this.lciDescription.Size = new System.Drawing.Size(1065, 237);
            this.lciDescription.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDescription.Text = "Description:";
            this.lciDescription.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciDescription.TextSize = new System.Drawing.Size(57, 13);
            // 
            // lciNotificationLimit
            // 
            this.lciNotificationLimit.Control = this.chkNotificationLimit;
            this.lciNotificationLimit.Location = new System.Drawing.Point(145, 354);
            this.lciNotificationLimit.MaxSize = new System.Drawing.Size(918, 28);
            this.lciNotificationLimit.MinSize = new System.Drawing.Size(918, 28);
            this.lciNotificationLimit.Name = "lciNotificationLimit";
            this.lciNotificationLimit.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 10, 9, 0);
            this.lciNotificationLimit.Size = new System.Drawing.Size(920, 28);
            this.lciNotificationLimit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciNotificationLimit.Text = "Limit:";
            this.lciNotificationLimit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciNotificationLimit.TextSize = new System.Drawing.Size(25, 13);
            this.lciNotificationLimit.TextToControlDistance = 5;
            // 
            // lciSeverityLevel
            // 
            this.lciSeverityLevel.Control = this.ieSeverityLevel;
            this.lciSeverityLevel.Location = new System.Drawing.Point(0, 354);
            this.lciSeverityLevel.MaxSize = new System.Drawing.Size(145, 28);
            this.lciSeverityLevel.MinSize = new System.Drawing.Size(145, 28);
            this.lciSeverityLevel.Name = "layoutControlItem7";
            this.lciSeverityLevel.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 7, 0);
            this.lciSeverityLevel.Size = new System.Drawing.Size(145, 28);
            this.lciSeverityLevel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSeverityLevel.Text = "Severity:";
            this.lciSeverityLevel.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciSeverityLevel.TextSize = new System.Drawing.Size(44, 13);
            this.lciSeverityLevel.TextToControlDistance = 5;
            // 
            // lciTitle
            // 
            this.lciTitle.Control = this.txtTitle;
            this.lciTitle.Location = new System.Drawing.Point(0, 0);
            this.lciTitle.MaxSize = new System.Drawing.Size(0, 24);
            this.lciTitle.MinSize = new System.Drawing.Size(141, 24);
            this.lciTitle.Name = "lciTitle";
            this.lciTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 0, 0);
            this.lciTitle.Size = new System.Drawing.Size(1065, 24);
            this.lciTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTitle.Text = "Title:";
            this.lciTitle.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciTitle.TextSize = new System.Drawing.Size(24, 13);
            this.lciTitle.TextToControlDistance = 5;
            // 
            // lcgAlertingVarsGroup
            // 
            this.lcgAlertingVarsGroup.CustomizationFormText = "flpVarsGroup";
            this.lcgAlertingVarsGroup.GroupBordersVisible = false;
            this.lcgAlertingVarsGroup.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.lcgAlertingVarsGroup.Location = new System.Drawing.Point(0, 284);
            this.lcgAlertingVarsGroup.Name = "lcgAlertingVarsGroup";
            this.lcgAlertingVarsGroup.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lcgAlertingVarsGroup.OptionsTableLayoutItem.RowSpan = 2;
            this.lcgAlertingVarsGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertingVarsGroup.ShowInCustomizationForm = false;
            this.lcgAlertingVarsGroup.Size = new System.Drawing.Size(1055, 51);
            this.lcgAlertingVarsGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertingVarsGroup.Text = "Variables";
            this.lcgAlertingVarsGroup.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(1055, 284);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.OptionsTableLayoutItem.ColumnIndex = 5;
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 70);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 335);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1055, 19);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 261);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(1065, 23);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ieSeverityLevel;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 484);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(155, 50);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(155, 50);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 30, 0);
            this.layoutControlItem7.Size = new System.Drawing.Size(155, 50);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.Text = "Severity:";
            this.layoutControlItem7.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(44, 13);
            this.layoutControlItem7.TextToControlDistance = 5;
            // 
            // AlertBasicSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertBasicSettings);
            this.Name = "AlertBasicSettings";
            this.Size = new System.Drawing.Size(1065, 382);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertBasicSettings)).EndInit();
            this.lcAlertBasicSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNotificationLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ieSeverityLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icSeverityLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertBasicSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNotificationLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSeverityLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertingVarsGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.CheckEdit chkNotificationLimit;
        private DevExpress.XtraEditors.ImageComboBoxEdit ieSeverityLevel;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertBasicSettings;
        private DevExpress.XtraLayout.LayoutControl lcAlertBasicSettings;
        private DevExpress.XtraRichEdit.RichEditControl txtDescription;
        private DevExpress.XtraLayout.LayoutControlItem lciDescription;
        private DevExpress.Utils.ImageCollection icSeverityLevel;
        private DevExpress.XtraRichEdit.RichEditControl txtTitle;
        private DevExpress.XtraLayout.LayoutControlItem lciNotificationLimit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertingVarsGroup;
        private DevExpress.XtraLayout.LayoutControlItem lciTitle;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciSeverityLevel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    }
}
