namespace SelsaRen.SourceControlUI.UI.Forms
{
    partial class ResolveConflictsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridDifferences = new DevExpress.XtraGrid.GridControl();
            this.gridViewDifferences = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repoItemTypes = new global::SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repoItemStatus = new global::SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit();
            this.pnlCommitPage = new DevExpress.XtraEditors.PanelControl();
            this.splitContainer1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.lblChangesCount = new DevExpress.XtraEditors.LabelControl();
            this.lblChanges = new DevExpress.XtraEditors.LabelControl();
            this.pnlConflict = new DevExpress.XtraEditors.PanelControl();
            this.cmbConflict = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnResolve = new DevExpress.XtraEditors.SimpleButton();
            this.pnlComment = new DevExpress.XtraEditors.PanelControl();
            this.txtComment = new DevExpress.XtraEditors.MemoEdit();
            this.pnlButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnFinishMerge = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancleMerge = new DevExpress.XtraEditors.SimpleButton();
            this.m_mergeDiffTool = new global::SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool();
            this.toolTipMerge = new System.Windows.Forms.ToolTip();
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommitPage)).BeginInit();
            this.pnlCommitPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlConflict)).BeginInit();
            this.pnlConflict.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConflict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComment)).BeginInit();
            this.pnlComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridDifferences
            // 
            this.gridDifferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDifferences.Location = new System.Drawing.Point(1, 20);
            this.gridDifferences.MainView = this.gridViewDifferences;
            this.gridDifferences.Name = "gridDifferences";
            this.gridDifferences.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoItemTypes,
            this.repoItemStatus});
            this.gridDifferences.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gridDifferences.Size = new System.Drawing.Size(1182, 254);
            this.gridDifferences.TabIndex = 4;
            this.gridDifferences.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDifferences});
            // 
            // gridViewDifferences
            // 
            this.gridViewDifferences.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridViewDifferences.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colSchema,
            this.colType,
            this.colStatus});
            this.gridViewDifferences.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewDifferences.GridControl = this.gridDifferences;
            this.gridViewDifferences.Name = "gridViewDifferences";
            this.gridViewDifferences.OptionsBehavior.Editable = false;
            this.gridViewDifferences.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDifferences.OptionsSelection.MultiSelect = true;
            this.gridViewDifferences.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDifferences.OptionsView.ShowAutoFilterRow = true;
            this.gridViewDifferences.OptionsView.ShowGroupPanel = false;
            this.gridViewDifferences.OptionsView.ShowIndicator = false;
            this.gridViewDifferences.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridViewDifferencesFocusedRowChanged);
            this.gridViewDifferences.ColumnFilterChanged += new System.EventHandler(this.GridExDifferencesFilterApplied);
            this.gridViewDifferences.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplyChangesOnEnter);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 84;
            // 
            // colSchema
            // 
            this.colSchema.Caption = "Schema";
            this.colSchema.FieldName = "Schema";
            this.colSchema.Name = "colSchema";
            this.colSchema.Visible = true;
            this.colSchema.VisibleIndex = 2;
            this.colSchema.Width = 84;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.ColumnEdit = this.repoItemTypes;
            this.colType.FieldName = "ObjectType";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 84;
            // 
            // repoItemTypes
            // 
            this.repoItemTypes.AutoHeight = false;
            this.repoItemTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repoItemTypes.Name = "repoItemTypes";
            // 
            // colStatus
            // 
            this.colStatus.Caption = "Status";
            this.colStatus.ColumnEdit = this.repoItemStatus;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 4;
            this.colStatus.Width = 84;
            // 
            // repoItemStatus
            // 
            this.repoItemStatus.AutoHeight = false;
            this.repoItemStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repoItemStatus.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repoItemStatus.Name = "repoItemStatus";
            // 
            // pnlCommitPage
            // 
            this.pnlCommitPage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCommitPage.Controls.Add(this.splitContainer1);
            this.pnlCommitPage.Location = new System.Drawing.Point(2, 6);
            this.pnlCommitPage.MinimumSize = new System.Drawing.Size(650, 400);
            this.pnlCommitPage.Name = "pnlCommitPage";
            this.pnlCommitPage.Size = new System.Drawing.Size(1192, 588);
            this.pnlCommitPage.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Horizontal = false;
            this.splitContainer1.Location = new System.Drawing.Point(2, 2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.splitContainer1.Panel1.Controls.Add(this.lblChangesCount);
            this.splitContainer1.Panel1.Controls.Add(this.lblChanges);
            this.splitContainer1.Panel1.Controls.Add(this.gridDifferences);
            this.splitContainer1.Panel2.Controls.Add(this.pnlConflict);
            this.splitContainer1.Panel2.Controls.Add(this.pnlComment);
            this.splitContainer1.Panel2.Controls.Add(this.pnlButtons);
            this.splitContainer1.Panel2.Controls.Add(this.m_mergeDiffTool);
            this.splitContainer1.Size = new System.Drawing.Size(1188, 584);
            this.splitContainer1.SplitterPosition = 284;
            this.splitContainer1.TabIndex = 8;
            // 
            // lblChangesCount
            // 
            this.lblChangesCount.Location = new System.Drawing.Point(61, 1);
            this.lblChangesCount.Name = "lblChangesCount";
            this.lblChangesCount.Size = new System.Drawing.Size(0, 13);
            this.lblChangesCount.TabIndex = 23;
            // 
            // lblChanges
            // 
            this.lblChanges.Location = new System.Drawing.Point(7, 1);
            this.lblChanges.Name = "lblChanges";
            this.lblChanges.Size = new System.Drawing.Size(48, 13);
            this.lblChanges.TabIndex = 3;
            this.lblChanges.Text = "Changes:";
            // 
            // pnlConflict
            // 
            this.pnlConflict.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConflict.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlConflict.Appearance.Options.UseBackColor = true;
            this.pnlConflict.Controls.Add(this.cmbConflict);
            this.pnlConflict.Controls.Add(this.btnResolve);
            this.pnlConflict.Location = new System.Drawing.Point(3, 3);
            this.pnlConflict.Name = "pnlConflict";
            this.pnlConflict.Size = new System.Drawing.Size(1187, 30);
            this.pnlConflict.TabIndex = 8;
            // 
            // cmbConflict
            // 
            this.cmbConflict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbConflict.EditValue = "Choose solution";
            this.cmbConflict.Location = new System.Drawing.Point(977, 3);
            this.cmbConflict.Margin = new System.Windows.Forms.Padding(0);
            this.cmbConflict.MinimumSize = new System.Drawing.Size(0, 22);
            this.cmbConflict.Name = "cmbConflict";
            this.cmbConflict.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbConflict.Properties.DropDownRows = 3;
            this.cmbConflict.Properties.Items.AddRange(new object[] {
            global::SelsaRen.SourceControlUI.Properties.Resource.KEEP_LOCAL,
            global::SelsaRen.SourceControlUI.Properties.Resource.TAKE_FROM_REPOSITORY,
            global::SelsaRen.SourceControlUI.Properties.Resource.MERGE});
            this.cmbConflict.Size = new System.Drawing.Size(127, 20);
            this.cmbConflict.TabIndex = 3;
            this.cmbConflict.Visible = false;
            this.cmbConflict.SelectedIndexChanged += new System.EventHandler(this.CmbConflictSelectedItemChanged);
            // 
            // btnResolve
            // 
            this.btnResolve.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResolve.Enabled = false;
            this.btnResolve.Location = new System.Drawing.Point(1107, 3);
            this.btnResolve.Name = "btnResolve";
            this.btnResolve.Size = new System.Drawing.Size(75, 22);
            this.btnResolve.TabIndex = 7;
            this.btnResolve.Text = "Confirm";
            this.btnResolve.Visible = false;
            this.btnResolve.Click += new System.EventHandler(this.BtnConfirmClick);
            // 
            // pnlComment
            // 
            this.pnlComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlComment.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.pnlComment.Controls.Add(this.txtComment);
            this.pnlComment.Location = new System.Drawing.Point(3, 3);
            this.pnlComment.Name = "pnlComment";
            this.pnlComment.Size = new System.Drawing.Size(1185, 63);
            this.pnlComment.TabIndex = 25;
            this.pnlComment.Visible = false;
            // 
            // txtComment
            // 
            this.txtComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComment.Location = new System.Drawing.Point(2, 2);
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(1181, 59);
            this.txtComment.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.Appearance.Options.UseBackColor = true;
            this.pnlButtons.Controls.Add(this.btnFinishMerge);
            this.pnlButtons.Controls.Add(this.btnCancleMerge);
            this.pnlButtons.Location = new System.Drawing.Point(-2, 265);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(1192, 30);
            this.pnlButtons.TabIndex = 28;
            // 
            // btnFinishMerge
            // 
            this.btnFinishMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinishMerge.Location = new System.Drawing.Point(1034, 5);
            this.btnFinishMerge.Name = "btnFinishMerge";
            this.btnFinishMerge.Size = new System.Drawing.Size(75, 22);
            this.btnFinishMerge.TabIndex = 27;
            this.btnFinishMerge.Text = "Finish";
            this.btnFinishMerge.Click += new System.EventHandler(this.BtnFinishMergeClick);
            // 
            // btnCancleMerge
            // 
            this.btnCancleMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancleMerge.Location = new System.Drawing.Point(1112, 5);
            this.btnCancleMerge.Name = "btnCancleMerge";
            this.btnCancleMerge.Size = new System.Drawing.Size(75, 22);
            this.btnCancleMerge.TabIndex = 26;
            this.btnCancleMerge.Text = "Cancel";
            this.btnCancleMerge.Click += new System.EventHandler(this.BtnCancleMergeClick);
            // 
            // m_mergeDiffTool
            // 
            this.m_mergeDiffTool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_mergeDiffTool.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_mergeDiffTool.Appearance.Options.UseFont = true;
            this.m_mergeDiffTool.Location = new System.Drawing.Point(-4, 36);
            this.m_mergeDiffTool.Name = "m_mergeDiffTool";
            this.m_mergeDiffTool.OptionsFilePath = null;
            this.m_mergeDiffTool.Size = new System.Drawing.Size(1192, 223);
            this.m_mergeDiffTool.TabIndex = 0;
            // 
            // ResolveConflictsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1200, 600);
            this.Controls.Add(this.pnlCommitPage);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 400);
            this.Name = "ResolveConflictsForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resolve conflicts";
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommitPage)).EndInit();
            this.pnlCommitPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlConflict)).EndInit();
            this.pnlConflict.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbConflict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComment)).EndInit();
            this.pnlComment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool m_mergeDiffTool;
        private DevExpress.XtraGrid.GridControl gridDifferences;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDifferences;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private global::SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit repoItemTypes;
        private global::SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit repoItemStatus;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbConflict;
        private DevExpress.XtraEditors.MemoEdit txtComment;
        private System.Windows.Forms.ToolTip toolTipMerge;
        private DevExpress.XtraEditors.SimpleButton btnFinishMerge;
        private DevExpress.XtraEditors.SimpleButton btnCancleMerge;
        private DevExpress.XtraEditors.SimpleButton btnResolve;
        private DevExpress.XtraEditors.LabelControl lblChanges;
        private DevExpress.XtraEditors.LabelControl lblChangesCount;
        private DevExpress.XtraEditors.PanelControl pnlCommitPage;
        private DevExpress.XtraEditors.PanelControl pnlConflict;
        private DevExpress.XtraEditors.PanelControl pnlComment;
        private DevExpress.XtraEditors.PanelControl pnlButtons;
    }
}
