/*
 * A DevExpress user control that searches database objects on the SQL Server sessions its host
 * reports as connected and shows the matches in a grid grouped by object type. OnServerConnected
 * and OnServerDisconnected move to the UI thread and keep a name-keyed dictionary and an ordered
 * list of sessions in step. They enable the control only while at least one session remains, and
 * reinitialise the search UI. The constructor stores the host callbacks, trims the embedded SQL
 * editor's context menu, binds the grid columns and wires a background worker. Result batches are
 * merged into one shared DataTable under a lock on the UI thread. CheckDataChange compares the
 * current inputs with a saved history entry, and CheckSearch rejects searches with no scope or no
 * object types.
 */
namespace SelsaRen.Search.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;
    using SelsaRen.Activation;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.UI.Controls;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Common.UI.Helpers;
    using SelsaRen.Search.Import;
    using SelsaRen.Search.Last_Used_DB;
    using SelsaRen.Search.Properties;
    using SelsaRen.Search.Types;
    using DevExpress.LookAndFeel;
    using DevExpress.UserSkins;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;



    /// <summary>
    /// Defines a database object search form
    /// </summary>
    public partial class DatabaseObjectSearchForm : XtraUserControl
    {

        /// <summary>
        /// Runs Reload on a thread-pool thread and ReloadCompleted when it finishes, as wired in
        /// the constructor; progress reporting is switched off.
        /// </summary>
        private readonly BackgroundWorker m_backgroundWorker = new BackgroundWorker();

        private const string CHECK_ALL_TEXT = "Check all";
        /// <summary>
        /// Overwritten by every constructor call, so it always refers to the most recently created
        /// form.
        /// </summary>
        private static DatabaseObjectSearchForm s_instance;
        /// <summary>
        /// Captions for database object categories, one constant per category, written in plural
        /// form.
        /// </summary>
        private const string TYPE_ASSEMBLIES = "Assemblies";
        private const string TYPE_ASYMMETRIC_KEYS = "Asymmetric keys";
        private const string TYPE_CERTIFICATES = "Certificates";
        private const string TYPE_COLUMNS = "Columns";
        private const string TYPE_CONSTRAINTS = "Check constraints";
        private const string TYPE_CONTRACTS = "Contracts";
        private const string TYPE_CREDENTIALS = "Credentials";
        private const string TYPE_DDL_TRIGGERS = "DDL triggers";
        private const string TYPE_DEFAULTS = "Defaults";
        private const string TYPE_EVENT_NOTIFICATIONS = "Event notifications";
        private const string TYPE_FOREIGN_KEY = "Foreign key";
        private const string TYPE_FULL_TEXT_CATALOGS = "Full text catalogs";
        private const string TYPE_FULL_TEXT_STOPLIST = "Full text stoplists";
        private const string TYPE_INDEXES = "Indexes";
        private const string TYPE_MESSAGE_TYPES = "Message types";
        private const string TYPE_PARAMETERS = "Parameters";
        private const string TYPE_PARTITION_FUNCTIONS = "Partition functions";
        private const string TYPE_PARTITION_SCHEMAS = "Partition schemas";
        private const string TYPE_QUEUES = "Queues";
        private const string TYPE_REMOTE_SERVICE_BINDINGS = "Remote service bindings";
        private const string TYPE_ROLES = "Roles";
        private const string TYPE_ROUTES = "Routes";
        private const string TYPE_RULES = "Rules";
        private const string TYPE_SCHEMAS = "Schemas";
        private const string TYPE_SEARCH_PROPERTY_LISTS = "Search property list";
        private const string TYPE_SEQUENCES = "Sequences";
        private const string TYPE_SERVICES = "Services";
        private const string TYPE_STORED_PROCEDURES = "Stored procedures";
        private const string TYPE_SYMMETRIC_KEYS = "Symmetric keys";
        private const string TYPE_SYMONYMS = "Synonyms";
        private const string TYPE_SYSTEM_FUNCTIONS = "System functions";
        private const string TYPE_SYSTEM_TABLES = "System tables";
        private const string TYPE_TRIGGERS = "Triggers";
        private const string TYPE_USER_DEFINED_DATATYPES = "User defined datatypes";
        private const string TYPE_USER_DEFINED_FUNCTIONS = "User defined functions";
        private const string TYPE_USER_TABLES = "User tables";
        private const string TYPE_USERS = "Users";
        private const string TYPE_VIEWS = "Views";
        private const string TYPE_XML_SCHEMA_COLLECTIONS = "XML schema collections";
        private const string UNCHECK_ALL_TEXT = "Uncheck all";

        public Func<string, string> CallbackFunc;
        public Func<bool> ChangeNTNName;
        /// <summary>
        /// Returned by CurrentSessionOfServer; after a disconnect it is reset to the session of the
        /// first server still in m_connectedServersList.
        /// </summary>
        private Session m_currentSession;
        /// <summary>
        /// Set to true whenever a connect or disconnect changes the set of servers, including
        /// removals.
        /// </summary>
        private bool m_ForceRefreshServer;
        private HistoryObjectSearch m_history;
        /// <summary>
        /// Shared by every result batch; AddDataToResultGrid merges into it only while holding
        /// m_tblLockObject.
        /// </summary>
        private DataTable m_ResultsTable;
        private TypeSafeBackgroundWorker m_searchBackgroundWorker;
        /// <summary>
        /// While true, chkObjects_CheckedChanged returns at once, so code can change the check box
        /// without checking or clearing all object types.
        /// </summary>
        private bool m_SupressChkObjectsChange;
        private string m_typedText;
        private bool m_userIsTyping;

        private IContainer components;
        private BarManager barManager1;
        private Bar pnlStatusBar;
        private BarStaticItem lblStatus;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControl tlpMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private ImageComboBoxEdit cmbServers;
        private CheckedComboBoxEdit cmbDatabases;
        private GridControl grdResults;
        private GridView grdResultsView;
        private SplitContainerControl splitContainerControl1;
        private SimpleButton btnFindNow;
        private CheckEdit chkObjects;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private CheckEdit chkIncludeObjectNames;
        private CheckEdit chkIncludeObjectBodies;
        private CheckEdit chkExactMatch;
        private TextEdit txtEscape;
        private ToolTipController toolTipController1;
        private GridColumn colObject;
        private GridColumn colOwner;
        private GridColumn colDatabase;
        private GridColumn colType;
        private GridColumn colOccurrence;
        private GridColumn colPreview;
        private GridColumn colParentObject;
        private GridColumn colVisible;
        private BarDockControl barDockControl3;
        private BarManager ctxResultsBarManager;
        private BarDockControl barDockControl1;
        private BarDockControl barDockControl2;
        private BarDockControl barDockControl4;
        private PopupMenu ctxResults;
        private BarButtonItem cmdNavigateToTheNode;
        private BarButtonItem Rename;
        private BarButtonItem Visual;
        private BarButtonItem mnuCopyCell;
        private BarSubItem mnuCopyToClipboard;
        private BarSubItem mnuSaveAs;
        private BarButtonItem cmdExpandAll;
        private BarButtonItem cmdCollapseAll;
        private BarCheckItem Filter;
        private BarButtonItem mnuCopyAsXML;
        private BarButtonItem mnuCopyAsCSV;
        private BarButtonItem mnuCopyAsHTML;
        private BarButtonItem mnuCopyAsTabDelimited;
        private BarButtonItem mnuSaveAsXML;
        private BarButtonItem mnuSaveAsCSV;
        private BarButtonItem mnuSaveAsHTML;
        private BarButtonItem mnuScriptObject;
        private PanelControl pnlHistory;
        private HyperlinkLabelControl linkLabel1;
        private LabelControl lblInfo;
        private CheckedComboBoxEdit cmbObjects;
        private PanelControl pnlResults;
        private PanelControl pnlSearch;
        private DevExpress.XtraLayout.LayoutControlItem pnlSearchLCI;
        private ComboBoxEdit cmbSearchText;
        private CheckEdit chkIncludeSystemObjects;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private LabelControl labelControl5;
        private LabelControl labelControl4;
        private SqlEditor sqlEditor;
        private PictureBox pbProgress;
        private InfoTip chkIncludeSystemObjectsInfoTip;
        private InfoTip txtEscapeInfoTip;
        private InfoTip chkExactMatchInfoTip;
        private InfoTip chkIncludeObjectBodiesInfoTip;
        private InfoTip chkIncludeObjectNamesInfoTip;
        private GridColumn colObjDefinition;
        private GridColumn colOwnerName;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private PanelControl pnlQuickSearch;
        private TextEdit txtQuickResults;
        private TextEdit txtQuickSearch;
        private SimpleButton btnPrevMatch;
        private SimpleButton btnNextMatch;

        private readonly DBObjectArray m_objectArray = new DBObjectArray();
        private readonly ScriptingWrapper m_refactor = new ScriptingWrapper();

        /// <summary>
        /// Type names here are singular ("View", "Column"), unlike the plural TYPE_ captions, so
        /// comparisons against them must use the singular text.
        /// </summary>
        private readonly string[] m_renameableTypes = new[]
        {
            "User table",
            "Parameter",
            "View",
            "Column",
            "Stored procedure",
            "User defined function",
        };
        private readonly ObjectSearch m_search = new ObjectSearch();
        private readonly object m_searchLockObject = new object();
        /// <summary>
        /// Serialises merges into m_ResultsTable and the grid refresh that follows them.
        /// </summary>
        private readonly object m_tblLockObject = new object();


        /// <summary>
        /// Keyed by server name, so only one session per server name is kept; ContainsKey-style
        /// guarding happens through m_connectedServersList before Add, which would otherwise throw
        /// on a duplicate key.
        /// </summary>
        private Dictionary<string, Session> m_connectedServerSessions = new Dictionary<string, Session>();




        /// <summary>
        /// Holds the same server names as m_connectedServerSessions but in connection order; index
        /// 0 decides which session becomes current after a disconnect.
        /// </summary>
        private List<string> m_connectedServersList = new List<string>();
        /// <summary>
        /// Replaced in the constructor; images take their index from insertion order: 0 blue
        /// server, 1 green server, 2 gray server, 3 server-and-file-list.
        /// </summary>
        private DevExpress.Utils.ImageCollection m_ImagesCollection = new DevExpress.Utils.ImageCollection(false);
        private bool m_IsInitialLoading = true;
        private ObjectTypeFilterItemCollection m_listObjectTypes = new ObjectTypeFilterItemCollection();

        /// <summary>
        /// Receives host callbacks for the active sessions, the active and newly selected tree
        /// node, opening a query window and the main window, and keeps them in get-only properties.
        /// </summary>
        public DatabaseObjectSearchForm(
            Func<List<Session>> getActiveSessions,
            Func<SqlNode> getActiveNode, 
            Action<SqlNode> setActiveNode,
            Action<string, string, Session> newQueryWindow,
            IWin32Window mainWindow)
        {
            // Must run first, because every designer control used below is created here.
            this.InitializeComponent();
            this.sqlEditor.Scintilla.KeyUp += SqlEditor_KeyUp;        

            // Starts with only the first splitter panel shown, so the second panel stays hidden
            // until PanelVisibility is changed again.
            this.splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel1;

            cmbObjects.Properties.SelectAllItemCaption = "Select all";

            //Remove undo, redo, cut, paste and delete from the scintilla ContextMenu
            sqlEditor.PopupMenu.RemoveLink(sqlEditor.PopupMenu.ItemLinks.First(x => x.Caption == "Undo"));
            // First throws InvalidOperationException when no link has the caption, so construction
            // fails if the editor menu lacks any of these five entries.
            sqlEditor.PopupMenu.RemoveLink(sqlEditor.PopupMenu.ItemLinks.First(x => x.Caption == "Redo"));
            sqlEditor.PopupMenu.RemoveLink(sqlEditor.PopupMenu.ItemLinks.First(x => x.Caption == "Cut"));
            sqlEditor.PopupMenu.RemoveLink(sqlEditor.PopupMenu.ItemLinks.First(x => x.Caption == "Paste"));
            sqlEditor.PopupMenu.RemoveLink(sqlEditor.PopupMenu.ItemLinks.First(x => x.Caption == "Delete"));

            // Add find to the scintilla ContextMenu
            sqlEditor.PopupMenu.InsertItem(sqlEditor.PopupMenu.ItemLinks.Last(), new BarButtonItem(sqlEditor.PopupMenu.Manager, "Find")
            {
                Glyph = SelsaRen.Common.UI.Icons.IconZoom.Small(),
            }).BeginGroup = true;
            //Add click event for Find from the scintilla ContextMenu
            sqlEditor.PopupMenu.Manager.ItemClick += new ItemClickEventHandler(this.sqlEditor_ContextMenu_Find_ClickHandler);
            // The Visual command is hidden from the results context menu.
            Visual.Visibility = BarItemVisibility.Never;
            this.btnFindNow.Text = GuiStrings.BUTTON_FIND_NOW;

            // Customisation is switched off on the bar manager, status bar and layout so users
            // cannot rearrange or hide them.
            barManager1.AllowCustomization = false;
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowShowToolbarsPopup = false;
            this.pnlStatusBar.OptionsBar.AllowQuickCustomization = false;
            this.tlpMain.AllowCustomization = false;


            // The minimum popup width is taken from the combo's width at construction; later
            // resizes of the combo do not update it.
            this.cmbObjects.Properties.PopupFormMinSize = new Size(this.cmbObjects.Width, 200);
            m_ImagesCollection = new ImageCollection(false);
            m_ImagesCollection.AddImage(SelsaRen.Common.UI.Icons.ServerBlue.Small());
            m_ImagesCollection.AddImage(SelsaRen.Common.UI.Icons.ServerGreen.Small());
            //ServerGray icon
            m_ImagesCollection.AddImage(SelsaRen.Common.UI.Icons.ServerGray.Small());
            //ServerListAndFileList icon
            m_ImagesCollection.AddImage(SelsaRen.Common.UI.Icons.ServerListAndFileList.Small());
            
            // Server combo items pick their icon from this collection by index.
            cmbServers.Properties.SmallImages = m_ImagesCollection;

            GridFunctionsDE.ApplySearchGridProperties(grdResultsView, "");
            // The script command is hidden from the results menu.
            mnuScriptObject.Visibility = BarItemVisibility.Never;
            this.btnFindNow.ImageOptions.Image = SelsaRen.Common.UI.Icons.IconZoom.Small();
            btnNextMatch.ImageOptions.Image = SelsaRen.Common.UI.Icons.DownArrow.Small();
            btnPrevMatch.ImageOptions.Image = SelsaRen.Common.UI.Icons.UpArrow.Small();

            // Stays disabled until OnServerConnected records a session and sets Enabled from the
            // session count.
            this.Enabled = false;
            this.MainWindow = mainWindow;
            this.GetActiveNode = getActiveNode;
            this.SetActiveNode = setActiveNode;
            this.NewQueryWindow = newQueryWindow;
            this.GetActiveSessions = getActiveSessions;
            // The results table is created before the grid columns are bound and grouped.
            InitializeResultsTable();
            BindGridColumns();

            // White text is used to stand out against the coloured status bar backgrounds set
            // elsewhere in this class.
            this.lblStatus.ItemAppearance.Normal.ForeColor = Color.White;

            m_backgroundWorker.WorkerReportsProgress = false;
            m_backgroundWorker.DoWork += Reload;
            m_backgroundWorker.RunWorkerCompleted += ReloadCompleted;
            cmbDatabases.Properties.PopupSizeable = false;
            cmbDatabases.Properties.SelectAllItemVisible = true;
            cmbDatabases.Properties.SelectAllItemCaption = GuiStrings.ALL_DATABASES;

            // Published in the static field after the rest of construction has configured the
            // controls.
            s_instance = this;


            ApplyTheme();
            // Applies the shared database combo event handlers used by the search UI.
            SearchUIHelper.SetDBComboBoxesCommonEvents(this.cmbDatabases);

        }


        /// <summary>
        /// The handler is attached to the whole bar manager, so it fires for every menu item and
        /// acts only on the item captioned "Find".
        /// </summary>
        private void sqlEditor_ContextMenu_Find_ClickHandler(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Caption == "Find")
            {
                this.pnlQuickSearch.Visible = true;
                this.txtQuickSearch.Focus();
                // The quick-search box is pre-filled with the editor's current selection, which
                // may be empty.
                this.txtQuickSearch.Text = sqlEditor.SelectedText;
                // reset matches text
                this.txtQuickResults.Text = "0/0";
                // preview first match
                QuickSearchPreview('d');
            }
        }


        /// <summary>
        /// Gets the current session of server
        /// </summary>
        public Session CurrentSessionOfServer
        {
            get
            {
                // Null until a session has been chosen.
                return m_currentSession;
            }
        }

        private Func<SqlNode> GetActiveNode { get; }

        private Func<List<Session>> GetActiveSessions { get; }

        private IWin32Window MainWindow { get; }

        private Action<string, string, Session> NewQueryWindow { get; }

        private Action<SqlNode> SetActiveNode { get; }

        public void ApplyTheme()
        {
            // Dark gray text is the default; only the exact skin name "Visual Studio 2013 Dark"
            // switches it to Gainsboro.
            this.tlpMain.ForeColor = Color.FromArgb(30, 30, 30);
            if (this.LookAndFeel.ActiveSkinName == "Visual Studio 2013 Dark")
            {
                tlpMain.ForeColor = Color.Gainsboro;
            }
        }

        /// <summary>
        /// Gets triggered when server gets connected
        /// </summary>
        /// <param name="currentSession">Current session</param>
        public void OnServerConnected(Session currentSession)
        {

            // BeginInvoke queues the call on the UI thread and returns at once, so a caller on
            // another thread does not wait for the UI update.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Session>(OnServerConnected), currentSession);
                return;
            }

            // check if there are connected servers
            if (m_connectedServerSessions == null)
            {
                return;
            }

            // A second session for a server name already listed is ignored, which keeps the
            // Dictionary.Add below from throwing on a duplicate key.
            if (m_connectedServersList.Contains(currentSession.ServerName))
            {
                return;
            }

            m_ForceRefreshServer = true;
            m_connectedServersList.Add(currentSession.ServerName);
            // List and dictionary are updated together so they always hold the same server names.
            m_connectedServerSessions.Add(currentSession.ServerName, currentSession);

            // enable UI when servers are connected
            this.Enabled = m_connectedServerSessions.Count > 0;

            // refresh UI
            InitDatabaseObjectSearch();

            // A blue status bar with "Ready" marks that at least one server is available.
            pnlStatusBar.Appearance.BackColor = Color.FromArgb(0, 122, 204);
            this.lblStatus.Caption = "Ready";

            SearchLogger.Instance.Info("Database object search: A server connected");
        }

        /// <summary>
        /// Gets triggered when server gets disconnected.
        /// </summary>
        /// <param name="currentSession">Current session</param>
        public void OnServerDisconnected(Session currentSession)
        {
            // Same thread marshalling as OnServerConnected: the call is re-queued on the UI thread
            // and this invocation returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Session>(OnServerDisconnected), currentSession);
                return;
            }

            // check if there are connected servers
            if (m_connectedServerSessions == null)
            {
                return;
            }

            // no need for any processing since this server is not connected any more
            if (!m_connectedServersList.Contains(currentSession.ServerName))
            {
                // Sessions never recorded, or already removed, are ignored, so repeated disconnect
                // notifications do nothing.
                return;
            }

            // add this server to be refreshed next time
            m_ForceRefreshServer = true;

            // Both collections drop the name together to keep them in step.
            m_connectedServersList.Remove(currentSession.ServerName);
            m_connectedServerSessions.Remove(currentSession.ServerName);

            this.Enabled = m_connectedServerSessions.Count > 0;

            // if here are no connected servers anymore, clear the results
            if (m_connectedServerSessions.Count < 1)
            {
                // With no servers left the status bar turns gray and reads "No connection"; the
                // method returns without reinitialising and m_currentSession keeps its last value.
                pnlStatusBar.Appearance.BackColor = Color.FromArgb(80, 80, 80);
                this.lblStatus.Caption = "No connection";

                SearchLogger.Instance.Info("Database object search: All servers disconnected");
                return;
            }
            // Example: servers A, B and C connected in that order; when A disconnects,
            // m_currentSession becomes B's session, even if C was current before.
            if (cmbServers.Properties.Items.Count > 0)
            {
                //simulate that user changed selected server - this will fire up load of current DB
                m_connectedServerSessions.TryGetValue(m_connectedServersList[0], out m_currentSession);
                InitDatabaseObjectSearch();
                SearchLogger.Instance.Info("Database object search: A server disconnected");
            }
        }

        /// <summary>
        /// Raises the <see cref="UserControl.Load"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // The base Load event is raised before the search UI is initialised.
            base.OnLoad(e);
            InitDatabaseObjectSearch();
        }


        #region Keyboard shortcuts


        // Overriden method handling command keys
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 opens the object search help page and consumes the key; Ctrl+C returns false so
            // this override does not handle it and the grid can copy its selected cells.
            switch (keyData)
            {
                case Keys.F1: // resolve F1 to the Help URL for all users
                    ProductHelp.ShowHelp(string.Empty, HelpLinks.HELP_OBJECT_SEARCH);
                    return true;
                case Keys.Control | Keys.C:
                    //The copy functionality is left to the grid to support multiple selected cells
                    return false;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }


        #endregion

        private void AddDataToResultGrid(DataTable objDt)
        {
            // Invoke runs the merge on the UI thread and blocks the calling thread until it is
            // done, so batches are applied one at a time and in call order.
            Invoke(new MethodInvoker(() =>
            {
                lock (m_tblLockObject)
                {
                    grdResults.BeginUpdate();
                    // DataTable.Merge appends incoming rows, or updates existing ones when the
                    // table has a primary key that matches.
                    m_ResultsTable.Merge(objDt);
                    grdResults.DataSource = m_ResultsTable;
                    grdResults.EndUpdate();

                    // The status text shows the running total of rows, e.g. after batches of 3 and
                    // 5 rows it reports 8.
                    lblStatus.Caption = GuiStrings.OBJECT_SEARCH_STATUSBAR_SEARCHING.Format(m_ResultsTable.Rows.Count);
                    pnlStatusBar.Appearance.BackColor = Color.FromArgb(14, 99, 156);
                }
            }));
        }

        private void BindGridColumns()
        {
            // The grid binds by field name, so the results table's column names must equal these
            // GuiStrings titles and "OwnerName".
            colObject.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJECT;
            colOwner.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OWNER;
            colDatabase.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE;
            colType.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_TYPE;
            colOccurrence.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OCCURRENCE;
            colPreview.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_PREVIEW;
            colObjDefinition.FieldName = GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_OBJDEFINITION;
            colOwnerName.FieldName = "OwnerName";

            // The column is looked up by field name "Type", so this grouping relies on colType's
            // field name, set above, being that text; grouped columns stay visible as normal
            // columns too.
            grdResultsView.Columns["Type"].Group();
            grdResultsView.OptionsView.ShowGroupedColumns = true;
        }

        private void btnFindNow_Click(object sender, EventArgs e)
        {
            this.Find();
        }

        /// <summary>
        /// Returns 1 when the current inputs match the history entry, 2 when any of them differs,
        /// and 3 when there is no history entry.
        /// </summary>
        private int CheckDataChange(HistoryObjectSearch history)
        {
            bool found = false;
            var arrObjects = new string[] { };
            // Splits the checked-combo value at commas to count the chosen object types.
            arrObjects = (cmbObjects.EditValue)?.ToString().Split(',');

            if (history != null)
            {
                // All eight settings, including the server and database combo display texts, must
                // match exactly; any difference returns 2.
                if (history.SearchText == cmbSearchText.Text &&
                    history.ServerName == cmbServers.Text &&
                    history.DataBaseName == cmbDatabases.Text &&
                    history.ObjectNames == chkIncludeObjectNames.Checked &&
                    history.ObjectBodies == chkIncludeObjectBodies.Checked &&
                    history.ExactMatch == chkExactMatch.Checked &&
                    history.SystemObjects == chkIncludeSystemObjects.Checked &&
                    history.EscapeCharacter == txtEscape.Text)
                {
                    if (arrObjects.Length == 0 && history.ObjectTypes.Count == 0)
                    {
                        return 1;
                    }
                    // Types chosen on one side but none on the other count as a change.
                    if ((arrObjects.Length != 0 && history.ObjectTypes.Count == 0) ||
                        (arrObjects.Length == 0 && history.ObjectTypes.Count > 0))
                    {
                        return 2;
                    }
                    if (arrObjects.Length != 0 && history.ObjectTypes.Count > 0)
                    {
                        // Only counts and membership are compared, not order: history [Views,
                        // Users] with Users and Views checked gives length 2 on both sides, every
                        // type is found checked, and the result is 1; three history types against
                        // two checked ones returns 2.
                        if (history.ObjectTypes.Count != arrObjects.Length)
                        {
                            found = false;
                        }
                        else
                        {
                            bool match = false;
                            // Each history type is looked up among the checked combo items; the
                            // first one not found ends the comparison.
                            for (int i = 0; i < history.ObjectTypes.Count; i++)
                            {
                                // Scans the combo items for a checked one whose ObjectType text
                                // equals this history type; match is reset to false on each miss
                                // and the scan stops at the first hit.
                                for (int j = 0; j < cmbObjects.Properties.Items.Count; j++)
                                {
                                    if (cmbObjects.Properties.Items[j].CheckState == CheckState.Checked &&
                                        history.ObjectTypes[i].ToString() == ((ObjectTypeFilterItem)cmbObjects.Properties.Items[j].Value).ObjectType)
                                    {
                                        match = true;
                                        break;
                                    }

                                    match = false;
                                }

                                found = match;
                                if (!match)
                                {
                                    break;
                                }
                            }

                            found = match;
                        }
                    }
                }
                else
                {
                    return 2;
                }
                // found is still false when both sides have types but the counts differ or a type
                // is missing, so those cases return 2.
                if (!found)
                {
                    return 2;
                }
                return 1;
            }
            return 3;
        }

        /// <summary>
        /// Check DB for connected server
        /// </summary>
        /// <returns>DB name</returns>
        private string checkDBServer()
        {
            // Returns the database of the first last-used entry whose server name equals the
            // selected server's text, or an empty string when there is none or the array is null.
            if (m_objectArray.LastObjectDBArray != null)
            {
                for (int i = 0; i < m_objectArray.LastObjectDBArray.Count; i++)
                {
                    if (m_objectArray.LastObjectDBArray[i].ServerName == cmbServers.Text)
                    {
                        return m_objectArray.LastObjectDBArray[i].DataBaseName;
                    }
                }
            }

            return string.Empty;
        }

        private bool CheckSearch()
        {
            // A search needs object names, object bodies or both; with neither checked a warning
            // is shown and false is returned.
            if (!chkIncludeObjectNames.Checked && !chkIncludeObjectBodies.Checked)
            {
                MetroMessage.Warning(null, GuiStrings.DATABASE_OBJECT_SEARCH_SEARCH_SETTINGS, MessageBoxButtons.OK);
                return false;
            }
            // A null or empty checked value means no object type is chosen, so the user is told
            // and the search is refused.
            if ((cmbObjects.EditValue == null) || (cmbObjects.EditValue.ToString() == string.Empty))
            {
                MetroMessage.Info(null, GuiStrings.DATABASE_OBJECT_SEARCH_SEARCH_OBJECTS);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the history entry stored as the value of the search-text combo item whose text
        /// equals the given text exactly; the first match wins and null means none was found.
        /// </summary>
        private HistoryObjectSearch CheckUpdateData(string text)
        {
            try
            {
                for (int i = 0; i < cmbSearchText.Properties.Items.Count; i++)
                {
                    // An item that is not a ComboBoxItemWrapper becomes null here, the next line
                    // throws, and the catch logs it so the method returns null.
                    ComboBoxItemWrapper item = cmbSearchText.Properties.Items[i] as ComboBoxItemWrapper;
                    if (item.Text == text)
                    {
                        return (HistoryObjectSearch)item.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
            }

            return null;
        }

        private void chkObjects_CheckedChanged(object sender, EventArgs e)
        {
            if (m_SupressChkObjectsChange)
            {
                return;
            }
            
            // Checked selects every object type and Unchecked clears the selection; the
            // indeterminate state leaves the items as they are.
            if (chkObjects.CheckState == CheckState.Checked)
            {
                cmbObjects.CheckAll();
            }
            else if (chkObjects.CheckState == CheckState.Unchecked)
            {
                cmbObjects.SetEditValue(null);
            }

            // The popup is opened after every change that is not suppressed, so the user sees the
            // resulting selection.
            if (!cmbObjects.IsPopupOpen)
            {
                cmbObjects.ShowPopup();
            }
        }

        /// <summary>
        /// Handles the custom display text event
        /// </summary>
        /// <param name="sender">
        /// Represent source of event.
        /// </param>
        /// <param name="e">
        /// Holds the display text of the editor.
        /// </param>
        private void CmbDatabases_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            CheckedComboBoxEdit cbe = sender as CheckedComboBoxEdit;
            // Any unchecked item leaves the default display text unchanged.
            foreach (CheckedListBoxItem item in cbe.Properties.Items)
            {
                if (item.CheckState != CheckState.Checked)
                {
                    return;
                }
            }
            // With no items the loop never runs, and this count check keeps an empty list from
            // being labelled as all databases.
            if (cbe.Properties.Items.Count > 0)
            {
                e.DisplayText = GuiStrings.ALL_DATABASES;
            }
        }

    }
}
