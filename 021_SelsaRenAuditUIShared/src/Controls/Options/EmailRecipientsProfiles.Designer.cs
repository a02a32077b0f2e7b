namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    partial class EmailRecipientsProfiles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailRecipientsProfiles));
            this.npReporting = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.warningToolTip = new DevExpress.Utils.ToolTipController(this.components);
            this.icWarning = new DevExpress.Utils.ImageCollection(this.components);
            this.bmCommands = new DevExpress.XtraBars.BarManager(this.components);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.btnNew = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.lcEmailRecipientsProfiles = new DevExpress.XtraLayout.LayoutControl();
            this.txtSendBcc = new DevExpress.XtraEditors.MemoEdit();
            this.txtSendCc = new DevExpress.XtraEditors.MemoEdit();
            this.txtSendTo = new DevExpress.XtraEditors.MemoEdit();
            this.txtProfileName = new DevExpress.XtraEditors.MemoEdit();
            this.gtSelectedProfile = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gridProfiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewProfiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colProfile = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lcgEmailRecipientsProfiles = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSelectedProfile = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProfileName = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSendTo = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSendCc = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSendBcc = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProfiles = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.icWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcEmailRecipientsProfiles)).BeginInit();
            this.lcEmailRecipientsProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendBcc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendCc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmailRecipientsProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelectedProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendCc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendBcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfiles)).BeginInit();
            this.SuspendLayout();
            // 
            // npReporting
            // 
            this.npReporting.Caption = "npReporting";
            this.npReporting.Name = "npReporting";
            this.npReporting.Size = new System.Drawing.Size(587, 584);
            // 
            // warningToolTip
            // 
            this.warningToolTip.IconSize = DevExpress.Utils.ToolTipIconSize.Small;
            this.warningToolTip.ImageIndex = 0;
            this.warningToolTip.ImageList = this.icWarning;
            this.warningToolTip.Rounded = true;
            this.warningToolTip.ShowBeak = true;
            this.warningToolTip.ToolTipLocation = DevExpress.Utils.ToolTipLocation.Default;
            this.warningToolTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // icWarning
            // 
            this.icWarning.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icWarning.ImageStream")));
            this.icWarning.InsertImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Warning_16, "Warning_16", typeof(global::SelsaRen.Audit.UI.Shared.Properties.Resources), 0);
            this.icWarning.Images.SetKeyName(0, "Warning_16");
            // 
            // bmCommands
            // 
            this.bmCommands.AllowCustomization = false;
            this.bmCommands.AllowQuickCustomization = false;
            this.bmCommands.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
            this.bmCommands.DockControls.Add(this.barDockControlTop);
            this.bmCommands.DockControls.Add(this.barDockControlBottom);
            this.bmCommands.DockControls.Add(this.barDockControlLeft);
            this.bmCommands.DockControls.Add(this.barDockControlRight);
            this.bmCommands.Form = this;
            this.bmCommands.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnNew,
            this.btnDelete});
            this.bmCommands.MainMenu = this.mainBar;
            this.bmCommands.MaxItemId = 5;
            // 
            // mainBar
            // 
            this.mainBar.BarName = "Main menu";
            this.mainBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnNew, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDelete, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.mainBar.OptionsBar.DisableCustomization = true;
            this.mainBar.OptionsBar.DrawBorder = false;
            this.mainBar.OptionsBar.DrawDragBorder = false;
            this.mainBar.OptionsBar.MultiLine = true;
            this.mainBar.OptionsBar.UseWholeRow = true;
            this.mainBar.Text = "Main menu";
            // 
            // btnNew
            // 
            this.btnNew.Caption = "New";
            this.btnNew.Id = 3;
            this.btnNew.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_Add_16;
            this.btnNew.Name = "btnNew";
            this.btnNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNew_ItemClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Remove";
            this.btnDelete.Id = 4;
            this.btnDelete.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Profile_Delete_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(20, 10);
            this.barDockControlTop.Manager = this.bmCommands;
            this.barDockControlTop.Size = new System.Drawing.Size(585, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(20, 364);
            this.barDockControlBottom.Manager = this.bmCommands;
            this.barDockControlBottom.Size = new System.Drawing.Size(585, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(20, 34);
            this.barDockControlLeft.Manager = this.bmCommands;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 330);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(605, 34);
            this.barDockControlRight.Manager = this.bmCommands;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 330);
            // 
            // lcEmailRecipientsProfiles
            // 
            this.lcEmailRecipientsProfiles.AllowCustomization = false;
            this.lcEmailRecipientsProfiles.Controls.Add(this.txtSendBcc);
            this.lcEmailRecipientsProfiles.Controls.Add(this.txtSendCc);
            this.lcEmailRecipientsProfiles.Controls.Add(this.txtSendTo);
            this.lcEmailRecipientsProfiles.Controls.Add(this.txtProfileName);
            this.lcEmailRecipientsProfiles.Controls.Add(this.gtSelectedProfile);
            this.lcEmailRecipientsProfiles.Controls.Add(this.gridProfiles);
            this.lcEmailRecipientsProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcEmailRecipientsProfiles.Location = new System.Drawing.Point(20, 34);
            this.lcEmailRecipientsProfiles.Name = "lcEmailRecipientsProfiles";
            this.lcEmailRecipientsProfiles.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(821, 283, 450, 400);
            this.lcEmailRecipientsProfiles.Root = this.lcgEmailRecipientsProfiles;
            this.lcEmailRecipientsProfiles.Size = new System.Drawing.Size(585, 330);
            this.lcEmailRecipientsProfiles.TabIndex = 72;
            // 
            // txtSendBcc
            // 
            this.txtSendBcc.EditValue = "";
            this.txtSendBcc.Location = new System.Drawing.Point(282, 268);
            this.txtSendBcc.MenuManager = this.bmCommands;
            this.txtSendBcc.Name = "txtSendBcc";
            this.txtSendBcc.Properties.UseReadOnlyAppearance = false;
            this.txtSendBcc.Size = new System.Drawing.Size(301, 49);
            this.txtSendBcc.StyleController = this.lcEmailRecipientsProfiles;
            this.txtSendBcc.TabIndex = 67;
            this.txtSendBcc.Tag = "@bcc e-mail address";
            this.txtSendBcc.GotFocus += new System.EventHandler(this.TextField_OnGotFocus);
            this.txtSendBcc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextField_KeyPress);
            // 
            // txtSendCc
            // 
            this.txtSendCc.EditValue = "";
            this.txtSendCc.Location = new System.Drawing.Point(282, 183);
            this.txtSendCc.MenuManager = this.bmCommands;
            this.txtSendCc.Name = "txtSendCc";
            this.txtSendCc.Properties.UseReadOnlyAppearance = false;
            this.txtSendCc.Size = new System.Drawing.Size(301, 47);
            this.txtSendCc.StyleController = this.lcEmailRecipientsProfiles;
            this.txtSendCc.TabIndex = 62;
            this.txtSendCc.Tag = "@cc e-mail address ";
            this.txtSendCc.GotFocus += new System.EventHandler(this.TextField_OnGotFocus);
            this.txtSendCc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextField_KeyPress);
            // 
            // txtSendTo
            // 
            this.txtSendTo.EditValue = "";
            this.txtSendTo.Location = new System.Drawing.Point(282, 98);
            this.txtSendTo.MenuManager = this.bmCommands;
            this.txtSendTo.Name = "txtSendTo";
            this.txtSendTo.Properties.UseReadOnlyAppearance = false;
            this.txtSendTo.Size = new System.Drawing.Size(301, 47);
            this.txtSendTo.StyleController = this.lcEmailRecipientsProfiles;
            this.txtSendTo.TabIndex = 60;
            this.txtSendTo.Tag = "@to e-mail address ";
            this.txtSendTo.GotFocus += new System.EventHandler(this.TextField_OnGotFocus);
            this.txtSendTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextField_KeyPress);
            // 
            // txtProfileName
            // 
            this.txtProfileName.Location = new System.Drawing.Point(282, 39);
            this.txtProfileName.MenuManager = this.bmCommands;
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtProfileName.Properties.UseReadOnlyAppearance = false;
            this.txtProfileName.Size = new System.Drawing.Size(301, 21);
            this.txtProfileName.StyleController = this.lcEmailRecipientsProfiles;
            this.txtProfileName.TabIndex = 54;
            this.txtProfileName.Tag = "profile name";
            this.txtProfileName.GotFocus += new System.EventHandler(this.TextField_OnGotFocus);
            this.txtProfileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextField_KeyPress);
            this.txtProfileName.Leave += new System.EventHandler(this.txtProfileName_Leave);
            // 
            // gtSelectedProfile
            // 
            this.gtSelectedProfile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtSelectedProfile.BottomSpacing = true;
            this.gtSelectedProfile.Image = null;
            this.gtSelectedProfile.Location = new System.Drawing.Point(264, 2);
            this.gtSelectedProfile.Name = "gtSelectedProfile";
            this.gtSelectedProfile.Size = new System.Drawing.Size(319, 33);
            this.gtSelectedProfile.TabIndex = 35;
            this.gtSelectedProfile.Title = "Profile";
            this.gtSelectedProfile.TopSpacing = false;
            // 
            // gridProfiles
            // 
            this.gridProfiles.Location = new System.Drawing.Point(2, 2);
            this.gridProfiles.MainView = this.gridViewProfiles;
            this.gridProfiles.Name = "gridProfiles";
            this.gridProfiles.Size = new System.Drawing.Size(258, 316);
            this.gridProfiles.TabIndex = 12;
            this.gridProfiles.UseDisabledStatePainter = false;
            this.gridProfiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewProfiles});
            this.gridProfiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridProfiles_KeyUp);
            // 
            // gridViewProfiles
            // 
            this.gridViewProfiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colProfile});
            this.gridViewProfiles.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewProfiles.GridControl = this.gridProfiles;
            this.gridViewProfiles.Name = "gridViewProfiles";
            this.gridViewProfiles.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewProfiles.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewProfiles.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewProfiles.OptionsSelection.MultiSelect = true;
            this.gridViewProfiles.OptionsView.ShowColumnHeaders = false;
            this.gridViewProfiles.OptionsView.ShowGroupPanel = false;
            this.gridViewProfiles.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewProfiles.OptionsView.ShowIndicator = false;
            this.gridViewProfiles.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewProfiles.ViewCaption = "Profile";
            this.gridViewProfiles.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridViewProfiles_RowClick);
            // 
            // colProfile
            // 
            this.colProfile.Caption = "Profile";
            this.colProfile.FieldName = "Name";
            this.colProfile.Name = "colProfile";
            this.colProfile.OptionsColumn.AllowEdit = false;
            this.colProfile.OptionsColumn.AllowFocus = false;
            this.colProfile.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colProfile.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colProfile.OptionsEditForm.StartNewRow = true;
            this.colProfile.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colProfile.Visible = true;
            this.colProfile.VisibleIndex = 0;
            this.colProfile.Width = 700;
            // 
            // lcgEmailRecipientsProfiles
            // 
            this.lcgEmailRecipientsProfiles.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgEmailRecipientsProfiles.GroupBordersVisible = false;
            this.lcgEmailRecipientsProfiles.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem,
            this.lciSelectedProfile,
            this.lciProfileName,
            this.lciSendTo,
            this.lciSendCc,
            this.lciSendBcc,
            this.lciProfiles});
            this.lcgEmailRecipientsProfiles.Location = new System.Drawing.Point(0, 0);
            this.lcgEmailRecipientsProfiles.Name = "Root";
            this.lcgEmailRecipientsProfiles.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEmailRecipientsProfiles.Size = new System.Drawing.Size(585, 330);
            this.lcgEmailRecipientsProfiles.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(262, 319);
            this.emptySpaceItem.MaxSize = new System.Drawing.Size(323, 10);
            this.emptySpaceItem.MinSize = new System.Drawing.Size(323, 10);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new System.Drawing.Size(323, 11);
            this.emptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSelectedProfile
            // 
            this.lciSelectedProfile.Control = this.gtSelectedProfile;
            this.lciSelectedProfile.Location = new System.Drawing.Point(262, 0);
            this.lciSelectedProfile.MaxSize = new System.Drawing.Size(323, 37);
            this.lciSelectedProfile.MinSize = new System.Drawing.Size(323, 37);
            this.lciSelectedProfile.Name = "lciSelectedProfile";
            this.lciSelectedProfile.Size = new System.Drawing.Size(323, 37);
            this.lciSelectedProfile.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSelectedProfile.TextSize = new System.Drawing.Size(0, 0);
            this.lciSelectedProfile.TextVisible = false;
            // 
            // lciProfileName
            // 
            this.lciProfileName.Control = this.txtProfileName;
            this.lciProfileName.Location = new System.Drawing.Point(262, 37);
            this.lciProfileName.MaxSize = new System.Drawing.Size(323, 25);
            this.lciProfileName.MinSize = new System.Drawing.Size(323, 25);
            this.lciProfileName.Name = "lciProfileName";
            this.lciProfileName.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.lciProfileName.Size = new System.Drawing.Size(323, 25);
            this.lciProfileName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProfileName.TextSize = new System.Drawing.Size(0, 0);
            this.lciProfileName.TextVisible = false;
            // 
            // lciSendTo
            // 
            this.lciSendTo.Control = this.txtSendTo;
            this.lciSendTo.Location = new System.Drawing.Point(262, 62);
            this.lciSendTo.MaxSize = new System.Drawing.Size(323, 85);
            this.lciSendTo.MinSize = new System.Drawing.Size(323, 85);
            this.lciSendTo.Name = "lciSendTo";
            this.lciSendTo.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 20, 2);
            this.lciSendTo.Size = new System.Drawing.Size(323, 85);
            this.lciSendTo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSendTo.Text = "To:";
            this.lciSendTo.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSendTo.TextSize = new System.Drawing.Size(20, 13);
            // 
            // lciSendCc
            // 
            this.lciSendCc.Control = this.txtSendCc;
            this.lciSendCc.Location = new System.Drawing.Point(262, 147);
            this.lciSendCc.MaxSize = new System.Drawing.Size(323, 85);
            this.lciSendCc.MinSize = new System.Drawing.Size(323, 85);
            this.lciSendCc.Name = "lciSendCc";
            this.lciSendCc.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 20, 2);
            this.lciSendCc.Size = new System.Drawing.Size(323, 85);
            this.lciSendCc.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSendCc.Text = "Cc:";
            this.lciSendCc.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSendCc.TextSize = new System.Drawing.Size(20, 13);
            // 
            // lciSendBcc
            // 
            this.lciSendBcc.Control = this.txtSendBcc;
            this.lciSendBcc.Location = new System.Drawing.Point(262, 232);
            this.lciSendBcc.MaxSize = new System.Drawing.Size(323, 87);
            this.lciSendBcc.MinSize = new System.Drawing.Size(323, 87);
            this.lciSendBcc.Name = "lciSendBcc";
            this.lciSendBcc.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 20, 2);
            this.lciSendBcc.Size = new System.Drawing.Size(323, 87);
            this.lciSendBcc.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSendBcc.Text = "Bcc:";
            this.lciSendBcc.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSendBcc.TextSize = new System.Drawing.Size(20, 13);
            // 
            // lciProfiles
            // 
            this.lciProfiles.Control = this.gridProfiles;
            this.lciProfiles.Location = new System.Drawing.Point(0, 0);
            this.lciProfiles.MaxSize = new System.Drawing.Size(262, 320);
            this.lciProfiles.MinSize = new System.Drawing.Size(262, 320);
            this.lciProfiles.Name = "lciProfiles";
            this.lciProfiles.Size = new System.Drawing.Size(262, 330);
            this.lciProfiles.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProfiles.TextSize = new System.Drawing.Size(0, 0);
            this.lciProfiles.TextVisible = false;
            // 
            // EmailRecipientsProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcEmailRecipientsProfiles);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.npReporting);
            this.Name = "EmailRecipientsProfiles";
            this.Padding = new System.Windows.Forms.Padding(20, 10, 0, 0);
            this.Size = new System.Drawing.Size(605, 364);
            ((System.ComponentModel.ISupportInitialize)(this.icWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcEmailRecipientsProfiles)).EndInit();
            this.lcEmailRecipientsProfiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSendBcc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendCc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmailRecipientsProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSelectedProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendCc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSendBcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProfiles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.Navigation.NavigationPage npReporting;
        private DevExpress.Utils.ToolTipController warningToolTip;
        private DevExpress.Utils.ImageCollection icWarning;
        private DevExpress.XtraBars.BarManager bmCommands;
        private DevExpress.XtraLayout.LayoutControl lcEmailRecipientsProfiles;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEmailRecipientsProfiles;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraGrid.GridControl gridProfiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewProfiles;
        private DevExpress.XtraGrid.Columns.GridColumn colProfile;
        private DevExpress.XtraLayout.LayoutControlItem lciProfiles;
        private DevExpress.XtraBars.BarButtonItem btnNew;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraEditors.MemoEdit txtSendBcc;
        private DevExpress.XtraEditors.MemoEdit txtSendCc;
        private DevExpress.XtraEditors.MemoEdit txtSendTo;
        private DevExpress.XtraEditors.MemoEdit txtProfileName;
        private SelsaRen.Common.UI.Controls.GroupTitle gtSelectedProfile;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
        private DevExpress.XtraLayout.LayoutControlItem lciSelectedProfile;
        private DevExpress.XtraLayout.LayoutControlItem lciProfileName;
        private DevExpress.XtraLayout.LayoutControlItem lciSendTo;
        private DevExpress.XtraLayout.LayoutControlItem lciSendCc;
        private DevExpress.XtraLayout.LayoutControlItem lciSendBcc;
    }
}
