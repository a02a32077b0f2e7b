/*
 * A tabbed control that shows the result of an object sync on three pages: a grid of summary
 * captions with object-type icons, a read-only SQL script editor, and a grouped list of warnings.
 * Callers create it and then call Initialize, which fills all three pages. Initialize merges
 * parsing-error strings and Warning objects into one list of WarningGrid rows. It also gives the
 * Warnings tab the icon of the most severe issue. Both the warnings and errors arrays must be
 * non-null, because Initialize iterates them and reads their lengths.
 */
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControlTool;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ImageComboBoxItem = DevExpress.XtraEditors.Controls.ImageComboBoxItem;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    internal class ObjecySyncCtrl : DevExpress.XtraEditors.XtraUserControl
    {
        string[] m_parsingErrors;
        Warning[] m_warnings;

        private IContainer components;
        private SqlEditor sqlEditor;
        private TabPane tabPane;
        private TabNavigationPage tpSequence;
        private TabNavigationPage tpScript;
        private TabNavigationPage tpWarnings;
        private GridControl gridControlSequence;
        private GridView gridViewSequence;
        private GridColumn gridColumnSequence;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxSequence;
        private GridControl gridControlWarnings;
        private GridView gridViewWarnings;
        private GridColumn gridColumnCaption;
        private GridColumn gridColumnCategory;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxCaption;
        private RepositoryItemImageComboBox repositoryItemImageComboBoxCategory;

        internal TabPane TabPane { get { return tabPane; } }
        /// <summary>
        /// Matches the selected page by caption rather than by page reference.
        /// </summary>
        internal bool IsScriptTabShown { get { return (tabPane.SelectedPage.Caption == tpScript.Caption);} }
        internal string ScriptText { get { return sqlEditor.Text; } }

        public ObjecySyncCtrl()
        {
            InitializeComponent();
        }

        public void Initialize(Summary[] summaries, Warning[] warnings, string[] errors, string syncScript)
        {
            gridControlSequence.DataSource = summaries;
            m_warnings = warnings;
            m_parsingErrors = errors;
            sqlEditor.Text = syncScript;

            // Finds the warning with the largest IntPriority. Because the comparison is strict,
            // the first of several equal warnings is kept.
            Warning warningWithHighestSeverity = null;

            foreach (Warning warning in m_warnings)
            {
                if (warningWithHighestSeverity == null || warningWithHighestSeverity.IntPriority < warning.IntPriority)
                {
                    warningWithHighestSeverity = warning;
                }
            }

            // If there are parsing errors, the tab shows yellow unless the top warning is High, in
            // which case High's image wins. With no errors and no warnings, the tab image is left
            // unchanged.
            if (m_parsingErrors.Length > 0)
            {
                //image indicating parse issues and changes
                if (warningWithHighestSeverity == null || WarningPriority.High != warningWithHighestSeverity.Priority)
                {
                    tpWarnings.Image = Properties.Resource.SEVERITY_YELLOW;
                }
                else
                {
                    tpWarnings.Image = UIHelper.Instance.GetWarningImage(warningWithHighestSeverity.Priority);
                }
            }
            else if (warningWithHighestSeverity != null)
            {
                tpWarnings.Image = UIHelper.Instance.GetWarningImage(warningWithHighestSeverity.Priority);
            }

            repositoryItemImageComboBoxSequence.SmallImages = UIHelper.Instance.GetTypeImageCollection();
            foreach (Summary summary in gridControlSequence.DataSource as Summary[])
            {
                int imageIndex;
                // If the object class is not in the indexer, TryGetValue leaves imageIndex at 0,
                // so the first image is used.
                UIHelper.Instance.ImageTypesCollectionIndexer.TryGetValue(summary.TopObject.ObjectClass, out imageIndex);
                repositoryItemImageComboBoxSequence.Items.Add(new ImageComboBoxItem(summary.Caption, imageIndex));
            }

            //Warning list for grid
            int[] warningArrayIndexes = new int[m_parsingErrors.Length + m_warnings.Length];
            // One index per row: indexes below the error count are parsing errors, and the rest
            // map to warnings offset by that count. For example, with 2 errors and 3 warnings,
            // index 4 becomes m_warnings[2].
            for (int i = 0; i < warningArrayIndexes.Length; i++)
            {
                warningArrayIndexes[i] = i;
            }
            List<WarningGrid> warningGrid = new List<WarningGrid>();
            foreach (int warningIndex in warningArrayIndexes)
            {
                if (warningIndex < m_parsingErrors.Length)
                {
                    int imageIndex;
                    // Every parsing error uses the Medium-priority icon, whatever its text.
                    UIHelper.Instance.ImageWarningsCollectionIndexer.TryGetValue(WarningPriority.Medium, out imageIndex);
                    warningGrid.Add(new WarningGrid(m_parsingErrors[warningIndex], 
                        Properties.Resource.PARSING_WARNINGS_CATEGORY, imageIndex));
                }
                else
                {
                    Warning warning = m_warnings[warningIndex - m_parsingErrors.Length];
                    int imageIndex;
                    UIHelper.Instance.ImageWarningsCollectionIndexer.TryGetValue(warning.Priority, out imageIndex);
                    warningGrid.Add(new WarningGrid(warning.Caption, 
                        Properties.Resource.UPDATING_WARNINGS_CATEGORY, imageIndex));
                }
            }
            gridControlWarnings.DataSource = warningGrid;

            repositoryItemImageComboBoxCaption.SmallImages = UIHelper.Instance.GetWarningImageCollection();
            // Adds one combo item per row so the Caption column can show that row's icon next to
            // its text.
            foreach (WarningGrid warningItem in gridControlWarnings.DataSource as List<WarningGrid>)
            {
                repositoryItemImageComboBoxCaption.Items.Add(new ImageComboBoxItem(warningItem.Caption, warningItem.ImageIndex));
            }

            gridViewSequence.BestFitColumns();
            gridViewWarnings.BestFitColumns();
        }

        /// <summary>
        /// The warnings view groups by category. This expands every group after grouping so
        /// individual rows are visible at once.
        /// </summary>
        private void GridView1EndGrouping(object sender, EventArgs e)
        {
            (sender as GridView)?.ExpandAllGroups();
        }

        /// <summary>
        /// Disposes the designer component container before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The warnings view groups on one column, sorted ascending by Category,
        /// and its group rows show an image followed by the value.
        /// </summary>
        private void InitializeComponent()
        {
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            this.tabPane = new TabPane();
            this.tpSequence = new TabNavigationPage();
            this.gridControlSequence = new GridControl();
            this.gridViewSequence = new GridView();
            this.gridColumnSequence = new GridColumn();
            this.repositoryItemImageComboBoxSequence = new RepositoryItemImageComboBox();
            this.tpScript = new TabNavigationPage();
            this.sqlEditor = new SqlEditor();
            this.tpWarnings = new TabNavigationPage();
            this.gridControlWarnings = new GridControl();
            this.gridViewWarnings = new GridView();
            this.gridColumnCaption = new GridColumn();
            this.repositoryItemImageComboBoxCaption = new RepositoryItemImageComboBox();
            this.gridColumnCategory = new GridColumn();
            this.repositoryItemImageComboBoxCategory = new RepositoryItemImageComboBox();
            ((ISupportInitialize)(this.tabPane)).BeginInit();
            this.tabPane.SuspendLayout();
            this.tpSequence.SuspendLayout();
            ((ISupportInitialize)(this.gridControlSequence)).BeginInit();
            ((ISupportInitialize)(this.gridViewSequence)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxSequence)).BeginInit();
            this.tpScript.SuspendLayout();
            this.tpWarnings.SuspendLayout();
            ((ISupportInitialize)(this.gridControlWarnings)).BeginInit();
            ((ISupportInitialize)(this.gridViewWarnings)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxCaption)).BeginInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxCategory)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPane
            // 
            this.tabPane.Controls.Add(this.tpSequence);
            this.tabPane.Controls.Add(this.tpScript);
            this.tabPane.Controls.Add(this.tpWarnings);
            this.tabPane.Dock = DockStyle.Fill;
            this.tabPane.Location = new Point(0, 0);
            this.tabPane.Name = "tabPane";
            this.tabPane.Pages.AddRange(new NavigationPageBase[] {
            this.tpSequence,
            this.tpScript,
            this.tpWarnings});
            this.tabPane.SelectedPage = this.tpSequence;
            this.tabPane.Size = new Size(399, 417);
            this.tabPane.TabIndex = 1;
            // 
            // tpSequence
            // 
            this.tpSequence.Caption = "Sequence";
            this.tpSequence.Controls.Add(this.gridControlSequence);
            this.tpSequence.Name = "tpSequence";
            this.tpSequence.Size = new Size(381, 372);
            this.tpSequence.TabStop = true;
            // 
            // gridControlSequence
            // 
            this.gridControlSequence.Dock = DockStyle.Fill;
            this.gridControlSequence.Location = new Point(0, 0);
            this.gridControlSequence.MainView = this.gridViewSequence;
            this.gridControlSequence.Name = "gridControlSequence";
            this.gridControlSequence.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemImageComboBoxSequence});
            this.gridControlSequence.Size = new Size(381, 372);
            this.gridControlSequence.TabIndex = 0;
            this.gridControlSequence.ViewCollection.AddRange(new BaseView[] {
            this.gridViewSequence});
            // 
            // gridViewSequence
            // 
            this.gridViewSequence.Columns.AddRange(new GridColumn[] {
            this.gridColumnSequence});
            this.gridViewSequence.GridControl = this.gridControlSequence;
            this.gridViewSequence.Name = "gridViewSequence";
            this.gridViewSequence.OptionsBehavior.Editable = false;
            this.gridViewSequence.OptionsView.ShowColumnHeaders = false;
            this.gridViewSequence.OptionsView.ShowGroupPanel = false;
            this.gridViewSequence.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this.gridViewSequence.OptionsView.ShowIndicator = false;
            this.gridViewSequence.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
            this.gridViewSequence.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            // 
            // gridColumnSequence
            // 
            this.gridColumnSequence.ColumnEdit = this.repositoryItemImageComboBoxSequence;
            this.gridColumnSequence.FieldName = "Caption";
            this.gridColumnSequence.Name = "gridColumnSequence";
            this.gridColumnSequence.Visible = true;
            this.gridColumnSequence.VisibleIndex = 0;
            // 
            // repositoryItemImageComboBoxSequence
            // 
            this.repositoryItemImageComboBoxSequence.AutoHeight = false;
            this.repositoryItemImageComboBoxSequence.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxSequence.Name = "repositoryItemImageComboBoxSequence";
            // 
            // tpScript
            // 
            this.tpScript.Caption = "Script";
            this.tpScript.Controls.Add(this.sqlEditor);
            this.tpScript.Name = "tpScript";
            this.tpScript.Padding = new Padding(3);
            this.tpScript.Size = new Size(381, 372);
            this.tpScript.TabStop = true;
            // 
            // sqlEditor
            // 
            this.sqlEditor.Appearance.Font = new Font("Consolas", 9.75F);
            this.sqlEditor.Appearance.Options.UseFont = true;
            this.sqlEditor.AutoScroll = true;
            this.sqlEditor.AutoScrollMinSize = new Size(2, 15);
            this.sqlEditor.CurrentLineNumber = 0;
            this.sqlEditor.Dock = DockStyle.Fill;
            this.sqlEditor.File = null;
            this.sqlEditor.FirstVisibleLineIndex = 0;
            this.sqlEditor.HandleInputLineCollectionChange = true;
            this.sqlEditor.HighlightLineWithChanges = true;
            this.sqlEditor.Location = new Point(3, 3);
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.ReadOnly = true;
            this.sqlEditor.SelectedText = "";
            this.sqlEditor.Size = new Size(375, 366);
            this.sqlEditor.SyntaxHighlighting = true;
            this.sqlEditor.TabIndex = 1;
            // 
            // tpWarnings
            // 
            this.tpWarnings.Caption = "Warnings";
            this.tpWarnings.Controls.Add(this.gridControlWarnings);
            this.tpWarnings.ItemShowMode = ItemShowMode.ImageAndText;
            this.tpWarnings.Name = "tpWarnings";
            this.tpWarnings.Padding = new Padding(3);
            this.tpWarnings.Properties.ShowMode = ItemShowMode.ImageAndText;
            this.tpWarnings.Size = new Size(381, 372);
            this.tpWarnings.TabStop = true;
            // 
            // gridControlWarnings
            // 
            this.gridControlWarnings.Dock = DockStyle.Fill;
            this.gridControlWarnings.Location = new Point(3, 3);
            this.gridControlWarnings.MainView = this.gridViewWarnings;
            this.gridControlWarnings.Name = "gridControlWarnings";
            this.gridControlWarnings.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemImageComboBoxCaption});
            this.gridControlWarnings.Size = new Size(375, 366);
            this.gridControlWarnings.TabIndex = 0;
            this.gridControlWarnings.ViewCollection.AddRange(new BaseView[] {
            this.gridViewWarnings});
            // 
            // gridViewWarnings
            // 
            this.gridViewWarnings.Columns.AddRange(new GridColumn[] {
            this.gridColumnCaption,
            this.gridColumnCategory});
            this.gridViewWarnings.GridControl = this.gridControlWarnings;
            this.gridViewWarnings.GroupCount = 1;
            this.gridViewWarnings.GroupFormat = "[#image]{1} {2}";
            this.gridViewWarnings.Name = "gridViewWarnings";
            this.gridViewWarnings.OptionsBehavior.Editable = false;
            this.gridViewWarnings.OptionsView.ColumnAutoWidth = false;
            this.gridViewWarnings.OptionsView.ShowColumnHeaders = false;
            this.gridViewWarnings.OptionsView.ShowGroupPanel = false;
            this.gridViewWarnings.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this.gridViewWarnings.OptionsView.ShowIndicator = false;
            this.gridViewWarnings.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
            this.gridViewWarnings.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            this.gridViewWarnings.SortInfo.AddRange(new GridColumnSortInfo[] {
            new GridColumnSortInfo(this.gridColumnCategory, ColumnSortOrder.Ascending)});
            this.gridViewWarnings.EndGrouping += new EventHandler(this.GridView1EndGrouping);
            // 
            // gridColumnCaption
            // 
            this.gridColumnCaption.Caption = "Caption";
            this.gridColumnCaption.ColumnEdit = this.repositoryItemImageComboBoxCaption;
            this.gridColumnCaption.FieldName = "Caption";
            this.gridColumnCaption.Name = "gridColumnCaption";
            this.gridColumnCaption.Visible = true;
            this.gridColumnCaption.VisibleIndex = 0;
            // 
            // repositoryItemImageComboBoxCaption
            // 
            this.repositoryItemImageComboBoxCaption.AutoHeight = false;
            this.repositoryItemImageComboBoxCaption.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo, "", -1, true, false, false, editorButtonImageOptions1)});
            this.repositoryItemImageComboBoxCaption.Name = "repositoryItemImageComboBoxCaption";
            // 
            // gridColumnCategory
            // 
            this.gridColumnCategory.FieldName = "Category";
            this.gridColumnCategory.Name = "gridColumnCategory";
            this.gridColumnCategory.Visible = true;
            this.gridColumnCategory.VisibleIndex = 1;
            // 
            // repositoryItemImageComboBoxCategory
            // 
            this.repositoryItemImageComboBoxCategory.AutoHeight = false;
            this.repositoryItemImageComboBoxCategory.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxCategory.Name = "repositoryItemImageComboBoxCategory";
            // 
            // ObjecySyncCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabPane);
            this.Name = "ObjecySyncCtrl";
            this.Size = new Size(399, 417);
            ((ISupportInitialize)(this.tabPane)).EndInit();
            this.tabPane.ResumeLayout(false);
            this.tpSequence.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControlSequence)).EndInit();
            ((ISupportInitialize)(this.gridViewSequence)).EndInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxSequence)).EndInit();
            this.tpScript.ResumeLayout(false);
            this.tpWarnings.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControlWarnings)).EndInit();
            ((ISupportInitialize)(this.gridViewWarnings)).EndInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxCaption)).EndInit();
            ((ISupportInitialize)(this.repositoryItemImageComboBoxCategory)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// An immutable row bound to the warnings grid; the grid columns read the Caption and Category
    /// properties by field name.
    /// </summary>
    internal class WarningGrid
    {
        public string Caption { get; }
        public string Category { get; }
        public int ImageIndex { get; }

        internal WarningGrid(string caption, string category, int imageIndex)
        {
            Caption = caption;
            Category = category;
            ImageIndex = imageIndex;
        }
    }
}
