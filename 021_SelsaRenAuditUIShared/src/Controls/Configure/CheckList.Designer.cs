namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    partial class CheckList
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
            if (disposing)
                DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= SkinChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleValue formatConditionRuleValue1 = new DevExpress.XtraEditors.FormatConditionRuleValue();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule2 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleValue formatConditionRuleValue2 = new DevExpress.XtraEditors.FormatConditionRuleValue();
            this.colIsSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkIsSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.lcServerApplications = new DevExpress.XtraLayout.LayoutControl();
            this.sbSearch = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bmMain = new DevExpress.XtraBars.BarManager();
            this.barSearch = new DevExpress.XtraBars.Bar();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemRadioGroup1 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.gtTitle = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.grdMain = new DevExpress.XtraGrid.GridControl();
            this.grdvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.picIcon = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.txtCustom = new DevExpress.XtraEditors.TextEdit();
            this.rgSelection = new DevExpress.XtraEditors.RadioGroup();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciRgSelection = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMain = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSearch = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgAdd = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciCustom = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAdd = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTitle = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerApplications)).BeginInit();
            this.lcServerApplications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRgSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // colIsSelected
            // 
            this.colIsSelected.Caption = "IsSelected";
            this.colIsSelected.ColumnEdit = this.chkIsSelected;
            this.colIsSelected.FieldName = "IsSelected";
            this.colIsSelected.MaxWidth = 20;
            this.colIsSelected.Name = "colIsSelected";
            this.colIsSelected.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIsSelected.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colIsSelected.OptionsColumn.AllowMove = false;
            this.colIsSelected.OptionsColumn.AllowSize = false;
            this.colIsSelected.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colIsSelected.Visible = true;
            this.colIsSelected.VisibleIndex = 0;
            this.colIsSelected.Width = 20;
            // 
            // chkIsSelected
            // 
            this.chkIsSelected.Name = "chkIsSelected";
            this.chkIsSelected.CheckedChanged += new System.EventHandler(this.chkIsSelected_CheckedChanged);
            // 
            // lcServerApplications
            // 
            this.lcServerApplications.AllowCustomization = false;
            this.lcServerApplications.Controls.Add(this.sbSearch);
            this.lcServerApplications.Controls.Add(this.gtTitle);
            this.lcServerApplications.Controls.Add(this.grdMain);
            this.lcServerApplications.Controls.Add(this.btnAdd);
            this.lcServerApplications.Controls.Add(this.txtCustom);
            this.lcServerApplications.Controls.Add(this.rgSelection);
            this.lcServerApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcServerApplications.Location = new System.Drawing.Point(0, 0);
            this.lcServerApplications.Name = "lcServerApplications";
            this.lcServerApplications.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(764, 308, 250, 350);
            this.lcServerApplications.Root = this.lcgMain;
            this.lcServerApplications.Size = new System.Drawing.Size(315, 537);
            this.lcServerApplications.TabIndex = 1;
            this.lcServerApplications.Text = "layoutControl1";
            // 
            // sbSearch
            // 
            this.sbSearch.CausesValidation = false;
            this.sbSearch.Location = new System.Drawing.Point(259, 28);
            this.sbSearch.Manager = this.bmMain;
            this.sbSearch.Name = "sbSearch";
            this.sbSearch.Size = new System.Drawing.Size(56, 31);
            this.sbSearch.Text = "standaloneBarDockControl1";
            this.sbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barSearch});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.sbSearch);
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFind});
            this.bmMain.MaxItemId = 2;
            this.bmMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRadioGroup1});
            // 
            // barSearch
            // 
            this.barSearch.BarName = "Tools";
            this.barSearch.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.barSearch.DockCol = 0;
            this.barSearch.DockRow = 0;
            this.barSearch.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barSearch.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind)});
            this.barSearch.OptionsBar.AllowQuickCustomization = false;
            this.barSearch.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.OnlyMenu;
            this.barSearch.OptionsBar.DisableClose = true;
            this.barSearch.OptionsBar.DisableCustomization = true;
            this.barSearch.OptionsBar.DrawDragBorder = false;
            this.barSearch.StandaloneBarDockControl = this.sbSearch;
            this.barSearch.Text = "Tools";
            this.barSearch.Visible = false;
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 0;
            this.btnFind.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.btnFind.Name = "btnFind";
            this.btnFind.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_DownChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(315, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 537);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(315, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 537);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(315, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 537);
            // 
            // repositoryItemRadioGroup1
            // 
            this.repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            // 
            // gtTitle
            // 
            this.gtTitle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtTitle.BottomSpacing = false;
            this.gtTitle.Image = null;
            this.gtTitle.Location = new System.Drawing.Point(0, 2);
            this.gtTitle.Name = "gtTitle";
            this.gtTitle.Size = new System.Drawing.Size(313, 24);
            this.gtTitle.TabIndex = 4;
            this.gtTitle.Title = "Title";
            this.gtTitle.TopSpacing = false;
            this.gtTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // grdMain
            // 
            this.grdMain.Location = new System.Drawing.Point(2, 59);
            this.grdMain.MainView = this.grdvMain;
            this.grdMain.Name = "grdMain";
            this.grdMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkIsSelected,
            this.picIcon});
            this.grdMain.Size = new System.Drawing.Size(311, 452);
            this.grdMain.TabIndex = 8;
            this.grdMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvMain});
            this.grdMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // grdvMain
            // 
            this.grdvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIsSelected,
            this.colImage,
            this.colText});
            this.grdvMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridFormatRule1.ApplyToRow = true;
            gridFormatRule1.Column = this.colIsSelected;
            gridFormatRule1.ColumnApplyTo = this.colIsSelected;
            gridFormatRule1.Name = "SelectedRowsHighlightingLight";
            formatConditionRuleValue1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            formatConditionRuleValue1.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            formatConditionRuleValue1.Appearance.Options.UseBackColor = true;
            formatConditionRuleValue1.Condition = DevExpress.XtraEditors.FormatCondition.Equal;
            formatConditionRuleValue1.Expression = "True";
            formatConditionRuleValue1.Value1 = true;
            formatConditionRuleValue1.Value2 = true;
            gridFormatRule1.Rule = formatConditionRuleValue1;
            gridFormatRule2.ApplyToRow = true;
            gridFormatRule2.Column = this.colIsSelected;
            gridFormatRule2.ColumnApplyTo = this.colIsSelected;
            gridFormatRule2.Name = "SelectedRowsHighlightingDark";
            formatConditionRuleValue2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            formatConditionRuleValue2.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            formatConditionRuleValue2.Appearance.Options.UseBackColor = true;
            formatConditionRuleValue2.Condition = DevExpress.XtraEditors.FormatCondition.Equal;
            formatConditionRuleValue2.Expression = "True";
            formatConditionRuleValue2.Value1 = "True";
            formatConditionRuleValue2.Value2 = "True";
            gridFormatRule2.Rule = formatConditionRuleValue2;
            this.grdvMain.FormatRules.Add(gridFormatRule1);
            this.grdvMain.FormatRules.Add(gridFormatRule2);
            this.grdvMain.GridControl = this.grdMain;
            this.grdvMain.Name = "grdvMain";
            this.grdvMain.OptionsFind.FindDelay = 200;
            this.grdvMain.OptionsFind.FindMode = DevExpress.XtraEditors.FindMode.Always;
            this.grdvMain.OptionsFind.ShowClearButton = false;
            this.grdvMain.OptionsFind.ShowCloseButton = false;
            this.grdvMain.OptionsFind.ShowFindButton = false;
            this.grdvMain.OptionsMenu.EnableColumnMenu = false;
            this.grdvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdvMain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.grdvMain.OptionsView.ShowColumnHeaders = false;
            this.grdvMain.OptionsView.ShowGroupPanel = false;
            this.grdvMain.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grdvMain.OptionsView.ShowIndicator = false;
            this.grdvMain.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grdvMain.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdvMain_FocusedRowChanged);
            this.grdvMain.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.grdvMain_CustomUnboundColumnData);
            this.grdvMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            this.grdvMain.Layout += new System.EventHandler(this.grdvMain_Layout);
            // 
            // colImage
            // 
            this.colImage.Caption = "Image";
            this.colImage.ColumnEdit = this.picIcon;
            this.colImage.FieldName = "Image";
            this.colImage.MaxWidth = 18;
            this.colImage.MinWidth = 18;
            this.colImage.Name = "colImage";
            this.colImage.OptionsColumn.AllowFocus = false;
            this.colImage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colImage.OptionsColumn.AllowIncrementalSearch = false;
            this.colImage.OptionsColumn.AllowMove = false;
            this.colImage.OptionsColumn.AllowSize = false;
            this.colImage.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colImage.Visible = true;
            this.colImage.VisibleIndex = 1;
            this.colImage.Width = 18;
            // 
            // picIcon
            // 
            this.picIcon.Name = "picIcon";
            this.picIcon.ZoomAccelerationFactor = 1D;
            // 
            // colText
            // 
            this.colText.Caption = "Text";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.OptionsColumn.AllowFocus = false;
            this.colText.OptionsColumn.AllowIncrementalSearch = false;
            this.colText.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.colText.OptionsColumn.AllowMove = false;
            this.colText.OptionsColumn.AllowSize = false;
            this.colText.Visible = true;
            this.colText.VisibleIndex = 2;
            this.colText.Width = 409;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(261, 513);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(52, 22);
            this.btnAdd.StyleController = this.lcServerApplications;
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // txtCustom
            // 
            this.txtCustom.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtCustom.Location = new System.Drawing.Point(45, 514);
            this.txtCustom.Name = "txtCustom";
            this.txtCustom.Size = new System.Drawing.Size(212, 20);
            this.txtCustom.StyleController = this.lcServerApplications;
            this.txtCustom.TabIndex = 6;
            this.txtCustom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // rgSelection
            // 
            this.rgSelection.AutoSizeInLayoutControl = true;
            this.rgSelection.EditValue = 0;
            this.rgSelection.Location = new System.Drawing.Point(2, 30);
            this.rgSelection.Name = "rgSelection";
            this.rgSelection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgSelection.Properties.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.rgSelection.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.rgSelection.Properties.Appearance.Options.UseBackColor = true;
            this.rgSelection.Properties.Appearance.Options.UseBorderColor = true;
            this.rgSelection.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.Transparent;
            this.rgSelection.Properties.AppearanceDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.rgSelection.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.rgSelection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgSelection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "All", true, 0),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Include", true, 1),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Exclude", true, 2)});
            this.rgSelection.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.rgSelection.Size = new System.Drawing.Size(255, 23);
            this.rgSelection.StyleController = this.lcServerApplications;
            this.rgSelection.TabIndex = 4;
            this.rgSelection.SelectedIndexChanged += new System.EventHandler(this.rgSelection_SelectedIndexChanged);
            this.rgSelection.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciRgSelection,
            this.lciMain,
            this.lciSearch,
            this.lcgAdd,
            this.lciTitle});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "Root";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(315, 537);
            this.lcgMain.TextVisible = false;
            // 
            // lciRgSelection
            // 
            this.lciRgSelection.Control = this.rgSelection;
            this.lciRgSelection.Location = new System.Drawing.Point(0, 28);
            this.lciRgSelection.MaxSize = new System.Drawing.Size(0, 27);
            this.lciRgSelection.MinSize = new System.Drawing.Size(173, 27);
            this.lciRgSelection.Name = "lciRgSelection";
            this.lciRgSelection.Size = new System.Drawing.Size(259, 31);
            this.lciRgSelection.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRgSelection.TextSize = new System.Drawing.Size(0, 0);
            this.lciRgSelection.TextVisible = false;
            this.lciRgSelection.TrimClientAreaToControl = false;
            // 
            // lciMain
            // 
            this.lciMain.Control = this.grdMain;
            this.lciMain.Location = new System.Drawing.Point(0, 59);
            this.lciMain.Name = "lciMain";
            this.lciMain.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.lciMain.Size = new System.Drawing.Size(315, 452);
            this.lciMain.TextSize = new System.Drawing.Size(0, 0);
            this.lciMain.TextVisible = false;
            this.lciMain.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciSearch
            // 
            this.lciSearch.Control = this.sbSearch;
            this.lciSearch.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.lciSearch.Location = new System.Drawing.Point(259, 28);
            this.lciSearch.Name = "lciSearch";
            this.lciSearch.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciSearch.Size = new System.Drawing.Size(56, 31);
            this.lciSearch.TextSize = new System.Drawing.Size(0, 0);
            this.lciSearch.TextVisible = false;
            // 
            // lcgAdd
            // 
            this.lcgAdd.GroupBordersVisible = false;
            this.lcgAdd.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCustom,
            this.lciAdd});
            this.lcgAdd.Location = new System.Drawing.Point(0, 511);
            this.lcgAdd.Name = "lcgAdd";
            this.lcgAdd.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAdd.ShowInCustomizationForm = false;
            this.lcgAdd.Size = new System.Drawing.Size(315, 26);
            this.lcgAdd.TextVisible = false;
            // 
            // lciCustom
            // 
            this.lciCustom.Control = this.txtCustom;
            this.lciCustom.Location = new System.Drawing.Point(0, 0);
            this.lciCustom.MaxSize = new System.Drawing.Size(0, 26);
            this.lciCustom.MinSize = new System.Drawing.Size(97, 26);
            this.lciCustom.Name = "lciCustom";
            this.lciCustom.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 2);
            this.lciCustom.Size = new System.Drawing.Size(259, 26);
            this.lciCustom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCustom.Text = "Custom:";
            this.lciCustom.TextSize = new System.Drawing.Size(40, 13);
            this.lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciAdd
            // 
            this.lciAdd.Control = this.btnAdd;
            this.lciAdd.Location = new System.Drawing.Point(259, 0);
            this.lciAdd.MaxSize = new System.Drawing.Size(56, 26);
            this.lciAdd.MinSize = new System.Drawing.Size(56, 26);
            this.lciAdd.Name = "lciAdd";
            this.lciAdd.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lciAdd.Size = new System.Drawing.Size(56, 26);
            this.lciAdd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAdd.TextSize = new System.Drawing.Size(0, 0);
            this.lciAdd.TextVisible = false;
            this.lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciTitle
            // 
            this.lciTitle.Control = this.gtTitle;
            this.lciTitle.Location = new System.Drawing.Point(0, 0);
            this.lciTitle.MaxSize = new System.Drawing.Size(0, 28);
            this.lciTitle.MinSize = new System.Drawing.Size(35, 28);
            this.lciTitle.Name = "lciTitle";
            this.lciTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
            this.lciTitle.Size = new System.Drawing.Size(315, 28);
            this.lciTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciTitle.TextVisible = false;
            // 
            // CheckList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcServerApplications);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CheckList";
            this.Size = new System.Drawing.Size(315, 537);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.chkIsSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerApplications)).EndInit();
            this.lcServerApplications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRgSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcServerApplications;
        private SelsaRen.Common.UI.Controls.GroupTitle gtTitle;
        private DevExpress.XtraGrid.GridControl grdMain;
        private DevExpress.XtraGrid.Views.Grid.GridView grdvMain;
        private DevExpress.XtraGrid.Columns.GridColumn colIsSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIsSelected;
        private DevExpress.XtraGrid.Columns.GridColumn colImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit picIcon;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.TextEdit txtCustom;
        private DevExpress.XtraEditors.RadioGroup rgSelection;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciCustom;
        private DevExpress.XtraLayout.LayoutControlItem lciAdd;
        private DevExpress.XtraLayout.LayoutControlItem lciMain;
        private DevExpress.XtraLayout.LayoutControlItem lciTitle;
        private DevExpress.XtraBars.StandaloneBarDockControl sbSearch;
        private DevExpress.XtraLayout.LayoutControlItem lciSearch;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar barSearch;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControlItem lciRgSelection;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAdd;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup1;
    }
}
