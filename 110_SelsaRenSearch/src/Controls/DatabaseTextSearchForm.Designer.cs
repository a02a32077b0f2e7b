// The controls, menu items and handlers the screen's code names, laid out plainly.
namespace SelsaRen.Search.Controls
{
    partial class DatabaseTextSearchForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlSearch = new DevExpress.XtraEditors.PanelControl();
            this.lblServers = new DevExpress.XtraEditors.LabelControl();
            this.cmbServers = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblDatabases = new DevExpress.XtraEditors.LabelControl();
            this.cmbDatabases = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblSearchText = new DevExpress.XtraEditors.LabelControl();
            this.cmbSearchText = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnFindNow = new DevExpress.XtraEditors.SimpleButton();
            this.chkSearchTextFields = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchNumeric = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchGuid = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchDates = new DevExpress.XtraEditors.CheckEdit();
            this.lblDateFormat = new DevExpress.XtraEditors.LabelControl();
            this.cmbDateFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkExactMatch = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchViews = new DevExpress.XtraEditors.CheckEdit();
            this.chkSystemObjects = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchEmptyFields = new DevExpress.XtraEditors.CheckEdit();
            this.chkSearchNullFields = new DevExpress.XtraEditors.CheckEdit();
            this.pnlHistory = new DevExpress.XtraEditors.PanelControl();
            this.lblHistory = new DevExpress.XtraEditors.LabelControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvObjects = new DevExpress.XtraTreeList.TreeList();
            this.colObjectName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gridResults = new DevExpress.XtraGrid.GridControl();
            this.grdResultsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.cmnParentObjects = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cmdSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.CheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.UncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.ExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.CollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.ctxResults = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cmdNavigateToTheNode = new DevExpress.XtraBars.BarButtonItem();
            this.Rename = new DevExpress.XtraBars.BarButtonItem();
            this.Visual = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSaveAsMenu = new DevExpress.XtraBars.BarSubItem();
            this.cmdSaveAsCSV = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSaveAsHTML = new DevExpress.XtraBars.BarButtonItem();
            this.cmdSaveAsXML = new DevExpress.XtraBars.BarButtonItem();
            this.cmdExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.cmdCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.Filter = new DevExpress.XtraBars.BarCheckItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.lblServers);
            this.pnlSearch.Controls.Add(this.cmbServers);
            this.pnlSearch.Controls.Add(this.lblDatabases);
            this.pnlSearch.Controls.Add(this.cmbDatabases);
            this.pnlSearch.Controls.Add(this.lblSearchText);
            this.pnlSearch.Controls.Add(this.cmbSearchText);
            this.pnlSearch.Controls.Add(this.btnFindNow);
            this.pnlSearch.Controls.Add(this.chkSearchTextFields);
            this.pnlSearch.Controls.Add(this.chkSearchNumeric);
            this.pnlSearch.Controls.Add(this.chkSearchGuid);
            this.pnlSearch.Controls.Add(this.chkSearchDates);
            this.pnlSearch.Controls.Add(this.lblDateFormat);
            this.pnlSearch.Controls.Add(this.cmbDateFormat);
            this.pnlSearch.Controls.Add(this.chkExactMatch);
            this.pnlSearch.Controls.Add(this.chkSearchViews);
            this.pnlSearch.Controls.Add(this.chkSystemObjects);
            this.pnlSearch.Controls.Add(this.chkSearchEmptyFields);
            this.pnlSearch.Controls.Add(this.chkSearchNullFields);
            this.pnlSearch.Controls.Add(this.pnlHistory);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(760, 150);
            this.pnlSearch.TabIndex = 0;
            // 
            // lblServers
            // 
            this.lblServers.Location = new System.Drawing.Point(8, 11);
            this.lblServers.Name = "lblServers";
            this.lblServers.Text = "Server:";
            // 
            // cmbServers
            // 
            this.cmbServers.Location = new System.Drawing.Point(80, 8);
            this.cmbServers.Name = "cmbServers";
            this.cmbServers.Size = new System.Drawing.Size(220, 20);
            this.cmbServers.TabIndex = 1;
            this.cmbServers.SelectedValueChanged += new System.EventHandler(this.cmbServers_SelectedValueChanged);
            // 
            // lblDatabases
            // 
            this.lblDatabases.Location = new System.Drawing.Point(310, 11);
            this.lblDatabases.Name = "lblDatabases";
            this.lblDatabases.Text = "Database:";
            // 
            // cmbDatabases
            // 
            this.cmbDatabases.Location = new System.Drawing.Point(380, 8);
            this.cmbDatabases.Name = "cmbDatabases";
            this.cmbDatabases.Size = new System.Drawing.Size(220, 20);
            this.cmbDatabases.TabIndex = 2;
            this.cmbDatabases.SelectedIndexChanged += new System.EventHandler(this.cmbDatabases_SelectedIndexChanged);
            // 
            // lblSearchText
            // 
            this.lblSearchText.Location = new System.Drawing.Point(8, 39);
            this.lblSearchText.Name = "lblSearchText";
            this.lblSearchText.Text = "Search text:";
            // 
            // cmbSearchText
            // 
            this.cmbSearchText.Location = new System.Drawing.Point(80, 36);
            this.cmbSearchText.Name = "cmbSearchText";
            this.cmbSearchText.Size = new System.Drawing.Size(420, 20);
            this.cmbSearchText.TabIndex = 3;
            this.cmbSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSearchText_KeyDown);
            this.cmbSearchText.SelectedIndexChanged += new System.EventHandler(this.cmbSearchText_SelectedIndexChanged);
            // 
            // btnFindNow
            // 
            this.btnFindNow.Location = new System.Drawing.Point(510, 34);
            this.btnFindNow.Name = "btnFindNow";
            this.btnFindNow.Size = new System.Drawing.Size(90, 24);
            this.btnFindNow.TabIndex = 4;
            this.btnFindNow.Text = "&Find Now";
            this.btnFindNow.Click += new System.EventHandler(this.btnFindNow_Click);
            // 
            // chkSearchTextFields
            // 
            this.chkSearchTextFields.Checked = true;
            this.chkSearchTextFields.Location = new System.Drawing.Point(8, 64);
            this.chkSearchTextFields.Name = "chkSearchTextFields";
            this.chkSearchTextFields.Size = new System.Drawing.Size(140, 19);
            this.chkSearchTextFields.Text = "Text columns";
            // 
            // chkSearchNumeric
            // 
            this.chkSearchNumeric.Location = new System.Drawing.Point(150, 64);
            this.chkSearchNumeric.Name = "chkSearchNumeric";
            this.chkSearchNumeric.Size = new System.Drawing.Size(140, 19);
            this.chkSearchNumeric.Text = "Numeric columns";
            // 
            // chkSearchGuid
            // 
            this.chkSearchGuid.Location = new System.Drawing.Point(292, 64);
            this.chkSearchGuid.Name = "chkSearchGuid";
            this.chkSearchGuid.Size = new System.Drawing.Size(170, 19);
            this.chkSearchGuid.Text = "Unique identifier columns";
            // 
            // chkSearchDates
            // 
            this.chkSearchDates.Location = new System.Drawing.Point(8, 89);
            this.chkSearchDates.Name = "chkSearchDates";
            this.chkSearchDates.Size = new System.Drawing.Size(140, 19);
            this.chkSearchDates.Text = "Date columns";
            // 
            // lblDateFormat
            // 
            this.lblDateFormat.Location = new System.Drawing.Point(150, 92);
            this.lblDateFormat.Name = "lblDateFormat";
            this.lblDateFormat.Text = "Date format:";
            // 
            // cmbDateFormat
            // 
            this.cmbDateFormat.Location = new System.Drawing.Point(230, 89);
            this.cmbDateFormat.Name = "cmbDateFormat";
            this.cmbDateFormat.Size = new System.Drawing.Size(232, 20);
            // 
            // chkExactMatch
            // 
            this.chkExactMatch.Location = new System.Drawing.Point(470, 64);
            this.chkExactMatch.Name = "chkExactMatch";
            this.chkExactMatch.Size = new System.Drawing.Size(130, 19);
            this.chkExactMatch.Text = "Exact match";
            // 
            // chkSearchViews
            // 
            this.chkSearchViews.Location = new System.Drawing.Point(470, 89);
            this.chkSearchViews.Name = "chkSearchViews";
            this.chkSearchViews.Size = new System.Drawing.Size(130, 19);
            this.chkSearchViews.Text = "Views";
            this.chkSearchViews.CheckedChanged += new System.EventHandler(this.SearchObjects_CheckedChanged);
            // 
            // chkSystemObjects
            // 
            this.chkSystemObjects.Location = new System.Drawing.Point(8, 114);
            this.chkSystemObjects.Name = "chkSystemObjects";
            this.chkSystemObjects.Size = new System.Drawing.Size(140, 19);
            this.chkSystemObjects.Text = "System objects";
            this.chkSystemObjects.CheckedChanged += new System.EventHandler(this.SearchObjects_CheckedChanged);
            // 
            // chkSearchEmptyFields
            // 
            this.chkSearchEmptyFields.Location = new System.Drawing.Point(150, 114);
            this.chkSearchEmptyFields.Name = "chkSearchEmptyFields";
            this.chkSearchEmptyFields.Size = new System.Drawing.Size(140, 19);
            this.chkSearchEmptyFields.Text = "Empty values";
            // 
            // chkSearchNullFields
            // 
            this.chkSearchNullFields.Location = new System.Drawing.Point(292, 114);
            this.chkSearchNullFields.Name = "chkSearchNullFields";
            this.chkSearchNullFields.Size = new System.Drawing.Size(140, 19);
            this.chkSearchNullFields.Text = "NULL values";
            // 
            // pnlHistory
            // 
            this.pnlHistory.Controls.Add(this.lblHistory);
            this.pnlHistory.Location = new System.Drawing.Point(610, 8);
            this.pnlHistory.Name = "pnlHistory";
            this.pnlHistory.Size = new System.Drawing.Size(140, 50);
            this.pnlHistory.Visible = false;
            // 
            // lblHistory
            // 
            this.lblHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHistory.Name = "lblHistory";
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Ready";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.tvObjects);
            this.splitContainer.Panel2.Controls.Add(this.gridResults);
            this.splitContainer.SplitterDistance = 250;
            // 
            // tvObjects
            // 
            this.tvObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colObjectName });
            this.tvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvObjects.Name = "tvObjects";
            this.tvObjects.OptionsView.ShowCheckBoxes = true;
            this.tvObjects.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tvObjects_AfterCheckNode);
            this.tvObjects.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.tvObjects_GetSelectImage);
            this.tvObjects.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvObjects_MouseUp);
            // 
            // colObjectName
            // 
            this.colObjectName.Caption = "Object";
            this.colObjectName.Name = "colObjectName";
            this.colObjectName.Visible = true;
            // 
            // gridResults
            // 
            this.gridResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResults.MainView = this.grdResultsView;
            this.gridResults.Name = "gridResults";
            this.gridResults.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridResults_MouseUp);
            // 
            // grdResultsView
            // 
            this.grdResultsView.GridControl = this.gridResults;
            this.grdResultsView.Name = "grdResultsView";
            this.grdResultsView.DoubleClick += new System.EventHandler(this.grdResultsView_DoubleClick);
            // 
            // barManager1
            // 
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.cmdSelectAll, this.cmdRefresh, this.CheckAll, this.UncheckAll, this.ExpandAll, this.CollapseAll,
            this.cmdNavigateToTheNode, this.Rename, this.Visual, this.cmdSaveAsMenu, this.cmdSaveAsCSV, this.cmdSaveAsHTML,
            this.cmdSaveAsXML, this.cmdExpandAll, this.cmdCollapseAll, this.Filter});
            // 
            // cmnParentObjects
            // 
            this.cmnParentObjects.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.CheckAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.UncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.CollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdRefresh, true)});
            this.cmnParentObjects.Manager = this.barManager1;
            this.cmnParentObjects.Name = "cmnParentObjects";
            // 
            // cmdSelectAll
            // 
            this.cmdSelectAll.Caption = "Select all";
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdSelectAll_ItemClick);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Caption = "Refresh";
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdRefresh_ItemClick);
            // 
            // CheckAll
            // 
            this.CheckAll.Caption = "Check all";
            this.CheckAll.Name = "CheckAll";
            this.CheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CheckAll_ItemClick);
            // 
            // UncheckAll
            // 
            this.UncheckAll.Caption = "Uncheck all";
            this.UncheckAll.Name = "UncheckAll";
            this.UncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.UncheckAll_ItemClick);
            // 
            // ExpandAll
            // 
            this.ExpandAll.Caption = "Expand all";
            this.ExpandAll.Name = "ExpandAll";
            this.ExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExpandAll_ItemClick);
            // 
            // CollapseAll
            // 
            this.CollapseAll.Caption = "Collapse all";
            this.CollapseAll.Name = "CollapseAll";
            this.CollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CollapseAll_ItemClick);
            // 
            // ctxResults
            // 
            this.ctxResults.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdNavigateToTheNode),
            new DevExpress.XtraBars.LinkPersistInfo(this.Rename),
            new DevExpress.XtraBars.LinkPersistInfo(this.Visual),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSaveAsMenu, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdCollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.Filter, true)});
            this.ctxResults.Manager = this.barManager1;
            this.ctxResults.Name = "ctxResults";
            // 
            // cmdNavigateToTheNode
            // 
            this.cmdNavigateToTheNode.Caption = "Navigate to the node";
            this.cmdNavigateToTheNode.Name = "cmdNavigateToTheNode";
            this.cmdNavigateToTheNode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdNavigateToTheNode_ItemClick);
            // 
            // Rename
            // 
            this.Rename.Caption = "Safe rename";
            this.Rename.Name = "Rename";
            this.Rename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Rename_ItemClick);
            // 
            // Visual
            // 
            this.Visual.Caption = "View dependencies";
            this.Visual.Name = "Visual";
            this.Visual.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Visual_ItemClick);
            // 
            // cmdSaveAsMenu
            // 
            this.cmdSaveAsMenu.Caption = "Save as";
            this.cmdSaveAsMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSaveAsCSV),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSaveAsHTML),
            new DevExpress.XtraBars.LinkPersistInfo(this.cmdSaveAsXML)});
            this.cmdSaveAsMenu.Name = "cmdSaveAsMenu";
            // 
            // cmdSaveAsCSV
            // 
            this.cmdSaveAsCSV.Caption = "CSV";
            this.cmdSaveAsCSV.Name = "cmdSaveAsCSV";
            this.cmdSaveAsCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdSaveAsCSV_ItemClick);
            // 
            // cmdSaveAsHTML
            // 
            this.cmdSaveAsHTML.Caption = "HTML";
            this.cmdSaveAsHTML.Name = "cmdSaveAsHTML";
            this.cmdSaveAsHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdSaveAsHTML_ItemClick);
            // 
            // cmdSaveAsXML
            // 
            this.cmdSaveAsXML.Caption = "XML";
            this.cmdSaveAsXML.Name = "cmdSaveAsXML";
            this.cmdSaveAsXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdSaveAsXML_ItemClick);
            // 
            // cmdExpandAll
            // 
            this.cmdExpandAll.Caption = "Expand all";
            this.cmdExpandAll.Name = "cmdExpandAll";
            this.cmdExpandAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdExpandAll_ItemClick);
            // 
            // cmdCollapseAll
            // 
            this.cmdCollapseAll.Caption = "Collapse all";
            this.cmdCollapseAll.Name = "cmdCollapseAll";
            this.cmdCollapseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cmdCollapseAll_ItemClick);
            // 
            // Filter
            // 
            this.Filter.Caption = "Filter";
            this.Filter.Name = "Filter";
            this.Filter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.Filter_CheckedChanged);
            // 
            // timer
            // 
            this.timer.Interval = 100;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // DatabaseTextSearchForm
            // 
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pnlSearch);
            this.Name = "DatabaseTextSearchForm";
            this.Size = new System.Drawing.Size(760, 520);
            this.pnlHistory.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl pnlSearch;
        private DevExpress.XtraEditors.LabelControl lblServers;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbServers;
        private DevExpress.XtraEditors.LabelControl lblDatabases;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbDatabases;
        private DevExpress.XtraEditors.LabelControl lblSearchText;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSearchText;
        private DevExpress.XtraEditors.SimpleButton btnFindNow;
        private DevExpress.XtraEditors.CheckEdit chkSearchTextFields;
        private DevExpress.XtraEditors.CheckEdit chkSearchNumeric;
        private DevExpress.XtraEditors.CheckEdit chkSearchGuid;
        private DevExpress.XtraEditors.CheckEdit chkSearchDates;
        private DevExpress.XtraEditors.LabelControl lblDateFormat;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDateFormat;
        private DevExpress.XtraEditors.CheckEdit chkExactMatch;
        private DevExpress.XtraEditors.CheckEdit chkSearchViews;
        private DevExpress.XtraEditors.CheckEdit chkSystemObjects;
        private DevExpress.XtraEditors.CheckEdit chkSearchEmptyFields;
        private DevExpress.XtraEditors.CheckEdit chkSearchNullFields;
        private DevExpress.XtraEditors.PanelControl pnlHistory;
        private DevExpress.XtraEditors.LabelControl lblHistory;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraTreeList.TreeList tvObjects;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colObjectName;
        private DevExpress.XtraGrid.GridControl gridResults;
        private DevExpress.XtraGrid.Views.Grid.GridView grdResultsView;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.PopupMenu cmnParentObjects;
        private DevExpress.XtraBars.BarButtonItem cmdSelectAll;
        private DevExpress.XtraBars.BarButtonItem cmdRefresh;
        private DevExpress.XtraBars.BarButtonItem CheckAll;
        private DevExpress.XtraBars.BarButtonItem UncheckAll;
        private DevExpress.XtraBars.BarButtonItem ExpandAll;
        private DevExpress.XtraBars.BarButtonItem CollapseAll;
        private DevExpress.XtraBars.PopupMenu ctxResults;
        private DevExpress.XtraBars.BarButtonItem cmdNavigateToTheNode;
        private DevExpress.XtraBars.BarButtonItem Rename;
        private DevExpress.XtraBars.BarButtonItem Visual;
        private DevExpress.XtraBars.BarSubItem cmdSaveAsMenu;
        private DevExpress.XtraBars.BarButtonItem cmdSaveAsCSV;
        private DevExpress.XtraBars.BarButtonItem cmdSaveAsHTML;
        private DevExpress.XtraBars.BarButtonItem cmdSaveAsXML;
        private DevExpress.XtraBars.BarButtonItem cmdExpandAll;
        private DevExpress.XtraBars.BarButtonItem cmdCollapseAll;
        private DevExpress.XtraBars.BarCheckItem Filter;
        private System.Windows.Forms.Timer timer;
    }
}
