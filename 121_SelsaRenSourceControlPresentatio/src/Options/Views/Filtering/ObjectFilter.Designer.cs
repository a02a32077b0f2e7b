namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    partial class ObjectFilter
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
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnShowObjects = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.tabObjects = new DevExpress.XtraTab.XtraTabControl();
            this.tabDBObjects = new DevExpress.XtraTab.XtraTabPage();
            this.gridCObjects = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridVObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCheckEdit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcolType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabSCObjects = new DevExpress.XtraTab.XtraTabPage();
            this.gridCSCObjects = new DevExpress.XtraGrid.GridControl();
            this.gridVSCObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolNameRepo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCheckEditRepo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcolTypeRepo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImagedComboBoxEdit1 = new SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit();
            this.gcolSchemaRepo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cbeSchema = new SelsaRen.Common.SourceControl.UI.Controls.CheckedImageComboBoxEdit();
            this.cbeType = new SelsaRen.Common.SourceControl.UI.Controls.CheckedImageComboBoxEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciExport = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciImport = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabObjects)).BeginInit();
            this.tabObjects.SuspendLayout();
            this.tabDBObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCObjects)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridVObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            this.tabSCObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCSCObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVSCObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImagedComboBoxEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.btnShowObjects);
            this.layoutControl1.Controls.Add(this.btnImport);
            this.layoutControl1.Controls.Add(this.btnExport);
            this.layoutControl1.Controls.Add(this.tabObjects);
            this.layoutControl1.Controls.Add(this.cbeSchema);
            this.layoutControl1.Controls.Add(this.cbeType);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(598, 85, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(551, 351);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // btnShowObjects
            // 
            this.btnShowObjects.Location = new System.Drawing.Point(460, 62);
            this.btnShowObjects.Name = "btnShowObjects";
            this.btnShowObjects.Size = new System.Drawing.Size(91, 22);
            this.btnShowObjects.StyleController = this.layoutControl1;
            this.btnShowObjects.TabIndex = 29;
            this.btnShowObjects.Text = "Show objects";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(97, 62);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 22);
            this.btnImport.StyleController = this.layoutControl1;
            this.btnImport.TabIndex = 28;
            this.btnImport.Text = "Import...";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(12, 62);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 22);
            this.btnExport.StyleController = this.layoutControl1;
            this.btnExport.TabIndex = 27;
            this.btnExport.Text = "Export...";
            // 
            // tabObjects
            // 
            this.tabObjects.HeaderButtonsShowMode = DevExpress.XtraTab.TabButtonShowMode.WhenNeeded;
            this.tabObjects.Location = new System.Drawing.Point(12, 94);
            this.tabObjects.Name = "tabObjects";
            this.tabObjects.SelectedTabPage = this.tabDBObjects;
            this.tabObjects.Size = new System.Drawing.Size(539, 255);
            this.tabObjects.TabIndex = 26;
            this.tabObjects.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDBObjects,
            this.tabSCObjects});
            this.tabObjects.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabObjects_SelectedPageChanged);
            // 
            // tabDBObjects
            // 
            this.tabDBObjects.Controls.Add(this.gridCObjects);
            this.tabDBObjects.Name = "tabDBObjects";
            this.tabDBObjects.Size = new System.Drawing.Size(537, 230);
            this.tabDBObjects.Text = "Database";
            // 
            // gridCObjects
            // 
            this.gridCObjects.ContextMenuStrip = this.contextMenuStrip;
            this.gridCObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCObjects.Location = new System.Drawing.Point(0, 0);
            this.gridCObjects.MainView = this.gridVObjects;
            this.gridCObjects.Name = "gridCObjects";
            this.gridCObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit});
            this.gridCObjects.Size = new System.Drawing.Size(537, 230);
            this.gridCObjects.TabIndex = 24;
            this.gridCObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridVObjects});
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.checkAllToolStripMenuItem,
            this.uncheckAllToolStripMenuItem,
            this.checkSelectedToolStripMenuItem,
            this.uncheckSelectedToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(167, 114);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.selectAllToolStripMenuItem.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.SELECT_ALL;
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItemOnClick);
            // 
            // checkAllToolStripMenuItem
            // 
            this.checkAllToolStripMenuItem.Name = "checkAllToolStripMenuItem";
            this.checkAllToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.checkAllToolStripMenuItem.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.CHECK_ALL;
            this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.CheckAllToolStripMenuItemOnClick);
            // 
            // uncheckAllToolStripMenuItem
            // 
            this.uncheckAllToolStripMenuItem.Name = "uncheckAllToolStripMenuItem";
            this.uncheckAllToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.uncheckAllToolStripMenuItem.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.UNCHECK_ALL;
            this.uncheckAllToolStripMenuItem.Click += new System.EventHandler(this.UncheckAllToolStripMenuItemOnClick);
            // 
            // checkSelectedToolStripMenuItem
            // 
            this.checkSelectedToolStripMenuItem.Name = "checkSelectedToolStripMenuItem";
            this.checkSelectedToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.checkSelectedToolStripMenuItem.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.CHECK_SELECTED;
            this.checkSelectedToolStripMenuItem.Click += new System.EventHandler(this.CheckSelectedToolStripMenuItemOnClick);
            // 
            // uncheckSelectedToolStripMenuItem
            // 
            this.uncheckSelectedToolStripMenuItem.Name = "uncheckSelectedToolStripMenuItem";
            this.uncheckSelectedToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.uncheckSelectedToolStripMenuItem.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.UNCHECK_SELECTED;
            this.uncheckSelectedToolStripMenuItem.Click += new System.EventHandler(this.UncheckSelectedToolStripMenuItemOnClick);
            // 
            // gridVObjects
            // 
            this.gridVObjects.AutoFillColumn = this.gcolName;
            this.gridVObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridVObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCheckEdit,
            this.gcolType,
            this.gcolName,
            this.gcolSchema});
            this.gridVObjects.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridVObjects.GridControl = this.gridCObjects;
            this.gridVObjects.GroupCount = 1;
            this.gridVObjects.Name = "gridVObjects";
            this.gridVObjects.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridVObjects.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridVObjects.OptionsFilter.AllowFilterEditor = false;
            this.gridVObjects.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
            this.gridVObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridVObjects.OptionsSelection.MultiSelect = true;
            this.gridVObjects.OptionsView.ColumnAutoWidth = false;
            this.gridVObjects.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridVObjects.OptionsView.ShowIndicator = false;
            this.gridVObjects.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolSchema, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridVObjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridVObjects_MouseDown);
            this.gridVObjects.Click += new System.EventHandler(this.gridVObjects_Click);
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Object";
            this.gcolName.FieldName = "Name";
            this.gcolName.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gcolName.MinWidth = 160;
            this.gcolName.Name = "gcolName";
            this.gcolName.OptionsColumn.AllowEdit = false;
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 2;
            this.gcolName.Width = 257;
            // 
            // gridColumnCheckEdit
            // 
            this.gridColumnCheckEdit.Caption = " ";
            this.gridColumnCheckEdit.ColumnEdit = this.repositoryItemCheckEdit;
            this.gridColumnCheckEdit.FieldName = "Checked";
            this.gridColumnCheckEdit.MaxWidth = 40;
            this.gridColumnCheckEdit.MinWidth = 40;
            this.gridColumnCheckEdit.Name = "gridColumnCheckEdit";
            this.gridColumnCheckEdit.Visible = true;
            this.gridColumnCheckEdit.VisibleIndex = 0;
            this.gridColumnCheckEdit.Width = 40;
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.AutoHeight = false;
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // gcolType
            // 
            this.gcolType.Caption = "Type";
            this.gcolType.FieldName = "TypeName";
            this.gcolType.MaxWidth = 150;
            this.gcolType.MinWidth = 150;
            this.gcolType.Name = "gcolType";
            this.gcolType.OptionsColumn.AllowEdit = false;
            this.gcolType.Visible = true;
            this.gcolType.VisibleIndex = 1;
            this.gcolType.Width = 150;
            // 
            // gcolSchema
            // 
            this.gcolSchema.Caption = "Schema";
            this.gcolSchema.FieldName = "Schema";
            this.gcolSchema.MinWidth = 80;
            this.gcolSchema.Name = "gcolSchema";
            this.gcolSchema.OptionsColumn.AllowEdit = false;
            this.gcolSchema.Visible = true;
            this.gcolSchema.VisibleIndex = 3;
            this.gcolSchema.Width = 126;
            // 
            // tabSCObjects
            // 
            this.tabSCObjects.Controls.Add(this.gridCSCObjects);
            this.tabSCObjects.Name = "tabSCObjects";
            this.tabSCObjects.Size = new System.Drawing.Size(537, 230);
            this.tabSCObjects.Text = "Repository";
            // 
            // gridCSCObjects
            // 
            this.gridCSCObjects.ContextMenuStrip = this.contextMenuStrip;
            this.gridCSCObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCSCObjects.Location = new System.Drawing.Point(0, 0);
            this.gridCSCObjects.MainView = this.gridVSCObjects;
            this.gridCSCObjects.Name = "gridCSCObjects";
            this.gridCSCObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImagedComboBoxEdit1,
            this.repositoryItemCheckEdit1});
            this.gridCSCObjects.Size = new System.Drawing.Size(537, 230);
            this.gridCSCObjects.TabIndex = 24;
            this.gridCSCObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridVSCObjects});
            // 
            // gridVSCObjects
            // 
            this.gridVSCObjects.AutoFillColumn = this.gcolNameRepo;
            this.gridVSCObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridVSCObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCheckEditRepo,
            this.gcolTypeRepo,
            this.gcolNameRepo,
            this.gcolSchemaRepo});
            this.gridVSCObjects.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridVSCObjects.GridControl = this.gridCSCObjects;
            this.gridVSCObjects.GroupCount = 1;
            this.gridVSCObjects.Name = "gridVSCObjects";
            this.gridVSCObjects.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridVSCObjects.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridVSCObjects.OptionsFilter.AllowFilterEditor = false;
            this.gridVSCObjects.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
            this.gridVSCObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridVSCObjects.OptionsSelection.MultiSelect = true;
            this.gridVSCObjects.OptionsView.ColumnAutoWidth = false;
            this.gridVSCObjects.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridVSCObjects.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridVSCObjects.OptionsView.ShowIndicator = false;
            this.gridVSCObjects.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolSchemaRepo, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolNameRepo, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridVSCObjects.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.gridVSCObjects_CustomDrawEmptyForeground);
            this.gridVSCObjects.Click += new System.EventHandler(this.gridVObjects_Click);
            // 
            // gcolNameRepo
            // 
            this.gcolNameRepo.Caption = "Object";
            this.gcolNameRepo.FieldName = "Name";
            this.gcolNameRepo.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gcolNameRepo.MinWidth = 160;
            this.gcolNameRepo.Name = "gcolNameRepo";
            this.gcolNameRepo.OptionsColumn.AllowEdit = false;
            this.gcolNameRepo.Visible = true;
            this.gcolNameRepo.VisibleIndex = 2;
            this.gcolNameRepo.Width = 257;
            // 
            // gridColumnCheckEditRepo
            // 
            this.gridColumnCheckEditRepo.Caption = " ";
            this.gridColumnCheckEditRepo.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnCheckEditRepo.FieldName = "Checked";
            this.gridColumnCheckEditRepo.MaxWidth = 40;
            this.gridColumnCheckEditRepo.MinWidth = 40;
            this.gridColumnCheckEditRepo.Name = "gridColumnCheckEditRepo";
            this.gridColumnCheckEditRepo.Visible = true;
            this.gridColumnCheckEditRepo.VisibleIndex = 0;
            this.gridColumnCheckEditRepo.Width = 40;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gcolTypeRepo
            // 
            this.gcolTypeRepo.Caption = "Type";
            this.gcolTypeRepo.ColumnEdit = this.repositoryItemImagedComboBoxEdit1;
            this.gcolTypeRepo.FieldName = "TypeName";
            this.gcolTypeRepo.MaxWidth = 150;
            this.gcolTypeRepo.MinWidth = 150;
            this.gcolTypeRepo.Name = "gcolTypeRepo";
            this.gcolTypeRepo.OptionsColumn.AllowEdit = false;
            this.gcolTypeRepo.Visible = true;
            this.gcolTypeRepo.VisibleIndex = 1;
            this.gcolTypeRepo.Width = 150;
            // 
            // repositoryItemImagedComboBoxEdit1
            // 
            this.repositoryItemImagedComboBoxEdit1.AllowFocused = false;
            this.repositoryItemImagedComboBoxEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImagedComboBoxEdit1.Name = "repositoryItemImagedComboBoxEdit1";
            // 
            // gcolSchemaRepo
            // 
            this.gcolSchemaRepo.Caption = "Schema";
            this.gcolSchemaRepo.FieldName = "Schema";
            this.gcolSchemaRepo.MinWidth = 80;
            this.gcolSchemaRepo.Name = "gcolSchemaRepo";
            this.gcolSchemaRepo.OptionsColumn.AllowEdit = false;
            this.gcolSchemaRepo.Visible = true;
            this.gcolSchemaRepo.VisibleIndex = 3;
            this.gcolSchemaRepo.Width = 126;
            // 
            // cbeSchema
            // 
            this.cbeSchema.Location = new System.Drawing.Point(62, 2);
            this.cbeSchema.Name = "cbeSchema";
            this.cbeSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeSchema.Properties.ImageMember = null;
            this.cbeSchema.Properties.PopupSizeable = false;
            this.cbeSchema.Size = new System.Drawing.Size(489, 20);
            this.cbeSchema.StyleController = this.layoutControl1;
            this.cbeSchema.TabIndex = 0;
            // 
            // cbeType
            // 
            this.cbeType.Location = new System.Drawing.Point(62, 32);
            this.cbeType.Name = "cbeType";
            this.cbeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeType.Properties.DropDownRows = 23;
            this.cbeType.Properties.ImageMember = null;
            this.cbeType.Properties.PopupSizeable = false;
            this.cbeType.Size = new System.Drawing.Size(489, 20);
            this.cbeType.StyleController = this.layoutControl1;
            this.cbeType.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem2,
            this.lciExport,
            this.lciImport,
            this.layoutControlItem6,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, -2, 0, 0);
            this.Root.Size = new System.Drawing.Size(551, 351);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cbeSchema;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(543, 24);
            this.layoutControlItem1.Text = "Schema:";
            this.layoutControlItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(41, 13);
            this.layoutControlItem1.TextToControlDistance = 9;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.tabObjects;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 86);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 2);
            this.layoutControlItem3.Size = new System.Drawing.Size(543, 265);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            this.layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cbeType;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(543, 24);
            this.layoutControlItem2.Text = "Type:";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(41, 13);
            this.layoutControlItem2.TextToControlDistance = 9;
            // 
            // lciExport
            // 
            this.lciExport.Control = this.btnExport;
            this.lciExport.Location = new System.Drawing.Point(0, 60);
            this.lciExport.MaxSize = new System.Drawing.Size(79, 26);
            this.lciExport.MinSize = new System.Drawing.Size(79, 26);
            this.lciExport.Name = "lciExport";
            this.lciExport.Size = new System.Drawing.Size(79, 26);
            this.lciExport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciExport.TextSize = new System.Drawing.Size(0, 0);
            this.lciExport.TextVisible = false;
            // 
            // lciImport
            // 
            this.lciImport.Control = this.btnImport;
            this.lciImport.Location = new System.Drawing.Point(85, 60);
            this.lciImport.MaxSize = new System.Drawing.Size(79, 26);
            this.lciImport.MinSize = new System.Drawing.Size(79, 26);
            this.lciImport.Name = "lciImport";
            this.lciImport.Size = new System.Drawing.Size(79, 26);
            this.lciImport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciImport.TextSize = new System.Drawing.Size(0, 0);
            this.lciImport.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnShowObjects;
            this.layoutControlItem6.Location = new System.Drawing.Point(448, 60);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(95, 26);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(95, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(95, 26);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(164, 60);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(284, 26);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(541, 6);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(541, 6);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(543, 6);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 54);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(541, 6);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(541, 6);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(543, 6);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(79, 60);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(6, 6);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(6, 6);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(6, 26);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ObjectFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ObjectFilter";
            this.Size = new System.Drawing.Size(551, 351);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabObjects)).EndInit();
            this.tabObjects.ResumeLayout(false);
            this.tabDBObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCObjects)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridVObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            this.tabSCObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCSCObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVSCObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImagedComboBoxEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraTab.XtraTabControl tabObjects;
        private DevExpress.XtraTab.XtraTabPage tabDBObjects;
        private DevExpress.XtraGrid.GridControl gridCObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVObjects;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcolType;
        private DevExpress.XtraGrid.Columns.GridColumn gcolSchema;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private SelsaRen.Common.SourceControl.UI.Controls.CheckedImageComboBoxEdit cbeSchema;
        private SelsaRen.Common.SourceControl.UI.Controls.CheckedImageComboBoxEdit cbeType;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraLayout.LayoutControlItem lciExport;
        private DevExpress.XtraLayout.LayoutControlItem lciImport;
        private DevExpress.XtraEditors.SimpleButton btnShowObjects;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraTab.XtraTabPage tabSCObjects;
        private DevExpress.XtraGrid.GridControl gridCSCObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVSCObjects;
        private DevExpress.XtraGrid.Columns.GridColumn gcolNameRepo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCheckEditRepo;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcolTypeRepo;
        private SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit repositoryItemImagedComboBoxEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcolSchemaRepo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckSelectedToolStripMenuItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    }
}
