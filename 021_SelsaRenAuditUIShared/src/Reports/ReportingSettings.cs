/*
 * Builds a report options panel where the user picks a date/time format, UTC display and
 * case-sensitive search, and manages a grid of data sources with add, edit and remove actions.
 * Initialize creates the view model once and loads its options. It then binds the check boxes and
 * combo box to view model properties and gives the grid the view model's data source list. Save
 * and SetDefault delegate to that same view model. Every data source change goes through a
 * ReportsLogonForm dialog or a confirmation, then reloads the list from the view model and rebinds
 * the grid. The add, edit and remove handlers rely on Initialize having run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Extensions;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Controls.Options;
using SelsaRen.Audit.UI.Shared.Data.UserDataSource;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Reports.UserOptions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Audit.UI.Shared.Reports
{
    public partial class ReportingSettings : XtraUserControl
    {
        private readonly RepositoryItem m_emptyRepositoryButton;
        /// <summary>
        /// Null until Initialize runs. Save and SetDefault do nothing while it is null. Every Bind
        /// method and row handler reads it.
        /// </summary>
        private ReportingSettingsViewModel m_userOptionsViewModel;
        private System.ComponentModel.IContainer components;
        private LayoutControl lcReportsOptionsMain;
        private LayoutControlGroup lcgReportsOptionsControl;
        private CheckEdit ceCaseSensitiveSearch;
        private CheckEdit ceShowTimeAsUTC;
        private ComboBoxEdit cbDateTimeFormat;
        private SelsaRen.Common.UI.Controls.GroupTitle gtFormatting;
        private LayoutControlItem lciFormattingGroup;
        private LayoutControlItem lciDateTimeFormat;
        private LayoutControlItem lciShowTimeAsUTC;
        private LayoutControlItem lciCaseSensitiveSearch;
        private DevExpress.XtraGrid.GridControl gcDataSources;
        private GridView gridView1;
        private SelsaRen.Common.UI.Controls.GroupTitle gtDataSources;
        private LayoutControlItem lciDataSourcesGroup;
        private LayoutControlItem lciDataSources;
        private GridColumn colServer;
        private GridColumn colDatabase;
        private GridColumn colAuthentication;
        private ImageList ilDataSources;
        private GridColumn colRemove;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private LayoutControlItem lciAddDataSource;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraBars.BarButtonItem bbiAddDataSource;
        private RepositoryItemButtonEdit btnEdit;
        private GridColumn colEdit;
        private RepositoryItemButtonEdit btnRemove;
        private LabelControl lcDateTimeFormatSystemStatus;
        private LayoutControlItem lciDateTimeSystemStatus;

        public ReportingSettings()
        {
            InitializeComponent();

            //create the same disabled button edit item as in reports tree to show when there is empty cell
            m_emptyRepositoryButton = ReportsTree.CreateEmptyRepositoryButtonEditItem();
        }

        /// <summary>
        /// Can be called more than once: the view model is kept but its options are reloaded each
        /// time. An exception from LoadOptions reaches the caller. A binding exception is only
        /// logged, and any Bind calls after the failing one are skipped, so those controls stay
        /// unbound.
        /// </summary>
        public void Initialize()
        {
            if (m_userOptionsViewModel == null)
            {
                m_userOptionsViewModel = new ReportingSettingsViewModel();
            }

            m_userOptionsViewModel.LoadOptions();

            try
            {
                BindDateTimeFormatString();
                BindCaseSensitiveSearch();
                BindShowTimeAsUTC();
                BindDataSources();
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Does nothing before Initialize has created the view model.
        /// </summary>
        public void Save()
        {
            m_userOptionsViewModel?.Save();
        }

        /// <summary>
        /// Resets only the three formatting options; the data source list is left as it is.
        /// Rebinding makes the controls read the reset values again.
        /// </summary>
        public void SetDefault()
        {
            if (m_userOptionsViewModel == null)
                return;

            m_userOptionsViewModel.ResetDateTimeFormatString();
            m_userOptionsViewModel.ResetCaseSensitiveSearch();
            m_userOptionsViewModel.ResetShowTimeAsUtc();
            BindDateTimeFormatString();
            BindCaseSensitiveSearch();
            BindShowTimeAsUTC();
        }

        /// <summary>
        /// A new data source view model is edited in the logon dialog. On OK it is saved, and a
        /// non-empty result string is shown as a warning. The list is reloaded and rebound whether
        /// or not the save reported a problem. Cancel changes nothing.
        /// </summary>
        private void bbiAddDataSource_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var dataSourceViewModel = m_userOptionsViewModel.CreateNewDataSourceViewModel();
            using (var reportsLogonForm = new ReportsLogonForm(dataSourceViewModel))
            {
                if (reportsLogonForm.ShowDialog() == DialogResult.OK)
                {
                    var result = dataSourceViewModel.Save();
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        MetroMessage.Warning(this, result, MessageBoxButtons.OK);
                    }

                    m_userOptionsViewModel.LoadDataSources();
                    BindDataSources();
                }
            }
        }

        /// <summary>
        /// Clearing first is required because this runs on every Initialize and SetDefault.
        /// WinForms throws if a second binding is added for the same "Checked" property.
        /// </summary>
        private void BindCaseSensitiveSearch()
        {
            ceCaseSensitiveSearch.DataBindings.Clear();
            ceCaseSensitiveSearch.DataBindings.Add("Checked", m_userOptionsViewModel, nameof(m_userOptionsViewModel.CaseSensitiveSearch));
        }

        /// <summary>
        /// BestFitColumns resizes the columns to the newly bound content.
        /// </summary>
        private void BindDataSources()
        {
            gcDataSources.DataSource = m_userOptionsViewModel.DataSourceReportOptions;
            gridView1.BestFitColumns();
        }

        private void BindDateTimeFormatString()
        {
            // The item list is refilled before the binding is added so that SelectedItem can match
            // the view model's current format string.
            cbDateTimeFormat.Properties.Items.Clear();
            cbDateTimeFormat.Properties.Items.AddRange(m_userOptionsViewModel.DateTimeFormatStrings);
            // Cleared for the same reason as in BindCaseSensitiveSearch.
            cbDateTimeFormat.DataBindings.Clear();
            cbDateTimeFormat.DataBindings.Add("SelectedItem", m_userOptionsViewModel, nameof(m_userOptionsViewModel.DateTimeFormatString));
        }

        private void BindShowTimeAsUTC()
        {
            ceShowTimeAsUTC.DataBindings.Clear();
            ceShowTimeAsUTC.DataBindings.Add("Checked", m_userOptionsViewModel, nameof(m_userOptionsViewModel.ShowTimeAsUtc));
        }

        /// <summary>
        /// The row is found from the cursor position, not from sender. Rows for the current data
        /// source are ignored; they also show the disabled button. The row's own DataSource object
        /// is edited in place, then saved and reloaded as in the add handler.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            var rowData = GetClickedRowData();
            if (rowData == null || rowData.DataSource.IsCurrent)
                return;

            using (var reportsLogonForm = new ReportsLogonForm(rowData.DataSource))
            {
                if (reportsLogonForm.ShowDialog(this) == DialogResult.OK)
                {
                    var result = rowData.DataSource.Save();
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        MetroMessage.Warning(this, result, MessageBoxButtons.OK);
                    }

                    m_userOptionsViewModel.LoadDataSources();
                    BindDataSources();
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            var rowData = GetClickedRowData();
            if (rowData == null || rowData.DataSource.IsCurrent)
                return;

            // The prompt text is filled in with the row's database name.
            var response = MetroMessage.Question(this.FindForm(), string.Format(GuiStrings.RemoveDataSource, rowData.Database), MessageBoxButtons.YesNo);
            // Only an explicit No cancels; any other dialog result goes on to remove.
            if (response == DialogResult.No)
                return;

            // An empty or null result means success, and only then is the list reloaded. Otherwise
            // the warning is shown and the grid keeps its current rows.
            var result = rowData.DataSource.Remove();
            if (string.IsNullOrEmpty(result))
            {
                m_userOptionsViewModel.LoadDataSources();
                BindDataSources();
            }
            else
                MetroMessage.Warning(this.FindForm(), result, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows the "(system)" label next to the combo only when the chosen format is a system
        /// format according to the view model.
        /// </summary>
        private void cbDateTimeFormat_EditValueChanged(object sender, EventArgs e)
        {
            if (ReportingSettingsViewModel.IsSystemDateTimeFormat(cbDateTimeFormat.EditValue.ToString()))
                lciDateTimeSystemStatus.Visibility = LayoutVisibility.Always;
            else
                lciDateTimeSystemStatus.Visibility = LayoutVisibility.Never;
        }

        /// <summary>
        /// Changes only the text shown in the drop-down for system formats. The item itself stays
        /// the plain format string, so the bound value carries no appendix.
        /// </summary>
        private void cbDateTimeFormat_Properties_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
        {
            var dateTimeFormatString = e.Item.ToString();
            if (ReportingSettingsViewModel.IsSystemDateTimeFormat(dateTimeFormatString))
            {
                e.DisplayText = dateTimeFormatString + ReportingSettingsViewModel.DATE_TIME_FORMAT_STRING_SYSTEM_APPENDIX;
            }
        }

        /// <summary>
        /// Converts the screen cursor position to grid coordinates and hit-tests it. The as cast
        /// gives null when the row is not a DataSourceReportOptionsWrapper, so callers get null for
        /// clicks that did not land on a data row.
        /// </summary>
        private DataSourceReportOptionsWrapper GetClickedRowData()
        {
            DataSourceReportOptionsWrapper retVal = null;
            var p = this.gcDataSources.PointToClient(Cursor.Position);
            var hi = gridView1.CalcHitInfo(p);

            if (hi != null)
            {
                retVal = gridView1.GetRow(hi.RowHandle) as DataSourceReportOptionsWrapper;
            }

            return retVal;
        }

        /// <summary>
        /// Runs for each cell as it is shown. For the current data source's row, both action
        /// columns get the empty button instead of btnEdit or btnRemove. Other cells keep their
        /// column editor.
        /// </summary>
        private void gridView1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            var rowData = gridView1.GetRow(e.RowHandle) as DataSourceReportOptionsWrapper;
            if (rowData == null)
                return;

            if (e.Column == colRemove || e.Column == colEdit)
            {
                if (rowData.DataSource.IsCurrent)
                    e.RepositoryItem = m_emptyRepositoryButton;
            }  
        }

        /// <summary>
        /// Sets the caption of the window that hosts the grid's filter editor.
        /// </summary>
        private void gridView1_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            e.FilterControl.FindForm().Text = "Filter editor";
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing components also releases bmMain and ilDataSources, which were created
                // with this container.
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportingSettings));
            this.lcReportsOptionsMain = new DevExpress.XtraLayout.LayoutControl();
            this.lcDateTimeFormatSystemStatus = new DevExpress.XtraEditors.LabelControl();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.bbiAddDataSource = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gcDataSources = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colServer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatabase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAuthentication = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEdit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colRemove = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnRemove = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ilDataSources = new System.Windows.Forms.ImageList(this.components);
            this.gtDataSources = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.ceCaseSensitiveSearch = new DevExpress.XtraEditors.CheckEdit();
            this.ceShowTimeAsUTC = new DevExpress.XtraEditors.CheckEdit();
            this.cbDateTimeFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gtFormatting = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lcgReportsOptionsControl = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciFormattingGroup = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDateTimeFormat = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciShowTimeAsUTC = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCaseSensitiveSearch = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDataSourcesGroup = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDataSources = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAddDataSource = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDateTimeSystemStatus = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcReportsOptionsMain)).BeginInit();
            this.lcReportsOptionsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCaseSensitiveSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowTimeAsUTC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDateTimeFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReportsOptionsControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFormattingGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimeFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowTimeAsUTC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCaseSensitiveSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataSourcesGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimeSystemStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lcReportsOptionsMain
            // 
            this.lcReportsOptionsMain.AllowCustomization = false;
            this.lcReportsOptionsMain.Controls.Add(this.lcDateTimeFormatSystemStatus);
            this.lcReportsOptionsMain.Controls.Add(this.standaloneBarDockControl1);
            this.lcReportsOptionsMain.Controls.Add(this.gcDataSources);
            this.lcReportsOptionsMain.Controls.Add(this.gtDataSources);
            this.lcReportsOptionsMain.Controls.Add(this.ceCaseSensitiveSearch);
            this.lcReportsOptionsMain.Controls.Add(this.ceShowTimeAsUTC);
            this.lcReportsOptionsMain.Controls.Add(this.cbDateTimeFormat);
            this.lcReportsOptionsMain.Controls.Add(this.gtFormatting);
            this.lcReportsOptionsMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcReportsOptionsMain.Location = new System.Drawing.Point(10, 0);
            this.lcReportsOptionsMain.Name = "lcReportsOptionsMain";
            this.lcReportsOptionsMain.Root = this.lcgReportsOptionsControl;
            this.lcReportsOptionsMain.Size = new System.Drawing.Size(556, 478);
            this.lcReportsOptionsMain.TabIndex = 0;
            this.lcReportsOptionsMain.Text = "layoutControl1";
            // 
            // lcDateTimeFormatSystemStatus
            // 
            this.lcDateTimeFormatSystemStatus.Location = new System.Drawing.Point(257, 49);
            this.lcDateTimeFormatSystemStatus.Name = "lcDateTimeFormatSystemStatus";
            this.lcDateTimeFormatSystemStatus.Size = new System.Drawing.Size(297, 20);
            this.lcDateTimeFormatSystemStatus.StyleController = this.lcReportsOptionsMain;
            this.lcDateTimeFormatSystemStatus.TabIndex = 16;
            this.lcDateTimeFormatSystemStatus.Text = " (system)";
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(12, 169);
            this.standaloneBarDockControl1.Manager = this.bmMain;
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(79, 31);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.AllowShowToolbarsPopup = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlBottom);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.standaloneBarDockControl1);
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiAddDataSource});
            this.bmMain.MaxItemId = 1;
            // 
            // mainBar
            // 
            this.mainBar.BarName = "Main bar";
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddDataSource)});
            this.mainBar.OptionsBar.AllowQuickCustomization = false;
            this.mainBar.OptionsBar.DrawBorder = false;
            this.mainBar.OptionsBar.DrawDragBorder = false;
            this.mainBar.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.mainBar.Text = "Custom 2";
            // 
            // bbiAddDataSource
            // 
            this.bbiAddDataSource.Caption = "Add";
            this.bbiAddDataSource.Id = 0;
            this.bbiAddDataSource.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Database_add_16;
            this.bbiAddDataSource.Name = "bbiAddDataSource";
            this.bbiAddDataSource.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiAddDataSource.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddDataSource_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(10, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(556, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(10, 478);
            this.barDockControlBottom.Manager = this.bmMain;
            this.barDockControlBottom.Size = new System.Drawing.Size(556, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(10, 0);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 478);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(566, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 478);
            // 
            // gcDataSources
            // 
            this.gcDataSources.Location = new System.Drawing.Point(12, 204);
            this.gcDataSources.MainView = this.gridView1;
            this.gcDataSources.Name = "gcDataSources";
            this.gcDataSources.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnEdit,
            this.btnRemove});
            this.gcDataSources.Size = new System.Drawing.Size(542, 262);
            this.gcDataSources.TabIndex = 15;
            this.gcDataSources.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colServer,
            this.colDatabase,
            this.colAuthentication,
            this.colEdit,
            this.colRemove});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.gcDataSources;
            this.gridView1.Images = this.ilDataSources;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.RowAutoHeight = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gridView1_CustomDrawColumnHeader);
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
            this.gridView1.FilterEditorCreated += new DevExpress.XtraGrid.Views.Base.FilterControlEventHandler(this.gridView1_FilterEditorCreated);
            // 
            // colServer
            // 
            this.colServer.Caption = "Server";
            this.colServer.FieldName = "Server";
            this.colServer.Name = "colServer";
            this.colServer.OptionsColumn.AllowEdit = false;
            this.colServer.Visible = true;
            this.colServer.VisibleIndex = 0;
            // 
            // colDatabase
            // 
            this.colDatabase.Caption = "Database";
            this.colDatabase.FieldName = "Database";
            this.colDatabase.Name = "colDatabase";
            this.colDatabase.OptionsColumn.AllowEdit = false;
            this.colDatabase.Visible = true;
            this.colDatabase.VisibleIndex = 1;
            // 
            // colAuthentication
            // 
            this.colAuthentication.Caption = " Authentication";
            this.colAuthentication.FieldName = "Authentication";
            this.colAuthentication.Name = "colAuthentication";
            this.colAuthentication.OptionsColumn.AllowEdit = false;
            this.colAuthentication.Visible = true;
            this.colAuthentication.VisibleIndex = 2;
            // 
            // colEdit
            // 
            this.colEdit.ColumnEdit = this.btnEdit;
            this.colEdit.Name = "colEdit";
            this.colEdit.OptionsColumn.AllowMove = false;
            this.colEdit.OptionsColumn.AllowSize = false;
            this.colEdit.OptionsColumn.FixedWidth = true;
            this.colEdit.OptionsColumn.ShowCaption = false;
            this.colEdit.OptionsFilter.AllowAutoFilter = false;
            this.colEdit.OptionsFilter.AllowFilter = false;
            this.colEdit.Visible = true;
            this.colEdit.VisibleIndex = 3;
            this.colEdit.Width = 24;
            // 
            // btnEdit
            // 
            this.btnEdit.AutoHeight = false;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            this.btnEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Edit_16, "", new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.btnEdit.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // colRemove
            // 
            this.colRemove.ColumnEdit = this.btnRemove;
            this.colRemove.Name = "colRemove";
            this.colRemove.OptionsColumn.AllowMove = false;
            this.colRemove.OptionsColumn.AllowSize = false;
            this.colRemove.OptionsColumn.FixedWidth = true;
            this.colRemove.OptionsColumn.ShowCaption = false;
            this.colRemove.OptionsFilter.AllowAutoFilter = false;
            this.colRemove.OptionsFilter.AllowFilter = false;
            this.colRemove.Visible = true;
            this.colRemove.VisibleIndex = 4;
            this.colRemove.Width = 24;
            // 
            // btnRemove
            // 
            this.btnRemove.AutoHeight = false;
            serializableAppearanceObject5.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject5.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject5.Options.UseBackColor = true;
            serializableAppearanceObject6.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject6.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject6.Options.UseBackColor = true;
            serializableAppearanceObject7.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject7.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject7.Options.UseBackColor = true;
            serializableAppearanceObject8.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject8.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject8.Options.UseBackColor = true;
            this.btnRemove.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Delete_16, "", new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, true)});
            this.btnRemove.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // ilDataSources
            // 
            this.ilDataSources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDataSources.ImageStream")));
            this.ilDataSources.TransparentColor = System.Drawing.Color.Transparent;
            this.ilDataSources.Images.SetKeyName(0, "Add_24.png");
            // 
            // gtDataSources
            // 
            this.gtDataSources.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtDataSources.BottomSpacing = true;
            this.gtDataSources.Image = null;
            this.gtDataSources.Location = new System.Drawing.Point(12, 133);
            this.gtDataSources.Name = "gtDataSources";
            this.gtDataSources.Size = new System.Drawing.Size(542, 32);
            this.gtDataSources.TabIndex = 14;
            this.gtDataSources.Title = "Data sources";
            this.gtDataSources.TopSpacing = true;
            // 
            // ceCaseSensitiveSearch
            // 
            this.ceCaseSensitiveSearch.Location = new System.Drawing.Point(68, 96);
            this.ceCaseSensitiveSearch.Name = "ceCaseSensitiveSearch";
            this.ceCaseSensitiveSearch.Properties.AllowFocused = false;
            this.ceCaseSensitiveSearch.Properties.Caption = "Case sensitive search";
            this.ceCaseSensitiveSearch.Size = new System.Drawing.Size(486, 19);
            this.ceCaseSensitiveSearch.StyleController = this.lcReportsOptionsMain;
            this.ceCaseSensitiveSearch.TabIndex = 8;
            // 
            // ceShowTimeAsUTC
            // 
            this.ceShowTimeAsUTC.Location = new System.Drawing.Point(68, 73);
            this.ceShowTimeAsUTC.Name = "ceShowTimeAsUTC";
            this.ceShowTimeAsUTC.Properties.AllowFocused = false;
            this.ceShowTimeAsUTC.Properties.Caption = "Show time as UTC";
            this.ceShowTimeAsUTC.Size = new System.Drawing.Size(475, 19);
            this.ceShowTimeAsUTC.StyleController = this.lcReportsOptionsMain;
            this.ceShowTimeAsUTC.TabIndex = 7;
            // 
            // cbDateTimeFormat
            // 
            this.cbDateTimeFormat.EditValue = "";
            this.cbDateTimeFormat.Location = new System.Drawing.Point(68, 49);
            this.cbDateTimeFormat.Name = "cbDateTimeFormat";
            this.cbDateTimeFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDateTimeFormat.Properties.DropDownRows = 8;
            this.cbDateTimeFormat.Properties.PopupFormMinSize = new System.Drawing.Size(230, 0);
            this.cbDateTimeFormat.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            this.cbDateTimeFormat.Properties.CustomItemDisplayText += new DevExpress.XtraEditors.CustomItemDisplayTextEventHandler(this.cbDateTimeFormat_Properties_CustomItemDisplayText);
            this.cbDateTimeFormat.Size = new System.Drawing.Size(187, 20);
            this.cbDateTimeFormat.StyleController = this.lcReportsOptionsMain;
            this.cbDateTimeFormat.TabIndex = 5;
            this.cbDateTimeFormat.EditValueChanged += new System.EventHandler(this.cbDateTimeFormat_EditValueChanged);
            // 
            // gtFormatting
            // 
            this.gtFormatting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtFormatting.BottomSpacing = true;
            this.gtFormatting.Image = null;
            this.gtFormatting.Location = new System.Drawing.Point(12, 12);
            this.gtFormatting.Name = "gtFormatting";
            this.gtFormatting.Size = new System.Drawing.Size(531, 33);
            this.gtFormatting.TabIndex = 4;
            this.gtFormatting.Title = "Formatting";
            this.gtFormatting.TopSpacing = false;
            // 
            // lcgReportsOptionsControl
            // 
            this.lcgReportsOptionsControl.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgReportsOptionsControl.GroupBordersVisible = false;
            this.lcgReportsOptionsControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciFormattingGroup,
            this.lciDateTimeFormat,
            this.lciShowTimeAsUTC,
            this.lciCaseSensitiveSearch,
            this.lciDataSourcesGroup,
            this.lciDataSources,
            this.lciAddDataSource,
            this.lciDateTimeSystemStatus});
            this.lcgReportsOptionsControl.Location = new System.Drawing.Point(0, 0);
            this.lcgReportsOptionsControl.Name = "lcgReportsOptionsControl";
            this.lcgReportsOptionsControl.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 0, 10, 10);
            this.lcgReportsOptionsControl.Size = new System.Drawing.Size(556, 478);
            this.lcgReportsOptionsControl.TextVisible = false;
            // 
            // lciFormattingGroup
            // 
            this.lciFormattingGroup.Control = this.gtFormatting;
            this.lciFormattingGroup.Location = new System.Drawing.Point(0, 0);
            this.lciFormattingGroup.MaxSize = new System.Drawing.Size(535, 37);
            this.lciFormattingGroup.MinSize = new System.Drawing.Size(535, 37);
            this.lciFormattingGroup.Name = "lciFormattingGroup";
            this.lciFormattingGroup.Size = new System.Drawing.Size(546, 37);
            this.lciFormattingGroup.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciFormattingGroup.TextSize = new System.Drawing.Size(0, 0);
            this.lciFormattingGroup.TextVisible = false;
            // 
            // lciDateTimeFormat
            // 
            this.lciDateTimeFormat.Control = this.cbDateTimeFormat;
            this.lciDateTimeFormat.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lciDateTimeFormat.Location = new System.Drawing.Point(0, 37);
            this.lciDateTimeFormat.MaxSize = new System.Drawing.Size(245, 24);
            this.lciDateTimeFormat.MinSize = new System.Drawing.Size(245, 24);
            this.lciDateTimeFormat.Name = "lciDateTimeFormat";
            this.lciDateTimeFormat.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 0, 2, 2);
            this.lciDateTimeFormat.Size = new System.Drawing.Size(245, 24);
            this.lciDateTimeFormat.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDateTimeFormat.Text = "Date/time:";
            this.lciDateTimeFormat.TextSize = new System.Drawing.Size(51, 13);
            // 
            // lciShowTimeAsUTC
            // 
            this.lciShowTimeAsUTC.Control = this.ceShowTimeAsUTC;
            this.lciShowTimeAsUTC.Location = new System.Drawing.Point(0, 61);
            this.lciShowTimeAsUTC.MaxSize = new System.Drawing.Size(535, 23);
            this.lciShowTimeAsUTC.MinSize = new System.Drawing.Size(535, 23);
            this.lciShowTimeAsUTC.Name = "lciShowTimeAsUTC";
            this.lciShowTimeAsUTC.Padding = new DevExpress.XtraLayout.Utils.Padding(58, 2, 2, 2);
            this.lciShowTimeAsUTC.Size = new System.Drawing.Size(546, 23);
            this.lciShowTimeAsUTC.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciShowTimeAsUTC.TextSize = new System.Drawing.Size(0, 0);
            this.lciShowTimeAsUTC.TextVisible = false;
            // 
            // lciCaseSensitiveSearch
            // 
            this.lciCaseSensitiveSearch.Control = this.ceCaseSensitiveSearch;
            this.lciCaseSensitiveSearch.Location = new System.Drawing.Point(0, 84);
            this.lciCaseSensitiveSearch.MaxSize = new System.Drawing.Size(546, 37);
            this.lciCaseSensitiveSearch.MinSize = new System.Drawing.Size(546, 37);
            this.lciCaseSensitiveSearch.Name = "lciCaseSensitiveSearch";
            this.lciCaseSensitiveSearch.Padding = new DevExpress.XtraLayout.Utils.Padding(58, 2, 2, 12);
            this.lciCaseSensitiveSearch.Size = new System.Drawing.Size(546, 37);
            this.lciCaseSensitiveSearch.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCaseSensitiveSearch.TextSize = new System.Drawing.Size(0, 0);
            this.lciCaseSensitiveSearch.TextVisible = false;
            // 
            // lciDataSourcesGroup
            // 
            this.lciDataSourcesGroup.Control = this.gtDataSources;
            this.lciDataSourcesGroup.Location = new System.Drawing.Point(0, 121);
            this.lciDataSourcesGroup.MaxSize = new System.Drawing.Size(546, 36);
            this.lciDataSourcesGroup.MinSize = new System.Drawing.Size(546, 36);
            this.lciDataSourcesGroup.Name = "lciDataSourcesGroup";
            this.lciDataSourcesGroup.Size = new System.Drawing.Size(546, 36);
            this.lciDataSourcesGroup.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDataSourcesGroup.TextSize = new System.Drawing.Size(0, 0);
            this.lciDataSourcesGroup.TextVisible = false;
            // 
            // lciDataSources
            // 
            this.lciDataSources.Control = this.gcDataSources;
            this.lciDataSources.Location = new System.Drawing.Point(0, 192);
            this.lciDataSources.Name = "lciDataSources";
            this.lciDataSources.Size = new System.Drawing.Size(546, 266);
            this.lciDataSources.TextSize = new System.Drawing.Size(0, 0);
            this.lciDataSources.TextVisible = false;
            // 
            // lciAddDataSource
            // 
            this.lciAddDataSource.Control = this.standaloneBarDockControl1;
            this.lciAddDataSource.Location = new System.Drawing.Point(0, 157);
            this.lciAddDataSource.Name = "lciAddDataSource";
            this.lciAddDataSource.Size = new System.Drawing.Size(546, 35);
            this.lciAddDataSource.TextSize = new System.Drawing.Size(0, 0);
            this.lciAddDataSource.TextVisible = false;
            // 
            // lciDateTimeSystemStatus
            // 
            this.lciDateTimeSystemStatus.Control = this.lcDateTimeFormatSystemStatus;
            this.lciDateTimeSystemStatus.Location = new System.Drawing.Point(245, 37);
            this.lciDateTimeSystemStatus.MinSize = new System.Drawing.Size(67, 17);
            this.lciDateTimeSystemStatus.Name = "lciDateTimeSystemStatus";
            this.lciDateTimeSystemStatus.Size = new System.Drawing.Size(301, 24);
            this.lciDateTimeSystemStatus.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDateTimeSystemStatus.TextSize = new System.Drawing.Size(0, 0);
            this.lciDateTimeSystemStatus.TextVisible = false;
            // 
            // ReportingSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcReportsOptionsMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ReportingSettings";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.Size = new System.Drawing.Size(566, 478);
            ((System.ComponentModel.ISupportInitialize)(this.lcReportsOptionsMain)).EndInit();
            this.lcReportsOptionsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceCaseSensitiveSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowTimeAsUTC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDateTimeFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReportsOptionsControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFormattingGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimeFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowTimeAsUTC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCaseSensitiveSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataSourcesGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAddDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimeSystemStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
