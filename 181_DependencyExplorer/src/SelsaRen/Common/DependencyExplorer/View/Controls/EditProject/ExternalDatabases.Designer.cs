namespace SelsaRen.Common.DependencyExplorer.View.Controls.EditProject
{
    partial class ExternalDatabases {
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
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.gcExternalDatabases = new DevExpress.XtraGrid.GridControl();
            this.gvExternalDatabases = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDatabase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcExternalDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExternalDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.gcExternalDatabases);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.Root;
            this.layoutControl.Size = new System.Drawing.Size(348, 412);
            this.layoutControl.TabIndex = 1;
            this.layoutControl.Text = "layoutControl";
            // 
            // gcExternalDatabases
            // 
            this.gcExternalDatabases.Location = new System.Drawing.Point(12, 12);
            this.gcExternalDatabases.MainView = this.gvExternalDatabases;
            this.gcExternalDatabases.Name = "gcExternalDatabases";
            this.gcExternalDatabases.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gcExternalDatabases.Size = new System.Drawing.Size(324, 388);
            this.gcExternalDatabases.TabIndex = 4;
            this.gcExternalDatabases.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvExternalDatabases});
            // 
            // gvExternalDatabases
            // 
            this.gvExternalDatabases.ActiveFilterEnabled = false;
            this.gvExternalDatabases.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDatabase});
            this.gvExternalDatabases.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvExternalDatabases.GridControl = this.gcExternalDatabases;
            this.gvExternalDatabases.Name = "gvExternalDatabases";
            this.gvExternalDatabases.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvExternalDatabases.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvExternalDatabases.OptionsBehavior.Editable = false;
            this.gvExternalDatabases.OptionsCustomization.AllowColumnMoving = false;
            this.gvExternalDatabases.OptionsCustomization.AllowColumnResizing = false;
            this.gvExternalDatabases.OptionsCustomization.AllowFilter = false;
            this.gvExternalDatabases.OptionsSelection.CheckBoxSelectorColumnWidth = 23;
            this.gvExternalDatabases.OptionsSelection.CheckBoxSelectorField = "Checked";
            this.gvExternalDatabases.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvExternalDatabases.OptionsSelection.MultiSelect = true;
            this.gvExternalDatabases.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvExternalDatabases.OptionsView.ShowGroupPanel = false;
            this.gvExternalDatabases.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvExternalDatabases.OptionsView.ShowIndicator = false;
            // 
            // gcDatabase
            // 
            this.gcDatabase.Caption = "Database";
            this.gcDatabase.FieldName = "Database";
            this.gcDatabase.Name = "gcDatabase";
            this.gcDatabase.Visible = true;
            this.gcDatabase.VisibleIndex = 1;
            this.gcDatabase.Width = 298;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.AutoWidth = true;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(348, 412);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gcExternalDatabases;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 392);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // ExternalDatabases
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.Name = "ExternalDatabases";
            this.Size = new System.Drawing.Size(348, 412);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcExternalDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExternalDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gcExternalDatabases;
        private DevExpress.XtraGrid.Views.Grid.GridView gvExternalDatabases;
        private DevExpress.XtraGrid.Columns.GridColumn gcDatabase;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
