namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    partial class Objects
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.txtCustom = new DevExpress.XtraEditors.TextEdit();
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.barGroup = new DevExpress.XtraBars.Bar();
            this.btnGroupBySchemaAndType = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gtObjects = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.grdMain = new DevExpress.XtraGrid.GridControl();
            this.grdvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rgSelection = new DevExpress.XtraEditors.RadioGroup();
            this.lcgDatabase = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDatabaseObjects = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTitle = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRgDatabaseObjects = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCustom = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAdd = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabaseObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRgDatabaseObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAdd)).BeginInit();
            this.SuspendLayout();
            // 
            // colObjectName
            // 
            this.colObjectName.Caption = "Name";
            this.colObjectName.ColumnEdit = this.txtName;
            this.colObjectName.FieldName = "Name";
            this.colObjectName.Name = "colObjectName";
            this.colObjectName.OptionsColumn.AllowEdit = false;
            this.colObjectName.OptionsColumn.AllowFocus = false;
            this.colObjectName.OptionsColumn.AllowMove = false;
            this.colObjectName.OptionsFilter.AllowFilter = false;
            this.colObjectName.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            this.colObjectName.Visible = true;
            this.colObjectName.VisibleIndex = 1;
            this.colObjectName.Width = 503;
            // 
            // txtName
            // 
            this.txtName.AutoHeight = false;
            this.txtName.ContextImage = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.txtName.Name = "txtName";
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.btnAdd);
            this.lcMain.Controls.Add(this.txtCustom);
            this.lcMain.Controls.Add(this.standaloneBarDockControl1);
            this.lcMain.Controls.Add(this.gtObjects);
            this.lcMain.Controls.Add(this.grdMain);
            this.lcMain.Controls.Add(this.rgSelection);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1116, 449, 557, 476);
            this.lcMain.Root = this.lcgDatabase;
            this.lcMain.Size = new System.Drawing.Size(784, 579);
            this.lcMain.TabIndex = 2;
            this.lcMain.Text = "layoutControl1";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(730, 555);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(52, 22);
            this.btnAdd.StyleController = this.lcMain;
            this.btnAdd.TabIndex = 18;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtCustom
            // 
            this.txtCustom.Location = new System.Drawing.Point(45, 556);
            this.txtCustom.MenuManager = this.bmMain;
            this.txtCustom.Name = "txtCustom";
            this.txtCustom.Size = new System.Drawing.Size(681, 20);
            this.txtCustom.StyleController = this.lcMain;
            this.txtCustom.TabIndex = 17;
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barGroup});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.standaloneBarDockControl1);
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnGroupBySchemaAndType});
            this.bmMain.MaxItemId = 1;
            // 
            // barGroup
            // 
            this.barGroup.BarName = "Tools";
            this.barGroup.DockCol = 0;
            this.barGroup.DockRow = 0;
            this.barGroup.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barGroup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGroupBySchemaAndType)});
            this.barGroup.OptionsBar.AllowQuickCustomization = false;
            this.barGroup.OptionsBar.DisableClose = true;
            this.barGroup.OptionsBar.DisableCustomization = true;
            this.barGroup.OptionsBar.DrawBorder = false;
            this.barGroup.OptionsBar.DrawDragBorder = false;
            this.barGroup.OptionsBar.UseWholeRow = true;
            this.barGroup.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.barGroup.Text = "Tools";
            this.barGroup.Visible = false;
            // 
            // btnGroupBySchemaAndType
            // 
            this.btnGroupBySchemaAndType.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnGroupBySchemaAndType.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnGroupBySchemaAndType.Caption = "Group by schema and type";
            this.btnGroupBySchemaAndType.Id = 0;
            this.btnGroupBySchemaAndType.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Group_by_16;
            this.btnGroupBySchemaAndType.Name = "btnGroupBySchemaAndType";
            this.btnGroupBySchemaAndType.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnGroupBySchemaAndType.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGroupBySchemaAndType_ItemClick);
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(392, 25);
            this.standaloneBarDockControl1.Manager = this.bmMain;
            this.standaloneBarDockControl1.Margin = new System.Windows.Forms.Padding(0);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(392, 31);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 579);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(784, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 579);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(784, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 579);
            // 
            // gtObjects
            // 
            this.gtObjects.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtObjects.BottomSpacing = false;
            this.gtObjects.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Objects_16;
            this.gtObjects.Location = new System.Drawing.Point(2, 0);
            this.gtObjects.Name = "gtObjects";
            this.gtObjects.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.gtObjects.Size = new System.Drawing.Size(780, 25);
            this.gtObjects.TabIndex = 16;
            this.gtObjects.Title = "Objects";
            this.gtObjects.TopSpacing = false;
            // 
            // grdMain
            // 
            this.grdMain.Location = new System.Drawing.Point(0, 56);
            this.grdMain.MainView = this.grdvMain;
            this.grdMain.Name = "grdMain";
            this.grdMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.txtName});
            this.grdMain.Size = new System.Drawing.Size(782, 497);
            this.grdMain.TabIndex = 5;
            this.grdMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdvMain});
            this.grdMain.Resize += new System.EventHandler(this.grdMain_Resize);
            // 
            // grdvMain
            // 
            this.grdvMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colObjectName,
            this.colSchema,
            this.colType});
            this.grdvMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.grdvMain.GridControl = this.grdMain;
            this.grdvMain.Name = "grdvMain";
            this.grdvMain.OptionsCustomization.AllowQuickHideColumns = false;
            this.grdvMain.OptionsMenu.EnableColumnMenu = false;
            this.grdvMain.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.grdvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdvMain.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grdvMain.OptionsSelection.MultiSelect = true;
            this.grdvMain.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.grdvMain.OptionsView.BestFitMaxRowCount = 50;
            this.grdvMain.OptionsView.ShowAutoFilterRow = true;
            this.grdvMain.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.grdvMain.OptionsView.ShowGroupPanel = false;
            this.grdvMain.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.grdvMain.OptionsView.ShowIndicator = false;
            this.grdvMain.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grdvMain_CustomDrawCell);
            this.grdvMain.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.grdvMain_SelectionChanged);
            this.grdvMain.ColumnFilterChanged += new System.EventHandler(this.grdvMain_ColumnFilterChanged);
            this.grdvMain.FilterEditorCreated += new DevExpress.XtraGrid.Views.Base.FilterControlEventHandler(this.grdvMain_FilterEditorCreated);
            this.grdvMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdvMain_KeyDown);
            this.grdvMain.DataSourceChanged += new System.EventHandler(this.grdvMain_DataSourceChanged);
            // 
            // colSchema
            // 
            this.colSchema.Caption = "Schema";
            this.colSchema.FieldName = "Schema";
            this.colSchema.Name = "colSchema";
            this.colSchema.OptionsColumn.AllowEdit = false;
            this.colSchema.OptionsColumn.AllowFocus = false;
            this.colSchema.OptionsColumn.AllowMove = false;
            this.colSchema.Visible = true;
            this.colSchema.VisibleIndex = 2;
            this.colSchema.Width = 128;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.AllowFocus = false;
            this.colType.OptionsColumn.AllowMove = false;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 107;
            // 
            // rgSelection
            // 
            this.rgSelection.AutoSizeInLayoutControl = true;
            this.rgSelection.EditValue = 0;
            this.rgSelection.Location = new System.Drawing.Point(2, 29);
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
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Exclude system objects", true, 1),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Include", true, 2),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Exclude", true, 3)});
            this.rgSelection.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
            this.rgSelection.Size = new System.Drawing.Size(388, 27);
            this.rgSelection.StyleController = this.lcMain;
            this.rgSelection.TabIndex = 4;
            this.rgSelection.SelectedIndexChanged += new System.EventHandler(this.rgSelection_SelectedIndexChanged);
            // 
            // lcgDatabase
            // 
            this.lcgDatabase.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDatabase.GroupBordersVisible = false;
            this.lcgDatabase.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgMain});
            this.lcgDatabase.Location = new System.Drawing.Point(0, 0);
            this.lcgDatabase.Name = "Root";
            this.lcgDatabase.Padding = new DevExpress.XtraLayout.Utils.Padding(0);
            this.lcgDatabase.Size = new System.Drawing.Size(784, 579);
            this.lcgDatabase.TextVisible = false;
            // 
            // lcgMain
            // 
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDatabaseObjects,
            this.lciTitle,
            this.layoutControlItem1,
            this.lciRgDatabaseObjects,
            this.lciCustom,
            this.lciAdd});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Size = new System.Drawing.Size(784, 579);
            // 
            // lciDatabaseObjects
            // 
            this.lciDatabaseObjects.Control = this.grdMain;
            this.lciDatabaseObjects.Location = new System.Drawing.Point(0, 56);
            this.lciDatabaseObjects.MinSize = new System.Drawing.Size(104, 24);
            this.lciDatabaseObjects.Name = "lciDatabaseObjects";
            this.lciDatabaseObjects.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            this.lciDatabaseObjects.Size = new System.Drawing.Size(784, 497);
            this.lciDatabaseObjects.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDatabaseObjects.TextSize = new System.Drawing.Size(0, 0);
            this.lciDatabaseObjects.TextVisible = false;
            this.lciDatabaseObjects.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciTitle
            // 
            this.lciTitle.Control = this.gtObjects;
            this.lciTitle.Location = new System.Drawing.Point(0, 0);
            this.lciTitle.MaxSize = new System.Drawing.Size(0, 25);
            this.lciTitle.MinSize = new System.Drawing.Size(58, 25);
            this.lciTitle.Name = "lciTitle";
            this.lciTitle.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.lciTitle.Size = new System.Drawing.Size(784, 25);
            this.lciTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTitle.TextSize = new System.Drawing.Size(0, 0);
            this.lciTitle.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.standaloneBarDockControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(392, 25);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(392, 31);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lciRgDatabaseObjects
            // 
            this.lciRgDatabaseObjects.Control = this.rgSelection;
            this.lciRgDatabaseObjects.ImageAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.lciRgDatabaseObjects.Location = new System.Drawing.Point(0, 25);
            this.lciRgDatabaseObjects.MaxSize = new System.Drawing.Size(0, 31);
            this.lciRgDatabaseObjects.MinSize = new System.Drawing.Size(311, 31);
            this.lciRgDatabaseObjects.Name = "lciRgDatabaseObjects";
            this.lciRgDatabaseObjects.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 0);
            this.lciRgDatabaseObjects.Size = new System.Drawing.Size(392, 31);
            this.lciRgDatabaseObjects.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRgDatabaseObjects.TextSize = new System.Drawing.Size(0, 0);
            this.lciRgDatabaseObjects.TextVisible = false;
            // 
            // lciCustom
            // 
            this.lciCustom.Control = this.txtCustom;
            this.lciCustom.Location = new System.Drawing.Point(0, 553);
            this.lciCustom.MaxSize = new System.Drawing.Size(0, 26);
            this.lciCustom.MinSize = new System.Drawing.Size(97, 26);
            this.lciCustom.Name = "lciCustom";
            this.lciCustom.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 2);
            this.lciCustom.Size = new System.Drawing.Size(728, 26);
            this.lciCustom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCustom.Text = "Custom:";
            this.lciCustom.TextSize = new System.Drawing.Size(40, 13);
            this.lciCustom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciAdd
            // 
            this.lciAdd.Control = this.btnAdd;
            this.lciAdd.Location = new System.Drawing.Point(728, 553);
            this.lciAdd.MaxSize = new System.Drawing.Size(56, 26);
            this.lciAdd.MinSize = new System.Drawing.Size(56, 26);
            this.lciAdd.Name = "lciAdd";
            this.lciAdd.Size = new System.Drawing.Size(56, 26);
            this.lciAdd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAdd.TextSize = new System.Drawing.Size(0, 0);
            this.lciAdd.TextVisible = false;
            this.lciAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // Objects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Objects";
            this.Size = new System.Drawing.Size(784, 579);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCustom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabaseObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRgDatabaseObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAdd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDatabase;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciDatabaseObjects;
        private DevExpress.XtraLayout.LayoutControlItem lciRgDatabaseObjects;
        private DevExpress.XtraLayout.LayoutControlItem lciTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectName;
        private DevExpress.XtraGrid.Columns.GridColumn colSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraEditors.RadioGroup rgSelection;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtName;
        private SelsaRen.Common.UI.Controls.GroupTitle gtObjects;
        private DevExpress.XtraGrid.GridControl grdMain;
        private DevExpress.XtraGrid.Views.Grid.GridView grdvMain;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.TextEdit txtCustom;
        private DevExpress.XtraLayout.LayoutControlItem lciCustom;
        private DevExpress.XtraLayout.LayoutControlItem lciAdd;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar barGroup;
        private DevExpress.XtraBars.BarButtonItem btnGroupBySchemaAndType;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
