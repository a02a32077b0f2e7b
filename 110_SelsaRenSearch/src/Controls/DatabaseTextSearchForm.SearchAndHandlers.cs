// The text search screen's constructor, fields and the methods from A to O (and the handlers of
// its designer), which stand in neither half of the class.
namespace SelsaRen.Search.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Search.Last_Used_DB;
    using SelsaRen.Search.Properties;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;

    public partial class DatabaseTextSearchForm : XtraUserControl
    {
        private const string ALL_DATABASE_TEXT = "<All Databases>";
        private const string TABLES_NODE = "Tables";
        private const string VIEWS_NODE = "Views";
        private const int SEARCH_WORKERS = 4;

        /// <summary>
        /// How a history entry compares with the search typed on the screen.
        /// </summary>
        private enum RESULT
        {
            BothAreEmpty,
            InputDataIsEmpty,
            SelectedIndex,
            NewData,
        }

        private delegate string UpdateTreeViewDelegate(List<NodeData> tablesAndViews);

        /// <summary>
        /// The date formats offered, with the CONVERT style each stands for.
        /// </summary>
        private static readonly KeyValuePair<string, int>[] s_dateFormats =
        {
            new KeyValuePair<string, int>("yyyy-mm-dd hh:mi:ss", 120),
            new KeyValuePair<string, int>("yyyy-mm-dd", 23),
            new KeyValuePair<string, int>("mm/dd/yyyy", 101),
            new KeyValuePair<string, int>("dd/mm/yyyy", 103),
            new KeyValuePair<string, int>("dd.mm.yyyy", 104),
            new KeyValuePair<string, int>("dd-mm-yyyy", 105),
            new KeyValuePair<string, int>("yyyy.mm.dd", 102),
            new KeyValuePair<string, int>("mon dd yyyy hh:miAM", 100),
        };

        private static readonly List<string> s_connectedServersList = new List<string>();
        private static readonly Dictionary<string, Session> s_connectedServerSessions = new Dictionary<string, Session>();

        private readonly BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        private readonly ScriptingWrapper m_refactor = new ScriptingWrapper();
        private readonly ObjectSearch m_search = new ObjectSearch();
        private readonly DBTextArray m_textArray = new DBTextArray();
        private readonly object m_lockObj = new object();
        private readonly List<object[]> m_items = new List<object[]>();
        private readonly Dictionary<string, List<string>> m_searchColumns = new Dictionary<string, List<string>>();
        private readonly List<BackgroundWorker> m_searchWorkers = new List<BackgroundWorker>();
        private readonly ImageCollection m_treeImages = new ImageCollection();
        private DataTable m_tbl;
        private Session m_currentSession;
        private HistoryTextSearch m_history;
        private bool m_ForceRefreshServer;
        private bool m_IsInitialLoading = true;
        private bool m_scrollDown;
        private int m_startRowHandle = -1;
        private int m_currentRowHandle = -1;

        public DatabaseTextSearchForm(
            Func<List<Session>> getActiveSessions,
            Func<SqlNode> getActiveNode,
            Action<SqlNode> setActiveNode,
            Action<string, string, Session> newQueryWindow,
            IWin32Window mainWindow)
        {
            this.InitializeComponent();

            this.MainWindow = mainWindow;
            this.GetActiveNode = getActiveNode;
            this.SetActiveNode = setActiveNode;
            this.NewQueryWindow = newQueryWindow;
            this.GetActiveSessions = getActiveSessions;

            this.btnFindNow.Text = GuiStrings.BUTTON_FIND_NOW;
            this.chkSearchTextFields.Text = GuiStrings.TEXT_SEARCH_TEXT_COLUMNS;
            this.chkSearchNumeric.Text = GuiStrings.TEXT_SEARCH_NUMERIC_COLUMNS;
            this.chkSearchGuid.Text = GuiStrings.TEXT_SEARCH_UNIQUEIDENTIFIER_COLUMNS;
            this.chkSearchDates.Text = GuiStrings.TEXT_SEARCH_DATE_COLUMNS;

            foreach (var format in s_dateFormats)
            {
                this.cmbDateFormat.Properties.Items.Add(format.Key);
            }
            this.cmbDateFormat.SelectedIndex = 0;

            // the object-type nodes' images: tables, views
            m_treeImages.AddImage(Icons.IMAGE_TABLE.Small());
            m_treeImages.AddImage(Icons.IMAGE_VIEW.Small());
            this.tvObjects.SelectImageList = m_treeImages;

            m_tbl = new DataTable();
            m_tbl.Columns.Add("Object", typeof(string));
            m_tbl.Columns.Add("Schema", typeof(string));
            m_tbl.Columns.Add("ObjectType", typeof(string));
            m_tbl.Columns.Add(GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE, typeof(string));
            m_tbl.Columns.Add("Column", typeof(string));
            m_tbl.Columns.Add("Value", typeof(string));
            m_tbl.Columns.Add("Key", typeof(object));
            this.gridResults.DataSource = m_tbl;
            GridFunctionsDE.ApplySearchGridProperties(grdResultsView, "");

            SetCommandIcons();
            LoadSettings();

            m_backgroundWorker.DoWork += Reload;
            m_backgroundWorker.RunWorkerCompleted += ReloadCompleted;

            this.gridResults.MouseDown += gridResults_MouseDown;
            this.gridResults.MouseMove += gridResults_MouseMove;

            SearchUIHelper.SetDBComboBoxesCommonEvents(this.cmbDatabases);

            // the screen is off until a server is connected
            this.Enabled = false;
        }

        private Func<SqlNode> GetActiveNode { get; }

        private Func<List<Session>> GetActiveSessions { get; }

        private IWin32Window MainWindow { get; }

        private Action<string, string, Session> NewQueryWindow { get; }

        private Action<SqlNode> SetActiveNode { get; }

        /// <summary>
        /// Gets the current session of server
        /// </summary>
        public Session CurrentSessionOfServer
        {
            get { return m_currentSession; }
        }

        /// <summary>
        /// Gets triggered when a server gets connected.
        /// </summary>
        public void OnServerConnected(Session currentSession)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Session>(OnServerConnected), currentSession);
                return;
            }

            if (s_connectedServersList.Contains(currentSession.ServerName))
            {
                this.Enabled = true;
                return;
            }

            m_ForceRefreshServer = true;
            s_connectedServersList.Add(currentSession.ServerName);
            s_connectedServerSessions.Add(currentSession.ServerName, currentSession);
            this.Enabled = true;

            InitDatabaseTextSearch();
            SearchLogger.Instance.Info("Database text search: A server connected");
        }

        /// <summary>
        /// Gets triggered when a server gets disconnected.
        /// </summary>
        public void OnServerDisconnected(Session currentSession)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Session>(OnServerDisconnected), currentSession);
                return;
            }

            if (!s_connectedServersList.Contains(currentSession.ServerName))
                return;

            m_ForceRefreshServer = true;
            s_connectedServersList.Remove(currentSession.ServerName);
            s_connectedServerSessions.Remove(currentSession.ServerName);
            this.Enabled = s_connectedServersList.Count > 0;

            if (s_connectedServersList.Count > 0)
            {
                m_currentSession = s_connectedServerSessions[s_connectedServersList[0]];
                InitDatabaseTextSearch();
            }
            SearchLogger.Instance.Info("Database text search: A server disconnected");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitDatabaseTextSearch();
        }

        private void InitDatabaseTextSearch()
        {
            if (m_backgroundWorker.IsBusy)
                return;
            m_backgroundWorker.RunWorkerAsync(this);
        }

        #region Objects tree

        /// <summary>
        /// Loads the tables (and views, when asked) of the databases to search, on a worker, and shows them in the tree.
        /// </summary>
        private void PopulateTree()
        {
            if (m_currentSession == null)
                return;

            var session = m_currentSession;
            var databases = GetDatabasesToSearch();
            bool views = chkSearchViews.Checked;
            bool systemObjects = chkSystemObjects.Checked;
            lblStatus.Text = GuiStrings.INITIALIZER_TEXT;

            TypeSafeBackgroundWorker.DoWork<List<string>, string>(databases, args =>
            {
                var tablesAndViews = new List<NodeData>();
                string error = null;
                foreach (string database in args.Argument)
                {
                    try
                    {
                        var dbSession = new Session(session.ServerName, database, session.Login, session.Password, null, session.Authentication);
                        var scripting = new Scripting();
                        scripting.Init(new SqlConnection(dbSession.ConnectionString));
                        scripting.FormatProvider.Options.Load.UncheckAll();
                        scripting.FormatProvider.Options.Load.Add(SqlObjClass.Table, true);
                        if (views)
                            scripting.FormatProvider.Options.Load.Add(SqlObjClass.View, true);
                        scripting.FormatProvider.Options.LoadSystemObjects = systemObjects;
                        scripting.Reload();
                        foreach (ITabledObject table in scripting.Tables.AsICollection)
                            tablesAndViews.Add(new NodeData(dbSession, table));
                        if (views)
                        {
                            foreach (ITabledObject view in scripting.Views.AsICollection)
                                tablesAndViews.Add(new NodeData(dbSession, view));
                        }
                        scripting.Free();
                    }
                    catch (Exception ex)
                    {
                        SearchLogger.Instance.Exception(ex);
                        error = ex.Message;
                    }
                }
                string message = UpdateTreeView(tablesAndViews);
                return error ?? message;
            }, result =>
            {
                lblStatus.Text = string.IsNullOrEmpty(result.Result) ? GuiStrings.OBJECT_SEARCH_STATUSBAR_READY : result.Result;
            });
        }

        /// <summary>
        /// Adds a table or view under its object-type node; false when it cannot be shown.
        /// </summary>
        private bool AddObjectNode(NodeData data)
        {
            try
            {
                bool isView = data.Table is SqlView;
                string typeName = isView ? VIEWS_NODE : TABLES_NODE;
                TreeListNode parent = tvObjects.Nodes.FirstOrDefault(n => Convert.ToString(n[0]) == typeName);
                if (parent == null)
                {
                    parent = tvObjects.AppendNode(new object[] { typeName }, null);
                    parent.ImageIndex = parent.SelectImageIndex = isView ? 1 : 0;
                    parent.Checked = true;
                }

                var node = tvObjects.AppendNode(new object[] { StringUtility.Format("[{0}].{1}", data.Session.DatabaseName, data.Table.QualifiedName) }, parent);
                node.ImageIndex = node.SelectImageIndex = parent.ImageIndex;
                node.Tag = data;
                node.Checked = parent.Checked;
                return true;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                return false;
            }
        }

        private List<string> GetDatabasesToSearch()
        {
            var all = cmbDatabases.Properties.Items.Select(i => i?.Description).Where(d => d != null && d != "-").ToList();
            string selected = cmbDatabases.Text;
            if (string.IsNullOrEmpty(selected) || selected == "-" || selected == ALL_DATABASE_TEXT || !all.Contains(selected))
                return all;
            return new List<string> { selected };
        }

        #endregion

        #region Search

        private void btnFindNow_Click(object sender, EventArgs e)
        {
            Find();
        }

        /// <summary>
        /// Searches the rows of the checked tables and views for the text, on several workers; when all are done the
        /// search goes into the history.
        /// </summary>
        private void Find()
        {
            if (m_searchWorkers.Any(w => w.IsBusy))
                return;

            string searchText = cmbSearchText.Text;
            if (searchText.Length == 0 && !chkSearchEmptyFields.Checked && !chkSearchNullFields.Checked)
                return;

            lock (m_lockObj)
            {
                m_items.Clear();
                m_searchColumns.Clear();
                foreach (TreeListNode parent in tvObjects.Nodes)
                {
                    foreach (TreeListNode node in parent.Nodes)
                    {
                        var data = node.Tag as NodeData;
                        if (!node.Checked || data == null)
                            continue;
                        string columns = GetSearchColumns(data.Table);
                        if (columns.Length == 0)
                            continue;
                        string schema = data.Table.Owner;
                        string name = data.Table.Name;
                        var keys = new List<string>();
                        foreach (SqlColumn column in data.Table.Columns)
                        {
                            if (data.Table.IsColumnInPrimaryKey(column.ColumnId))
                                keys.Add(column.Name);
                        }
                        if (keys.Count > 0)
                            m_searchColumns[string.Format("[{0}].{1}.{2}", data.Session.DatabaseName, schema, name)] = keys;
                        m_items.Add(new object[] { schema, name, columns, parent[0].ToString(), data.Session });
                    }
                }
            }

            if (m_items.Count == 0)
            {
                MetroMessage.Info(MainWindow, GuiStrings.DATABASE_SEARCH_NO_ITEMS);
                return;
            }

            m_tbl.Clear();
            lblStatus.Text = GuiStrings.OBJECT_SEARCH_STATUSBAR_SEARCHING.Format(0);
            m_searchWorkers.Clear();
            for (int i = 0; i < Math.Min(SEARCH_WORKERS, m_items.Count); i++)
            {
                var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
                worker.DoWork += ProcessSearchItem;
                worker.RunWorkerCompleted += SearchWorkerCompleted;
                m_searchWorkers.Add(worker);
            }
            foreach (var worker in m_searchWorkers)
            {
                worker.RunWorkerAsync(searchText);
            }
        }

        /// <summary>
        /// Stops a running search: each search worker still busy is asked to cancel (the add-ins call it when the
        /// search window is hidden).
        /// </summary>
        public void StopSearching()
        {
            foreach (var worker in m_searchWorkers)
            {
                if (worker.IsBusy)
                    worker.CancelAsync();
            }
        }

        private void SearchWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_searchWorkers.Any(w => w.IsBusy && w != sender))
                return;
            SearchFinished();
            lblStatus.Text = e.Cancelled ? GuiStrings.SEARCH_IS_CANCELED : GuiStrings.TEXT_SEARCH_STATUS_FINISHED + " (" + m_tbl.Rows.Count + ")";
        }

        /// <summary>
        /// The columns of a table to search, joined by '|', each marked with its kind where the search converts it.
        /// </summary>
        private string GetSearchColumns(ITabledObject table)
        {
            bool all = chkSearchEmptyFields.Checked || chkSearchNullFields.Checked;
            var columns = new List<string>();
            foreach (SqlColumn column in table.Columns)
            {
                string type = (column.NativeTypeName ?? string.Empty).ToLowerInvariant();
                switch (type)
                {
                    case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname":
                        if (all || chkSearchTextFields.Checked) columns.Add(column.Name);
                        break;
                    case "xml":
                        if (!all && chkSearchTextFields.Checked) columns.Add("$$XML$$" + column.Name);
                        break;
                    case "bigint": case "int": case "smallint": case "tinyint": case "decimal": case "numeric": case "float": case "real": case "bit":
                        if (all || chkSearchNumeric.Checked) columns.Add(column.Name);
                        break;
                    case "money": case "smallmoney":
                        if (all || chkSearchNumeric.Checked) columns.Add("$$MONEY$$" + column.Name);
                        break;
                    case "uniqueidentifier":
                        if (all || chkSearchGuid.Checked) columns.Add(column.Name);
                        break;
                    case "date": case "datetime": case "datetime2": case "smalldatetime": case "datetimeoffset":
                        if (all || chkSearchDates.Checked) columns.Add("$$DATE$$" + column.Name);
                        break;
                    case "time":
                        if (all || chkSearchDates.Checked) columns.Add("$$TIME$$" + column.Name);
                        break;
                }
            }
            return string.Join("|", columns);
        }

        private int GetDateFormatFromComboBox()
        {
            foreach (var format in s_dateFormats)
            {
                if (format.Key == cmbDateFormat.Text)
                    return format.Value;
            }
            return s_dateFormats[0].Value;
        }

        /// <summary>
        /// The CONVERT style of time values: hh:mi:ss, with milliseconds when the date format shows seconds to the
        /// millisecond.
        /// </summary>
        private int GetTimeFormatFromComboBox()
        {
            return GetDateFormatFromComboBox() == 126 ? 114 : 108;
        }

        #endregion

        #region History

        private int CheckDataChange(HistoryTextSearch history)
        {
            bool empty = this.cmbSearchText.Text.Length == 0;
            if (history == null)
                return empty ? (int)RESULT.BothAreEmpty : (int)RESULT.NewData;
            return empty ? (int)RESULT.InputDataIsEmpty : (int)RESULT.SelectedIndex;
        }

        private HistoryTextSearch CheckUpdateData(string text)
        {
            try
            {
                for (int i = 0; i < cmbSearchText.Properties.Items.Count; i++)
                {
                    var item = cmbSearchText.Properties.Items[i] as ComboBoxItemWrapper;
                    if (item != null && item.Text == text)
                        return (HistoryTextSearch)item.Value;
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }
            return null;
        }

        private string CheckDbServer()
        {
            if (m_textArray.LastTextDBArray != null)
            {
                foreach (var last in m_textArray.LastTextDBArray)
                {
                    if (last.ServerName == cmbServers.Text)
                        return last.DataBaseName;
                }
            }
            return string.Empty;
        }

        private void InsertData()
        {
            try
            {
                cmbSearchText.Properties.Items.Clear();
                for (int i = m_search.HistoryTextSearchList.Count - 1; i >= 0; i--)
                {
                    var history = m_search.HistoryTextSearchList[i];
                    if (history != null && history.ServerName == cmbServers.Text)
                        cmbSearchText.Properties.Items.Add(new ComboBoxItemWrapper(history.SearchText, history));
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in InsertData - {0}", ex.Message));
            }
        }

        private void LoadDBHistory()
        {
            try
            {
                ApplicationOptions.Instance.Load();
                m_textArray.LastTextDBArray = ApplicationOptions.Instance.Internal.DatabaseTextSearchOptionsInternal.LastDBTextSearchList;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in LoadDBHistory - {0}", ex.Message));
            }
        }

        private void LoadSearchHistory()
        {
            try
            {
                ApplicationOptions.Instance.Load();
                m_search.HistoryTextSearchList = ApplicationOptions.Instance.Internal.DatabaseTextSearchOptionsInternal.HistoryTextSearchList;
                InsertData();
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Warning(StringUtility.Format("Warning in LoadSearchHistory - {0}", ex.Message));
            }
        }

        private void LoadSettings()
        {
            try
            {
                string format = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.DbSearchDateFormat;
                if (!string.IsNullOrEmpty(format) && s_dateFormats.Any(f => f.Key == format))
                    cmbDateFormat.Text = format;
                grdResultsView.OptionsView.ShowAutoFilterRow = Filter.Checked = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.TableFilter;
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Puts a history entry's settings back on the screen.
        /// </summary>
        private void ApplyHistory(HistoryTextSearch history)
        {
            chkSearchNumeric.Checked = history.NumericColumns;
            chkSearchTextFields.Checked = history.TextType;
            chkSearchGuid.Checked = history.UniqueColumns;
            chkSearchDates.Checked = history.DateColumns;
            chkExactMatch.Checked = history.ExactMatch;
            chkSearchViews.Checked = history.SearchViews;
            chkSystemObjects.Checked = history.SystemObjects;
            if (!string.IsNullOrEmpty(history.DateFormat))
                cmbDateFormat.Text = history.DateFormat;
        }

        private void cmbSearchText_SelectedIndexChanged(object sender, EventArgs e)
        {
            var history = CheckUpdateData(cmbSearchText.Text);
            if (history != null)
                ApplyHistory(history);
        }

        private void cmbSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Find();
            }
        }

        #endregion

        #region Servers and databases

        private void cmbServers_SelectedValueChanged(object sender, EventArgs e)
        {
            Session session;
            if (s_connectedServerSessions.TryGetValue(cmbServers.Text, out session) && session != m_currentSession)
            {
                SearchUIHelper.TempSession = session;
                InitDatabaseTextSearch();
            }
        }

        private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_backgroundWorker.IsBusy)
                PopulateTree();
        }

        private void SearchObjects_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_backgroundWorker.IsBusy && this.Enabled)
                PopulateTree();
        }

        private void cmdRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            PopulateTree();
        }

        #endregion

        #region Tree and results menus

        private void cmdSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetNodeCheckStatus(true);
        }

        private void CheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.tvObjects.BeginUpdate();
                SetNodeCheckStatus(true);
            }
            finally
            {
                this.tvObjects.EndUpdate();
            }
        }

        private void ExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.tvObjects.ExpandAll();
        }

        private void CollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.tvObjects.CollapseAll();
        }

        private DataRow GetActiveGridRow()
        {
            return (grdResultsView.GetRow(grdResultsView.FocusedRowHandle) as DataRowView)?.Row;
        }

        private int getRowAt(GridView view, int x, int y)
        {
            return view.CalcHitInfo(new Point(x, y)).RowHandle;
        }

        private void GetManagerInvokeParameters(DataRow row, out Session session, out string databaseName, out string schema,
            out string item, out string objectType)
        {
            databaseName = row[3].ToString();
            schema = SearchUIHelper.GetRowsColumnStringValue(row, "Schema", true, true);
            item = SearchUIHelper.GetRowsColumnStringValue(row, "Object", true, true);
            objectType = SearchUIHelper.GetRowsColumnStringValue(row, "ObjectType", true, true) == VIEWS_NODE ? "View" : "Table";
            session = new Session(cmbServers.Text, databaseName, m_currentSession.Login, m_currentSession.Password, null, m_currentSession.Authentication);
        }

        private void cmdNavigateToTheNode_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                DataRow row = GetActiveGridRow();
                if (row == null || SetActiveNode == null)
                    return;
                Session session;
                string databaseName, schema, item, objectType;
                GetManagerInvokeParameters(row, out session, out databaseName, out schema, out item, out objectType);
                SetActiveNode(new SqlNode(item, schema, string.Empty, string.Empty, objectType, string.Empty, session));
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                MetroMessage.Warning(MainWindow, ex.Message, MessageBoxButtons.OK);
            }
        }

        private void grdResultsView_DoubleClick(object sender, EventArgs e)
        {
            cmdNavigateToTheNode_ItemClick(sender, null);
        }

        private void cmdExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            grdResultsView.ExpandAllGroups();
        }

        private void cmdCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            grdResultsView.CollapseAllGroups();
        }

        private void Filter_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            grdResultsView.OptionsView.ShowAutoFilterRow = Filter.Checked;
            SaveFilterSettings();
        }

        private void cmdSaveAsCSV_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsCSV(grdResultsView, FindForm());
        }

        private void cmdSaveAsHTML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsHtml(grdResultsView, FindForm());
        }

        private void cmdSaveAsXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridFunctionsDE.SaveGridAsXml(grdResultsView, FindForm());
        }

        private void gridResults_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                m_startRowHandle = m_currentRowHandle = getRowAt(grdResultsView, e.X, e.Y);
        }

        /// <summary>
        /// Dragging a selection past the top or bottom of the grid scrolls it (the timer moves a row at a time).
        /// </summary>
        private void gridResults_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || m_startRowHandle < 0)
                return;
            if (e.Y < 0 || e.Y > gridResults.Height)
            {
                m_scrollDown = e.Y > gridResults.Height;
                timer.Start();
            }
            else
            {
                timer.Stop();
            }
        }

        private void gridResults_MouseUp(object sender, MouseEventArgs e)
        {
            timer.Stop();
            m_startRowHandle = -1;
            UnselectGroupRows();
            if (e.Button == MouseButtons.Right)
                ctxResults.ShowPopup(gridResults.PointToScreen(new Point(e.X, e.Y)));
        }

        #endregion
    }
}
