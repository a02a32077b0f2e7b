using SelsaRen.Common.UI;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    public partial class ObjectFilter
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
            if (disposing && components != null)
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
            btnImport = new DevExpress.XtraEditors.SimpleButton();
            btnExport = new DevExpress.XtraEditors.SimpleButton();
            pnlMain = new DevExpress.XtraEditors.PanelControl();
            tlpSchemas = new DevExpress.XtraLayout.LayoutControl();
            lblSchemas = new DevExpress.XtraEditors.LabelControl();
            cbSchemas = new CheckedImageComboBoxEdit();
            RootSchema = new DevExpress.XtraLayout.LayoutControlGroup();
            LayoutControlItemCBSchemas = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItemLBLSchemas = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemSchema = new DevExpress.XtraLayout.EmptySpaceItem();
            tabObjects = new DevExpress.XtraTab.XtraTabControl();
            tabDBObjects = new DevExpress.XtraTab.XtraTabPage();
            gridCObjects = new DevExpress.XtraGrid.GridControl();
            gridVObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            repoImagedComboBox = new RepositoryItemImagedComboBoxEdit();
            gcolSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            gcolType = new DevExpress.XtraGrid.Columns.GridColumn();
            tabSCObjects = new DevExpress.XtraTab.XtraTabPage();
            gridCSCObjects = new DevExpress.XtraGrid.GridControl();
            gridVSCObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            tlpTypes = new DevExpress.XtraLayout.LayoutControl();
            lblTypes = new DevExpress.XtraEditors.LabelControl();
            cbTypes = new CheckedImageComboBoxEdit();
            RootTypes = new DevExpress.XtraLayout.LayoutControlGroup();
            LayoutControlItemLBLTypes = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItemCBTypes = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemTypes = new DevExpress.XtraLayout.EmptySpaceItem();
            btnObjects = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(pnlMain)).BeginInit();
            pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlpSchemas)).BeginInit();
            tlpSchemas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbSchemas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(RootSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemCBSchemas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemLBLSchemas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItemSchema)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabObjects)).BeginInit();
            tabObjects.SuspendLayout();
            tabDBObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridCObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridVObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repoImagedComboBox)).BeginInit();
            tabSCObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridCSCObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridVSCObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlpTypes)).BeginInit();
            tlpTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbTypes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(RootTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemLBLTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemCBTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItemTypes)).BeginInit();
            SuspendLayout();
            // 
            // btnImport
            // 
            btnImport.Location = new System.Drawing.Point(90, 74);
            btnImport.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(75, 22);
            btnImport.TabIndex = 2;
            btnImport.Text = "Import";
            btnImport.Click += new System.EventHandler(BtnImportClick);
            // 
            // btnExport
            // 
            btnExport.Location = new System.Drawing.Point(6, 74);
            btnExport.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(75, 22);
            btnExport.TabIndex = 1;
            btnExport.Text = "Export";
            btnExport.Click += new System.EventHandler(BtnExportClick);
            // 
            // pnlMain
            // 
            pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlMain.Controls.Add(tlpSchemas);
            pnlMain.Controls.Add(tabObjects);
            pnlMain.Controls.Add(tlpTypes);
            pnlMain.Controls.Add(btnImport);
            pnlMain.Controls.Add(btnExport);
            pnlMain.Controls.Add(btnObjects);
            pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlMain.Location = new System.Drawing.Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            pnlMain.Size = new System.Drawing.Size(742, 484);
            pnlMain.TabIndex = 17;
            // 
            // tlpSchemas
            // 
            tlpSchemas.AllowCustomization = false;
            tlpSchemas.Controls.Add(lblSchemas);
            tlpSchemas.Controls.Add(cbSchemas);
            tlpSchemas.Location = new System.Drawing.Point(5, 3);
            tlpSchemas.Name = "tlpSchemas";
            tlpSchemas.Root = RootSchema;
            tlpSchemas.Size = new System.Drawing.Size(549, 26);
            tlpSchemas.TabIndex = 27;
            tlpSchemas.Text = "layoutControl2";
            // 
            // lblSchemas
            // 
            lblSchemas.Location = new System.Drawing.Point(2, 2);
            lblSchemas.Name = "lblSchemas";
            lblSchemas.Size = new System.Drawing.Size(41, 13);
            lblSchemas.StyleController = tlpSchemas;
            lblSchemas.TabIndex = 19;
            lblSchemas.Text = "Schema:";
            // 
            // cbSchemas
            // 
            cbSchemas.Location = new System.Drawing.Point(73, 2);
            cbSchemas.Name = "cbSchemas";
            cbSchemas.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbSchemas.Properties.DisplayMember = OWNER;
            cbSchemas.Properties.PopupSizeable = false;
            cbSchemas.Size = new System.Drawing.Size(474, 20);
            cbSchemas.StyleController = tlpSchemas;
            cbSchemas.TabIndex = 20;
            // 
            // RootSchema
            // 
            RootSchema.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            RootSchema.GroupBordersVisible = false;
            RootSchema.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                LayoutControlItemCBSchemas,
                LayoutControlItemLBLSchemas,
                emptySpaceItemSchema});
            RootSchema.Location = new System.Drawing.Point(0, 0);
            RootSchema.Name = "RootSchema";
            RootSchema.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            RootSchema.Size = new System.Drawing.Size(549, 26);
            RootSchema.TextVisible = false;
            // 
            // LayoutControlItemCBSchemas
            // 
            LayoutControlItemCBSchemas.Control = cbSchemas;
            LayoutControlItemCBSchemas.Location = new System.Drawing.Point(71, 0);
            LayoutControlItemCBSchemas.Name = "LayoutControlItemCBSchemas";
            LayoutControlItemCBSchemas.Size = new System.Drawing.Size(478, 26);
            LayoutControlItemCBSchemas.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItemCBSchemas.TextVisible = false;
            // 
            // LayoutControlItemLBLSchemas
            // 
            LayoutControlItemLBLSchemas.Control = lblSchemas;
            LayoutControlItemLBLSchemas.Location = new System.Drawing.Point(0, 0);
            LayoutControlItemLBLSchemas.Name = "LayoutControlItemLBLSchemas";
            LayoutControlItemLBLSchemas.Size = new System.Drawing.Size(45, 26);
            LayoutControlItemLBLSchemas.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItemLBLSchemas.TextVisible = false;
            // 
            // emptySpaceItemSchema
            // 
            emptySpaceItemSchema.AllowHotTrack = false;
            emptySpaceItemSchema.Location = new System.Drawing.Point(45, 0);
            emptySpaceItemSchema.Name = "emptySpaceItemSchema";
            emptySpaceItemSchema.Size = new System.Drawing.Size(26, 26);
            emptySpaceItemSchema.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabObjects
            // 
            tabObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            tabObjects.Location = new System.Drawing.Point(6, 102);
            tabObjects.Name = "tabObjects";
            tabObjects.SelectedTabPage = tabDBObjects;
            tabObjects.Size = new System.Drawing.Size(733, 382);
            tabObjects.TabIndex = 25;
            tabObjects.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                tabDBObjects,
                tabSCObjects});
            tabObjects.Visible = false;
            // 
            // tabDBObjects
            // 
            tabDBObjects.Controls.Add(gridCObjects);
            tabDBObjects.Name = "tabDBObjects";
            tabDBObjects.Padding = new System.Windows.Forms.Padding(3);
            tabDBObjects.Size = new System.Drawing.Size(727, 354);
            tabDBObjects.Text = "Database";
            // 
            // gridCObjects
            // 
            gridCObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            gridCObjects.Location = new System.Drawing.Point(3, 3);
            gridCObjects.MainView = gridVObjects;
            gridCObjects.Name = "gridCObjects";
            gridCObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repoImagedComboBox});
            gridCObjects.Size = new System.Drawing.Size(721, 346);
            gridCObjects.TabIndex = 24;
            gridCObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridVObjects});
            // 
            // gridVObjects
            // 
            gridVObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            gridVObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                gcolName,
                gcolSchema,
                gcolType});
            gridVObjects.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gridVObjects.GridControl = gridCObjects;
            gridVObjects.Name = "gridVObjects";
            gridVObjects.OptionsBehavior.Editable = false;
            gridVObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridVObjects.OptionsSelection.MultiSelect = true;
            gridVObjects.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridVObjects.OptionsView.ShowAutoFilterRow = true;
            gridVObjects.OptionsView.ShowGroupPanel = false;
            gridVObjects.OptionsView.ShowIndicator = false;
            gridVObjects.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridVObjectsFormattingRow);
            gridVObjects.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(GridVObjectsSelectionChanged);
            // 
            // gcolName
            // 
            gcolName.Caption = "Object";
            gcolName.ColumnEdit = repoImagedComboBox;
            gcolName.FieldName = OBJECT;
            gcolName.Name = "gcolName";
            gcolName.Visible = true;
            gcolName.VisibleIndex = 1;
            // 
            // repoImagedComboBox
            // 
            repoImagedComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            repoImagedComboBox.Name = "repoImagedComboBox";
            // 
            // gcolSchema
            // 
            gcolSchema.Caption = "Schema";
            gcolSchema.FieldName = OWNER;
            gcolSchema.Name = "gcolSchema";
            gcolSchema.Visible = true;
            gcolSchema.VisibleIndex = 2;
            // 
            // gcolType
            // 
            gcolType.Caption = "Type";
            gcolType.FieldName = "Type";
            gcolType.Name = "gcolType";
            gcolType.Visible = true;
            gcolType.VisibleIndex = 3;
            // 
            // tabSCObjects
            // 
            tabSCObjects.Controls.Add(gridCSCObjects);
            tabSCObjects.Name = "tabSCObjects";
            tabSCObjects.Padding = new System.Windows.Forms.Padding(3);
            tabSCObjects.Size = new System.Drawing.Size(727, 354);
            tabSCObjects.Text = "Repository only";
            // 
            // gridCSCObjects
            // 
            gridCSCObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            gridCSCObjects.Location = new System.Drawing.Point(3, 3);
            gridCSCObjects.MainView = gridVSCObjects;
            gridCSCObjects.Name = "gridCSCObjects";
            gridCSCObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repoImagedComboBox});
            gridCSCObjects.Size = new System.Drawing.Size(721, 343);
            gridCSCObjects.TabIndex = 0;
            gridCSCObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridVSCObjects});
            // 
            // gridVSCObjects
            // 
            gridVSCObjects.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            gridVSCObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                gcolName,
                gcolSchema,
                gcolType});
            gridVObjects.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gridVSCObjects.GridControl = gridCSCObjects;
            gridVSCObjects.Name = "gridVSCObjects";
            gridVSCObjects.OptionsBehavior.Editable = false;
            gridVObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridVSCObjects.OptionsSelection.MultiSelect = true;
            gridVSCObjects.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridVSCObjects.OptionsView.ShowGroupPanel = false;
            gridVSCObjects.OptionsView.ShowIndicator = false;
            gridVSCObjects.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridVObjectsFormattingRow);
            gridVSCObjects.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(GridVObjectsSelectionChanged);
            // 
            // tlpTypes
            // 
            tlpTypes.AllowCustomization = false;
            tlpTypes.Controls.Add(lblTypes);
            tlpTypes.Controls.Add(cbTypes);
            tlpTypes.Location = new System.Drawing.Point(5, 35);
            tlpTypes.Name = "tlpTypes";
            tlpTypes.Root = RootTypes;
            tlpTypes.Size = new System.Drawing.Size(549, 24);
            tlpTypes.TabIndex = 26;
            tlpTypes.Text = "layoutControl1";
            // 
            // lblTypes
            // 
            lblTypes.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblTypes.Location = new System.Drawing.Point(2, 2);
            lblTypes.Name = "lblTypes";
            lblTypes.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            lblTypes.Size = new System.Drawing.Size(29, 13);
            lblTypes.StyleController = tlpTypes;
            lblTypes.TabIndex = 20;
            lblTypes.Text = "Type:";
            // 
            // cbTypes
            // 
            cbTypes.Anchor = System.Windows.Forms.AnchorStyles.None;
            cbTypes.Location = new System.Drawing.Point(73, 2);
            cbTypes.Name = "cbTypes";
            cbTypes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbTypes.Properties.DisplayMember = "Type";
            cbTypes.Properties.DropDownRows = 23;
            cbTypes.Properties.ImageMember = "Image";
            cbTypes.Properties.PopupSizeable = false;
            cbTypes.Size = new System.Drawing.Size(474, 20);
            cbTypes.StyleController = tlpTypes;
            cbTypes.TabIndex = 21;
            // 
            // RootTypes
            // 
            RootTypes.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            RootTypes.GroupBordersVisible = false;
            RootTypes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                LayoutControlItemLBLTypes,
                LayoutControlItemCBTypes,
                emptySpaceItemTypes});
            RootTypes.Location = new System.Drawing.Point(0, 0);
            RootTypes.Name = "RootTypes";
            RootTypes.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            RootTypes.Size = new System.Drawing.Size(549, 24);
            RootTypes.TextVisible = false;
            // 
            // LayoutControlItemLBLTypes
            // 
            LayoutControlItemLBLTypes.Control = lblTypes;
            LayoutControlItemLBLTypes.Location = new System.Drawing.Point(0, 0);
            LayoutControlItemLBLTypes.Name = "LayoutControlItemLBLTypes";
            LayoutControlItemLBLTypes.Size = new System.Drawing.Size(33, 24);
            LayoutControlItemLBLTypes.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItemLBLTypes.TextVisible = false;
            // 
            // LayoutControlItemCBTypes
            // 
            LayoutControlItemCBTypes.Control = cbTypes;
            LayoutControlItemCBTypes.Location = new System.Drawing.Point(71, 0);
            LayoutControlItemCBTypes.Name = "LayoutControlItemCBTypes";
            LayoutControlItemCBTypes.Size = new System.Drawing.Size(478, 24);
            LayoutControlItemCBTypes.TextSize = new System.Drawing.Size(0, 0);
            LayoutControlItemCBTypes.TextVisible = false;
            // 
            // emptySpaceItemTypes
            // 
            emptySpaceItemTypes.AllowHotTrack = false;
            emptySpaceItemTypes.Location = new System.Drawing.Point(33, 0);
            emptySpaceItemTypes.Name = "emptySpaceItemTypes";
            emptySpaceItemTypes.Size = new System.Drawing.Size(38, 24);
            emptySpaceItemTypes.TextSize = new System.Drawing.Size(0, 0);
            // 
            // btnObjects
            // 
            btnObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnObjects.Location = new System.Drawing.Point(638, 74);
            btnObjects.Name = "btnObjects";
            btnObjects.Size = new System.Drawing.Size(100, 22);
            btnObjects.TabIndex = 22;
            btnObjects.Text = "Show objects";
            btnObjects.Click += new System.EventHandler(BtnObjectsClick);
            // 
            // ObjectFilter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ObjectFilter";
            Size = new System.Drawing.Size(742, 484);
            ((System.ComponentModel.ISupportInitialize)(pnlMain)).EndInit();
            pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlpSchemas)).EndInit();
            tlpSchemas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbSchemas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(RootSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemCBSchemas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemLBLSchemas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItemSchema)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabObjects)).EndInit();
            tabObjects.ResumeLayout(false);
            tabDBObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridCObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridVObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repoImagedComboBox)).EndInit();
            tabSCObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridCSCObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridVSCObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlpTypes)).EndInit();
            tlpTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbTypes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(RootTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemLBLTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutControlItemCBTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItemTypes)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnObjects;
        private DevExpress.XtraTab.XtraTabControl tabObjects;
        private DevExpress.XtraTab.XtraTabPage tabDBObjects;
        private DevExpress.XtraTab.XtraTabPage tabSCObjects;
        private DevExpress.XtraEditors.PanelControl pnlMain;
        private DevExpress.XtraEditors.LabelControl lblTypes;
        private DevExpress.XtraEditors.LabelControl lblSchemas;
        private DevExpress.XtraGrid.GridControl gridCObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVObjects;
        private DevExpress.XtraGrid.GridControl gridCSCObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridVSCObjects;
        private CheckedImageComboBoxEdit cbTypes;
        private CheckedImageComboBoxEdit cbSchemas;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolSchema;
        private DevExpress.XtraGrid.Columns.GridColumn gcolType;
        private RepositoryItemImagedComboBoxEdit repoImagedComboBox;
        private DevExpress.XtraLayout.LayoutControl tlpSchemas;
        private DevExpress.XtraLayout.LayoutControlGroup RootSchema;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemCBSchemas;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemLBLSchemas;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemSchema;
        private DevExpress.XtraLayout.LayoutControl tlpTypes;
        private DevExpress.XtraLayout.LayoutControlGroup RootTypes;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemLBLTypes;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemCBTypes;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemTypes;
    }
}
