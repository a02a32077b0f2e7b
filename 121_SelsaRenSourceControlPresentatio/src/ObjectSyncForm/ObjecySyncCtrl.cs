/*
 * Shows a synchronization result on three tabs: a grid of summaries, a read-only script editor,
 * and a warnings grid. After construction, Initialize binds the summaries to the sequence grid and
 * puts the script into the editor. It also merges parsing errors and update warnings into one list
 * of WarningGrid rows, and picks the Warnings tab icon from the highest-priority warning. The
 * owning code later reads IsScriptTabShown and ScriptText.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.SourceControl.Presentation.ObjectSyncForm
{
    internal class ObjecySyncCtrl : XtraUserControl
    {
        /// <summary>
        /// Set by Initialize. In the merged warning rows, parsing errors come before update
        /// warnings.
        /// </summary>
        private string[] m_parsingErrors;
        private Warning[] m_warnings;

        private System.ComponentModel.IContainer components;

        private TextEditor sqlEditor;

        private TabNavigationPage tpSequence;
        private TabNavigationPage tpScript;
        private TabNavigationPage tpWarnings;

        private DevExpress.XtraGrid.GridControl gridControlSequence;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSequence;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSequence;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxSequence;
        private DevExpress.XtraGrid.GridControl gridControlWarnings;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWarnings;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCaption;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCategory;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxCaption;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxCategory;
        private DevExpress.XtraLayout.LayoutControl ObjecySyncCtrllayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem tabPaneitem;
        private DevExpress.XtraEditors.LabelControl lblNoWarnings;

        public ObjecySyncCtrl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Compares captions rather than page objects, so the result depends on the tab captions
        /// staying distinct.
        /// </summary>
        internal bool IsScriptTabShown { get { return this.TabPane.SelectedPage.Caption == this.tpScript.Caption; } }
        internal string ScriptText { get { return this.sqlEditor.Text; } }
        internal TabPane TabPane { get; private set; }

        /// <summary>
        /// None of the arrays may be null: warnings and errors are enumerated and their lengths
        /// read, and the summaries array is enumerated through the grid's data source.
        /// </summary>
        public void Initialize(
            Summary[] summaries,
            Warning[] warnings,
            string[] errors,
            string syncScript)
        {
            gridControlSequence.DataSource = summaries;
            m_warnings = warnings;
            m_parsingErrors = errors;
            sqlEditor.Text = syncScript;

            // Because of the strict less-than, ties keep the earlier warning: with priorities 2,
            // 5, 5, the first warning with 5 wins.
            Warning maxPriorityWarning = null;
            //find warning caption with maximum priority
            foreach (var warning in m_warnings)
            {
                if (maxPriorityWarning == null || maxPriorityWarning.IntPriority < warning.IntPriority)
                {
                    maxPriorityWarning = warning;
                }
            }

            // With parsing errors present, the parsing icon is used unless the top warning is
            // Critical. With no errors, the top warning's image is used. With neither errors nor
            // warnings, the tab image is left as it was.
            if (m_parsingErrors.Length > 0)
            {
                // A critical update warning outranks parsing errors. In that case the tab shows the
                // critical icon instead of the parsing icon.
                if (maxPriorityWarning == null || maxPriorityWarning.Priority != WarningPriority.Critical)
                {
                    tpWarnings.Image = (SelsaRen.Common.UI.Icons.Warning_Parsing_16x16_32bit).Small(BackColorType.White);
                }
                else
                {
                    tpWarnings.Image = UIHelper.Instance.GetWarningImage(maxPriorityWarning.Priority);
                }
            }
            else
            {
                if (maxPriorityWarning != null)
                {
                    tpWarnings.Image = UIHelper.Instance.GetWarningImage(maxPriorityWarning.Priority);
                }
            }


            // Centers the label with the grid's current size, since no Resize event may follow.
            // Later resizes re-center it through the handler wired in InitializeComponent.
            if (m_warnings.Length == 0 && m_parsingErrors.Length == 0)
            {
                this.GridControlWarningsResize(null, EventArgs.Empty);
                this.lblNoWarnings.Visible = true;
            }

            repositoryItemImageComboBoxSequence.SmallImages = UIHelper.Instance.GetTypeImageCollection();
            foreach (Summary summary in gridControlSequence.DataSource as Summary[])
            {
                // UserDefinedFunction is mapped to UDF before the image lookup, which is keyed by
                // object class.
                SqlObjClass objClass = summary.TopObject.ObjectClass;
                if (objClass == SqlObjClass.UserDefinedFunction)
                objClass = SqlObjClass.UDF;
                int index;
                // If the class has no entry, TryGetValue leaves index at 0, so the item gets the
                // first image.
                UIHelper.Instance.ImageTypesCollectionIndexer.TryGetValue(objClass, out index);
                repositoryItemImageComboBoxSequence.Items.Add(new ImageComboBoxItem(summary.Caption, index));
            }

            // Index i covers parsing errors first, then warnings. With 2 errors and 3 warnings,
            // keys 0 and 1 are errors and keys 2 to 4 map to warnings 0 to 2.
            var collection = new int[m_parsingErrors.Length + m_warnings.Length];
            for (int i = 0; i < collection.Length; i++)
            {
                collection[i] = i;
            }

            var data = new List<WarningGrid>();
            foreach (var key in collection)
            {
                if (key < m_parsingErrors.Length)//use parsing warning
                {
                    int index;
                    // Parsing errors have no priority of their own, so they take the HighPriority
                    // image index.
                    UIHelper.Instance.ImageWarningsCollectionIndexer.TryGetValue(WarningPriority.HighPriority, out index);
                    data.Add(new WarningGrid(
                        m_parsingErrors[key],
                        GUIStrings.PARSING_WARNINGS_CATEGORY,
                        index));
                }
                else
                {
                    var value = m_warnings[key - m_parsingErrors.Length];
                    int index;
                    UIHelper.Instance.ImageWarningsCollectionIndexer.TryGetValue(value.Priority, out index);
                    data.Add(new WarningGrid(
                        value.Caption,
                        GUIStrings.UPDATING_WARNINGS_CATEGORY,
                        index));
                }
            }

            gridControlWarnings.DataSource = data;
            repositoryItemImageComboBoxCaption.SmallImages = UIHelper.Instance.GetWarningImageCollection();
            foreach (WarningGrid warning in gridControlWarnings.DataSource as List<WarningGrid>)
            {
                repositoryItemImageComboBoxCaption.Items.Add(new ImageComboBoxItem(warning.Caption));
            }

            // Best fit runs after both grids have data, so column widths match the loaded
            // captions.
            gridViewSequence.BestFitColumns();
            gridViewWarnings.BestFitColumns();
        }

        /// <summary>
        /// Centers the label over the grid: a 379-pixel-wide grid and a 160-pixel label give Left =
        /// 189 - 80 = 109.
        /// </summary>
        private void GridControlWarningsResize(object sender, EventArgs e)
        {
            lblNoWarnings.Left = gridControlWarnings.Width / 2 - lblNoWarnings.Width / 2;
            lblNoWarnings.Top = gridControlWarnings.Height / 2 - lblNoWarnings.Height / 2;
        }

        /// <summary>
        /// Expands every group once grouping ends, so warning rows under each category stay visible
        /// without clicking.
        /// </summary>
        private void GridView1EndGrouping(object sender, EventArgs e)
        {
            (sender as GridView)?.ExpandAllGroups();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds the components registered with it,
            // before the base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// The warnings view groups by one column with ascending sort on Category, which makes
        /// Category the group row and orders the groups by name. The Resize and EndGrouping
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TabPane = new DevExpress.XtraBars.Navigation.TabPane();
            this.tpSequence = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.gridControlSequence = new DevExpress.XtraGrid.GridControl();
            this.gridViewSequence = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxSequence = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tpScript = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.sqlEditor = new SelsaRen.Common.UI.Controls.TextEditor();
            this.tpWarnings = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lblNoWarnings = new DevExpress.XtraEditors.LabelControl();
            this.gridControlWarnings = new DevExpress.XtraGrid.GridControl();
            this.gridViewWarnings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxCaption = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gridColumnCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxCategory = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.ObjecySyncCtrllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabPaneitem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.TabPane)).BeginInit();
            this.TabPane.SuspendLayout();
            this.tpSequence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSequence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSequence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxSequence)).BeginInit();
            this.tpScript.SuspendLayout();
            this.tpWarnings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjecySyncCtrllayoutControl1ConvertedLayout)).BeginInit();
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneitem)).BeginInit();
            this.SuspendLayout();
            // 
            // TabPane
            // 
            this.TabPane.AllowCollapse = DevExpress.Utils.DefaultBoolean.Default;
            this.TabPane.Controls.Add(this.tpSequence);
            this.TabPane.Controls.Add(this.tpScript);
            this.TabPane.Controls.Add(this.tpWarnings);
            this.TabPane.Location = new System.Drawing.Point(0, 0);
            this.TabPane.Name = "TabPane";
            this.TabPane.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tpSequence,
            this.tpScript,
            this.tpWarnings});
            this.TabPane.SelectedPage = this.tpSequence;
            this.TabPane.Size = new System.Drawing.Size(399, 417);
            this.TabPane.TabIndex = 1;
            // 
            // tpSequence
            // 
            this.tpSequence.Caption = "Sequence";
            this.tpSequence.Controls.Add(this.gridControlSequence);
            this.tpSequence.Name = "tpSequence";
            this.tpSequence.Padding = new System.Windows.Forms.Padding(10);
            this.tpSequence.Size = new System.Drawing.Size(399, 390);
            this.tpSequence.TabStop = true;
            // 
            // gridControlSequence
            // 
            this.gridControlSequence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSequence.Location = new System.Drawing.Point(10, 10);
            this.gridControlSequence.MainView = this.gridViewSequence;
            this.gridControlSequence.Name = "gridControlSequence";
            this.gridControlSequence.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxSequence});
            this.gridControlSequence.Size = new System.Drawing.Size(379, 370);
            this.gridControlSequence.TabIndex = 0;
            this.gridControlSequence.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSequence});
            // 
            // gridViewSequence
            // 
            this.gridViewSequence.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSequence});
            this.gridViewSequence.GridControl = this.gridControlSequence;
            this.gridViewSequence.Name = "gridViewSequence";
            this.gridViewSequence.OptionsBehavior.Editable = false;
            this.gridViewSequence.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
            this.gridViewSequence.OptionsView.ShowColumnHeaders = false;
            this.gridViewSequence.OptionsView.ShowGroupPanel = false;
            this.gridViewSequence.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewSequence.OptionsView.ShowIndicator = false;
            this.gridViewSequence.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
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
            this.repositoryItemImageComboBoxSequence.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxSequence.Name = "repositoryItemImageComboBoxSequence";
            // 
            // tpScript
            // 
            this.tpScript.Caption = "Script";
            this.tpScript.Controls.Add(this.sqlEditor);
            this.tpScript.Name = "tpScript";
            this.tpScript.Padding = new System.Windows.Forms.Padding(10);
            this.tpScript.Size = new System.Drawing.Size(399, 390);
            this.tpScript.TabStop = true;
            // 
            // sqlEditor
            // 
            this.sqlEditor.Appearance.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.sqlEditor.Appearance.Options.UseFont = true;
            this.sqlEditor.AutoScroll = true;
            this.sqlEditor.AutoScrollMinSize = new System.Drawing.Size(2, 15);
            this.sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditor.File = null;
            this.sqlEditor.Location = new System.Drawing.Point(10, 10);
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.ReadOnly = true;
            this.sqlEditor.Size = new System.Drawing.Size(379, 370);
            this.sqlEditor.TabIndex = 1;
            this.sqlEditor.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.TextEditorScrollBarType.Both;
            // 
            // tpWarnings
            // 
            this.tpWarnings.Caption = "Warnings";
            this.tpWarnings.Controls.Add(this.lblNoWarnings);
            this.tpWarnings.Controls.Add(this.gridControlWarnings);
            this.tpWarnings.ItemShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tpWarnings.Name = "tpWarnings";
            this.tpWarnings.Padding = new System.Windows.Forms.Padding(10);
            this.tpWarnings.Properties.ShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.tpWarnings.Size = new System.Drawing.Size(399, 390);
            this.tpWarnings.TabStop = true;
            // 
            // lblNoWarnings
            // 
            this.lblNoWarnings.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblNoWarnings.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblNoWarnings.Appearance.Options.UseFont = true;
            this.lblNoWarnings.Appearance.Options.UseTextOptions = true;
            this.lblNoWarnings.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblNoWarnings.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblNoWarnings.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNoWarnings.Location = new System.Drawing.Point(132, 155);
            this.lblNoWarnings.Name = "lblNoWarnings";
            this.lblNoWarnings.Size = new System.Drawing.Size(160, 38);
            this.lblNoWarnings.TabIndex = 18;
            this.lblNoWarnings.Text = GUIStrings.NO_WARNINGS_DETECTED;
            this.lblNoWarnings.Visible = false;
            // 
            // gridControlWarnings
            // 
            this.gridControlWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlWarnings.Location = new System.Drawing.Point(10, 10);
            this.gridControlWarnings.MainView = this.gridViewWarnings;
            this.gridControlWarnings.Name = "gridControlWarnings";
            this.gridControlWarnings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxCaption});
            this.gridControlWarnings.Size = new System.Drawing.Size(379, 370);
            this.gridControlWarnings.TabIndex = 0;
            this.gridControlWarnings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWarnings});
            this.gridControlWarnings.Resize += new System.EventHandler(this.GridControlWarningsResize);
            // 
            // gridViewWarnings
            // 
            this.gridViewWarnings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCaption,
            this.gridColumnCategory});
            this.gridViewWarnings.GridControl = this.gridControlWarnings;
            this.gridViewWarnings.GroupCount = 1;
            this.gridViewWarnings.GroupFormat = "[#image]{1} {2}";
            this.gridViewWarnings.Name = "gridViewWarnings";
            this.gridViewWarnings.OptionsBehavior.Editable = false;
            this.gridViewWarnings.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.GroupPanel;
            this.gridViewWarnings.OptionsView.ColumnAutoWidth = false;
            this.gridViewWarnings.OptionsView.ShowColumnHeaders = false;
            this.gridViewWarnings.OptionsView.ShowGroupPanel = false;
            this.gridViewWarnings.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewWarnings.OptionsView.ShowIndicator = false;
            this.gridViewWarnings.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewWarnings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewWarnings.EndGrouping += new System.EventHandler(this.GridView1EndGrouping);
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
            this.repositoryItemImageComboBoxCaption.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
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
            this.repositoryItemImageComboBoxCategory.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxCategory.Name = "repositoryItemImageComboBoxCategory";
            // 
            // ObjecySyncCtrllayoutControl1ConvertedLayout
            // 
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.AllowCustomization = false;
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Controls.Add(this.TabPane);
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Name = "ObjecySyncCtrllayoutControl1ConvertedLayout";
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.Size = new System.Drawing.Size(399, 417);
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabPaneitem});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(399, 417);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabPaneitem
            // 
            this.tabPaneitem.Control = this.TabPane;
            this.tabPaneitem.Location = new System.Drawing.Point(0, 0);
            this.tabPaneitem.Name = "tabPaneitem";
            this.tabPaneitem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabPaneitem.Size = new System.Drawing.Size(399, 417);
            this.tabPaneitem.TextSize = new System.Drawing.Size(0, 0);
            this.tabPaneitem.TextVisible = false;
            // 
            // ObjecySyncCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ObjecySyncCtrllayoutControl1ConvertedLayout);
            this.Name = "ObjecySyncCtrl";
            this.Size = new System.Drawing.Size(399, 417);
            ((System.ComponentModel.ISupportInitialize)(this.TabPane)).EndInit();
            this.TabPane.ResumeLayout(false);
            this.tpSequence.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSequence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSequence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxSequence)).EndInit();
            this.tpScript.ResumeLayout(false);
            this.tpWarnings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjecySyncCtrllayoutControl1ConvertedLayout)).EndInit();
            this.ObjecySyncCtrllayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPaneitem)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// An immutable row bound to the warnings grid, whose columns find Caption and Category by
    /// field name.
    /// </summary>
    internal class WarningGrid
    {
        internal WarningGrid(string caption, string category, int imageIndex)
        {
            this.Caption = caption;
            this.Category = category;
            this.ImageIndex = imageIndex;
        }

        public string Caption { get; }
        public string Category { get; }
        public int ImageIndex { get; }
    }
}
