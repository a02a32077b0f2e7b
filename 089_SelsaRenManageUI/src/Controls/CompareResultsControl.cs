/*
 * Shows the outcome of a comparison between a source and a destination in three tabbed grids, with
 * a details panel underneath that lists the per-item differences of whichever row has focus. The
 * caller hands over the result list with SetComparisonResults and then calls RefreshGrid, which
 * splits the list by its Result string into the Compared, Equal and Incomparable grids. Moving the
 * focused row in any of the three grids calls SetupResultDetails, which fills the five grids of
 * the details control. The checked rows and activities inside that details control are read back
 * through the public pass-through methods.
 */
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.UI;
using SelsaRen.Manage.Shared.Comparison;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Shared;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid;
using SelsaRen.Common.Discovery;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Builds all child controls in the constructor and exposes the details control publicly so
    /// callers can reach its grids.
    /// </summary>
    public class CompareResultsControl : axBaseControl
    {

        /// <summary>
        /// Set by SetComparisonResults and read only by RefreshGrid, so it must be assigned before
        /// RefreshGrid runs.
        /// </summary>
        List<ComparedObjectViewModel> m_comparisonResults;

        private LayoutControl lcRoot;
        private LayoutControlGroup Root;
        private XtraTabControl tabControlGrids;
        private XtraTabPage tabGridCompared;
        private XtraTabPage tabGridEqual;
        private XtraTabPage tabGridIncomparable;
        private SplitContainerControl splitContainerControl;
        private GridControl gcGridCompared;
        private LayoutControlItem layoutControlItem1;
        private GridControl gcGridEqual;
        private BandedGridView bgvGridEqual;
        private BandedGridColumn colEqualSourceCategory;
        private BandedGridView bgvGridCompared;
        private BandedGridColumn colSourceCategory;
        private BandedGridColumn colTotalSource;
        private BandedGridColumn colMissing;
        private BandedGridColumn colEqual;
        private BandedGridColumn colDifferent;
        private BandedGridColumn colAdditional;
        private BandedGridColumn colTotalDestination;
        private BandedGridColumn colDestinationCategory;
        private GridControl gcIncomparable;
        private BandedGridView bgvIncomparable;
        private BandedGridColumn colIncomparableSourceCategory;
        private BandedGridColumn colIncomparableReason;
        private BandedGridColumn bgcAutofill;
        private BandedGridColumn colChecked;
        private GridBand gridBandComparedSource;
        private GridBand gridBandComparedCenter;
        private GridBand gridBandComparedDestination;
        private GridBand gridBandEqualSource;
        private GridBand gridBandIncomparableSource;
        private GridBand gridBandReason;
        private IContainer components = null;


        /// <summary>
        /// InitializeComponent must run first, because SetIcons and SetupGridViews write to fields
        /// that it creates.
        /// </summary>
        public CompareResultsControl()
        {
            InitializeComponent();
            SetIcons();
            SetupGridViews();
        }

        /// <summary>
        /// Each count column gets the same icon on its header and on the column itself, and
        /// UseImage must be true for the header image to appear.
        /// </summary>
        private void SetIcons()
        {
            tabGridCompared.ImageOptions.Image = Icons.table_filter.Small();
            tabGridEqual.ImageOptions.Image = Icons.table_equal.Small();
            tabGridIncomparable.ImageOptions.Image = Icons.table_warning_yellow.Small();

            colAdditional.AppearanceHeader.Image = Icons.table_cross.Small();
            colAdditional.Image = Icons.table_cross.Small();
            colAdditional.AppearanceHeader.Options.UseImage = true;

            colMissing.AppearanceHeader.Image = Icons.table_warning_red.Small();
            colMissing.Image = Icons.table_warning_red.Small();
            colMissing.AppearanceHeader.Options.UseImage = true;

            colEqual.AppearanceHeader.Image = Icons.table_equal.Small();
            colEqual.Image = Icons.table_equal.Small();
            colEqual.AppearanceHeader.Options.UseImage = true;

            colDifferent.AppearanceHeader.Image = Icons.table_warning_yellow.Small();
            colDifferent.Image = Icons.table_warning_yellow.Small();
            colDifferent.AppearanceHeader.Options.UseImage = true;
        }

        public void SetComparisonResults(List<ComparedObjectViewModel> comparisonResults)
        {
            m_comparisonResults = comparisonResults;
        }

        /// <summary>
        /// Rebinds all three grids from the stored list, splitting it by Result: "Equal" goes to
        /// the Equal tab, "Master" and "Target" go to Incomparable, and every other value goes to
        /// Compared. Each DataSource is a lazy LINQ query over the same objects, so the grids
        /// enumerate the current list contents.
        /// </summary>
        public void RefreshGrid()
        {
            //binary compared
            gcGridCompared.DataSource = m_comparisonResults.Where(x => (x.Result != "Equal" && x.Result != "Master" && x.Result != "Target"));

            // Band captions are taken from the first result, so the list needs at least one
            // element. The bands are looked up by the Name given to them in InitializeComponent,
            // so renaming a band breaks this lookup.
            bgvGridCompared.Bands["gridBandComparedSource"].Caption = m_comparisonResults[0].MasterCaption;
            bgvGridCompared.Bands["gridBandComparedDestination"].Caption = m_comparisonResults[0].DestinationCaption;

            //equal
            var dataSource = m_comparisonResults.Where(x => x.Result.Equals("Equal"));
            gcGridEqual.DataSource = dataSource;

            //incomparable
            var dataSourceIncomparable = m_comparisonResults.Where(x => x.Result.Equals("Master") || x.Result.Equals("Target"));
            // Writes a readable reason into ResultView, the field bound to the Reason column. For
            // example, a "Master" result means the item exists only in the source, so it shows
            // "Not available in destination".
            foreach (var obj in dataSourceIncomparable)
            {
                if (obj.Result.Equals("Master"))
                    obj.ResultView = "Not available in destination";
                else
                    obj.ResultView = "Not available in source";
            }
            gcIncomparable.DataSource = dataSourceIncomparable;
        }

        /// <summary>
        /// Repeats several designer settings for the Compared view and adds the same selection and
        /// view options to the Equal and Incomparable views, which the designer leaves at their
        /// defaults. In GroupFormat, {1} is the group value and {2} is the group summary, shown
        /// after the group image.
        /// </summary>
        private void SetupGridViews()
        {
            //binary compared
            bgvGridCompared.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            bgvGridCompared.GroupFormat = "[#image]{1} {2}";
            bgvGridCompared.OptionsCustomization.AllowQuickHideColumns = false;
            bgvGridCompared.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            bgvGridCompared.OptionsSelection.EnableAppearanceFocusedCell = false;
            bgvGridCompared.OptionsSelection.MultiSelect = true;
            bgvGridCompared.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
            bgvGridCompared.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DefaultBoolean.True;

            bgvGridCompared.OptionsView.ColumnAutoWidth = false;
            bgvGridCompared.OptionsView.ShowGroupPanel = false;
            bgvGridCompared.OptionsView.ShowIndicator = false;
            bgvGridCompared.OptionsView.ShowDetailButtons = false;

            bgvGridCompared.OptionsDetail.ShowDetailTabs = false;

            // Keeps empty detail levels from being expanded, and detail buttons are hidden as
            // well.
            bgvGridCompared.OptionsDetail.AllowExpandEmptyDetails = false;

            //equal
            bgvGridEqual.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            bgvGridEqual.GroupFormat = "[#image]{1} {2}";
            bgvGridEqual.OptionsCustomization.AllowQuickHideColumns = false;
            bgvGridEqual.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            bgvGridEqual.OptionsSelection.EnableAppearanceFocusedCell = false;
            bgvGridEqual.OptionsSelection.MultiSelect = true;
            bgvGridEqual.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
            bgvGridEqual.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DefaultBoolean.True;

            bgvGridEqual.OptionsView.ColumnAutoWidth = false;
            bgvGridEqual.OptionsView.ShowGroupPanel = false;
            bgvGridEqual.OptionsView.ShowIndicator = false;

            //incomparable
            bgvIncomparable.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            bgvIncomparable.GroupFormat = "[#image]{1} {2}";
            bgvIncomparable.OptionsCustomization.AllowQuickHideColumns = false;
            bgvIncomparable.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            bgvIncomparable.OptionsSelection.EnableAppearanceFocusedCell = false;
            bgvIncomparable.OptionsSelection.MultiSelect = true;
            bgvIncomparable.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
            bgvIncomparable.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DefaultBoolean.True;

            bgvIncomparable.OptionsView.ColumnAutoWidth = false;
            bgvIncomparable.OptionsView.ShowGroupPanel = false;
            bgvIncomparable.OptionsView.ShowIndicator = false;
        }

        public void PopulateView()
        {
        }

        /// <summary>
        /// Paints a single check box the way riCheckEdit would render it. It builds that item's
        /// view info and painter, sets the value and bounds, calculates the layout against the
        /// given Graphics, draws it, and then disposes the temporary GraphicsCache.
        /// </summary>
        protected void DrawCheckBox(Graphics g, Rectangle r, bool? Checked)
        {
            CheckEditViewInfo info = riCheckEdit.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = riCheckEdit.CreatePainter() as CheckEditPainter;
            info.EditValue = Checked;
            info.Bounds = r;
            info.CalcViewInfo(g);
            ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
            painter.Draw(args);
            args.Cache.Dispose();
        }

        #region Grid values manipulation

        /// <summary>
        /// Whenever focus moves to a row that holds a ComparedObjectViewModel, the details panel is
        /// refilled. Group rows return no such object and are ignored.
        /// </summary>
        private void bgvGridCompared_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (bgvGridCompared.GetRow(e.FocusedRowHandle) is ComparedObjectViewModel comparedObjectViewModel)
                SetupResultDetails(comparedObjectViewModel);
        }

        private RepositoryItemCheckEdit riCheckEdit;
        private RepositoryItemCheckEdit riCheckChecked;
        public CompareResultsDetailsControl compareResultDetailsControl;

        /// <summary>
        /// Passes straight through to the details control, which answers from its own state.
        /// </summary>
        public bool CheckSelectedActivities()
        {
            return compareResultDetailsControl.CheckSelectedActivities();
        }

        public GridView GetGridView()
        {
            return compareResultDetailsControl.GridViewAll;
        }
        /// <summary>
        /// Row handles refer to the details control's GridViewAll and not to the grids in this
        /// control.
        /// </summary>
        public int[] GetCheckedRows()
        {
            return compareResultDetailsControl.CheckedRows;
        }
        #endregion

        private void gcGridCompared_Click(object sender, EventArgs e)
        {

        }

        private void compareResultDetailsControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Takes the column-grouping command out of the column header menu, and finds it by its
        /// localized caption so the lookup works under any active GridLocalizer.
        /// </summary>
        private void bgvGridCompared_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu == null) return;
            var group = e.Menu.Items[GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnGroup)];
            if (group != null) e.Menu.Items.Remove(group);
            return;
        }


        private void bgvIncomparable_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (bgvIncomparable.GetRow(e.FocusedRowHandle) is ComparedObjectViewModel comparedObjectViewModel)
                SetupResultDetails(comparedObjectViewModel);
        }

        private void bgvGridEqual_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (bgvGridEqual.GetRow(e.FocusedRowHandle) is ComparedObjectViewModel comparedObjectViewModel)
                SetupResultDetails(comparedObjectViewModel);
        }

        /// <summary>
        /// Builds one row per item for each details grid. The All grid draws on Obj.Differences,
        /// while the Missing, Additional, Different and Equal grids draw on their own lists. A null
        /// master or target value becomes an empty string. The queries are lazy, so the projection
        /// runs when each grid reads its data.
        /// </summary>
        private void SetupResultDetails(ComparedObjectViewModel selectedRow)
        {
            // Multi-line values are flattened into one cell: "a\nb" becomes "a | b". Split always
            // returns at least one element, so Aggregate has something to work on, and a single
            // line passes through unchanged.
            compareResultDetailsControl.GridControlAll.DataSource = selectedRow.Obj.Differences.Select(objDifference => new DifferenceDatasourceViewModel
            {
                Name = objDifference.Name,
                Source = objDifference.MasterValueObject?.ToString().Split('\n').Aggregate((x, y) => x + " | " + y) ?? "",
                Destination = objDifference.TargetValueObject?.ToString().Split('\n').Aggregate((x, y) => x + " | " + y) ?? ""
            });
            compareResultDetailsControl.GridControlMissing.DataSource = selectedRow.Missing.Select(objDifference => new DifferenceDatasourceViewModel
            {
                Name = objDifference.Name,
                Source = objDifference.MasterValueObject?.ToString() ?? "",
                Destination = objDifference.TargetValueObject?.ToString() ?? ""
            });
            compareResultDetailsControl.GridControlAdditional.DataSource = selectedRow.AdditionalList.Select(objDifference => new DifferenceDatasourceViewModel
            {
                Name = objDifference.Name,
                Source = objDifference.MasterValueObject?.ToString() ?? "",
                Destination = objDifference.TargetValueObject?.ToString() ?? ""
            });
            compareResultDetailsControl.GridControlDifferent.DataSource = selectedRow.DifferentList.Select(objDifference => new DifferenceDatasourceViewModel
            {
                Name = objDifference.Name,
                Source = objDifference.MasterValueObject?.ToString() ?? "",
                Destination = objDifference.TargetValueObject?.ToString() ?? ""
            });
            compareResultDetailsControl.GridControlEqual.DataSource = selectedRow.EqualList.Select(objDifference => new DifferenceDatasourceViewModel
            {
                Name = objDifference.Name,
                Source = objDifference.MasterValueObject?.ToString() ?? "",
                Destination = objDifference.TargetValueObject?.ToString() ?? ""
            });
        }

        private void bgvGridCompared_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
        }

        private void bgvGridCompared_RowClick(object sender, RowClickEventArgs e)
        {
        }

        private void bgvGridCompared_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer component container before the base control releases its own
        /// resources.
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
        /// Designer-style construction. BeginInit and SuspendLayout calls at the top are matched by
        /// EndInit and ResumeLayout at the bottom, so the layout is computed once after every
        /// property is set. Horizontal = false stacks the split panels vertically, with the tabbed
        /// grids above and the details control below. On the Compared view, GroupCount = 1 together
        /// with the sort on colChecked makes colChecked the single grouping level.
        /// </summary>
        private void InitializeComponent()
        {
            lcRoot = new LayoutControl();
            splitContainerControl = new SplitContainerControl();
            tabControlGrids = new XtraTabControl();
            tabGridCompared = new XtraTabPage();
            gcGridCompared = new GridControl();
            bgvGridCompared = new BandedGridView();
            gridBandComparedSource = new GridBand();
            colSourceCategory = new BandedGridColumn();
            colTotalSource = new BandedGridColumn();
            gridBandComparedCenter = new GridBand();
            colMissing = new BandedGridColumn();
            colEqual = new BandedGridColumn();
            colDifferent = new BandedGridColumn();
            colAdditional = new BandedGridColumn();
            gridBandComparedDestination = new GridBand();
            colTotalDestination = new BandedGridColumn();
            colDestinationCategory = new BandedGridColumn();
            colChecked = new BandedGridColumn();
            bgcAutofill = new BandedGridColumn();
            riCheckChecked = new RepositoryItemCheckEdit();
            tabGridEqual = new XtraTabPage();
            gcGridEqual = new GridControl();
            bgvGridEqual = new BandedGridView();
            gridBandEqualSource = new GridBand();
            colEqualSourceCategory = new BandedGridColumn();
            tabGridIncomparable = new XtraTabPage();
            gcIncomparable = new GridControl();
            bgvIncomparable = new BandedGridView();
            gridBandIncomparableSource = new GridBand();
            colIncomparableSourceCategory = new BandedGridColumn();
            gridBandReason = new GridBand();
            colIncomparableReason = new BandedGridColumn();
            compareResultDetailsControl = new CompareResultsDetailsControl();
            Root = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)lcRoot).BeginInit();
            lcRoot.SuspendLayout();
            ((ISupportInitialize)splitContainerControl).BeginInit();
            splitContainerControl.SuspendLayout();
            ((ISupportInitialize)tabControlGrids).BeginInit();
            tabControlGrids.SuspendLayout();
            tabGridCompared.SuspendLayout();
            ((ISupportInitialize)gcGridCompared).BeginInit();
            ((ISupportInitialize)bgvGridCompared).BeginInit();
            ((ISupportInitialize)riCheckChecked).BeginInit();
            tabGridEqual.SuspendLayout();
            ((ISupportInitialize)gcGridEqual).BeginInit();
            ((ISupportInitialize)bgvGridEqual).BeginInit();
            tabGridIncomparable.SuspendLayout();
            ((ISupportInitialize)gcIncomparable).BeginInit();
            ((ISupportInitialize)bgvIncomparable).BeginInit();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // lcRoot
            // 
            lcRoot.Controls.Add(splitContainerControl);
            lcRoot.Dock = DockStyle.Fill;
            lcRoot.Location = new Point(0, 0);
            lcRoot.Name = "lcRoot";
            lcRoot.Root = Root;
            lcRoot.Size = new Size(1024, 768);
            lcRoot.TabIndex = 0;
            lcRoot.Text = "layoutControl1";
            // 
            // splitContainerControl
            // 
            splitContainerControl.Horizontal = false;
            splitContainerControl.Location = new Point(2, 2);
            splitContainerControl.Name = "splitContainerControl";
            splitContainerControl.Panel1.Controls.Add(tabControlGrids);
            splitContainerControl.Panel1.Text = "Panel1";
            splitContainerControl.Panel2.Controls.Add(compareResultDetailsControl);
            splitContainerControl.Panel2.Text = "Panel2";
            splitContainerControl.Size = new Size(1020, 764);
            splitContainerControl.SplitterPosition = 274;
            splitContainerControl.TabIndex = 6;
            // 
            // tabControlGrids
            // 
            tabControlGrids.Dock = DockStyle.Fill;
            tabControlGrids.HeaderLocation = TabHeaderLocation.Bottom;
            tabControlGrids.Location = new Point(0, 0);
            tabControlGrids.Margin = new System.Windows.Forms.Padding(2);
            tabControlGrids.Name = "tabControlGrids";
            tabControlGrids.SelectedTabPage = tabGridCompared;
            tabControlGrids.Size = new Size(1020, 274);
            tabControlGrids.TabIndex = 4;
            tabControlGrids.TabPages.AddRange(new XtraTabPage[] { tabGridCompared, tabGridEqual, tabGridIncomparable });
            // 
            // tabGridCompared
            // 
            tabGridCompared.Controls.Add(gcGridCompared);
            tabGridCompared.Name = "tabGridCompared";
            tabGridCompared.Size = new Size(1018, 249);
            tabGridCompared.Text = "Compared";
            // 
            // gcGridCompared
            // 
            gcGridCompared.Dock = DockStyle.Fill;
            gcGridCompared.Location = new Point(0, 0);
            gcGridCompared.MainView = bgvGridCompared;
            gcGridCompared.Name = "gcGridCompared";
            gcGridCompared.RepositoryItems.AddRange(new RepositoryItem[] { riCheckChecked });
            gcGridCompared.Size = new Size(1018, 249);
            gcGridCompared.TabIndex = 0;
            gcGridCompared.ViewCollection.AddRange(new BaseView[] { bgvGridCompared });
            gcGridCompared.Click += new EventHandler(gcGridCompared_Click);
            // 
            // bgvGridCompared
            // 
            bgvGridCompared.Bands.AddRange(new GridBand[] { gridBandComparedSource, gridBandComparedCenter, gridBandComparedDestination });
            bgvGridCompared.Columns.AddRange(new BandedGridColumn[] { colChecked, colSourceCategory, colTotalSource, colMissing, colEqual, colDifferent, colAdditional, colTotalDestination, colDestinationCategory, bgcAutofill });
            bgvGridCompared.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            bgvGridCompared.GridControl = gcGridCompared;
            bgvGridCompared.GroupCount = 1;
            bgvGridCompared.GroupFormat = "[#image]{1} {2}";
            bgvGridCompared.Name = "bgvGridCompared";
            bgvGridCompared.OptionsCustomization.AllowGroup = false;
            bgvGridCompared.OptionsCustomization.AllowQuickHideColumns = false;
            bgvGridCompared.OptionsCustomization.AllowSort = false;
            bgvGridCompared.OptionsDetail.ShowDetailTabs = false;
            bgvGridCompared.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            bgvGridCompared.OptionsSelection.EnableAppearanceFocusedCell = false;
            bgvGridCompared.OptionsSelection.MultiSelect = true;
            bgvGridCompared.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DefaultBoolean.True;
            bgvGridCompared.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DefaultBoolean.True;
            bgvGridCompared.OptionsView.ColumnAutoWidth = false;
            bgvGridCompared.OptionsView.ShowDetailButtons = false;
            bgvGridCompared.OptionsView.ShowGroupPanel = false;
            bgvGridCompared.OptionsView.ShowIndicator = false;
            bgvGridCompared.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colChecked, DevExpress.Data.ColumnSortOrder.Ascending) });
            bgvGridCompared.RowClick += new RowClickEventHandler(bgvGridCompared_RowClick);
            bgvGridCompared.RowCellStyle += new RowCellStyleEventHandler(bgvGridCompared_RowCellStyle);
            bgvGridCompared.PopupMenuShowing += new PopupMenuShowingEventHandler(bgvGridCompared_PopupMenuShowing);
            bgvGridCompared.FocusedRowChanged += new FocusedRowChangedEventHandler(bgvGridCompared_FocusedRowChanged);
            bgvGridCompared.GotFocus += new EventHandler(bgvGridCompared_GotFocus);
            // 
            // gridBandComparedSource
            // 
            gridBandComparedSource.Caption = "Source";
            gridBandComparedSource.Columns.Add(colSourceCategory);
            gridBandComparedSource.Columns.Add(colTotalSource);
            gridBandComparedSource.Name = "gridBandComparedSource";
            gridBandComparedSource.VisibleIndex = 0;
            gridBandComparedSource.Width = 289;
            // 
            // colSourceCategory
            // 
            colSourceCategory.Caption = "Source category";
            colSourceCategory.FieldName = "Type";
            colSourceCategory.Name = "colSourceCategory";
            colSourceCategory.OptionsColumn.AllowEdit = false;
            colSourceCategory.Visible = true;
            colSourceCategory.Width = 140;
            // 
            // colTotalSource
            // 
            colTotalSource.Caption = "Total source rows";
            colTotalSource.FieldName = "TotalSourceCount";
            colTotalSource.Name = "colTotalSource";
            colTotalSource.OptionsColumn.AllowEdit = false;
            colTotalSource.Visible = true;
            colTotalSource.Width = 149;
            // 
            // gridBandComparedCenter
            // 
            gridBandComparedCenter.Columns.Add(colMissing);
            gridBandComparedCenter.Columns.Add(colEqual);
            gridBandComparedCenter.Columns.Add(colDifferent);
            gridBandComparedCenter.Columns.Add(colAdditional);
            gridBandComparedCenter.Name = "gridBandComparedCenter";
            gridBandComparedCenter.VisibleIndex = 1;
            gridBandComparedCenter.Width = 337;
            // 
            // colMissing
            // 
            colMissing.Caption = "MissingCount";
            colMissing.FieldName = "MissingCount";
            colMissing.Name = "colMissing";
            colMissing.OptionsColumn.AllowEdit = false;
            colMissing.Visible = true;
            colMissing.Width = 76;
            // 
            // colEqual
            // 
            colEqual.Caption = "EqualCount";
            colEqual.FieldName = "EqualCount";
            colEqual.Name = "colEqual";
            colEqual.OptionsColumn.AllowEdit = false;
            colEqual.Visible = true;
            colEqual.Width = 76;
            // 
            // colDifferent
            // 
            colDifferent.Caption = "DifferentCount";
            colDifferent.FieldName = "DifferentCount";
            colDifferent.Name = "colDifferent";
            colDifferent.OptionsColumn.AllowEdit = false;
            colDifferent.Visible = true;
            colDifferent.Width = 90;
            // 
            // colAdditional
            // 
            colAdditional.Caption = "AdditionalCount";
            colAdditional.FieldName = "AdditionalCount";
            colAdditional.Name = "colAdditional";
            colAdditional.OptionsColumn.AllowEdit = false;
            colAdditional.Visible = true;
            colAdditional.Width = 95;
            // 
            // gridBandComparedDestination
            // 
            gridBandComparedDestination.Caption = "Destination";
            gridBandComparedDestination.Columns.Add(colTotalDestination);
            gridBandComparedDestination.Columns.Add(colDestinationCategory);
            gridBandComparedDestination.Name = "gridBandComparedDestination";
            gridBandComparedDestination.VisibleIndex = 2;
            gridBandComparedDestination.Width = 336;
            // 
            // colTotalDestination
            // 
            colTotalDestination.Caption = "Total destination rows";
            colTotalDestination.FieldName = "TotalTargetCount";
            colTotalDestination.Name = "colTotalDestination";
            colTotalDestination.OptionsColumn.AllowEdit = false;
            colTotalDestination.Visible = true;
            colTotalDestination.Width = 173;
            // 
            // colDestinationCategory
            // 
            colDestinationCategory.Caption = "Destination category";
            colDestinationCategory.FieldName = "Type";
            colDestinationCategory.Name = "colDestinationCategory";
            colDestinationCategory.Visible = true;
            colDestinationCategory.Width = 163;
            // 
            // colChecked
            // 
            colChecked.Name = "colChecked";
            colChecked.Visible = true;
            colChecked.Width = 24;
            // 
            // bgcAutofill
            // 
            bgcAutofill.Caption = "Autofill";
            bgcAutofill.Name = "bgcAutofill";
            bgcAutofill.OptionsColumn.ShowCaption = false;
            bgcAutofill.Visible = true;
            bgcAutofill.Width = 20;
            // 
            // riCheckChecked
            // 
            riCheckChecked.AutoHeight = false;
            riCheckChecked.Name = "riCheckChecked";
            // 
            // tabGridEqual
            // 
            tabGridEqual.Controls.Add(gcGridEqual);
            tabGridEqual.Name = "tabGridEqual";
            tabGridEqual.Size = new Size(1018, 249);
            tabGridEqual.Text = "Equal";
            // 
            // gcGridEqual
            // 
            gcGridEqual.Dock = DockStyle.Fill;
            gcGridEqual.Location = new Point(0, 0);
            gcGridEqual.MainView = bgvGridEqual;
            gcGridEqual.Name = "gcGridEqual";
            gcGridEqual.Size = new Size(1018, 249);
            gcGridEqual.TabIndex = 0;
            gcGridEqual.ViewCollection.AddRange(new BaseView[] { bgvGridEqual });
            // 
            // bgvGridEqual
            // 
            bgvGridEqual.Bands.AddRange(new GridBand[] { gridBandEqualSource });
            bgvGridEqual.Columns.AddRange(new BandedGridColumn[] { colEqualSourceCategory });
            bgvGridEqual.GridControl = gcGridEqual;
            bgvGridEqual.Name = "bgvGridEqual";
            bgvGridEqual.OptionsView.ShowDetailButtons = false;
            bgvGridEqual.FocusedRowChanged += new FocusedRowChangedEventHandler(bgvGridEqual_FocusedRowChanged);
            // 
            // gridBandEqualSource
            // 
            gridBandEqualSource.Columns.Add(colEqualSourceCategory);
            gridBandEqualSource.Name = "gridBandEqualSource";
            gridBandEqualSource.VisibleIndex = 0;
            gridBandEqualSource.Width = 200;
            // 
            // colEqualSourceCategory
            // 
            colEqualSourceCategory.Caption = "Category";
            colEqualSourceCategory.FieldName = "Type";
            colEqualSourceCategory.Name = "colEqualSourceCategory";
            colEqualSourceCategory.OptionsColumn.AllowEdit = false;
            colEqualSourceCategory.OptionsColumn.AllowMove = false;
            colEqualSourceCategory.Visible = true;
            colEqualSourceCategory.Width = 200;
            // 
            // tabGridIncomparable
            // 
            tabGridIncomparable.Controls.Add(gcIncomparable);
            tabGridIncomparable.Name = "tabGridIncomparable";
            tabGridIncomparable.Size = new Size(1018, 249);
            tabGridIncomparable.Text = "Incomparable";
            // 
            // gcIncomparable
            // 
            gcIncomparable.Dock = DockStyle.Fill;
            gcIncomparable.Location = new Point(0, 0);
            gcIncomparable.MainView = bgvIncomparable;
            gcIncomparable.Name = "gcIncomparable";
            gcIncomparable.Size = new Size(1018, 249);
            gcIncomparable.TabIndex = 0;
            gcIncomparable.ViewCollection.AddRange(new BaseView[] { bgvIncomparable });
            // 
            // bgvIncomparable
            // 
            bgvIncomparable.Bands.AddRange(new GridBand[] { gridBandIncomparableSource, gridBandReason });
            bgvIncomparable.Columns.AddRange(new BandedGridColumn[] { colIncomparableSourceCategory, colIncomparableReason });
            bgvIncomparable.GridControl = gcIncomparable;
            bgvIncomparable.Name = "bgvIncomparable";
            bgvIncomparable.OptionsView.ShowDetailButtons = false;
            bgvIncomparable.FocusedRowChanged += new FocusedRowChangedEventHandler(bgvIncomparable_FocusedRowChanged);
            // 
            // gridBandIncomparableSource
            // 
            gridBandIncomparableSource.Columns.Add(colIncomparableSourceCategory);
            gridBandIncomparableSource.Name = "gridBandIncomparableSource";
            gridBandIncomparableSource.VisibleIndex = 0;
            gridBandIncomparableSource.Width = 200;
            // 
            // colIncomparableSourceCategory
            // 
            colIncomparableSourceCategory.Caption = "Category";
            colIncomparableSourceCategory.FieldName = "Type";
            colIncomparableSourceCategory.Name = "colIncomparableSourceCategory";
            colIncomparableSourceCategory.OptionsColumn.AllowEdit = false;
            colIncomparableSourceCategory.OptionsColumn.AllowMove = false;
            colIncomparableSourceCategory.Visible = true;
            colIncomparableSourceCategory.Width = 200;
            // 
            // gridBandReason
            // 
            gridBandReason.Columns.Add(colIncomparableReason);
            gridBandReason.Name = "gridBandReason";
            gridBandReason.VisibleIndex = 1;
            gridBandReason.Width = 230;
            // 
            // colIncomparableReason
            // 
            colIncomparableReason.Caption = "Reason";
            colIncomparableReason.FieldName = "ResultView";
            colIncomparableReason.Name = "colIncomparableReason";
            colIncomparableReason.OptionsColumn.AllowEdit = false;
            colIncomparableReason.OptionsColumn.AllowMove = false;
            colIncomparableReason.Visible = true;
            colIncomparableReason.Width = 230;
            // 
            // compareResultDetailsControl
            // 
            compareResultDetailsControl.Dock = DockStyle.Fill;
            compareResultDetailsControl.Location = new Point(0, 0);
            compareResultDetailsControl.Name = "compareResultDetailsControl";
            compareResultDetailsControl.Size = new Size(1020, 480);
            compareResultDetailsControl.TabIndex = 0;
            compareResultDetailsControl.Load += new EventHandler(compareResultDetailsControl_Load);
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1 });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new Size(1024, 768);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = splitContainerControl;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(1024, 768);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // CompareResultsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lcRoot);
            Name = "CompareResultsControl";
            Size = new Size(1024, 768);
            ((ISupportInitialize)lcRoot).EndInit();
            lcRoot.ResumeLayout(false);
            ((ISupportInitialize)splitContainerControl).EndInit();
            splitContainerControl.ResumeLayout(false);
            ((ISupportInitialize)tabControlGrids).EndInit();
            tabControlGrids.ResumeLayout(false);
            tabGridCompared.ResumeLayout(false);
            ((ISupportInitialize)gcGridCompared).EndInit();
            ((ISupportInitialize)bgvGridCompared).EndInit();
            ((ISupportInitialize)riCheckChecked).EndInit();
            tabGridEqual.ResumeLayout(false);
            ((ISupportInitialize)gcGridEqual).EndInit();
            ((ISupportInitialize)bgvGridEqual).EndInit();
            tabGridIncomparable.ResumeLayout(false);
            ((ISupportInitialize)gcIncomparable).EndInit();
            ((ISupportInitialize)bgvIncomparable).EndInit();
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
