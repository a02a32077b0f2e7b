using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraTab;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// The tab control with grid control tabs for data comparison results
    /// </summary>
    public class CompareResultsDetailsControl : axBaseControl
    {
        private GridViewHelper m_gridViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompareResultsDetailsControl"/> class.
        /// </summary>
        public CompareResultsDetailsControl()
        {
            InitializeComponent();
            SetIcons();

            m_gridViewHelper = new GridViewHelper(gridViewAll);

            //Setup standard and multiselect properties for the grid view
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();

            //Add popup menu
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu, -1);

            gridViewAll.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;

            //Hook events to grid view
            gridViewAll.MouseDown += m_gridViewHelper.GridView_MouseDown;
            gridViewAll.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
        }

        /// <summary>
        /// Set all icons
        /// </summary>
        private void SetIcons()
        {
            bbiCheckAll.ImageOptions.Image = Icons.Select_all.Small();
            bbiUncheckAll.ImageOptions.Image = Icons.Deselect_all.Small();
            bbiAutoSize.ImageOptions.Image = Icons.Run_as.Small();
            bbiFitToScreen.ImageOptions.Image = Icons.To_scale_and_fit.Small();
            bbiNextRow.ImageOptions.Image = Icons.Next.Small();
            bbiPrevRow.ImageOptions.Image = Icons.Previous.Small();
            bbiNextCell.ImageOptions.Image = Icons.Go_to_next_error.Small();
            bbiPrevCell.ImageOptions.Image = Icons.Go_to_previous_error.Small();
            btnFind.ImageOptions.Image = Icons.Find.Small();
                       
            tabViewDifferent.Image = Icons.Display.Small();
            tabViewEqual.Image = Icons.Create_Excel_Worksheet_Template.Small();
            tabViewMissing.Image = Icons.Delete.Small();
            tabViewAdditional.Image = Icons.Add.Small();
        }

        /// <summary>
        /// Get the grid control 
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControlAll => m_gcGridControlAll;

        /// <summary>
        /// Get the grid control 
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControlMissing => gridMissing;

        /// <summary>
        /// Get the grid control 
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControlAdditional => gridAdditional;

        /// <summary>
        /// Get the grid control 
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControlDifferent => gridDifferent;

        /// <summary>
        /// Get the grid control 
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControlEqual => gridEqual;

        /// <summary>
        /// Get the grid view
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridViewAll => gridViewAll;

        /// <summary>
        /// Get the checked rows
        /// </summary>
        public int[] CheckedRows
        {
            get { return m_gridViewHelper.GetCheckedRows(); }
        }
        
        /// <summary>
        /// Checks to see if at least one checkbox has been selected
        /// </summary>
        /// <returns>Indication of whether the operation succeeds</returns>
        public bool CheckSelectedActivities()
        {
            int selectedRows = m_gridViewHelper.GetCheckedRows().Length;

            if (selectedRows == 0)
            {
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, Resources.NoSelectedRows);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Select all rows
        /// </summary>
        public void SelectAll()
        {
            m_gridViewHelper.GridView.SelectAll();
        }

        /// <summary>
        /// Check all selected rows
        /// </summary>
        public void CheckSelected()
        {
            m_gridViewHelper.CheckSelectedRows();
        }

        /// <summary>
        /// Check all rows
        /// </summary>
        public void CheckAll()
        {
            m_gridViewHelper.CheckAllRows();
        }

        /// <summary>
        /// Clear all selected rows
        /// </summary>
        public void UncheckSelected()
        {
            m_gridViewHelper.UncheckSelectedRows();
        }

        /// <summary>
        /// Clear all rows
        /// </summary>
        public void UncheckAll()
        {
            m_gridViewHelper.UncheckAllRows();
        }

        /// <summary>
        /// Check all activity records
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiCheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckAll();
        }

        /// <summary>
        /// Clear checkboxes from all activity records
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiUncheckAll_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UncheckAll();
        }

        /// <summary>
        /// Auto fit grid columns to the available space
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiAutoSize_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewAll.BestFitColumns();
        }

        /// <summary>
        /// Best fit grid columns to their content and fit them to the available width
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiFitToScreen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewAll.BestFitColumns(true);
        }

        /// <summary>
        /// Toggle the find panel visibility
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void btnFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
           gridViewAll.FindPanelVisible = !gridViewAll.FindPanelVisible;
        }

        /// <summary>
        /// Move to next row
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiNextRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewAll.MoveNext();
        }

        /// <summary>
        /// Move to previous row
        /// </summary>
        /// <param name="sender">Object that invoked this event</param>
        /// <param name="e">Event arguments associated with the event</param>
        private void bbiPrevRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridViewAll.MovePrev();
        }
        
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
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.tabControlDifferenceView = new DevExpress.XtraTab.XtraTabControl();
            this.tabViewAllRows = new DevExpress.XtraTab.XtraTabPage();
            this.m_gcGridControlAll = new DevExpress.XtraGrid.GridControl();
            this.gridViewAll = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcAutofill = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSourceValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDestinationValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabViewMissing = new DevExpress.XtraTab.XtraTabPage();
            this.gridMissing = new DevExpress.XtraGrid.GridControl();
            this.gridViewMissing = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPropertyMissing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSourceMissing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDestinationMissing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabViewEqual = new DevExpress.XtraTab.XtraTabPage();
            this.gridEqual = new DevExpress.XtraGrid.GridControl();
            this.gridViewEqual = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPropertyEqual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSourceEqual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDestinationEqual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabViewDifferent = new DevExpress.XtraTab.XtraTabPage();
            this.gridDifferent = new DevExpress.XtraGrid.GridControl();
            this.gridViewDifferent = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPropertyDifferent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDifferentSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDestinationDifferent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabViewAdditional = new DevExpress.XtraTab.XtraTabPage();
            this.gridAdditional = new DevExpress.XtraGrid.GridControl();
            this.gridViewAdditional = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcPropertyDestination = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAdditionalSource = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAdditionalDestination = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar = new DevExpress.XtraBars.Bar();
            this.bbiCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutoSize = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFitToScreen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNextRow = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPrevRow = new DevExpress.XtraBars.BarButtonItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bbiNextCell = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPrevCell = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDifferenceView)).BeginInit();
            this.tabControlDifferenceView.SuspendLayout();
            this.tabViewAllRows.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gcGridControlAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAll)).BeginInit();
            this.tabViewMissing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMissing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMissing)).BeginInit();
            this.tabViewEqual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEqual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEqual)).BeginInit();
            this.tabViewDifferent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferent)).BeginInit();
            this.tabViewAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAdditional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAdditional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlDifferenceView
            // 
            this.tabControlDifferenceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDifferenceView.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.tabControlDifferenceView.Location = new System.Drawing.Point(0, 20);
            this.tabControlDifferenceView.Name = "tabControlDifferenceView";
            this.tabControlDifferenceView.SelectedTabPage = this.tabViewAllRows;
            this.tabControlDifferenceView.Size = new System.Drawing.Size(1024, 450);
            this.tabControlDifferenceView.TabIndex = 6;
            this.tabControlDifferenceView.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabViewAllRows,
            this.tabViewMissing,
            this.tabViewEqual,
            this.tabViewDifferent,
            this.tabViewAdditional});
            // 
            // tabViewAllRows
            // 
            this.tabViewAllRows.Controls.Add(this.m_gcGridControlAll);
            this.tabViewAllRows.Name = "tabViewAllRows";
            this.tabViewAllRows.Size = new System.Drawing.Size(1022, 425);
            this.tabViewAllRows.Text = "All rows";
            // 
            // m_gcGridControlAll
            // 
            this.m_gcGridControlAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gcGridControlAll.Location = new System.Drawing.Point(0, 0);
            this.m_gcGridControlAll.MainView = this.gridViewAll;
            this.m_gcGridControlAll.Name = "m_gcGridControlAll";
            this.m_gcGridControlAll.Size = new System.Drawing.Size(1022, 425);
            this.m_gcGridControlAll.TabIndex = 41;
            this.m_gcGridControlAll.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAll});
            // 
            // gridViewAll
            // 
            this.gridViewAll.AutoFillColumn = this.gcAutofill;
            this.gridViewAll.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcProperty,
            this.gcSourceValue,
            this.gcDestinationValue,
            this.gcAutofill});
            this.gridViewAll.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAll.GridControl = this.m_gcGridControlAll;
            this.gridViewAll.GroupFormat = "[#image]{1} {2}";
            this.gridViewAll.Name = "gridViewAll";
            this.gridViewAll.OptionsCustomization.AllowGroup = false;
            this.gridViewAll.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewAll.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewAll.OptionsView.ColumnAutoWidth = false;
            this.gridViewAll.OptionsView.ShowGroupPanel = false;
            this.gridViewAll.OptionsView.ShowIndicator = false;
            // 
            // gcAutofill
            // 
            this.gcAutofill.Caption = "Autofill";
            this.gcAutofill.Name = "gcAutofill";
            this.gcAutofill.OptionsColumn.ShowCaption = false;
            this.gcAutofill.Visible = true;
            this.gcAutofill.VisibleIndex = 3;
            this.gcAutofill.Width = 20;
            // 
            // gcProperty
            // 
            this.gcProperty.Caption = "Property";
            this.gcProperty.FieldName = "Name";
            this.gcProperty.Name = "gcProperty";
            this.gcProperty.Visible = true;
            this.gcProperty.VisibleIndex = 0;
            // 
            // gcSourceValue
            // 
            this.gcSourceValue.Caption = "Source value";
            this.gcSourceValue.FieldName = "Source";
            this.gcSourceValue.Name = "gcSourceValue";
            this.gcSourceValue.Visible = true;
            this.gcSourceValue.VisibleIndex = 1;
            // 
            // gcDestinationValue
            // 
            this.gcDestinationValue.Caption = "Destination value";
            this.gcDestinationValue.FieldName = "Destination";
            this.gcDestinationValue.Name = "gcDestinationValue";
            this.gcDestinationValue.Visible = true;
            this.gcDestinationValue.VisibleIndex = 2;
            // 
            // tabViewMissing
            // 
            this.tabViewMissing.Controls.Add(this.gridMissing);
            this.tabViewMissing.Name = "tabViewMissing";
            this.tabViewMissing.Size = new System.Drawing.Size(1022, 416);
            this.tabViewMissing.Text = "Missing";
            // 
            // gridMissing
            // 
            this.gridMissing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMissing.Location = new System.Drawing.Point(0, 0);
            this.gridMissing.MainView = this.gridViewMissing;
            this.gridMissing.Name = "gridMissing";
            this.gridMissing.Size = new System.Drawing.Size(1022, 416);
            this.gridMissing.TabIndex = 42;
            this.gridMissing.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewMissing});
            // 
            // gridViewMissing
            // 
            this.gridViewMissing.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPropertyMissing,
            this.gcSourceMissing,
            this.gcDestinationMissing});
            this.gridViewMissing.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewMissing.GridControl = this.gridMissing;
            this.gridViewMissing.GroupFormat = "[#image]{1} {2}";
            this.gridViewMissing.Name = "gridViewMissing";
            this.gridViewMissing.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewMissing.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewMissing.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewMissing.OptionsSelection.MultiSelect = true;
            this.gridViewMissing.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewMissing.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewMissing.OptionsView.ColumnAutoWidth = false;
            this.gridViewMissing.OptionsView.ShowGroupPanel = false;
            this.gridViewMissing.OptionsView.ShowIndicator = false;
            // 
            // gcPropertyMissing
            // 
            this.gcPropertyMissing.Caption = "Name";
            this.gcPropertyMissing.FieldName = "Name";
            this.gcPropertyMissing.Name = "gcPropertyMissing";
            this.gcPropertyMissing.Visible = true;
            this.gcPropertyMissing.VisibleIndex = 0;
            // 
            // gcSourceMissing
            // 
            this.gcSourceMissing.Caption = "Source value";
            this.gcSourceMissing.FieldName = "Source";
            this.gcSourceMissing.Name = "gcSourceMissing";
            this.gcSourceMissing.Visible = true;
            this.gcSourceMissing.VisibleIndex = 1;
            // 
            // gcDestinationMissing
            // 
            this.gcDestinationMissing.Caption = "Destination value";
            this.gcDestinationMissing.FieldName = "Destination";
            this.gcDestinationMissing.Name = "gcDestinationMissing";
            this.gcDestinationMissing.Visible = true;
            this.gcDestinationMissing.VisibleIndex = 2;
            // 
            // tabViewEqual
            // 
            this.tabViewEqual.Controls.Add(this.gridEqual);
            this.tabViewEqual.Name = "tabViewEqual";
            this.tabViewEqual.Size = new System.Drawing.Size(1022, 416);
            this.tabViewEqual.Text = "Equal";
            // 
            // gridEqual
            // 
            this.gridEqual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEqual.Location = new System.Drawing.Point(0, 0);
            this.gridEqual.MainView = this.gridViewEqual;
            this.gridEqual.Name = "gridEqual";
            this.gridEqual.Size = new System.Drawing.Size(1022, 416);
            this.gridEqual.TabIndex = 42;
            this.gridEqual.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewEqual});
            // 
            // gridViewEqual
            // 
            this.gridViewEqual.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPropertyEqual,
            this.gcSourceEqual,
            this.gcDestinationEqual});
            this.gridViewEqual.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewEqual.GridControl = this.gridEqual;
            this.gridViewEqual.GroupFormat = "[#image]{1} {2}";
            this.gridViewEqual.Name = "gridViewEqual";
            this.gridViewEqual.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewEqual.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewEqual.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewEqual.OptionsSelection.MultiSelect = true;
            this.gridViewEqual.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewEqual.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewEqual.OptionsView.ColumnAutoWidth = false;
            this.gridViewEqual.OptionsView.ShowGroupPanel = false;
            this.gridViewEqual.OptionsView.ShowIndicator = false;
            // 
            // gcPropertyEqual
            // 
            this.gcPropertyEqual.Caption = "Name";
            this.gcPropertyEqual.FieldName = "Name";
            this.gcPropertyEqual.Name = "gcPropertyEqual";
            this.gcPropertyEqual.Visible = true;
            this.gcPropertyEqual.VisibleIndex = 0;
            // 
            // gcSourceEqual
            // 
            this.gcSourceEqual.Caption = "Source value";
            this.gcSourceEqual.FieldName = "Source";
            this.gcSourceEqual.Name = "gcSourceEqual";
            this.gcSourceEqual.Visible = true;
            this.gcSourceEqual.VisibleIndex = 1;
            // 
            // gcDestinationEqual
            // 
            this.gcDestinationEqual.Caption = "Destination value";
            this.gcDestinationEqual.FieldName = "Destination";
            this.gcDestinationEqual.Name = "gcDestinationEqual";
            this.gcDestinationEqual.Visible = true;
            this.gcDestinationEqual.VisibleIndex = 2;
            // 
            // tabViewDifferent
            // 
            this.tabViewDifferent.Controls.Add(this.gridDifferent);
            this.tabViewDifferent.Name = "tabViewDifferent";
            this.tabViewDifferent.Size = new System.Drawing.Size(1022, 416);
            this.tabViewDifferent.Text = "Different";
            // 
            // gridDifferent
            // 
            this.gridDifferent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDifferent.Location = new System.Drawing.Point(0, 0);
            this.gridDifferent.MainView = this.gridViewDifferent;
            this.gridDifferent.Name = "gridDifferent";
            this.gridDifferent.Size = new System.Drawing.Size(1022, 416);
            this.gridDifferent.TabIndex = 42;
            this.gridDifferent.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDifferent});
            // 
            // gridViewDifferent
            // 
            this.gridViewDifferent.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPropertyDifferent,
            this.gcDifferentSource,
            this.gcDestinationDifferent});
            this.gridViewDifferent.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewDifferent.GridControl = this.gridDifferent;
            this.gridViewDifferent.GroupFormat = "[#image]{1} {2}";
            this.gridViewDifferent.Name = "gridViewDifferent";
            this.gridViewDifferent.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewDifferent.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewDifferent.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDifferent.OptionsSelection.MultiSelect = true;
            this.gridViewDifferent.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewDifferent.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewDifferent.OptionsView.ColumnAutoWidth = false;
            this.gridViewDifferent.OptionsView.ShowGroupPanel = false;
            this.gridViewDifferent.OptionsView.ShowIndicator = false;
            //
            // gcPropertyDifferent
            // 
            this.gcPropertyDifferent.Caption = "Name";
            this.gcPropertyDifferent.FieldName = "Name";
            this.gcPropertyDifferent.Name = "gcPropertyDifferent";
            this.gcPropertyDifferent.Visible = true;
            this.gcPropertyDifferent.VisibleIndex = 0;
            // 
            // gcDifferentSource
            // 
            this.gcDifferentSource.Caption = "Source value";
            this.gcDifferentSource.FieldName = "Source";
            this.gcDifferentSource.Name = "gcDifferentSource";
            this.gcDifferentSource.Visible = true;
            this.gcDifferentSource.VisibleIndex = 1;
            // 
            // gcDestinationDifferent
            // 
            this.gcDestinationDifferent.Caption = "Destination value";
            this.gcDestinationDifferent.FieldName = "Destination";
            this.gcDestinationDifferent.Name = "gcDestinationDifferent";
            this.gcDestinationDifferent.Visible = true;
            this.gcDestinationDifferent.VisibleIndex = 2;
            // 
            // tabViewAdditional
            // 
            this.tabViewAdditional.Controls.Add(this.gridAdditional);
            this.tabViewAdditional.Name = "tabViewAdditional";
            this.tabViewAdditional.Size = new System.Drawing.Size(1022, 416);
            this.tabViewAdditional.Text = "Additional";
            // 
            // gridAdditional
            // 
            this.gridAdditional.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAdditional.Location = new System.Drawing.Point(0, 0);
            this.gridAdditional.MainView = this.gridViewAdditional;
            this.gridAdditional.Name = "gridAdditional";
            this.gridAdditional.Size = new System.Drawing.Size(1022, 416);
            this.gridAdditional.TabIndex = 42;
            this.gridAdditional.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAdditional});
            // 
            // gridViewAdditional
            // 
            this.gridViewAdditional.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcPropertyDestination,
            this.gcAdditionalSource,
            this.gcAdditionalDestination});
            this.gridViewAdditional.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAdditional.GridControl = this.gridAdditional;
            this.gridViewAdditional.GroupFormat = "[#image]{1} {2}";
            this.gridViewAdditional.Name = "gridViewAdditional";
            this.gridViewAdditional.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewAdditional.OptionsSelection.CheckBoxSelectorColumnWidth = 24;
            this.gridViewAdditional.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewAdditional.OptionsSelection.MultiSelect = true;
            this.gridViewAdditional.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewAdditional.OptionsSelection.ShowCheckBoxSelectorInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewAdditional.OptionsView.ColumnAutoWidth = false;
            this.gridViewAdditional.OptionsView.ShowGroupPanel = false;
            this.gridViewAdditional.OptionsView.ShowIndicator = false;
            //
            // gcPropertyDestination
            // 
            this.gcPropertyDestination.Caption = "Name";
            this.gcPropertyDestination.FieldName = "Name";
            this.gcPropertyDestination.Name = "gcPropertyDestination";
            this.gcPropertyDestination.Visible = true;
            this.gcPropertyDestination.VisibleIndex = 0;
            // 
            // gcAdditionalSource
            // 
            this.gcAdditionalSource.Caption = "Source value";
            this.gcAdditionalSource.FieldName = "Source";
            this.gcAdditionalSource.Name = "gcAdditionalSource";
            this.gcAdditionalSource.Visible = true;
            this.gcAdditionalSource.VisibleIndex = 1;
            // 
            // gcAdditionalDestination
            // 
            this.gcAdditionalDestination.Caption = "Destination value";
            this.gcAdditionalDestination.FieldName = "Destination";
            this.gcAdditionalDestination.Name = "gcAdditionalDestination";
            this.gcAdditionalDestination.Visible = true;
            this.gcAdditionalDestination.VisibleIndex = 2;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar});
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiCheckAll,
            this.bbiUncheckAll,
            this.bbiAutoSize,
            this.bbiFitToScreen,
            this.bbiNextRow,
            this.bbiPrevRow,
            this.bbiNextCell,
            this.bbiPrevCell,
            this.btnFind});
            this.barManager.MaxItemId = 11;
            // 
            // bar
            // 
            this.bar.BarName = "Tools";
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiUncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAutoSize, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiFitToScreen),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiNextRow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPrevRow),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind,true)});
            this.bar.OptionsBar.AllowQuickCustomization = false;
            this.bar.OptionsBar.DisableClose = true;
            this.bar.OptionsBar.DisableCustomization = true;
            this.bar.OptionsBar.DrawBorder = false;
            this.bar.OptionsBar.DrawDragBorder = false;
            this.bar.Text = "Tools";
            // 
            // bbiCheckAll
            // 
            this.bbiCheckAll.Id = 0;
            this.bbiCheckAll.Name = "bbiCheckAll";
            toolTipItem1.Text = "Check all rows";
            superToolTip1.Items.Add(toolTipItem1);
            this.bbiCheckAll.SuperTip = superToolTip1;
            this.bbiCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCheckAll_ItemClick);
            // 
            // bbiUncheckAll
            // 
            this.bbiUncheckAll.Id = 1;
            this.bbiUncheckAll.Name = "bbiUncheckAll";
            toolTipItem2.Text = "Uncheck all rows";
            superToolTip2.Items.Add(toolTipItem2);
            this.bbiUncheckAll.SuperTip = superToolTip2;
            this.bbiUncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiUncheckAll_ItemClick);
            // 
            // bbiAutoSize
            // 
            this.bbiAutoSize.Id = 2;
            this.bbiAutoSize.Name = "bbiAutoSize";
            toolTipItem3.Text = "Auto size columns in the Data difference view";
            superToolTip3.Items.Add(toolTipItem3);
            this.bbiAutoSize.SuperTip = superToolTip3;
            this.bbiAutoSize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAutoSize_ItemClick);
            // 
            // bbiFitToScreen
            // 
            this.bbiFitToScreen.Id = 4;
            this.bbiFitToScreen.Name = "bbiFitToScreen";
            this.bbiFitToScreen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFitToScreen_ItemClick);
            // 
            // bbiNextRow
            // 
            this.bbiNextRow.Id = 5;
            this.bbiNextRow.Name = "bbiNextRow";
            this.bbiNextRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNextRow_ItemClick);
            // 
            // bbiPrevRow
            // 
            this.bbiPrevRow.Id = 6;
            this.bbiPrevRow.Name = "bbiPrevRow";
            this.bbiPrevRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPrevRow_ItemClick);
            // 
            // btnFind
            // 
            this.btnFind.Id = 9;
            this.btnFind.Name = "btnFind";
            this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_ItemClick);
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(1024, 20);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 470);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(1024, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 20);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 450);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1024, 20);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 450);
            // 
            // bbiNextCell
            // 
            this.bbiNextCell.Id = 7;
            this.bbiNextCell.Name = "bbiNextCell";
            // 
            // bbiPrevCell
            // 
            this.bbiPrevCell.Id = 8;
            this.bbiPrevCell.Name = "bbiPrevCell";
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // CompareResultsDetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlDifferenceView);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CompareResultsDetailsControl";
            this.Size = new System.Drawing.Size(1024, 470);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDifferenceView)).EndInit();
            this.tabControlDifferenceView.ResumeLayout(false);
            this.tabViewAllRows.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gcGridControlAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAll)).EndInit();
            this.tabViewMissing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMissing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMissing)).EndInit();
            this.tabViewEqual.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEqual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEqual)).EndInit();
            this.tabViewDifferent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDifferent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDifferent)).EndInit();
            this.tabViewAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAdditional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAdditional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraTab.XtraTabControl tabControlDifferenceView;
        private DevExpress.XtraTab.XtraTabPage tabViewAllRows;
        private DevExpress.XtraTab.XtraTabPage tabViewMissing;
        private DevExpress.XtraTab.XtraTabPage tabViewEqual;
        private DevExpress.XtraTab.XtraTabPage tabViewDifferent;
        private DevExpress.XtraTab.XtraTabPage tabViewAdditional;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bbiCheckAll;
        private DevExpress.XtraBars.BarButtonItem bbiUncheckAll;
        private DevExpress.XtraBars.BarButtonItem bbiAutoSize;
        private DevExpress.XtraBars.BarButtonItem bbiFitToScreen;
        private DevExpress.XtraBars.BarButtonItem bbiNextRow;
        private DevExpress.XtraBars.BarButtonItem bbiPrevRow;
        private DevExpress.XtraBars.BarButtonItem bbiNextCell;
        private DevExpress.XtraBars.BarButtonItem bbiPrevCell;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraGrid.GridControl m_gcGridControlAll;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAll;
        private DevExpress.XtraGrid.GridControl gridMissing;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewMissing;
        private DevExpress.XtraGrid.GridControl gridEqual;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEqual;
        private DevExpress.XtraGrid.GridControl gridDifferent;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDifferent;
        private DevExpress.XtraGrid.GridControl gridAdditional;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAdditional;
        private DevExpress.XtraGrid.Columns.GridColumn gcSourceValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcDestinationValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcAutofill;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyMissing;
        private DevExpress.XtraGrid.Columns.GridColumn gcSourceMissing;
        private DevExpress.XtraGrid.Columns.GridColumn gcDestinationMissing;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyEqual;
        private DevExpress.XtraGrid.Columns.GridColumn gcSourceEqual;
        private DevExpress.XtraGrid.Columns.GridColumn gcDestinationEqual;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyDifferent;
        private DevExpress.XtraGrid.Columns.GridColumn gcDifferentSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcDestinationDifferent;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyDestination;
        private DevExpress.XtraGrid.Columns.GridColumn gcAdditionalSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcAdditionalDestination;
    }
}
