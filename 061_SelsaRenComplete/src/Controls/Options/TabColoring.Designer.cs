namespace SelsaRen.Complete.Controls.Options
{
    partial class TabColoring
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataSet1 = new System.Data.DataSet();
            this.globalColoring = new System.Data.DataTable();
            this.dataColumnServerColoring = new System.Data.DataColumn();
            this.dataColumnDatabaseColoring = new System.Data.DataColumn();
            this.dataColumnEnvironmentColoring = new System.Data.DataColumn();
            this.dataColumnColorColoring = new System.Data.DataColumn();
            this.globalEnvironments = new System.Data.DataTable();
            this.dataColumnEnvironmentName = new System.Data.DataColumn();
            this.dataColumnColor = new System.Data.DataColumn();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dataGridColoring = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnServerColoring = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDatabaseColoring = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dataColumnEnvironmantColoring = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnColorColoring = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cbServersColoring = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbDatabasesColoring = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbEnvironmentColoring = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnAddColoring = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteColoring = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveColoring = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditEnvironmentColoring = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.TabColoringlayoutControl2ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.errorProviderEmptyFields = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalColoring)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalEnvironments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridColoring)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServersColoring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabasesColoring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnvironmentColoring.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabColoringlayoutControl2ConvertedLayout)).BeginInit();
            this.TabColoringlayoutControl2ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderEmptyFields)).BeginInit();
            this.SuspendLayout();
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.globalColoring,
            this.globalEnvironments});
            // 
            // globalColoring
            // 
            this.globalColoring.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnServerColoring,
            this.dataColumnDatabaseColoring,
            this.dataColumnEnvironmentColoring,
            this.dataColumnColorColoring});
            this.globalColoring.TableName = "GlobalColoring";
            // 
            // dataColumnServerColoring
            // 
            this.dataColumnServerColoring.ColumnName = "Server";
            // 
            // dataColumnDatabaseColoring
            // 
            this.dataColumnDatabaseColoring.ColumnName = "Database";
            // 
            // dataColumnEnvironmentColoring
            // 
            this.dataColumnEnvironmentColoring.ColumnName = "Environment";
            // 
            // dataColumnColorColoring
            // 
            this.dataColumnColorColoring.ColumnName = "Color";
            this.dataColumnColorColoring.DataType = typeof(int);
            // 
            // globalEnvironments
            // 
            this.globalEnvironments.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnEnvironmentName,
            this.dataColumnColor});
            this.globalEnvironments.TableName = "GlobalEnvironments";
            // 
            // dataColumnEnvironmentName
            // 
            this.dataColumnEnvironmentName.ColumnName = "Name";
            // 
            // dataColumnColor
            // 
            this.dataColumnColor.ColumnName = "Color";
            this.dataColumnColor.DataType = typeof(int);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.cbServersColoring);
            this.layoutControl1.Controls.Add(this.cbDatabasesColoring);
            this.layoutControl1.Controls.Add(this.cbEnvironmentColoring);
            this.layoutControl1.Controls.Add(this.btnAddColoring);
            this.layoutControl1.Controls.Add(this.btnDeleteColoring);
            this.layoutControl1.Controls.Add(this.btnSaveColoring);
            this.layoutControl1.Controls.Add(this.btnEditEnvironmentColoring);
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(553, 498);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(2, 106);
            this.gridControl1.MainView = this.dataGridColoring;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(0);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(549, 390);
            this.gridControl1.TabIndex = 11;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataGridColoring});
            // 
            // dataGridColoring
            // 
            this.dataGridColoring.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnServerColoring,
            this.gridColumnDatabaseColoring,
            this.dataColumnEnvironmantColoring,
            this.gridColumnColorColoring});
            this.dataGridColoring.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.dataGridColoring.GridControl = this.gridControl1;
            this.dataGridColoring.Name = "dataGridColoring";
            this.dataGridColoring.OptionsBehavior.Editable = false;
            this.dataGridColoring.OptionsCustomization.AllowColumnMoving = false;
            this.dataGridColoring.OptionsMenu.EnableColumnMenu = false;
            this.dataGridColoring.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dataGridColoring.OptionsView.ShowGroupPanel = false;
            this.dataGridColoring.OptionsView.ShowIndicator = false;
            this.dataGridColoring.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.dataGridColoring_RowCellStyle);
            this.dataGridColoring.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dataGridColoring_FocusedRowChanged);
            this.dataGridColoring.Click += new System.EventHandler(this.DataGridTabColoringClick);
            // 
            // gridColumnServerColoring
            // 
            this.gridColumnServerColoring.Caption = "Server";
            this.gridColumnServerColoring.Name = "gridColumnServerColoring";
            this.gridColumnServerColoring.OptionsFilter.AllowFilter = false;
            this.gridColumnServerColoring.Visible = true;
            this.gridColumnServerColoring.VisibleIndex = 0;
            // 
            // gridColumnDatabaseColoring
            // 
            this.gridColumnDatabaseColoring.Caption = "Database";
            this.gridColumnDatabaseColoring.Name = "gridColumnDatabaseColoring";
            this.gridColumnDatabaseColoring.OptionsFilter.AllowFilter = false;
            this.gridColumnDatabaseColoring.Visible = true;
            this.gridColumnDatabaseColoring.VisibleIndex = 1;
            // 
            // dataColumnEnvironmantColoring
            // 
            this.dataColumnEnvironmantColoring.Caption = "Environment";
            this.dataColumnEnvironmantColoring.Name = "dataColumnEnvironmantColoring";
            this.dataColumnEnvironmantColoring.OptionsFilter.AllowFilter = false;
            this.dataColumnEnvironmantColoring.Visible = true;
            this.dataColumnEnvironmantColoring.VisibleIndex = 2;
            // 
            // gridColumnColorColoring
            // 
            this.gridColumnColorColoring.Caption = "Color";
            this.gridColumnColorColoring.FieldName = "Color";
            this.gridColumnColorColoring.Name = "gridColumnColorColoring";
            this.gridColumnColorColoring.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnColorColoring.OptionsFilter.AllowFilter = false;
            this.gridColumnColorColoring.Visible = true;
            this.gridColumnColorColoring.VisibleIndex = 3;
            // 
            // cbServersColoring
            // 
            this.cbServersColoring.Location = new System.Drawing.Point(69, 2);
            this.cbServersColoring.Name = "cbServersColoring";
            this.cbServersColoring.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbServersColoring.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbServersColoring.Size = new System.Drawing.Size(264, 20);
            this.cbServersColoring.StyleController = this.layoutControl1;
            this.cbServersColoring.TabIndex = 4;
            this.cbServersColoring.TextChanged += new System.EventHandler(this.ServersColoring_TextChanged);
            // 
            // cbDatabasesColoring
            // 
            this.cbDatabasesColoring.Location = new System.Drawing.Point(69, 26);
            this.cbDatabasesColoring.Name = "cbDatabasesColoring";
            this.cbDatabasesColoring.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDatabasesColoring.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbDatabasesColoring.Size = new System.Drawing.Size(264, 20);
            this.cbDatabasesColoring.StyleController = this.layoutControl1;
            this.cbDatabasesColoring.TabIndex = 5;
            this.cbDatabasesColoring.TextChanged += new System.EventHandler(this.DatabaseColoring_TextChanged);
            // 
            // cbEnvironmentColoring
            // 
            this.cbEnvironmentColoring.Location = new System.Drawing.Point(69, 50);
            this.cbEnvironmentColoring.Name = "cbEnvironmentColoring";
            this.cbEnvironmentColoring.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbEnvironmentColoring.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbEnvironmentColoring.Size = new System.Drawing.Size(264, 20);
            this.cbEnvironmentColoring.StyleController = this.layoutControl1;
            this.cbEnvironmentColoring.TabIndex = 6;
            this.cbEnvironmentColoring.TextChanged += new System.EventHandler(this.EnvironmentColoring_TextChanged);
            // 
            // btnAddColoring
            // 
            this.btnAddColoring.Location = new System.Drawing.Point(2, 77);
            this.btnAddColoring.MaximumSize = new System.Drawing.Size(59, 0);
            this.btnAddColoring.MinimumSize = new System.Drawing.Size(59, 0);
            this.btnAddColoring.Name = "btnAddColoring";
            this.btnAddColoring.Size = new System.Drawing.Size(59, 22);
            this.btnAddColoring.StyleController = this.layoutControl1;
            this.btnAddColoring.TabIndex = 7;
            this.btnAddColoring.Text = "Add";
            this.btnAddColoring.Click += new System.EventHandler(this.ToolStripBtnAddColoringClick);
            // 
            // btnDeleteColoring
            // 
            this.btnDeleteColoring.Location = new System.Drawing.Point(65, 77);
            this.btnDeleteColoring.MaximumSize = new System.Drawing.Size(71, 0);
            this.btnDeleteColoring.MinimumSize = new System.Drawing.Size(71, 0);
            this.btnDeleteColoring.Name = "btnDeleteColoring";
            this.btnDeleteColoring.Size = new System.Drawing.Size(71, 22);
            this.btnDeleteColoring.StyleController = this.layoutControl1;
            this.btnDeleteColoring.TabIndex = 8;
            this.btnDeleteColoring.Text = "Delete";
            this.btnDeleteColoring.Click += new System.EventHandler(this.ToolStripButtonRemoveColoringClick);
            // 
            // btnSaveColoring
            // 
            this.btnSaveColoring.Location = new System.Drawing.Point(140, 77);
            this.btnSaveColoring.MaximumSize = new System.Drawing.Size(62, 0);
            this.btnSaveColoring.MinimumSize = new System.Drawing.Size(62, 0);
            this.btnSaveColoring.Name = "btnSaveColoring";
            this.btnSaveColoring.Size = new System.Drawing.Size(62, 22);
            this.btnSaveColoring.StyleController = this.layoutControl1;
            this.btnSaveColoring.TabIndex = 9;
            this.btnSaveColoring.Text = "Save";
            this.btnSaveColoring.Click += new System.EventHandler(this.btnSaveColoring_Click);
            // 
            // btnEditEnvironmentColoring
            // 
            this.btnEditEnvironmentColoring.Location = new System.Drawing.Point(206, 77);
            this.btnEditEnvironmentColoring.MaximumSize = new System.Drawing.Size(131, 0);
            this.btnEditEnvironmentColoring.MinimumSize = new System.Drawing.Size(131, 0);
            this.btnEditEnvironmentColoring.Name = "btnEditEnvironmentColoring";
            this.btnEditEnvironmentColoring.Size = new System.Drawing.Size(131, 22);
            this.btnEditEnvironmentColoring.StyleController = this.layoutControl1;
            this.btnEditEnvironmentColoring.TabIndex = 10;
            this.btnEditEnvironmentColoring.Text = "Edit environment...";
            this.btnEditEnvironmentColoring.Click += new System.EventHandler(this.EditEnvironmentColoring_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem9,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(553, 498);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cbServersColoring;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(335, 24);
            this.layoutControlItem2.Text = "Server:";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(64, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.cbDatabasesColoring;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(335, 24);
            this.layoutControlItem3.Text = "Database:";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(64, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cbEnvironmentColoring;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(335, 27);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 3);
            this.layoutControlItem4.Text = "Environment:";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(64, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnAddColoring;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 75);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(63, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.gridControl1;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 101);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(553, 397);
            this.layoutControlItem9.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.btnDeleteColoring;
            this.layoutControlItem6.Location = new System.Drawing.Point(63, 75);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(75, 26);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.btnSaveColoring;
            this.layoutControlItem7.Location = new System.Drawing.Point(138, 75);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(66, 26);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.btnEditEnvironmentColoring;
            this.layoutControlItem8.Location = new System.Drawing.Point(204, 75);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(135, 26);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(339, 75);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(214, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(335, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(218, 24);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(335, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(218, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(335, 48);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(218, 27);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // TabColoringlayoutControl2ConvertedLayout
            // 
            this.TabColoringlayoutControl2ConvertedLayout.AllowCustomization = false;
            this.TabColoringlayoutControl2ConvertedLayout.Controls.Add(this.layoutControl1);
            this.TabColoringlayoutControl2ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.TabColoringlayoutControl2ConvertedLayout.Name = "TabColoringlayoutControl2ConvertedLayout";
            this.TabColoringlayoutControl2ConvertedLayout.Root = this.layoutControlGroup2;
            this.TabColoringlayoutControl2ConvertedLayout.Size = new System.Drawing.Size(553, 498);
            this.TabColoringlayoutControl2ConvertedLayout.TabIndex = 1;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(553, 498);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.layoutControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControl1item";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(553, 498);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // errorProviderEmptyFields
            // 
            this.errorProviderEmptyFields.ContainerControl = this;
            // 
            // TabColoring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.TabColoringlayoutControl2ConvertedLayout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TabColoring";
            this.Size = new System.Drawing.Size(556, 501);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalColoring)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalEnvironments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridColoring)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServersColoring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabasesColoring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEnvironmentColoring.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabColoringlayoutControl2ConvertedLayout)).EndInit();
            this.TabColoringlayoutControl2ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderEmptyFields)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.ErrorProvider errorProviderEmptyFields;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControl TabColoringlayoutControl2ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView dataGridColoring;
        private DevExpress.XtraEditors.ComboBoxEdit cbServersColoring;
        private DevExpress.XtraEditors.ComboBoxEdit cbDatabasesColoring;
        private DevExpress.XtraEditors.ComboBoxEdit cbEnvironmentColoring;
        private DevExpress.XtraEditors.SimpleButton btnAddColoring;
        private DevExpress.XtraEditors.SimpleButton btnDeleteColoring;
        private DevExpress.XtraEditors.SimpleButton btnSaveColoring;
        private DevExpress.XtraEditors.SimpleButton btnEditEnvironmentColoring;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnServerColoring;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatabaseColoring;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnColorColoring;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable globalColoring;
        private System.Data.DataColumn dataColumnServerColoring;
        private System.Data.DataColumn dataColumnDatabaseColoring;
        private System.Data.DataColumn dataColumnEnvironmentColoring;
        private System.Data.DataColumn dataColumnColorColoring;
        private System.Data.DataTable globalEnvironments;
        private System.Data.DataColumn dataColumnEnvironmentName;
        private System.Data.DataColumn dataColumnColor;
        private DevExpress.XtraGrid.Columns.GridColumn dataColumnEnvironmantColoring;
    }
}
