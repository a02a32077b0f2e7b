/*
 * Connects a host SQL editor to the autocomplete engine. The constructor receives host callbacks
 * as delegates that read and edit the active query window, and the class exposes them through
 * IAutocompleteProvider while routing the host's key, mouse and query-lifecycle events to the
 * engine. The autocomplete helper field works as the shared on/off switch, because most handlers
 * return early while it is null. Around query execution it wraps code in a rolled-back transaction
 * in test mode, raises rule alerts and logs executed queries to dated XML folders. Tab navigation
 * keeps two maps keyed by the host's window object and writes them to XML on close, on a periodic
 * task and on demand; marker files and a folder watcher refresh the recently closed list when
 * other sessions close tabs.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.CRUD;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Complete.AutoReplacement;
using SelsaRen.Complete.CodeStructure;
using SelsaRen.Complete.Controls.Options;
using SelsaRen.Complete.ExecutedQueries;
using SelsaRen.Complete.Excel;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.GoToObject;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.TabNavigation;
using SelsaRen.Complete.Types;
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Complete.Properties;
using SelsaRen.Activation;
using IWin32Window = System.Windows.Forms.IWin32Window;
using FontWeight = System.Windows.FontWeight;
using FontWeights = System.Windows.FontWeights;
using Microsoft.VisualStudio.Utilities;

namespace SelsaRen.Complete
{
    /// <summary>
    /// Integrates the Autocomplete functionality in the specific IDE.
    /// </summary>
    public partial class AddinIntegrator : IAutocompleteProvider
    {
        #region Native methods
        /// <summary>
        /// Sends a message to a Window handle to set it active
        /// </summary>
        /// <param name="hWnd">Address of the window.</param>
        /// <returns>Return true if the window is brought to the top</returns>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        #region Constant and readonly varaibles

        /// <summary>
        /// Engine created once in InitializeAutocomplete and wired to the text-range handlers
        /// below. ActivateAutocomplete hands it to each new helper. DeactivateAutocomplete disposes
        /// it and unloads its grammar but leaves the field set, so option, alert and snippet calls
        /// keep reaching the same object.
        /// </summary>
        private SelsaRen.Common.Formatting.Autocomplete.Autocomplete m_autocomplete;
        /// <summary>
        /// Non-null only between ActivateAutocomplete and DeactivateAutocomplete. Nearly every
        /// event handler tests it first and returns when it is null, so this field, not the option
        /// flag, decides whether key and mouse events reach the engine.
        /// </summary>
        private AutocompleteHelper m_autocompleteHelper;
        /// <summary>
        /// Built at field initialization with the options singleton, before the constructor body
        /// runs. GenerateCrudProcedures reuses it for every call.
        /// </summary>
        private CrudGenerator m_crudGenerator = new CrudGenerator(CompleteOptions.Instance);
        /// <summary>
        /// Caches a positive trial-notice result. IsActivationValid shows the notice only while
        /// this is false, and nothing in this class sets it back to false once it is true.
        /// </summary>
        private bool m_activationValid = false;
        /// <summary>
        /// Main window handle captured in the constructor and used by BringToTop, so it keeps
        /// pointing at the window that existed at construction time.
        /// </summary>
        private IntPtr m_hwnd;
        /// <summary>
        /// Folder names that AddVersionToPath appends under the tab navigation log folder, so each
        /// host version keeps its own tab history, index file and marker files.
        /// </summary>
        private const string MSVSVERSION2010 = "Microsoft Visual Studio 2010";
        private const string MSVSVERSION2012 = "Microsoft Visual Studio 2012";
        private const string MSVSVERSION2013 = "Microsoft Visual Studio 2013";
        private const string MSVSVERSION2015 = "Microsoft Visual Studio 2015";
        private const string MSVSVERSION2017 = "Microsoft Visual Studio 2017";
        private const string MSVSVERSION2019 = "Microsoft Visual Studio 2019";
        private const string SSMSVERSION2012 = "SQL Server Management Studio 2012";
        private const string SSMSVERSION2014 = "SQL Server Management Studio 2014";
        private const string SSMSVERSION2016 = "SQL Server Management Studio 2016";
        private const string SSMSVERSION2017 = "SQL Server Management Studio 2017";
        private const string SSMSVERSION2018 = "SQL Server Management Studio 2018";
        private const string SSMSVERSION2019 = "SQL Server Management Studio 2019";
        /// <summary>
        /// Four-character values that AddVersionToPath compares with characters 4 to 7 of a version
        /// string containing "ssms"; each match selects one of the folder names above.
        /// </summary>
        private const string VERSION2012 = "2011";
        private const string VERSION2014 = "2014";
        private const string VERSION2016 = "2016";
        private const string VERSION2017 = "2017";
        private const string VERSION2018 = "2018";
        private const string VERSION2019 = "2019";
        /// <summary>
        /// Static lock shared by every instance. SerializeTabItem and
        /// RemoveDocumentFromTabItemManager take it so only one writer touches a tab XML file at a
        /// time.
        /// </summary>
        private static readonly object s_fileSerialization = new object();
        private static string s_queryText = string.Empty;
        /// <summary>
        /// Number of threads currently past the admission loop in SerializeTabItem. It is read
        /// under m_countLock and changed with Interlocked, and it is capped at
        /// Environment.ProcessorCount.
        /// </summary>
        private static int s_numCurrentThreads = 0;

        /// <summary>
        /// Identifies this host session in tab history. It is one more than the highest SessionID
        /// among stored tabs, or 1 when none exist; for stored IDs 3 and 7 it becomes 8. It is
        /// stamped into each new TabInfo and names this session's marker file.
        /// </summary>
        private int m_currentSessionID;
        /// <summary>
        /// Exists only while automatic renaming is enabled; InitializeAutomaticRenaming creates or
        /// disposes it from the option each time options are applied.
        /// </summary>
        private ThreadTimer m_automaticRenameTimer = null;
        /// <summary>
        /// Grid control for tab navigation, created lazily by ShowTabNavWindow. Refresh calls
        /// elsewhere use null checks because it stays null until the window is first shown.
        /// </summary>
        private TabNavigationControl m_tabNavigationControl;
        /// <summary>
        /// Watches the versioned tab log folder for marker files created by other sessions; created
        /// by StartTabNavigationFileWatcher and set to null by StopTabNavigationFileWatcher.
        /// </summary>
        private FileSystemWatcher m_tabNavigationFileWatcher;
        /// <summary>
        /// Token passed to the periodic tab save task. DeactivateTabNavigation cancels it and
        /// replaces it.
        /// </summary>
        private CancellationTokenSource m_ctsTabNav = new CancellationTokenSource();
        /// <summary>
        /// Time of the last completed serialization batch, shown by the tab navigation control; set
        /// in SerializeTabItem only when the last flag is true.
        /// </summary>
        private DateTime m_lastSaveTimeForTabNavigation = DateTime.Now;
        /// <summary>
        /// Status bar color per query window, recorded the first time test mode is switched on in
        /// that window so SetTestStatusBarColor can restore it when test mode is switched off.
        /// </summary>
        private Dictionary<object, Color> m_testModeOffColor = new Dictionary<object, Color>();
        /// <summary>
        /// One-shot flag set by ChangeText when a replacement was inserted. KeyDownHandler reads
        /// it, suppresses the space key press and clears it, so the space that triggered the
        /// replacement is not typed after it.
        /// </summary>
        private bool m_suppressSpaceKeyOnAutoreplace;
        private bool m_workSpaceTab;
        /// <summary>
        /// Maps the host's query window object to its TabInfo: unique key, XML path, session ID,
        /// opened state and close time. It is a plain Dictionary, so SaveTabsToXml and
        /// MarkTabsForWorkspace copy it before iterating.
        /// </summary>
        private readonly Dictionary<object, TabInfo> m_tabNavigationManager = new Dictionary<object, TabInfo>();
        /// <summary>
        /// Guards the check-and-increment of s_numCurrentThreads, so two threads cannot both see a
        /// free slot and exceed the processor count.
        /// </summary>
        private readonly object m_countLock = new object();
        /// <summary>
        /// Per-window test mode flag. QueryOpenHandler adds an entry set to false and
        /// QueryCloseHandler removes it. SetWindowTestModeStatus changes only existing keys, so
        /// test mode can only be toggled in a window that went through QueryOpenHandler.
        /// </summary>
        private readonly Dictionary<object, bool> m_testModeWindowStatus = new Dictionary<object, bool>();
        /// <summary>
        /// Lock around building the full tab list and removing closed windows. C# locks are
        /// re-entrant, so RemoveWindowFromTabNavigationManager can call PrepareListOfAllTabs while
        /// already holding it on the same thread.
        /// </summary>
        private readonly object m_prepareListOfAllTabs = new object();
        /// <summary>
        /// Last keyboard location seen by ProcesCursorMoving; associated-item highlighting is
        /// requested only when the cursor leaves this location.
        /// </summary>
        private SelsaRen.Common.Formatting.SyntaxHighlighting.Location m_lastCursorLocation = new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(0, 0);
        /// <summary>
        /// Ranges of the BEGIN TRANSACTION and ROLLBACK TRANSACTION text inserted in test mode.
        /// QueryBeforeExecuteHandler resets all four to (0,0) and fills in those it inserts, and
        /// DeleteTestModeTextRange removes them after execution.
        /// </summary>
        private SelsaRen.Common.Formatting.SyntaxHighlighting.Location m_testModeBeginTransacationEndLocation;
        private SelsaRen.Common.Formatting.SyntaxHighlighting.Location m_testModeBeginTransacationStartLocation;
        private SelsaRen.Common.Formatting.SyntaxHighlighting.Location m_testModeRollbackTransactionEndLocation;
        private SelsaRen.Common.Formatting.SyntaxHighlighting.Location m_testModeRollbackTransactionStartLocation;

        /// <summary>
        /// Created and started anew before each logged execution; ExecutedQueriesAfterExecute reads
        /// its elapsed time.
        /// </summary>
        private Stopwatch m_executedQuerieStopwatch;
        /// <summary>
        /// Scripters whose full object metadata has already been reloaded. GoToObject and
        /// NavigateToNode add a scripter after reloading it, so the costly reload runs once per
        /// scripter instance.
        /// </summary>
        private Dictionary<IScripting, bool> scriptCahce = new Dictionary<IScripting, bool>();
        #endregion
        #region Public variables

        /// <summary>
        /// Stores the information for all tabs, past and present, if a query restoration functionality has been turned on.
        /// </summary>
        public List<TabInfo> AllStoredTabInfo { get; private set; } = new List<TabInfo>();

        /// <summary>
        /// Dictionary of TabItems. TabItem holds the information shown in the grid inside the Tab Navigation window.
        /// Ex. server name, database name, caption and full name, time of query window creation, query text...
        /// </summary>
        public ConcurrentDictionary<object, TabItem> TabManager { get; } = new ConcurrentDictionary<object, TabItem>();

        /// <summary>
        /// Public delegates that the host assigns after construction. Tab navigation calls them on
        /// a given window object without null checks, so they must be set before any tab is saved.
        /// </summary>
        public GetQueryCaptionDelegate GetQueryCaption;
        public GetQueryFullnameDelegate GetQueryFullname;
        public GetQueryTextDelegate GetQueryText;
        #endregion
        #region Delegates
        /// <summary>
        /// Each delegate takes the host's query window object and returns text about that window
        /// rather than about the active one.
        /// </summary>
        public delegate string GetQueryTextDelegate(object query);

        public delegate string GetQueryFullnameDelegate(object query);

        public delegate string GetQueryCaptionDelegate(object query);
        #endregion

        #region Original props

        /// <summary>
        /// Host callbacks stored once by the constructor. Most act on whichever query window is
        /// active at call time, which is why handlers taking a tabKey ignore the key and simply
        /// forward to them.
        /// </summary>
        private Action ClearMarkers { get; }
        private Action CloseUnmodifiedQueries { get; }
        private Func<Control> GetCodeStructureParentControl { get; }
        private Action<Location, Location> DeleteText { get; }
        private Action FocusActiveWindow { get; }
        private Action<string> FocusQueryWindow { get; }
        private Func<SqlNode> GetActiveNode { get; }
        private Func<Tuple<object, Session>> GetActiveQuery { get; }
        private Func<string> GetActiveQueryAllCode { get; }
        private Func<string> GetActiveQueryCaption { get; }
        private Func<DataSet> GetActiveQueryExecutionResults { get; }
        private Func<DataSet> GetActiveQueryExecutionResultsSelection { get; }
        private Func<string> GetActiveQueryFullName { get; }
        private Func<Location, Location, string> GetActiveQueryText { get; }
        private Func<int> GetActiveResultsTableIndex { get; }
        private Func<List<Session>> GetActiveSessions { get; }
        private Func<IntPtr> GetActiveWindowHandle { get; }
        private Func<List<string>> GetAllQueryNames { get; }
        private Func<Location, Rectangle> GetCharacterBounds { get; }
        private Func<Rectangle> GetActiveWindowBounds { get; }
        private Func<string> GetIdeVersion { get; }
        private Func<Location> GetKeyboardCursorPosition { get; set; }
        private Func<Location> GetKeyboardPosition { get; }
        private Func<Location> GetMousePosition { get; }
        private Func<List<Tuple<object, Session>>> GetQueries { get; }
        private Func<string> GetQueryFullName { get; }
        private Func<string> GetSelectedCode { get; }
        private Func<Location> GetSelectionEnd { get; }
        private Func<Location> GetSelectionStart { get; }
        private Func<Color> GetStatusBarColor { get; }
        private Func<Location> GetTextEndLocation { get; }
        private Action<Location> GoToPositionInQuery { get; }
        private Action<Location, Location> HighlightText { get; }
        private Action<string, Location> InsertText { get; }
        private Func<bool> IsActiveQueryFloating { get; }
        private Func<object, bool> IsActiveQueryWindow { get; }
        private Func<bool> IsQuerySaved { get; }
        private Func<string, bool> IsShortcutAvilable { get; }
        /// <summary>
        /// Reports the saved option, not whether the helper exists; DeactivateAutocomplete(true)
        /// clears the flag in memory without saving it.
        /// </summary>
        public bool IsAutocompleteEnabled => CompleteOptions.Instance.IsEnableComplete;
        public bool IsAutoreplaceEnabled => CompleteOptions.Instance.IsEnableReplacement;

        /// <summary>
        /// A boolean set to true when host is closing unexpectedly e.g. X button is pressed directly on Visual Studio window, as opposed to when File > Exit button is pressed. 
        /// </summary>
        public bool IsHostClosing { get; set; }
        /// <summary>
        /// Set by ActivateTabNavigation and cleared by DeactivateTabNavigation; it records whether
        /// the periodic save and the folder watcher were started.
        /// </summary>
        public bool IsTabNavigationActivated { get; set; }
        private IWin32Window MainWindow { get; }
        private Action<TabItem, bool> NewQueryTabNav { get; }
        private Action<string, string, Session> NewQueryWindow { get; }
        private Func<string, string, bool> QueryWindowExist { get; }
        private Action RemoveCodeStructureAddinWindow { get; }
        private Action<string> SaveQueryAs { get; }
        private Action<Location, Location> SelectText { get; }
        private Action<SqlNode> SetActiveNode { get; }
        private Action<Location> SetKeyboardPosition { get; }
        private Action<bool> SetQuerySavedStatus { get; }
        private Action SetShortcuts { get; }
        private Action<Color> SetStatusBarColor { get; }
        private Action<object, Color, FontWeight> SetTabColor { get; }
        private Action<ConcurrentDictionary<object, TabItem>, List<TabInfo>, TabNavigationControl> ShowTabNavigationWindow { get; }
        private Action<bool> TestModeItemSetChecked { get; }
        /// <summary>
        /// Static and global: it takes the test mode state of whichever window was toggled last.
        /// The execute handlers read it without looking at which window is executing.
        /// </summary>
        public static bool TestModeOn { get; private set; }
        /// <summary>
        /// Raised after the helper and engine are torn down, and only when a helper existed.
        /// </summary>
        public event Action AutcompleteDisabled;
        public event Action AutocompleteEnabled;
        public event Action AutoreplaceEnabled;
        public event Action AutoreplaceDisabled;        
        /// <summary>
        /// Result-grid callbacks passed unchanged to SearchGridForm.GetForm.
        /// </summary>
        private Action<int, List<Point>> HighlightResultCell { get; set; }
        private Func<IntPtr> GetCurrentDataHandle { get; set; }
        private Func<DataSet> GetResults { get; set; }
        private Action ClearHighlighting { get; set; }
        private Func<DataSet> GetSelectedCells { get; set; }
        private Func<Point> GetStartLocation { get; set; }
        #endregion

        #region .ctor
        /// <summary>
        /// Stores every host callback, then starts the features in order: autocomplete,
        /// autoreplace, tab navigation, automatic renaming. The code structure provider is built
        /// last.
        /// </summary>
        public AddinIntegrator(IWin32Window mainWindow,
            Func<IntPtr> getActiveWindowHandle, Func<Rectangle> getActiveWindowBounds, Func<string> getIdeVersion,
            Func<string> getAllCode, Func<string> getSelectedCode, Func<SqlNode> getActiveNode, Action<SqlNode> setActiveNode,
            Action<Location> goToPositionInQuery, Func<Location> getSelectionStart, Func<Location> getSelectionEnd, Func<Location> getTextEndLocation,
            Func<Location, Location, string> getText, Action<string, Location> insertText, Action<Location, Location> deleteText, Action<Location, Location> selectText, Action<Location, Location> highlightText, Action clearMarkers,
            Func<Location> getKeyboardPosition, Action<Location> setKeyboardPosition, Func<Location> getMousePosition, Func<List<Tuple<object, Session>>> getQueries, Func<Tuple<object, Session>> getActiveQuery, Func<List<Session>> getActiveSessions, Func<Location, Rectangle> getCharacterBounds,
            Func<Color> getStatusBarColor, Action<Color> setStatusBarColor, Func<bool> isActiveQueryFloating, Action focusActiveWindow, Action<string, string, Session> newQueryWindow, Action setShortcuts, Func<string, bool> isShortcutAvilable,
            Func<DataSet> getActiveQueryExecutionResults, Func<DataSet> getActiveQueryExecutionResultsSelection, Func<int> getActiveResultsTableIndex,
            Func<string> getQueryFullName, Func<bool> isQuerySaved, Action<bool> setQuerySavedStatus, Func<List<string>> getAllQueryNames,
            Action<string> saveQueryAs, Action<bool> testModeItemSetChecked, Action<ConcurrentDictionary<object, TabItem>, List<TabInfo>, TabNavigationControl> showTabNavigationWindow,
            Action<string> focusQueryWindow, Func<string> getFullQueryName, Func<string> getQueryCaption, Action closeUnmodifiedQueries, Func<Control> getCodeStructureParentControl,
            Action<TabItem, bool> newQueryTabNav, Action removeCodeStructureAddinWindow, Action<int, List<Point>> highlightResultCell, Func<IntPtr> getCurrentDataHandle, Func<DataSet> getResults, Action clearHighlighting, Func<DataSet> getSelectedCells,
            Func<Point> getStartLocation, Func<Point> getEndLocation, Action<object, Color, FontWeight> setTabColor, Func<string, string, bool> queryWindowExist, Func<object, bool> isActiveQueryWindow)
        {
            // MainWindow must be non-null: m_hwnd and the warning dialogs below depend on it.
            MainWindow = mainWindow;
            GetActiveWindowHandle = getActiveWindowHandle;
            GetActiveWindowBounds = getActiveWindowBounds;
            GetIdeVersion = getIdeVersion;
            GetActiveQueryAllCode = getAllCode;
            GetSelectedCode = getSelectedCode;
            GetActiveNode = getActiveNode;
            SetActiveNode = setActiveNode;
            GoToPositionInQuery = goToPositionInQuery;
            GetSelectionStart = getSelectionStart;
            GetSelectionEnd = getSelectionEnd;
            GetTextEndLocation = getTextEndLocation;
            GetActiveQueryText = getText;
            InsertText = insertText;
            DeleteText = deleteText;
            SelectText = selectText;
            HighlightText = highlightText;
            ClearMarkers = clearMarkers;
            GetKeyboardPosition = getKeyboardPosition;
            SetKeyboardPosition = setKeyboardPosition;
            GetMousePosition = getMousePosition;
            GetQueries = getQueries;
            GetActiveQuery = getActiveQuery;
            GetActiveSessions = getActiveSessions;
            GetCharacterBounds = getCharacterBounds;
            GetStatusBarColor = getStatusBarColor;
            SetStatusBarColor = setStatusBarColor;
            IsActiveQueryFloating = isActiveQueryFloating;
            FocusActiveWindow = focusActiveWindow;
            NewQueryWindow = newQueryWindow;
            SetShortcuts = setShortcuts;
            IsShortcutAvilable = isShortcutAvilable;
            GetActiveQueryExecutionResults = getActiveQueryExecutionResults;
            GetActiveQueryExecutionResultsSelection = getActiveQueryExecutionResultsSelection;
            GetActiveResultsTableIndex = getActiveResultsTableIndex;
            GetQueryFullName = getQueryFullName;
            IsQuerySaved = isQuerySaved;
            SetQuerySavedStatus = setQuerySavedStatus;
            GetAllQueryNames = getAllQueryNames;
            SaveQueryAs = saveQueryAs;
            TestModeItemSetChecked = testModeItemSetChecked;
            ShowTabNavigationWindow = showTabNavigationWindow;
            FocusQueryWindow = focusQueryWindow;
            GetActiveQueryFullName = getFullQueryName;
            GetActiveQueryCaption = getQueryCaption;
            CloseUnmodifiedQueries = closeUnmodifiedQueries;
            GetCodeStructureParentControl = getCodeStructureParentControl;
            NewQueryTabNav = newQueryTabNav;
            RemoveCodeStructureAddinWindow = removeCodeStructureAddinWindow;
            HighlightResultCell = highlightResultCell;
            GetCurrentDataHandle = getCurrentDataHandle;
            GetResults = getResults;
            ClearHighlighting = clearHighlighting;
            GetSelectedCells = getSelectedCells;
            GetStartLocation = getStartLocation;
            SetTabColor = setTabColor;
            QueryWindowExist = queryWindowExist;
            // Captured once; BringToTop keeps using this handle even if the host recreates its
            // main window.
            m_hwnd = MainWindow.Handle;
            IsActiveQueryWindow = isActiveQueryWindow;

            // Each feature starts inside its own try, so a failure shows one warning, is logged,
            // and does not stop the features after it.
            try
            {
                InitializeAutocomplete();
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(MainWindow, "Error initializing Auto-complete");
                CompleteLogger.Instance.Exception(ex);
            }

            try
            {
                InitializeAutoreplacement();
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(MainWindow, "Error initializing Auto-replace");
                CompleteLogger.Instance.Exception(ex);
            }

            try
            {
                ActivateTabNavigation();
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(MainWindow, "Error activating Tab navigation");
                CompleteLogger.Instance.Exception(ex);
            }

            try
            {
                InitializeAutomaticRenaming();
            }
            catch (Exception ex)
            {
                MetroMessage.Warning(MainWindow, "Error initializing Autorenaming");
                CompleteLogger.Instance.Exception(ex);
            }

            // Created outside any try, so an exception here leaves the constructor. KeyUpHandler
            // relies on this property being set.
            CodeStructureProvider = new CodeStructureProvider(GetTextRangeHandler, GetActiveQueryObject, GetCodeStructureParentControl, GetActiveQuerySession, SelectText, RemoveCodeStructureAddinWindow);
        }

        /// <summary>
        /// Restrict object creation.
        /// </summary>
        AddinIntegrator()
        {
        }

        public CodeStructureProvider CodeStructureProvider { get; }
        #endregion
        #region Public methods

        /// <summary>
        /// Full text of the active query, straight from the host.
        /// </summary>
        public string GetAllText()
        {
            return GetActiveQueryAllCode();
        }

        /// <summary>
        /// Walks forward from the keyboard position. The text from the cursor to the end of the
        /// document is taken, and the enumerator starts at its index 0. With "abc|def" it yields
        /// 'd', 'e', 'f' and then stops.
        /// </summary>
        public IEnumerator<char> GetCharacterNextEnumerator()
        {
            var position = GetKeyboardPosition();
            var textEndLocation = GetTextEndLocation();

            return new CharacterNextEnumerator(
                        GetActiveQueryText(position, textEndLocation), 0);
        }

        /// <summary>
        /// Walks backward from the keyboard position. The text from (0,0) to the cursor is taken.
        /// </summary>
        public IEnumerator<char> GetCharacterReverseEnumerator()
        {
            var position = GetKeyboardPosition();
            var str = GetActiveQueryText(new Location(0, 0), position);

            if (position != GetTextEndLocation())
            {
                if (GetActiveQueryText(position, GetTextEndLocation()).Length > 0)
                    str.Remove(str.Length - GetActiveQueryText(position, GetTextEndLocation()).Length);
            }

            // The enumerator starts one past this index and MoveNext steps down, so the first
            // character returned is the one directly before the cursor: for "SELECT|" it yields
            // 'T', 'C', 'E', and so on down to 'S'.
            return new CharacterReverseEnumerator(str, str.Length - 1);
        }

        public Rectangle GetClientAreaBounds()
        {
            return GetActiveWindowBounds();
        }

        public Location GetFirstSelectionLocation()
        {
            return GetSelectionStart();
        }

        public Location GetLastSelectionLocation()
        {
            return GetSelectionEnd();
        }

        public Location GetLocation()
        {
            return GetKeyboardPosition();
        }

        /// <summary>
        /// Anchors the popup at the bottom-right corner of the character's bounds. For bounds
        /// X=100, Y=40, Width=8, Height=16 it returns (108,56); AboveLine subtracts the height and
        /// gives (108,40). A null location gives (0,0).
        /// </summary>
        public Point GetPopupPosition(Location location, AutocompletePopupPositionType positionType)
        {
            if (location == null) return new Point(0, 0);

            var locationBounds = GetCharacterBounds(location);
            var position = new Point(locationBounds.X + locationBounds.Width, locationBounds.Y + locationBounds.Height);

            if (positionType == AutocompletePopupPositionType.AboveLine)
                position.Y -= locationBounds.Height;

            return position;
        }

        public string GetSelectedText()
        {
            return GetSelectedCode();
        }

        /// <summary>
        /// Returns an empty string when the host callback throws, so AddVersionToPath and other
        /// callers receive a string rather than an exception.
        /// </summary>
        public string GetVersion()
        {
            try
            {
                return GetIdeVersion();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads schema objects for an autocomplete engine
        /// </summary>
        public void LoadObjectsInBackground()
        {
            // No-op while autocomplete is inactive, because loading is done by the helper.
            if (m_autocompleteHelper == null) return;
            m_autocompleteHelper.LoadObjectsInBackground();
        }

        /// <summary>
        /// Determines whether activation is valid.
        /// </summary>
        /// <returns>
        /// <c>true</c> if activation is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsActivationValid()
        {
            // Shows the trial notice only until it reports a valid activation; later calls return
            // the cached true without any dialog.
            if (!m_activationValid)
            {
                m_activationValid = ActivationUI.ShowTrialNotice(MainWindow, ActivationManager.Instance(null));
            }
            return m_activationValid;
        }

        /// <summary>
        /// Activates the autocomplete.
        /// </summary>
        public void ActivateAutocomplete()
        {
            // An expired activation turns autocomplete off instead of starting it. The false
            // argument makes that deactivation save the disabled flag.
            if (ActivationManager.Instance(null).State == ActivationState.Expired)
            {
                DeactivateAutocomplete(false);
                return;
            }

            try
            {
                // Each activation builds a new helper bound to the existing engine and the main
                // window handle, and the two handlers below are attached to that new instance.
                m_autocompleteHelper = new AutocompleteHelper(this, m_autocomplete, MainWindow.Handle);
                m_autocompleteHelper.FocusParentTextBoxHandler += FocusParentTextBox;

                m_autocompleteHelper.AutoCompleteCore.ProcessErrorAction += ProcessErrorAction;

                // The flag is set before tabs are registered, so SaveOptions at the end persists
                // it as enabled.
                CompleteOptions.Instance.IsEnableComplete = true;
                // Registers every open query window with its connection string. Windows without a
                // session are skipped and are registered later through QueryOpenHandler or
                // QueryChangeConnectionHandler.
                foreach (var query in GetQueries())
                {
                    if (m_autocompleteHelper != null && query.Item2 != null)
                        m_autocompleteHelper.AutoCompleteCore.AddTab(query.Item1, query.Item2.CurrentSession.ConnectionString);
                }

                // Makes the helper treat the currently active window as the active tab from the
                // start, instead of waiting for the next QuerySetActive.
                if (GetActiveQuery() != null)
                {
                    m_autocompleteHelper.ActiveTabKey = GetActiveQuery().Item1;
                }

                // Raised only after the helper and tabs are ready, so subscribers already see
                // autocomplete working.
                if (AutocompleteEnabled != null)
                    AutocompleteEnabled();

                // Reads options back from the engine and writes them to the last-options store.
                SaveOptions();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Deactivates the autocomplete.
        /// </summary>
        public void DeactivateAutocomplete(bool disconnect = false)
        {

            try
            {
                // The flag is cleared first so IsAutocompleteEnabled reports false even if the
                // teardown below throws.
                CompleteOptions.Instance.IsEnableComplete = false;

                // With disconnect set the in-memory flag is false but the stored options keep
                // their previous value, so the next start restores the earlier state.
                if (!disconnect)
                    SaveOptions();

                if (m_autocompleteHelper != null)
                {
                    // Tabs are removed from the helper before it is disposed, and the field is
                    // cleared afterwards, so the handlers see no helper.
                    foreach (var query in GetQueries())
                    {
                        m_autocompleteHelper.AutoCompleteCore.RemoveTab(query.Item1);
                    }

                    m_autocompleteHelper.Dispose();
                    m_autocompleteHelper = null;

                    // Raised only when a helper was actually torn down, so calling this twice
                    // raises the event once.
                    if (AutcompleteDisabled != null)
                        AutcompleteDisabled();
                }

                // The engine object itself is kept; only its resources, grammar and contexts are
                // released.
                if (m_autocomplete != null)
                {
                    m_autocomplete.Dispose();
                    m_autocomplete.UnloadGrammar();
                    m_autocomplete.DisposeContexts();
                }

                // Forces a full garbage collection after the helper and engine resources are
                // released.
                GC.Collect();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Responds to key down event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void KeyDownHandler(object sender, KeyEventArgs e)
        {
            try
            {
                // A space (key value 32) with autoreplace on and a supported server first offers
                // the word before the cursor to ChangeText, before autocomplete sees the key.
                if (CompleteOptions.Instance.IsEnableReplacement && MvoCheck.Instance.IsSeverSupported(GetActiveQuerySession()) && e.KeyValue == 32)
                {
                    var document = GetActiveQuery().Item1;
                    ChangeText(document);
                    // A replacement happened: the space is swallowed, the flag is reset for the
                    // next key, and autocomplete does not process this key at all.
                    if (m_suppressSpaceKeyOnAutoreplace)
                    {
                        e.SuppressKeyPress = m_suppressSpaceKeyOnAutoreplace;
                        m_suppressSpaceKeyOnAutoreplace = false;
                        return;
                    }
                }

                // Without a helper the key is left to the host unchanged.
                if (m_autocompleteHelper == null) return;

                // The helper returns true when it consumed the key, for example to move within or
                // accept the hint list; suppressing the key press then stops the host from also
                // typing it.
                e.SuppressKeyPress = m_autocompleteHelper != null && m_autocompleteHelper.ProcessKeyDownEvent(e.KeyCode, e.Alt, e.Control, e.Shift, false);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Responds to key press event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void KeyPressHandler(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Key presses go to the helper only while autocomplete is active.
                if (m_autocompleteHelper == null) return;

                // Handled is true when the helper used the character, so the host does not insert
                // it a second time.
                e.Handled = m_autocompleteHelper != null && m_autocompleteHelper.ProcessKeyPressEvent(e.KeyChar);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Responds to key up event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void KeyUpHandler(object sender, KeyEventArgs e)
        {
            //We need to pass sender (Document) to CodeStructure object for case when
            //for the same SQL Server session we have opened another query and
            //codeStructureForm.txtSearchCode_Click event is raised. Without mentioned code we could get
            //locations from wrong document.
            CodeStructureProvider.Document_TextChanged(sender);

            // The code structure provider is notified before this check, so it sees text changes
            // even while autocomplete is off.
            if (m_autocompleteHelper == null) return;
            try
            {
                // Releasing the Control key asks the helper to show its form temporarily.
                if (e.KeyCode == Keys.ControlKey)
                    m_autocompleteHelper.ProcessAction(AutocompleteAction.TemporaryShowForm);
                m_autocompleteHelper.ProcessKeyUpEvent();
                // Only keys that can change the text trigger reparsing of the active document; see
                // IsKeyOfTextChange for which combinations count.
                if (IsKeyOfTextChange(e.KeyCode, e.Alt, e.Control, e.Shift))
                {
                    var document = GetActiveQuery().Item1;
                    m_autocomplete.ChangeTextProcess(document);
                }

                // After each key, moving the cursor re-highlights associated items when the
                // location changed.
                ProcesCursorMoving();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Responds to Mouse down event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void MouseDownHandler(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_autocompleteHelper == null)
                    return;

                // Mouse coordinates arrive relative to the editor, and the helper expects them
                // offset by the window's origin: a click at X=10 in a window at X=200 is passed as
                // 210.
                var bounds = GetActiveWindowBounds();

                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    m_autocompleteHelper.ProcessAction(AutocompleteAction.Click, e.X + bounds.X, e.Y + bounds.Y);
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Responds to mouse hover event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void MouseHoverHandler(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_autocompleteHelper == null) return;

                // Tooltips are shown only when the mouse is over a location the host can resolve.
                var mousePosition = GetMousePosition();
                if (mousePosition == null) return;

                // Text from the start of the mouse's line up to the mouse column decides what
                // happens: empty does nothing, whitespace only hides the tooltip, and anything
                // else shows it at the mouse position.
                var fisrtLocation = new Location(mousePosition.Line, 0);
                string text = GetActiveQueryText(fisrtLocation, mousePosition);

                if (string.IsNullOrEmpty(text))
                {
                    return;
                }

                text = text.Trim();

                if (!string.IsNullOrEmpty(text))
                {
                    m_autocompleteHelper.ProcessAction(AutocompleteAction.ShowMouseTooltip, mousePosition);
                }
                else
                {
                    m_autocompleteHelper.ProcessAction(AutocompleteAction.HideMouseTooltip);
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }


        /// <summary>
        /// Responds to mouse move event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_autocompleteHelper == null) return;

                var mousePosition = GetMousePosition();

                if (mousePosition == null) return;

                // Any mouse movement hides the tooltip; MouseHoverHandler shows it again when the
                // pointer rests.
                m_autocompleteHelper.ProcessAction(AutocompleteAction.HideMouseTooltip);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }


        /// <summary>
        /// Responds to Mouse up event if some query window is active.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void MouseUpHandler(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_autocompleteHelper == null) return;

                // Both left and right button releases can move the caret, so both re-check the
                // cursor for highlighting.
                if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
                    ProcesCursorMoving();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Responds to Mouse wheel event.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Specification of the event.</param>
        public void MouseWheelHandler(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_autocompleteHelper == null) return;

                // When the hint list is visible and the wheel point needs the list's focus, the
                // list takes focus before the wheel delta is applied, so scrolling moves the list
                // rather than the editor.
                if (m_autocompleteHelper.IsVisible())
                {
                    if (m_autocompleteHelper.NeedFocus(new Point(e.X, e.Y)))
                    {
                        //Mark the event as handled before focusing the autocomplete window so no further mouse event is raised in it
                        ((HandledMouseEventArgs)e).Handled = true;
                        m_autocompleteHelper.Focus();
                    }
                }

                // The delta is passed to the helper whether or not the list took focus.
                m_autocompleteHelper.ProcessMouseWheelEvent(e.Delta);
            }
            catch (Exception ex)
            {
                // The stack trace is also written as a separate info entry between fixed markers.
                var stacktrace = ex.StackTrace;
                CompleteLogger.Instance.Exception(ex);
                CompleteLogger.Instance.Info("COMPLETE::STACKTRACE:: " + stacktrace + "::\\STACKTRACE");
            }
        }

        /// <summary>
        /// Responds to query window change.
        /// </summary>
        /// <param name="query">Previous open query window.</param>
        public void QueryAfterExecuteHandler(object query, ExecutionResult result)
        {
            try
            {
                // In test mode the status bar is recolored and the transaction text inserted
                // before execution is removed again.
                if (TestModeOn)
                {
                    SetTestStatusBarColor(query);
                    DeleteTestModeTextRange();
                }

                // History logging is skipped in test mode because that execution was rolled back.
                if (CompleteOptions.Instance.EnableExecutedQueries && !TestModeOn)
                {
                    ExecutedQueriesAfterExecute(ExecutedQueriesResultMessage(result));
                }

            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// The query before execute handler.
        /// </summary>
        /// <param name="query">
        /// The query.
        /// </param>
        public void QueryBeforeExecuteHandler(object query)
        {
            // Nothing happens for unsupported servers: no stopwatch, no test mode wrapping.
            if (MvoCheck.Instance.IsSeverSupported(GetActiveQuerySession()))
            {
                try
                {
                    // Starts timing now; ExecutedQueriesAfterExecute reads the elapsed time.
                    if (CompleteOptions.Instance.EnableExecutedQueries && !TestModeOn)
                        ExecutedQueriesBeforeExecute();

                    // Test mode wraps the code to run between BEGIN TRANSACTION and ROLLBACK
                    // TRANSACTION so its changes are undone by the server.
                    if (TestModeOn)
                    {
                        // Reset so that a part that is not inserted below leaves an empty (0,0)
                        // range, and the later deletion removes nothing for it.
                        m_testModeBeginTransacationEndLocation = new Location(0, 0);
                        m_testModeBeginTransacationStartLocation = new Location(0, 0);
                        m_testModeRollbackTransactionEndLocation = new Location(0, 0);
                        m_testModeRollbackTransactionStartLocation = new Location(0, 0);

                        var selectedText = GetSelectedCode();
                        string sqlText;
                        var allCodeText = GetActiveQueryAllCode();
                        Location insertLocation = new Location();
                        Location tempSelectionLocation = new Location();
                        Location selectionLocationTemp = new Location();
                        Location selectionLocationEnd = new Location();

                        // With no selection the whole text runs: BEGIN is inserted at (0,0) and
                        // ROLLBACK at the end of the text.
                        if (string.IsNullOrEmpty(selectedText))
                        {
                            sqlText = allCodeText;
                            insertLocation = new Location(0, 0);
                            selectionLocationTemp = GetTextEndLocation(); ;
                        }
                        else
                        {
                            // With a selection only the selection runs: BEGIN goes at its start,
                            // ROLLBACK at its end, and the selection is rebuilt afterwards.
                            sqlText = selectedText;
                            insertLocation = GetSelectionStart();
                            selectionLocationTemp = GetSelectionEnd();
                            tempSelectionLocation = GetSelectionStart();
                            selectionLocationEnd = GetSelectionEnd();
                        }

                        // Text already starting with BEGIN TRANSACTION, in any letter case, is not
                        // wrapped again. The inserted "BEGIN TRANSACTION " is 18 characters long,
                        // which explains the 18 used below.
                        if (!sqlText.StartsWith("BEGIN TRANSACTION", StringComparison.OrdinalIgnoreCase))
                        {
                            InsertText("BEGIN TRANSACTION ", insertLocation);
                            if (insertLocation.Line == selectionLocationTemp.Line)
                                selectionLocationTemp = new Location(selectionLocationTemp.Line,
                                    selectionLocationTemp.Column + 18);
                            m_testModeBeginTransacationStartLocation = insertLocation;
                            m_testModeBeginTransacationEndLocation = new Location(insertLocation.Line,
                                insertLocation.Column + 18);

                            // The reselected range must start at the inserted BEGIN so the host
                            // executes the wrapper too.
                            tempSelectionLocation = m_testModeBeginTransacationStartLocation;
                        }

                        if (!sqlText.EndsWith("ROLLBACK TRANSACTION"))
                        {
                            // The rollback is put on its own new line after the code; it ends on
                            // the next line at column 20, the length of "ROLLBACK TRANSACTION".
                            InsertText(Environment.NewLine + "ROLLBACK TRANSACTION", selectionLocationTemp);
                            m_testModeRollbackTransactionStartLocation = selectionLocationTemp;
                            m_testModeRollbackTransactionEndLocation = new Location(selectionLocationTemp.Line + 1, 20);
                            selectionLocationEnd = m_testModeRollbackTransactionEndLocation;
                        }

                        // Reselecting the widened range makes the host run the wrapped code
                        // instead of the original selection.
                        if (!string.IsNullOrEmpty(selectedText))
                            SelectText(tempSelectionLocation, selectionLocationEnd);
                    }
                }
                catch (Exception ex)
                {
                    CompleteLogger.Instance.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Checks the text against the configured alert rules before execution and asks whether to
        /// proceed. isCancel is set only when at least one rule matched; otherwise the caller's
        /// value is left as it was.
        /// </summary>
        public void QueryBeforeQueryExecuteHandler(Session session, string sqlText, ref bool isCancel)
        {
            if (MvoCheck.Instance.IsSeverSupported(session.CurrentSession, false))
            {
                // Each alert is a rule plus the line it matched; sorting by line lists the
                // warnings in text order.
                var alertedRules = m_autocomplete.AlertsManager.CheckSqlText(session, sqlText);
                alertedRules.Sort((x, y) => x.Item2.CompareTo(y.Item2));

                // The dialog grows 25 units for each rule after the first, so three rules add 50.
                var dialogHeightIncrease = 0;
                if (alertedRules.Count > 0)
                {
                    var rulesText = "\n\n";
                    for (var i = 0; i < alertedRules.Count; i++)
                    {
                        rulesText = rulesText + AlertsManager.FormatRuleDescription(alertedRules[i].Item1) + " at line " + alertedRules[i].Item2 + "\n\n";
                        if (i > 0)
                            dialogHeightIncrease += 25;
                    }

                    CompleteMessageDialog.CancelButtonCaption = "Cancel";
                    CompleteMessageDialog.OkButtonCaption = "Proceed";
                    // More than one rule uses the plural message and returns here, so the singular
                    // message below runs only for exactly one rule.
                    if (alertedRules.Count > 1)
                    {
                        isCancel = CompleteMessageDialog.ShowMessage(MainWindow, string.Format(GuiStrings.ALERT_WARNING_MESSAGE_RULES, rulesText), IconsExtensions.Large(Icons.Warning, BackColorType.Light), MessageBoxButtons.YesNo, dialogHeightIncrease) == DialogResult.No;
                        return;
                    }

                    // Answering No (Cancel) sets isCancel to true; Yes (Proceed) sets it to false.
                    isCancel = CompleteMessageDialog.ShowMessage(MainWindow, string.Format(GuiStrings.ALERT_WARNING_MESSAGE_RULE, rulesText), IconsExtensions.Large(Icons.Warning, BackColorType.Light), MessageBoxButtons.YesNo, dialogHeightIncrease) == DialogResult.No;
                }
            }
        }

        /// <summary>
        /// Runs when a query window is connected to another server or database. The engine's tab
        /// gets the new connection string, and the tab navigation entry and tab color follow the
        /// new session.
        /// </summary>
        public void QueryChangeConnectionHandler(object key, Session session, FontWeight font)
        {
            try
            {
                // A window without a session, or on an unsupported server, is ignored entirely.
                if (session == null) return;
                if (!MvoCheck.Instance.IsSeverSupported(session.CurrentSession, false)) return;

                if (m_autocompleteHelper != null)
                {
                    m_autocompleteHelper.AutoCompleteCore.ChangeConnection(key, session.CurrentSession.ConnectionString);

                    // The cache is preloaded only while autocomplete is enabled, so a disabled
                    // feature does not query the new database.
                    if (CompleteOptions.Instance.IsEnableComplete)
                        m_autocompleteHelper.AutoCompleteCore.PreloadCache(session.CurrentSession.ConnectionString,
                            session.ServerName, session.DatabaseName);
                }

                //regulate tab navigation 
                if (CompleteOptions.Instance.EnableTabNavigation)
                {
                    RegulateDatabaseConnectionChanged(key, session);
                }

                // Coloring runs regardless of autocomplete and tab navigation state.
                SetTabColoring(key, session, font);

            }
            catch (UnsupportedSqlServerException ex)
            {
                // Unsupported servers produce the product message instead of a log entry.
                MetroMessage.Warning(null, ex.ConstructProductMessage());
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Tears down the per-window state when a query window closes.
        /// </summary>
        public void QueryCloseHandler(object key)
        {
            try
            {
                if (m_autocompleteHelper != null)
                {
                    m_autocompleteHelper.AutoCompleteCore.RemoveTab(key);
                }

                //regulate tab navigation and check boxes within it
                if (CompleteOptions.Instance.EnableTabNavigation)
                {
                    // All open tabs are saved first so this window's latest text reaches its XML
                    // before it leaves the managers.
                    SaveTabsToXml("OnQueryClose");
                    RemoveDocumentFromTabItemManager(key);
                    // IsHostClosing becomes the tab's IsOpened value. Tabs closed while the host
                    // itself shuts down stay marked as opened, which lets the next startup reopen
                    // them.
                    RemoveWindowFromTabNavigationManager(key, IsHostClosing);
                }

                // Drops the window's test mode flag; a reopened window starts with a fresh false
                // entry.
                if (m_testModeWindowStatus.ContainsKey(key))
                    m_testModeWindowStatus.Remove(key);

                m_autocompleteHelper.Deactivate();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Registers a new query window: the engine tab if autocomplete is active and a session
        /// exists, and a test mode flag set to false.
        /// </summary>
        public void QueryOpenHandler(object key, Session session)
        {
            try
            {
                if (m_autocompleteHelper != null && session != null)
                {
                    m_autocompleteHelper.AutoCompleteCore.AddTab(key, session.SqlConnection.ConnectionString);
                }

                if (!m_testModeWindowStatus.ContainsKey(key))
                    m_testModeWindowStatus.Add(key, false);

                // Opening a window means the host is running normally, so a later close is
                // recorded as a real close.
                IsHostClosing = false;
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Runs when a window becomes active: the test mode menu check follows that window's own
        /// flag before the helper is updated.
        /// </summary>
        public void QuerySetActive(object key)
        {
            try
            {
                // Windows with no test mode entry report false, so the menu item is unchecked for
                // them.
                TestModeItemSetChecked(GetTestModeStatus(key));

                if (m_autocompleteHelper == null) return;

                m_autocompleteHelper.ActiveTabKey = key;

            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Public entry to the same coloring used internally after a connection change.
        /// </summary>
        public void TabColoring(object key, Session session, FontWeight font)
        {
            SetTabColoring(key, session, font);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Hands the helper the window that should own focus, then focuses the active editor. A
        /// floating query window uses its own handle; a docked one uses the main window.
        /// </summary>
        internal void FocusParentTextBox()
        {
            // A null current cursor deactivates autocomplete instead of focusing anything.
            if (Cursor.Current == null)
            {
                DeactivateAutocomplete();
                return;
            }

            IntPtr hWndParent;

            if (IsActiveQueryFloating())
            {
                hWndParent = GetActiveWindowHandle();
            }
            else
            {
                hWndParent = MainWindow.Handle;
            }
            m_autocompleteHelper.SetParentHwnd(hWndParent);
            FocusActiveWindow();
        }

        /// <summary>
        /// These handlers adapt engine callbacks to host callbacks. The tab key is ignored because
        /// the host callbacks always act on the active window.
        /// </summary>
        private void ClearMarkersHandler(object tabKey)
        {
            ClearMarkers();
        }

        private void DeleteTextRangeHandler(object tabKey, Location beginLocation, Location endLocation)
        {
            DeleteText(beginLocation, endLocation);
        }

        private string GetTextRangeHandler(object tabKey, Location beginLocation, Location endLocation)
        {
            return GetActiveQueryText(beginLocation, endLocation);
        }

        private void HighlightTextHandler(object tabKey, Location beginLocation, Location endLocation)
        {
            HighlightText(beginLocation, endLocation);
        }

        /// <summary>
        /// Builds the engine: snippets from the options file are saved and then reloaded together
        /// with the XML snippet folder, alerts are loaded, and the text callbacks are wired before
        /// activation so the helper can read and edit text at once.
        /// </summary>
        private void InitializeAutocomplete()
        {
            try
            {
                m_autocomplete = new SelsaRen.Common.Formatting.Autocomplete.Autocomplete();
                m_autocomplete.SnippetsManager.LoadSnippetsFromOptionFile(FileHelper.SettingsFolder);
                m_autocomplete.SnippetsManager.SaveSnippets();
                m_autocomplete.SnippetsManager.LoadSnippetsFromXmlFolder();
                m_autocomplete.AlertsManager.LoadAlertsFromOptionFile(FileHelper.SettingsFolder);
                m_autocomplete.GetTextRange += GetTextRangeHandler;
                m_autocomplete.InsertTextRange += InsertTextRangeHandler;
                m_autocomplete.DeleteTextRange += DeleteTextRangeHandler;
                m_autocomplete.SelectTextRange += SelectTextRangeHandler;
                m_autocomplete.SetCursor += SetCursorHandler;
                m_autocomplete.HighlightText += HighlightTextHandler;
                m_autocomplete.ClearMarkers += ClearMarkersHandler;

                // Options are pushed into the engine before ActivateAutocomplete, so the first
                // helper starts with the saved settings.
                CompleteOptions.Instance.SaveToComplete(m_autocomplete, null);

                if (CompleteOptions.Instance.IsEnableComplete)
                {
                    ActivateAutocomplete();
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Argument order differs between the engine event (location, text) and the host callback
        /// (text, location).
        /// </summary>
        private void InsertTextRangeHandler(object tabKey, Location location, string text)
        {
            InsertText(text, location);
        }

        /// <summary>
        /// Decides whether a key release may have changed the text. Alt combinations never count.
        /// Ctrl+Shift counts only for R and Y; Ctrl alone for Z, Y, X, V, D and Space. Shift+Insert
        /// counts. F1 to F12, modifiers, navigation and lock keys do not, and every other key does,
        /// so Ctrl+V and 'A' count while Ctrl+C, F5 and Left do not.
        /// </summary>
        private static bool IsKeyOfTextChange(Keys keyCode, bool altIsPressed, bool controlIsPressed, bool shiftIsPressed)
        {
            if (altIsPressed) return false;

            if (controlIsPressed && shiftIsPressed)
            {
                return keyCode == Keys.R || keyCode == Keys.Y;
            }

            if (controlIsPressed)
            {
                return keyCode == Keys.Z || keyCode == Keys.Y || keyCode == Keys.X || keyCode == Keys.V || keyCode == Keys.D || keyCode == Keys.Space;
            }

            // Shift+Insert is tested before Insert joins the excluded list below, so the paste
            // shortcut still counts while plain Insert does not.
            if (shiftIsPressed && keyCode == Keys.Insert)
            {
                return true;
            }

            if (keyCode >= Keys.F1 && keyCode <= Keys.F12)
            {
                return false;
            }

            var checkKeys = new List<Keys>(new[] { Keys.ControlKey, Keys.Menu, Keys.ShiftKey, Keys.LWin, Keys.RWin, Keys.Apps, Keys.Capital, Keys.Scroll, Keys.NumLock, Keys.Snapshot, Keys.Pause, Keys.Insert, Keys.Delete,
                Keys.Home, Keys.End, Keys.PageDown, Keys.PageUp, Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Escape });

            return (!checkKeys.Contains(keyCode));
        }

        /// <summary>
        /// Asks the helper to highlight associated items only when the cursor moved since the last
        /// call; repeated events at the same location do nothing.
        /// </summary>
        private void ProcesCursorMoving()
        {
            if (m_autocompleteHelper == null) return;

            var cursorLocation = GetLocation();

            if (cursorLocation != m_lastCursorLocation)
            {
                m_autocompleteHelper.ProcessAction(AutocompleteAction.HighlightAssociated);
                m_lastCursorLocation = cursorLocation;
            }
        }

        /// <summary>
        /// Engine errors are written as warnings and not shown to the user.
        /// </summary>
        private void ProcessErrorAction(string errorMessage)
        {
            CompleteLogger.Instance.Warning("Error occured in Autocomplete: {0}", errorMessage);
        }

        private void SelectTextRangeHandler(Location beginLocation, Location endLocation)
        {
            SelectText(beginLocation, endLocation);
        }

        private void SetCursorHandler(object tabKey, Location location)
        {
            SetKeyboardPosition(location);
        }

        #endregion

        #region Auto Rename

        /// <summary>
        /// Applies the renaming option. When enabled, a new timer fires first after 15 seconds;
        /// when disabled, an existing timer is disposed and cleared.
        /// </summary>
        private void InitializeAutomaticRenaming()
        {

            //Initialize Automatic renaming
            if (CompleteOptions.Instance.EnableAutomaticRenaming)
            {
                m_automaticRenameTimer = new ThreadTimer();
                m_automaticRenameTimer.Interval = 15000;
                m_automaticRenameTimer.Tick += AutomaticRenameTimer;
                m_automaticRenameTimer.Start();
            }
            else if (m_automaticRenameTimer != null)
            {
                m_automaticRenameTimer.Dispose();
                m_automaticRenameTimer = null;
            }
        }

        /// <summary>
        /// Reset the interval of automatic renaming timer.
        /// </summary>
        public void resetAutomaticRenamingTimerInterval()
        {
            // Only shortens the next wait to 15 seconds; it does nothing while renaming is
            // disabled.
            if (m_automaticRenameTimer != null)
                m_automaticRenameTimer.Interval = 15000;
        }

        /// <summary>
        /// Gives an unsaved temporary query a file name derived from its text. After the first tick
        /// the interval becomes 60 seconds, so later attempts run once a minute.
        /// </summary>
        private void AutomaticRenameTimer()
        {
            m_automaticRenameTimer.Interval = 60000;
            try
            {
                // The saved state is read first and restored at the end, so the rename does not
                // mark the query as saved.
                var isQuerySaved = IsQuerySaved();

                //If the query is not saved and nothing is selected
                if (!isQuerySaved && string.IsNullOrEmpty(GetSelectedCode()))
                {
                    var queryFullname = GetQueryFullName();
                    var queryFullPath = Path.GetFullPath(queryFullname);

                    char[] charsToTrim = { ' ', '(' };

                    // The text is trimmed and capped at 32768 characters before title generation.
                    var query = GetActiveQueryAllCode()?.Trim();
                    if (query.Length > 32768)
                    {
                        query = query.Remove(32768);
                    }
                    // Everything before the last backslash is the folder: for a path ending in
                    // "\Temp\Query1.sql" the folder ends at "\Temp". The folder is created if
                    // missing.
                    var directory = queryFullPath.Remove(queryFullPath.LastIndexOf("\\"), queryFullPath.Length - queryFullPath.LastIndexOf("\\"));
                    Directory.CreateDirectory(directory);
                    // Only queries whose path lies under the temp folder (compared
                    // case-insensitively) are renamed; queries already saved elsewhere keep their
                    // names.
                    if (queryFullPath.ToUpper().StartsWith(Path.GetTempPath().ToUpper()))
                    {
                        // The title is built from the current name, the text and the names of all
                        // open queries, then stripped of spaces and '(' at both ends; a null title
                        // skips renaming.
                        var title = FileHelper.CombineTitle(queryFullname, query, GetAllQueryNames())?.Trim(charsToTrim);
                        if (title == null)
                        {
                            return;
                        }
                        // The new file keeps the old folder and takes the title plus ".sql".
                        queryFullPath = Path.Combine(directory, title + ".sql");
                        SaveQueryAs(queryFullPath);
                        SetQuerySavedStatus(isQuerySaved);
                    }
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        #endregion
        #region Auto Replace
        /// <summary>
        /// Places the SelsaRen Complete autoreplacement feature into an actve state and changes the visibility of the SelsaRen Complete menu item.
        /// </summary>
        public void ActivateAutoreplace()
        {
            // Only the option flag changes here; KeyDownHandler reads it on each space key.
            CompleteOptions.Instance.IsEnableReplacement = true;

            if (AutoreplaceEnabled != null)
                AutoreplaceEnabled();
            SaveOptions();
        }

        /// <summary>
        /// Deactivates SelsaRen Complete autoreplacement feature.
        /// </summary>
        public void DeactivateAutoreplace(bool disconnect = false)
        {
            // Passing disconnect true keeps the stored options unchanged, as in
            // DeactivateAutocomplete.
            CompleteOptions.Instance.IsEnableReplacement = false;
            if (!disconnect) SaveOptions();

            if (AutoreplaceDisabled != null)
                AutoreplaceDisabled();
        }

        /// <summary>
        /// Used to initialize autoreplacement if that functionality is enabled
        /// </summary>
        private void InitializeAutoreplacement()
        {
            // Called once from the constructor; it raises AutoreplaceEnabled and saves options
            // when the saved flag is on.
            if (CompleteOptions.Instance.IsEnableReplacement)
            {
                ActivateAutoreplace();
            }
        }

        /// <summary>
        /// Changes the text that is typed from a defined shortcut and given in the autoreplace list.
        /// </summary>
        /// <param name="document">An object that represents a query window</param>
        private void ChangeText(object document)
        {
            // Replaces the word just typed before the cursor with its configured replacement and
            // sets m_suppressSpaceKeyOnAutoreplace when it does.
            var keyboardPosition = GetKeyboardPosition();

            // Only the text up to the cursor matters; the text to its right is used to trim that
            // left part when the cursor is not at the end.
            var queryText = GetActiveQueryText(new Location(0, 0), keyboardPosition);
            var textRight = GetActiveQueryText(keyboardPosition, GetTextEndLocation());
            if (keyboardPosition != GetTextEndLocation())
            {
                queryText = queryText.Remove(queryText.Length - textRight.Length);
            }
            // Line breaks and tabs become spaces so the last word can be found with a single space
            // search across lines.
            if (queryText.Contains("\r\n"))
            {
                queryText = queryText.Replace("\r\n", " ");
            }
            if (queryText.Contains("\t"))
            {
                queryText = queryText.Replace("\t", " ");
            }
            if (queryText.Contains("\n"))
            {
                queryText = queryText.Replace("\n", " ");
            }
            // Text ending in two spaces has no word directly before the cursor, so nothing is
            // replaced.
            if (queryText.LastIndexOf("  ") == queryText.Length - 2)
            {
                return;
            }
            queryText = queryText.TrimEnd();
            string lookingKeyword;
            // The keyword is the text after the last space, or the whole text when there is none:
            // "SELECT * FROM ssf" gives "ssf".
            if (queryText.Contains(" "))
            {
                lookingKeyword = queryText.Substring(queryText.LastIndexOf(" "));
                lookingKeyword = lookingKeyword.Trim();
            }
            else
            {
                lookingKeyword = queryText;
            }
            var replaceText = LoadReplacements(lookingKeyword);
            // An empty result means no replacement matched, and the text is left as typed.
            if (replaceText.Length != 0)
            {
                var endLocation = keyboardPosition;
                // The keyword sits directly before the cursor on the same line, so it spans cursor
                // column minus its length up to the cursor: "ssf" ending at column 17 is deleted
                // from column 14 to 17 and the replacement is inserted at column 14.
                var startLocation = new Location(keyboardPosition.Line, keyboardPosition.Column - lookingKeyword.Length);
                DeleteText(startLocation, endLocation);
                InsertText(replaceText, startLocation);
                m_suppressSpaceKeyOnAutoreplace = true;
            }
        }

        /// <summary>
        /// Load the original received text from the replacement xml list and change the text with a defined snippet.
        /// </summary>
        /// <param name="text">The received text to be replaced</param>
        /// <returns>The original text or the defined snippet.</returns>
        private string LoadReplacements(string text)
        {
            // Looks up the text in the shared replacement document and returns the replacement or
            // an empty string.
            var replacementList = new XmlDocument();
            replacementList = AutoReplacement.AutoReplacement.ReplacementDoc;
            // With no replacement document loaded, no replacement is found.
            if (replacementList == null)
                return string.Empty;
            foreach (XmlNode node in replacementList.SelectNodes("//Replacement"))
            {
                // Matching is an exact, case-sensitive string comparison with the Find attribute;
                // the first matching entry wins.
                if ((node.SelectSingleNode("@Find")).InnerText == text)
                {
                    // An entry with a Replace attribute is converted in memory: the attribute
                    // value becomes the node's text and the attribute is removed, so later lookups
                    // read the node text directly.
                    var attributes = node.SelectSingleNode("@Replace");
                    if (attributes != null)
                    {
                        node.InnerText = attributes.InnerText;
                        node.Attributes.Remove((XmlAttribute)attributes);
                    }

                    return node.InnerText;
                }
            }

            return string.Empty;
        }

        #endregion
        #region Query execution
        /// <summary>
        /// Returns the active window object, or null when no query is active; passed to the code
        /// structure provider.
        /// </summary>
        private object GetActiveQueryObject()
        {
            var activeQuery = GetActiveQuery();
            if (activeQuery != null)
                return activeQuery.Item1;
            return null;
        }

        /// <summary>
        /// Used to get necessary information before the query execution and to start the stopwatch
        /// </summary>
        private void ExecutedQueriesBeforeExecute()
        {
            m_executedQuerieStopwatch = new Stopwatch();
            m_executedQuerieStopwatch.Start();
        }

        /// <summary>
        /// Used to stop the stopwatch and save the query parameters to an xml file.
        /// </summary>
        /// <param name="result">The received result from an executed query to be saved in an xml</param>
        private void ExecutedQueriesAfterExecute(string result)
        {
            // Used as the logged duration when no running stopwatch exists, for example when
            // execution began with logging off.
            var executionTime = "00:00:00.000";
            if (m_executedQuerieStopwatch != null)
            {
                if (m_executedQuerieStopwatch.IsRunning)
                {
                    m_executedQuerieStopwatch.Stop();
                    // TimeSpan's default format writes hours, minutes, seconds and fraction, such
                    // as 00:00:01.2345678.
                    executionTime = m_executedQuerieStopwatch.Elapsed.ToString();
                }
            }
            // The logged text matches what ran: the selection if there is one, otherwise the whole
            // query.
            var queryText = GetSelectedCode();
            if (string.IsNullOrEmpty(queryText))
            {
                queryText = GetActiveQueryAllCode();
            }
            var activeQuery = GetActiveQuery().Item2;
            // Trusted connections are logged under the session display name, others under the
            // login.
            var dbItem = new ExecutedQuery(activeQuery.ServerName, activeQuery.ConnectionString,
              activeQuery.TrustedConnection ? activeQuery.CurrentSession.DisplayName : activeQuery.Login
              , DateTime.Now, executionTime, result,
              activeQuery.DatabaseName, queryText);

            // Counts lines by '\n', so "a\nb" is 2 lines; only queries within the configured
            // maximum are logged.
            var totalQueryLines = queryText.Split('\n').Length;
            if (dbItem != null)
            {
                if (totalQueryLines <= CompleteOptions.Instance.ExecutedQueriesMaxLines)
                {
                    var dtfi = new DateTimeFormatInfo();
                    dtfi.ShortDatePattern = "MM-dd-yyyy";
                    // Logs are grouped in one folder per day, named in month-day-year form under
                    // the configured log folder.
                    var logDate = DateTime.Now.ToString("d", dtfi);
                    XmlHelperComplete.SerializeExecutedQueries<ExecutedQuery>(dbItem, CompleteOptions.Instance.ExecutedQueriesLogFolder + "\\" + logDate + "\\" + FileHelper.ExecutedQueriesFileName);
                }
            }
            else
            {
                CompleteLogger.Instance.Warning("Error in QueryExectuion. ScriptExecResult case not covered: {0}", result);
            }

            // Execution may have changed the connection's database, so the active tab's color is
            // applied again.
            UpdateSingleTabColoring();
        }

        /// <summary>
        /// Used to get a message string from an executed query.
        /// </summary>
        /// <param name="result">The received result from the executed query</param>
        /// <returns>A string with the necessary results for the saving in xml</returns>
        private static string ExecutedQueriesResultMessage(ExecutionResult result)
        {
            // Maps the host's result to the text stored in history; any unlisted value gives an
            // empty string.
            switch(result)
            {
                case ExecutionResult.Success:
                    return "Successful";
                case ExecutionResult.Failure:
                    return "Failed";
                case ExecutionResult.Halted:
                    return "Completed with errors";
                case ExecutionResult.Cancel:
                    return "Canceled";
                case ExecutionResult.Timeout:
                    return "Timeouted";
                default:
                    return string.Empty;
            }
        }
        #endregion
        #region CRUD

        /// <summary>
        /// Generates static CRUD Procedures based on the parameters given for the table or database.
        /// </summary>
        /// <param name="connectionString">A connection string with server data for the table or database</param>
        /// <param name="tableName">The table on which to get the data to create procedures on</param>
        /// <param name="isDatabase">A boolean that is used to generate procedures if the parameter given is a database and not a table</param>
        /// <returns>Static procedure script</returns>
        public string GenerateCrudProcedures(string connectionString, string tableName, bool isDatabase)
        {
            // Errors are logged and shown, and an empty script is returned instead of an
            // exception.
            try
            {
                return m_crudGenerator.GenerateCRUD(connectionString, tableName, isDatabase);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error generating CRUD procedures");
                return string.Empty;
            }
        }

        #endregion
        #region Go To Object

        /// <summary>
        /// Used to get necessary information before navigating to the requested object
        /// </summary>
        public void GoToObject()
        {
            // Declared outside the first try so the second part can still use whatever the first
            // part collected.
            Session activeSession = null;
            Scripting scripter = null;
            List<SqlObject> scriptingSqlObject = null;
            List<SqlSubObject> scriptingSqlSubObject = null;

            try
            {
                //Get the selected DB
                var activeNode = GetActiveNode();
                // Works only with a node selected in the object explorer.
                if (activeNode == null)
                    return;

                //Update the database with the selected node from ObjectExplorer
                activeSession = activeNode.Session;
                if (activeSession == null) return;
                // The selected node is treated as a database: its name becomes the session's
                // database before objects are requested.
                activeSession.DatabaseName = activeNode.ObjectName;

                //Get the scripting and metadata information from Autocomplete
                scriptingSqlObject = new List<SqlObject>();
                scriptingSqlSubObject = new List<SqlSubObject>();
                // The wait cursor covers the engine call and the previous cursor is restored
                // afterwards.
                var currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                m_autocomplete.GetScriptingObjectFromEngine(ref scriptingSqlObject, ref scriptingSqlSubObject, activeSession.CurrentSession, ref scripter);
                Cursor.Current = currentCursor;
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error obtaining database objects");
            }

            try
            {
                //Check if GoToObject form is created and swtich the datasource to the one matching to new scripting schema
                var goToForm = GoToObjectForm.GetForm(activeSession.DatabaseName, SqlObjectWrapper.MergeSqlAndSqlSubObjects(scriptingSqlObject, scriptingSqlSubObject));

                //If a result set is choosen 
                goToForm.ObjectChoosen += selObj =>
                {
                    //If the scripter was loaded corectly support Go To Object option and enable selected SqlObject
                    if (scripter != null)
                    {
                        //Prepare the scripting engine if we are issuing go to object command for columns or tables for the first time and therefore - refresh the metadata cache.
                        if (selObj.SqlObject is Sql2016Table || selObj.SqlObject is SqlColumn)
                        {
                            // Tables and columns need full metadata; it is reloaded the first time
                            // a given scripter is used for one of them and then remembered in
                            // scriptCahce.
                            if (!scriptCahce.ContainsKey(scripter))
                            {
                                scripter.ReloadObjectsMetadata(SqlObjClass.All);
                                scriptCahce.Add(scripter, true); 
                            }
                        }

                        //SqlObject it's "bigger" entity in SSMS (Server node per version; Database node; table, view; columns)
                        var selSqlObject = selObj.SqlObject as SqlObject;
                        if (selSqlObject != null)
                        {
                            
                            try
                            {
                                //Force trigger metadata reload
                                if (selSqlObject is SqlTrigger)
                                {
                                    scripter.ReloadObjectScript(selSqlObject);
                                }

                                Cursor.Current = Cursors.WaitCursor;
                                // Selecting the node in the object explorer is the navigation
                                // itself.
                                SetActiveNode(new SqlNode(selSqlObject, activeSession, scripter));

                                Cursor.Current = Cursors.Default;
                                Telemetry.Instance.FeatureClick("Go to Object", "Go to object", new Dictionary<string, string>() { { "type", selSqlObject.ObjectClassName } });
                            }
                            catch (Exception ex)
                            {
                                CompleteLogger.Instance.Exception(ex);
                                MetroMessage.Warning(MainWindow, "Error navigating to node");

                            }
                        } 
                        else //Same logic / implementation as above but for SqlSubObject which is lower level object and keeps items like columns
                        {
                            var selSqlSubObject = selObj.SqlObject as SqlSubObject;
                            if (selSqlSubObject != null)
                            {
                                try
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    SetActiveNode(new SqlNode(selSqlSubObject, activeSession, scripter));
                                    Cursor.Current = Cursors.Default;
                                    Telemetry.Instance.FeatureClick("Go to Object", "Go to object", new Dictionary<string, string>() { { "type", selSqlSubObject.ObjectClassName } });
                                }
                                catch (Exception ex)
                                {
                                    CompleteLogger.Instance.Exception(ex);
                                    MetroMessage.Warning(MainWindow, "Error navigating to node");
                                }
                            }
                        }
                    }
                };

                // A hidden form is shown owned by the main window; a visible one switches its data
                // to the new database and takes focus.
                if (!goToForm.Visible)
                { 
                    goToForm.Show(MainWindow);
                }
                else //for case form is already created and it's datasource should be change to searched database
                {
                    goToForm.ChangeDataSource(activeSession.DatabaseName, SqlObjectWrapper.MergeSqlAndSqlSubObjects(scriptingSqlObject, scriptingSqlSubObject));
                    goToForm.Focus();
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error navigating to object");
            }
        }

        /// <summary>
        /// Selects the Sql object found at the keyboard position of the active query.
        /// </summary>
        private void NavigateToNode()
        {
            // Opens in the object explorer the database object under the keyboard cursor.
            Scripting scripter = null;
            var sqlNode = new SqlNode();

            var session = GetActiveQuery().Item2;
            var keyboardPosition = GetKeyboardPosition();

            // Fills scripter with the scripting object for the active session; the reload checks
            // below use it as their cache key.
            m_autocomplete.GetScriptingObjectFromEngine(session.CurrentSession, ref scripter);
            string schema = string.Empty;
            // The helper resolves the identifier at the cursor; null means no known object, which
            // shows a warning.
            var sqlObject = m_autocompleteHelper.GetSqlObjectFromLocation(keyboardPosition, ref schema);
            if (sqlObject == null)
            {

                MetroMessage.Warning(MainWindow, GuiStrings.WARNING_WRONG_TYPE_OF_OBJECT_OR_DOESNT_EXISTS);
                return;
            }

            var sqlObj = sqlObject as SqlObject;
            if (sqlObj != null)
            {
                // Table metadata is reloaded once per scripter, and only when the table is not
                // already in its table list.
                if (sqlObj is Sql2016Table)
                {
                    //Reload metadata only once - on first blink command; because no system objects in table collection 
                    if (!scriptCahce.ContainsKey(scripter) && !(scripter.Tables.Contains(sqlObj.Key)))
                    {
                        scripter.ReloadObjectsMetadata(SqlObjClass.All);
                        scriptCahce.Add(scripter, true); 
                    }
                }
                sqlNode = new SqlNode(sqlObj, session, scripter);
            }

            var sqlSubObj = sqlObject as SqlSubObject;
            if (sqlSubObj != null)
            {
                // Columns always need the full reload the first time a scripter is used.
                if (sqlSubObj is SqlColumn)
                {
                    if (!scriptCahce.ContainsKey(scripter))
                    {
                        scripter.ReloadObjectsMetadata(SqlObjClass.All);
                        scriptCahce.Add(scripter, true);
                    }

                }
                sqlNode = new SqlNode(sqlSubObj, session, scripter);
            }

            // A database description becomes a node of type "Database" on the active session.
            if (sqlObject is DbDescription)
            {
                sqlNode.Type = "Database";
                sqlNode.Session = session;
            }

            SetActiveNode(sqlNode);
        }
        #endregion
        #region Options

        /// <summary>
        /// Applies the current options.
        /// </summary>
        private void Options(bool showSnippets)
        {
            // Applies settings without showing a form: saves options, re-applies the renaming
            // timer and recolors all tabs.
            SaveOptions();
            InitializeAutomaticRenaming();
            UpdateTabColoring();
        }

        /// <summary>
        /// Shows the options, optionally with the Snippets tab selected.
        /// </summary>
        private void Options2(bool showSnippets)
        {
          
            //This flags are checked before we set appropriate values (setting is from saved file-options page).
            var isTabNavigationActiveBeforeSettings = CompleteOptions.Instance.EnableTabNavigation;

            // The form is disposed before the options are saved, so all its edits are finished by
            // then.
            using (var optionsForm = new OptionsForm(m_autocomplete))
            {
                optionsForm.SetShortcuts = SetShortcuts;
                optionsForm.IsShortcutAvilable = IsShortcutAvilable;
                var sessions = GetActiveSessions();
                if (sessions != null)
                {
                    foreach (var session in sessions)
                    {
                        // Only supported servers contribute their database lists to the form.
                        if (MvoCheck.Instance.IsSeverSupported(session.CurrentSession, false))
                        {
                            optionsForm.AddDatabases(session.ServerName,
                                SqlHelper.GetDatabasesFromServer(session.CurrentSession), false);
                        }
                    }
                }

                optionsForm.ShowOptions(m_autocomplete, this, null, showSnippets);
            }

            // Saved before the tab navigation update, because that update reads the freshly saved
            // options.
            SaveOptions();

            //This method should be called after SaveOption() methods is called because it is actualizing CompleteOptions.Instance (lastOptions file).
            UpdateTabNavigation(isTabNavigationActiveBeforeSettings);

            // Renaming and tab colors are re-applied because the form may have changed either
            // option.
            InitializeAutomaticRenaming();
            UpdateTabColoring();
        }

        /// <summary>
        /// Saves the last options.
        /// </summary>
        private void SaveOptions()
        {
            // Pulls the engine's current settings into the options singleton, then persists them;
            // the order matters, or the stored file would miss changes made in the engine.
            try
            {
                CompleteOptions.Instance.LoadFromComplete(m_autocomplete);
                CompleteOptions.Instance.SaveLastOptions();
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }


        #endregion

        #region Commands

        public void About()
        {
            try
            {
                AddinWrapper.About(MainWindow);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening About form");
            }
        }

        /// <summary>
        /// Has no try, so exceptions reach the caller.
        /// </summary>
        public void Activate()
        {
            AddinWrapper.Activate(MainWindow);
        }

        /// <summary>
        /// Errors from building the script are logged and shown as a single warning.
        /// </summary>
        public void AlterObjectScripting()
        {
            try
            {
                CreateAlterScriptForObject();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error getting alter script");
            }
        }

        /// <summary>
        /// Opens the ALTER script of the user procedure or function at the keyboard position in a new query window.
        /// </summary>
        private void CreateAlterScriptForObject()
        {
            // Opens an ALTER script for the user procedure or function at the cursor in a new
            // query window.
            Scripting scripter = null;
            var session = GetActiveQuery().Item2;
            m_autocomplete.GetScriptingObjectFromEngine(session.CurrentSession, ref scripter);
            string schema = string.Empty;
            var sqlObject = m_autocompleteHelper.GetSqlObjectFromLocation(GetKeyboardPosition(), ref schema);
            if (sqlObject == null)
            {
                MetroMessage.Warning(MainWindow, GuiStrings.ALTER_OBJECT_WRONG_TYPE_OF_OBJECT);
                return;
            }

            var module = sqlObject as SqlCommentedObject;
            // Only procedures and functions are accepted; other objects, and objects not of the
            // commented type, get a warning.
            if (!(module is SqlProcedure) && !(module is SqlFunction))
            {
                MetroMessage.Warning(MainWindow, GuiStrings.ALTER_OBJECT_SCRIPTING_WRONG_TYPE);
                return;
            }

            // System objects cannot be altered, and the warning names the kind of object.
            if (module.IsSystemObject)
            {
                MetroMessage.Warning(MainWindow, module is SqlFunction ? GuiStrings.ALTER_OBJECT_NOT_USER_DEFINED_FUNCTION : GuiStrings.ALTER_OBJECT_NOT_USER_DEFINED_PROCEDURE);
                return;
            }

            string script;
            // The object writes its CREATE script to memory, and the bytes are decoded with the
            // writer's own encoding.
            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                module.ScriptCreate(writer);
                writer.Flush();
                script = writer.Encoding.GetString(stream.ToArray());
            }

            // Only the first whole word CREATE, in any case, becomes ALTER: "CREATE PROCEDURE p"
            // becomes "ALTER PROCEDURE p", while "CREATED" is left alone because of the word
            // boundaries.
            script = new System.Text.RegularExpressions.Regex(@"\bCREATE\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Replace(script, "ALTER", 1);
            // The new window is titled with the object's name and uses the active query's session.
            NewQueryWindow(module.Name, script, session);
        }

        /// <summary>
        /// Shows the replacement dialog for the selected node.
        /// </summary>
        public void AssignAutoreplacement()
        {
            try
            {
                // Works only with a node selected in the object explorer; its name pre-fills the
                // replacement dialog.
                var activeNode = GetActiveNode();
                if (activeNode == null)
                    return;

                AutoReplacement.AutoReplacement.ShowReplacementDialog(MainWindow, activeNode.ObjectName);
                Telemetry.Instance.FeatureClick("Assign Autoreplacement", "Assign Autoreplacement", null);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening autoreplacements form");
            }
        }

        public void BringToTop()
        {
            // Brings forward the main window captured at construction; SearchResultsGrid calls it
            // when the search form is disposed.
            SetForegroundWindow(m_hwnd);
        }

        public void CheckForUpdates(bool isStartup)
        {
            try
            {
                AddinWrapper.CheckForUpdates(MainWindow, isStartup);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error checking for updates");
            }
        }

        public void ManageUpdates()
        {
            try
            {
                AddinWrapper.ManageUpdates(MainWindow);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error managing updates");
            }
        }

        /// <summary>
        /// Shows the code structure window
        /// </summary>
        public void CodeStructure()
        {
            try
            {
                // Errors are logged; the "no active script window" message gets a friendly notice
                // and anything else a generic warning.
                CodeStructureProvider.ExecCodeStructure();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                if (exc.Message == "No active script window is available")
                {
                    MetroMessage.Info(MainWindow, GuiStrings.NO_SCRIPT_WINDOW_MESSAGE);
                }
                else
                {
                    MetroMessage.Warning(MainWindow, "Error opening Code structure");
                }
            }
        }

        public void ContactUs()
        {
            try
            {
                AddinWrapper.ContactUs();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER);
            }
        }

        /// <summary>
        /// Copies the active results table to the clipboard in CSV format.
        /// </summary>
        public void CopyResultsAsCsv()
        {
            // Copies one table of the selected results. A null callback or an empty set returns
            // quietly, and the host tells which table is active.
            try
            {
                if (GetActiveQueryExecutionResultsSelection == null)
                    return;
                var resultSet = GetActiveQueryExecutionResultsSelection();

                if (resultSet == null || resultSet.Tables.Count < 1)
                    return;

                var tableIndex = GetActiveResultsTableIndex();
                // An index outside the table range throws, and the catch turns that into the
                // warning.
                var table = resultSet.Tables[tableIndex];
                if (table == null)
                    return;

                // CSV text goes to the clipboard as a data object.
                Clipboard.SetDataObject(ExecutionResults.GetTableAsCsv(table));
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error copying results as CSV");
            }
        }

        /// <summary>
        /// Copies the active results table to the clipboard in HTML format.
        /// </summary>
        public void CopyResultsAsHtml()
        {
            // Same pattern as CSV: the active table of the selection is converted to HTML, then
            // placed on the clipboard.
            try
            {
                if (GetActiveQueryExecutionResultsSelection == null)
                    return;
                var resultSet = GetActiveQueryExecutionResultsSelection();

                if (resultSet == null || resultSet.Tables.Count < 1)
                    return;

                var tableIndex = GetActiveResultsTableIndex();
                var table = resultSet.Tables[tableIndex];
                if (table == null)
                    return;

                ExecutionResults.CopyHtmlToClipboard(ExecutionResults.GetHtmlTable(null, table, null));
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error copying results as HTML");
            }
        }

        /// <summary>
        /// Copies the active results table to the clipboard as an IN clause.
        /// </summary>
        public void CopyResultsAsInClause()
        {
            // Same pattern; the table becomes an IN clause copied as plain text.
            try
            {
                if (GetActiveQueryExecutionResultsSelection == null)
                    return;
                var resultSet = GetActiveQueryExecutionResultsSelection();

                if (resultSet == null || resultSet.Tables.Count < 1)
                    return;

                var tableIndex = GetActiveResultsTableIndex();
                var table = resultSet.Tables[tableIndex];
                if (table == null)
                    return;

                Clipboard.SetText(ExecutionResults.GetTableAsInClause(table));
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error copying results as in clause");
            }
        }

        /// <summary>
        /// Copies the active results table to the clipboard as INSERT statements.
        /// </summary>
        public void CopyResultsAsInsertIntoStatement()
        {
            // Same pattern; each row becomes an INSERT statement copied as plain text.
            try
            {
                if (GetActiveQueryExecutionResultsSelection == null)
                    return;
                var resultSet = GetActiveQueryExecutionResultsSelection();

                if (resultSet == null || resultSet.Tables.Count < 1)
                    return;

                var tableIndex = GetActiveResultsTableIndex();
                var table = resultSet.Tables[tableIndex];
                if (table == null)
                    return;

                Clipboard.SetText(ExecutionResults.GetTableAsInsertStatement(table));
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error copying results as insert into statement");
            }
        }

        /// <summary>
        /// Copies the active results table to the clipboard in XML format.
        /// </summary>
        public void CopyResultsAsXml()
        {
            // Same pattern; the table becomes grid XML placed as a data object.
            try
            {
                if (GetActiveQueryExecutionResultsSelection == null)
                    return;
                var resultSet = GetActiveQueryExecutionResultsSelection();

                if (resultSet == null || resultSet.Tables.Count < 1)
                    return;

                var tableIndex = GetActiveResultsTableIndex();
                var table = resultSet.Tables[tableIndex];
                if (table == null)
                    return;

                Clipboard.SetDataObject(ExecutionResults.GetGridXml(table));
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error copying results as XML");
            }
        }

        /// <summary>
        /// Builds a new CurrentSession from the active query's session info, or returns null when
        /// that query has no session.
        /// </summary>
        public CurrentSession GetActiveQuerySession()
        {
            var activeQuery = GetActiveQuery().Item2;
            var info = activeQuery?.CurrentSession;
            // The authentication method is cast to the System.Data.SqlClient enum that
            // CurrentSession expects.
            return info == null ? null : new CurrentSession(info.ServerName, info.DatabaseName, info.TrustedConnection, info.Login, info.Password, (System.Data.SqlClient.SqlAuthenticationMethod)info.AuthenticationMethod);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Releases helper and engine, then the shared change trackers, and suppresses
            // finalization even if a step threw.
            try
            {
                if (m_autocompleteHelper != null)
                    m_autocompleteHelper.Dispose();

                if (m_autocomplete != null)
                    m_autocomplete.Dispose();

                ChangesTrackersTabs.Instance.Dispose();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Enables or disables the auto-complete feature.
        /// </summary>
        public void EnableDisableAutocomplete()
        {
            // Toggles by the saved flag: enabled turns autocomplete off with options saved,
            // disabled turns it on.
            try
            {
                if (CompleteOptions.Instance.IsEnableComplete)
                {
                    DeactivateAutocomplete(false);
                }
                else
                {
                    ActivateAutocomplete();
                }
            }
            catch (Exception exc)
            {
                if (CompleteOptions.Instance.IsEnableReplacement)
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error deactivating Auto-complete");
                }
                else
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error activating Auto-complete");
                }
            }
        }

        /// <summary>
        /// Enables or disables the auto-replace feature.
        /// </summary>
        public void EnableDisableAutoreplacement()
        {
            // Toggles autoreplace by the saved flag in the same way.
            try
            {
                if (CompleteOptions.Instance.IsEnableReplacement)
                {
                    DeactivateAutoreplace(false);
                }
                else
                {
                    ActivateAutoreplace();
                }
            }
            catch (Exception exc)
            {
                if (CompleteOptions.Instance.IsEnableReplacement)
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error deactivating Auto-replace");
                }
                else
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error activating Auto-replace");
                }
            }
        }

        /// <summary>
        /// Gets the bounds of the statement at the keyboard position.
        /// </summary>
        public Tuple<Location, Location> ExecuteCurrentStatement()
        {
            // Returns the start and end locations of the statement at the keyboard cursor; nothing
            // is executed here.
            return m_autocompleteHelper.GetCurrentStatement(GetKeyboardPosition());
        }

        /// <summary>
        /// Shows or closes the query history window.
        /// </summary>
        public void ExecutedQueries()
        {
            // Toggles the history form: shows it with its callbacks when it is not activated,
            // closes it otherwise.
            try
            {
                var queriesForm = ExecutedQueriesForm.GetForm();
                if (!queriesForm.IsActivated)
                {
                    queriesForm.Show(MainWindow);
                    queriesForm.NewQueryWindow = NewQueryWindow;
                    queriesForm.QueryWindowExcist = QueryWindowExist;
                    Telemetry.Instance.FeatureClick("Query history", "Query history", null);
                }
                else
                {
                    queriesForm.Close();
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Query history form");
            }
        }

        /// <summary>
        /// Exports the results to an Excel file chosen by the user.
        /// </summary>
        /// <param name="all">if set to <c>true</c> all results are exported, otherwise only the selection.</param>
        public void ExportResultsToExcel(bool all)
        {
            // Saves results to a user-chosen xlsx file: all result sets or only the selection.
            // Empty results and a cancelled dialog end without saving.
            try
            {
                if (all)
                {
                    if (GetActiveQueryExecutionResults == null)
                        return;
                    var resultSet = GetActiveQueryExecutionResults();

                    if (resultSet == null || resultSet.Tables.Count < 1)
                        return;

                    var dlg = ExcelHelper.GetSaveDialog();
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ExcelHelper.SaveFile(dlg.FileName, resultSet);
                        MetroMessage.Info(MainWindow, "File saved successfully");
                    }
                }
                else
                {
                    if (GetActiveQueryExecutionResultsSelection == null)
                        return;
                    var resultSet = GetActiveQueryExecutionResultsSelection();

                    if (resultSet == null || resultSet.Tables.Count < 1)
                        return;

                    var dlg = ExcelHelper.GetSaveDialog();
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ExcelHelper.SaveFile(dlg.FileName, resultSet);
                        MetroMessage.Info(MainWindow, "File saved successfully");
                    }
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error exporting results to Excel");
            }
        }

        public void Help()
        {
            try
            {
                AddinWrapper.Help();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER);
            }
        }

        /// <summary>
        /// Shows the snippet hints.
        /// </summary>
        public void InsertSnippet()
        {
            // Shows snippet hints, first offering to enable autocomplete when it is off; answering
            // No does nothing.
            try
            {
                if (CompleteOptions.Instance.IsEnableComplete)
                {
                    m_autocompleteHelper.ShowSnippetHints();
                }
                else if (DialogResult.Yes == MetroMessage.Question(MainWindow, GuiStrings.ENABLE_AUTO_COMPLETE, MessageBoxButtons.YesNo))
                {
                    ActivateAutocomplete();
                    m_autocompleteHelper.ShowSnippetHints();
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error inserting snippet");
            }
        }

        /// <summary>
        /// Shows the form for managing the auto replacements.
        /// </summary>
        public void ManageAutoReplacements()
        {
            // The form is modal, so telemetry is recorded only after it closes.
            try
            {
                var replaceForm = new AutoReplaceForm();
                replaceForm.ShowDialog();
                Telemetry.Instance.FeatureClick("Auto replacement", "Auto replacement", null);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Manage autoreplacements form");
            }
        }

        public void ManageSnippets()
        {
            try
            {
                // Opens the options form with the Snippets tab selected.
                Options2(true);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Options form");
            }
        }

        /// <summary>
        /// Navigates to the database object at the keyboard position.
        /// </summary>
        public void NavigateToObject()
        {
            // Same opt-in pattern as InsertSnippet, but with an OK/Cancel question.
            try
            {
                if (CompleteOptions.Instance.IsEnableComplete)
                {
                    NavigateToNode();
                }
                else if (DialogResult.OK == MetroMessage.Question(MainWindow, GuiStrings.ENABLE_AUTO_COMPLETE, MessageBoxButtons.OKCancel))
                {
                    ActivateAutocomplete();
                    NavigateToNode();
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error navigating to node");
            }
        }

        public void NewSnippet()
        {
            try
            {
                CreateSnippet();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error creating snippet");
            }
        }

        /// <summary>
        /// Processes what is needed once the host is fully loaded.
        /// </summary>
        public void OnStartUpCompleted()
        {
            // Finishes startup once the host has loaded. Tabs from the previous session are
            // restored by the saved options and the crash flag, default alerts are added on first
            // install, and the crash flag is cleared and saved.
            if (CompleteOptions.Instance.EnableTabNavigation)
            {
                LoadAllTabsFromXmlToAList();
                if (AllStoredTabInfo != null)
                {
                    // The crash flag comes from the saved options; together with
                    // RecoverPreviousSession it selects session recovery over the workspace rules.
                    ProcessTabsFromPreviousSessionsOnStartup(m_autocomplete.Options.IsCrashed, CompleteOptions.Instance.RecoverPreviousSession, CompleteOptions.Instance.RestorePredefinedTabs, CompleteOptions.Instance.RestoreLastSession);
                }
            }

            //Add default alerts on first install
            new ExecutionAlerts { AutoComplete = m_autocomplete }.AddDefaultAlertOnFirstInstall();

            // Cleared only after restoration, so a crash before this point leaves it set for the
            // next start; SetCrashingOptions sets it again.
            m_autocomplete.Options.IsCrashed = false;
            SaveOptions();
        }

        /// <summary>
        /// Saves the results to a temporary Excel file and opens it.
        /// </summary>
        /// <param name="all">if set to <c>true</c> all results are opened, otherwise only the selection.</param>
        public void OpenResultsInExcel(bool all)
        {
            // Writes results to a new xlsx file in the temp folder and opens it with the system's
            // handler for that file type.
            try
            {
                if (all)
                {
                    if (GetActiveQueryExecutionResults == null)
                        return;
                    var resultSet = GetActiveQueryExecutionResults();

                    if (resultSet == null || resultSet.Tables.Count < 1)
                        return;

                    // String values are prepared before saving so the helper's handling of zeros
                    // is applied to the spreadsheet.
                    ExcelHelper.GetZerosOfStringToExcel(resultSet);
                    // The file name carries the time down to milliseconds, so repeated exports
                    // create separate files.
                    var tempPath = Path.GetTempPath() + "Exported_data_" + DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss-fff") + ".xlsx";
                    ExcelHelper.SaveFile(tempPath, resultSet);
                    Process.Start(tempPath);
                }
                else
                {
                    if (GetActiveQueryExecutionResultsSelection == null)
                        return;
                    var resultSet = GetActiveQueryExecutionResultsSelection();

                    if (resultSet == null || resultSet.Tables.Count < 1)
                        return;

                    ExcelHelper.GetZerosOfStringToExcel(resultSet);
                    var tempPath = Path.GetTempPath() + "Exported_data_" + DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss-fff") + ".xlsx";
                    ExcelHelper.SaveFile(tempPath, resultSet);
                    Process.Start(tempPath);
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                // ArgumentException is reported as the cell character limit and
                // OutOfMemoryException as the export memory message; any other failure shows "No
                // data to export".
                if (exc is ArgumentException)
                {
                    MetroMessage.Info(MainWindow, GuiStrings.EXPORT_TO_EXCEL_CELL_CHARACTERS_LIMIT);
                }
                else if (exc is OutOfMemoryException)
                {
                    MetroMessage.Info(MainWindow, GuiStrings.CLOSEDXML_OUTOFMEMORYEXCEPTION_MESSAGE);
                }
                else
                {
                    MetroMessage.Info(MainWindow, "No data to export");
                }
            }
        }

        /// <summary>
        /// Applies settings without a form; see Options(bool).
        /// </summary>
        public void Options()
        {
            try
            {
                Options(false);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Options form");
            }
        }

        /// <summary>
        /// Opens the options form with its default tab.
        /// </summary>
        public void Options2()
        {
            try
            {
                Options2(false);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Options2 form");
            }
        }

        public void ProductPage()
        {
            try
            {
                AddinWrapper.ProductPage();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER);
            }
        }

        /// <summary>
        /// Reloads the cache of all loaded databases.
        /// </summary>
        public void RefreshCache()
        {
            // Resets and reloads the cache of each loaded database while autocomplete is enabled;
            // the count minus one is passed to every LoadCache call.
            try
            {
                if (CompleteOptions.Instance.IsEnableComplete)
                {
                    var loadedDatabases = m_autocomplete.GetLoadedDatabases();

                    if (loadedDatabases.Count > 0)
                    {
                        foreach (var dbInfo in loadedDatabases)
                        {
                            m_autocomplete.ResetCache(dbInfo.ServerName, dbInfo.DatabaseName);
                            m_autocomplete.LoadCache(dbInfo.ServerName, dbInfo.DatabaseName, loadedDatabases.Count - 1);
                        }
                    }

                    //Wait for the progress splash screen to close
                    while (!ProgressSplashScreen.ClosedSplash)
                    {
                    }
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error refreshing cache");
            }
        }

        /// <summary>
        /// Applies the theme with the given name to the Code structure window.
        /// </summary>
        /// <param name="name">Theme name</param>
        public void RefreshCodeStructureTheme(string name)
        {
            // Failures show a warning and are not logged.
            try
            {
                CodeStructureProvider.RefreshCodeStructureTheme(name);
            }
            catch
            {
                MetroMessage.Warning(MainWindow, "Error applying theme to Code structure window");
            }
        }

        /// <summary>
        /// Restores the tabs marked as workspace tabs.
        /// </summary>
        public void RestoreWorkspace()
        {
            // An informational message appears when no workspace tab could be reopened.
            if (!ProcessRestoringWorkspace())
            {
                MetroMessage.Info(MainWindow, GuiStrings.RESTORE_WORKSPACE_INFO);
            }
        }

        /// <summary>
        /// Shows or closes the search results grid window.
        /// </summary>
        public void SearchResultsGrid()
        {
            try
            {
                // A negative table index means there are no results to search, and a notice is
                // shown instead.
                if (GetActiveResultsTableIndex() >= 0)
                {
                    var searchForm = SearchGridForm.GetForm(HighlightResultCell, GetCurrentDataHandle, GetResults, ClearHighlighting, GetSelectedCells,
                        GetStartLocation, GetActiveResultsTableIndex);
                    // When the search form is disposed, the main window is brought to the front
                    // again.
                    searchForm.Disposed += (s, e) =>
                    {
                        BringToTop();
                    };
                    // Toggles: hidden shows it owned by the main window, visible closes it.
                    if (!searchForm.Visible)
                    {
                        searchForm.Show(MainWindow);
                    }
                    else
                    {
                        searchForm.Close();
                    }
                }
                else
                {
                    MetroMessage.Info(MainWindow, GuiStrings.SEARCH_RESULTS_NO_RESULTS);
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Search results form");
            }
        }

        public void SendLogs()
        {
            // Collects log files, with the main window as owner.
            LogFilesCollector.PackLogFiles(MainWindow, null);
        }

        public void SetCrashingOptions()
        {
            // Marks the session as crashed and saves at once; OnStartUpCompleted reads the flag on
            // the next start and clears it.
            m_autocomplete.Options.IsCrashed = true;
            SaveOptions();
        }

        public void SupportCenter()
        {
            try
            {
                AddinWrapper.SupportCenter();
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, GuiStrings.ERROR_OPENING_WEB_BROWSER);
            }
        }

        public void ShowRenewalForm()
        {
            try
            {
                AddinWrapper.ShowRenewalForm(MainWindow);
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Shows the tab navigation window
        /// </summary>
        public void TabNavigation(bool VS2019 = false)
        {
            // Shows tab navigation, first offering to enable it when it is off. Enabling saves the
            // option and starts the periodic save and watcher before the window opens.
            try
            {
                if (CompleteOptions.Instance.EnableTabNavigation)
                {
                    ShowTabNavWindow(VS2019);
                    Telemetry.Instance.FeatureClick("Tab Navigation", "Tab Navigation", null);
                }
                else if (DialogResult.Yes == MetroMessage.Question(MainWindow, GuiStrings.ENABLE_TAB_NAVIGATION, MessageBoxButtons.YesNo))
                {
                    CompleteOptions.Instance.EnableTabNavigation = true;
                    CompleteOptions.Instance.SaveLastOptions();
                    ActivateTabNavigation();
                    ShowTabNavWindow(VS2019);
                    Telemetry.Instance.FeatureClick("Tab Navigation", "Tab Navigation", null);
                }
            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Exception(exc);
                MetroMessage.Warning(MainWindow, "Error opening Tab navigation");
            }
        }

        /// <summary>
        /// Toggles the test mode for the active query window.
        /// </summary>
        public void TestMode()
        {
            // Toggles test mode for the active window and applies the matching status bar color.
            try
            {
                var activeQuery = GetActiveQuery();
                if (activeQuery == null)
                    return;

                var testModeIsOn = GetWindowTestModeStatus(activeQuery.Item1);
                var testModeOffColorExists = m_testModeOffColor.ContainsKey(activeQuery.Item1);

                //Save the status bar color before the test mode is turned on
                if (!testModeIsOn && !testModeOffColorExists)
                {
                    var color = GetStatusBarColor();
                    m_testModeOffColor.Add(activeQuery.Item1, color);
                }

                testModeIsOn = GetWindowTestModeStatus(activeQuery.Item1);
                // The flag changes only if the window has an entry from QueryOpenHandler;
                // otherwise it stays false and test mode does not turn on.
                SetWindowTestModeStatus(activeQuery.Item1, !testModeIsOn);
                // The global flag takes this window's new state, and the execute handlers read it.
                TestModeOn = GetWindowTestModeStatus(activeQuery.Item1);
                SetTestStatusBarColor(activeQuery.Item1);

                Telemetry.Instance.FeatureClick("Test mode", "Test mode", null);
            }
            catch (Exception exc)
            {
                if (TestModeOn)
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error deactivating Test mode");
                }
                else
                {
                    CompleteLogger.Instance.Exception(exc);
                    MetroMessage.Warning(MainWindow, "Error activating Test mode");
                }
            }
        }

        /// <summary>
        /// Gets the text from the clipboard.
        /// </summary>
        public string GetTextFromClipboard()
        {
            // Clipboard access needs a single-threaded apartment thread, so a dedicated STA thread
            // reads the text and Join blocks until it finishes.
            var res = "";
            var staThread = new Thread(() =>
            {
                var clipboardText = Clipboard.GetText();
                res = clipboardText;
            });
            staThread.SetApartmentState(ApartmentState.STA);
            staThread.Start();
            staThread.Join();

            return res;
        }

        private void CreateSnippet()
        {
            // Creates a snippet from the selected code in the engine's snippet store.
            var snippets = new Snippets();
            var selectedCode = GetSelectedCode();
            snippets.AddSnippet(m_autocomplete, selectedCode);
        }

        #endregion

        #region "Tab Coring"

        /// <summary>
        /// Updates the tab coring.
        /// </summary>
        private void UpdateTabColoring()
        {
            // Recolors every open query window: the active one with bold text, the others normal.
            var queries = GetQueries();
            if (queries != null)
            {
                foreach (var query in queries)
                {
                    if (IsActiveQueryWindow(query.Item1))
                        SetTabColoring(query.Item1, query.Item2, FontWeights.Bold);
                    else
                        SetTabColoring(query.Item1, query.Item2, FontWeights.Normal);
                }
            }
        }

        private void UpdateSingleTabColoring()
        {
            // Recolors only the active window, in bold.
            var tabItem = GetActiveQuery();
            SetTabColoring(tabItem.Item1, tabItem.Item2, FontWeights.Bold);
        }

        /// <summary>
        /// Picks a color for the window from the global rules. An exact server and database match
        /// wins and stops the search. A rule for the same server with "&lt;All databases&gt;" is
        /// the fallback, and the last such rule found wins. With no match the colors are left as
        /// they are.
        /// </summary>
        private void SetTabColoring(object window, Session session, FontWeight font)
        {
            if (MvoCheck.Instance.IsSeverSupported(session.CurrentSession, false))
            {
                var color = Color.Khaki;
                var smpColor = Color.Khaki;
                var foundServerAndDB = false;
                var foundServerAndSMP = false;
                foreach (var colorings in CompleteOptions.Instance.GlobalTabColorings)
                {
                    // Server and database names are compared case-insensitively: a session on
                    // "srv1/Sales" matches a rule for "SRV1/sales".
                    if (string.Equals(session.ServerName, colorings.ServerName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (string.Equals(session.DatabaseName, colorings.DatabaseName, StringComparison.OrdinalIgnoreCase))
                        {
                            color = Color.FromArgb(colorings.Color);
                            foundServerAndDB = true;
                            break;
                        }
                        if (string.Equals(colorings.DatabaseName, "<All databases>", StringComparison.OrdinalIgnoreCase))
                        {
                            smpColor = Color.FromArgb(colorings.Color);
                            foundServerAndSMP = true;
                        }
                    }
                }

                if (foundServerAndDB)
                    SetTabColorInternal(window, color, font);
                else if (foundServerAndSMP)
                    SetTabColorInternal(window, smpColor, font);
            }
        }

        private void SetTabColorInternal(object window, Color color, FontWeight font)
        {
            // Applies the color after a one-shot 500 ms WinForms timer. The tick runs on the UI
            // thread, sets status bar and tab colors, and stops and disposes the timer.
            var timer = new System.Windows.Forms.Timer();
            timer.Interval = 500;
            timer.Tick += (s, e) =>
            {
                SetStatusBarColor(color);
                SetTabColor(window, color, font);
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();
        }

        #endregion

        /// <summary>
        /// Starts tracking a newly opened window and returns whether it was already tracked; with
        /// tab navigation disabled it always returns false.
        /// </summary>
        public bool AddNewlyOpenedTabToTabManagers(Tuple<object, Session> tabWindow)
        {
            var isTabAlreadyAdded = false;
            if (CompleteOptions.Instance.EnableTabNavigation)
            {
                isTabAlreadyAdded = m_tabNavigationManager.ContainsKey(tabWindow.Item1);
                if (!isTabAlreadyAdded)
                {
                    m_workSpaceTab = false;
                    // The new TabInfo gets a time-based unique name, the versioned log folder and
                    // this session's ID, and is appended to the index XML before the tab contents
                    // are saved.
                    var tinfo = new TabInfo(CreateUniqueFileName(), AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder), m_currentSessionID, m_workSpaceTab);
                    m_tabNavigationManager.Add(tabWindow.Item1, tinfo);
                    UpdateXMLTabInfo(tinfo);
                    SaveNewlyCreatedTab(tabWindow);
                    //For edge cases where the query is opened and the query ID is gone
                    var thread = new Thread(UpdateTabNavigationOnNewQuery);
                    thread.Start(tabWindow.Item1);
                }
            }
            return isTabAlreadyAdded;
        }

        /// <summary>
        /// Builds the grid with all tabs, open and recently closed, and the current tab items, then
        /// wires its buttons and double-clicks to the handlers here.
        /// </summary>
        public void InitTabNavControl()
        {
            try
            {
                m_tabNavigationControl = new TabNavigationControl();
                m_tabNavigationControl.Initialize(PrepareListOfAllTabs(), TabManager.Values.ToList());
                m_tabNavigationControl.RefreshLastSavedTime(m_lastSaveTimeForTabNavigation);
                m_tabNavigationControl.RecentlyClosedTabsRowDoubleClicked += RegulateRecentlyClosedTabsReopening;
                m_tabNavigationControl.OpenedTabsRowDoubleClicked += RegulateSettingFocusOnOpenedTab;
                m_tabNavigationControl.SaveTabsToXmlButtonClicked += RegulateSerializingOpenedTabs;
                m_tabNavigationControl.SaveWorkspaceButtonClicked += RegulateSavingWorkspace;
                m_tabNavigationControl.CloseUnmodifiedTabsClicked += RegulateCloseUnmodifiedTabs;

                m_tabNavigationControl.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// After the host saves a query, the stored caption and full name follow the new file and
        /// are rewritten to the tab's XML.
        /// </summary>
        public void RegulateDocumentSaved(object query)
        {
            TabManager.TryGetValue(query, out var tabItem);
            if (tabItem != null)
            {
                tabItem.Caption = GetQueryCaption(query);
                tabItem.FullName = GetQueryFullname(query);
                XmlHelperComplete.SerializeFile(tabItem, tabItem.PathToXml);
            }
            RefreshOpenedTabs();
        }

        /// <summary>
        /// The tab's final state is written under the shared file lock before the entry is removed
        /// from TabManager.
        /// </summary>
        public void RemoveDocumentFromTabItemManager(object query)
        {
            if (!TabManager.ContainsKey(query)) return;
            TabManager.TryGetValue(query, out var tabItem);
            if (tabItem != null)
            {
                if (tabItem.PathToXml != null)
                {
                    lock (s_fileSerialization)
                    {
                        XmlHelperComplete.SerializeFile(tabItem, tabItem.PathToXml);
                    }
                }
                TabManager.TryRemove(query, out var removedTab);
            }
        }

        /// <summary>
        /// Builds the tab list, creates the control on first use, and hands the host everything
        /// needed to show it.
        /// </summary>
        public void ShowTabNavWindow(bool VS2019 = false)
        {
            try
            {
                var tabsInfo = PrepareListOfAllTabs();

                // The control is created only once; later calls reuse it, and the list built above
                // goes to the host instead.
                if (m_tabNavigationControl == null)
                {
                    if (VS2019)
                    {
                        InitTabNavControlDpiAware();
                    }
                    else
                    {
                        InitTabNavControl();
                    }
                }
                ShowTabNavigationWindow(TabManager, tabsInfo, m_tabNavigationControl);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Creates the control inside a system-aware DPI scope, which ends when the using block
        /// exits.
        /// </summary>
        private void InitTabNavControlDpiAware()
        {
            using (DpiAwareness.EnterDpiScope(DpiAwarenessContext.SystemAware))
            {
                InitTabNavControl();
            }
        }

        /// <summary>
        /// Starts the periodic save, loads stored tabs, sets the session ID and starts the folder
        /// watcher, all only when the option is on.
        /// </summary>
        internal void ActivateTabNavigation()
        {
            if (CompleteOptions.Instance.EnableTabNavigation)
            {
                //For periodic save.
                PeriodicTaskFactory.Start(SaveTabsToXmlTimer,
                    CompleteOptions.Instance.TabsStoringTimeInterval * 60000, cancelToken: m_ctsTabNav.Token);
                IsTabNavigationActivated = true;

                LoadAllTabsFromXmlToAList();

                if (AllStoredTabInfo != null && AllStoredTabInfo.Count != 0)
                {
                    // Takes the next free session ID after all stored tabs, for example 8 when the
                    // highest stored ID is 7.
                    var max = AllStoredTabInfo.Max(i => i.SessionID);
                    m_currentSessionID = max + 1;
                }
                else
                {
                    m_currentSessionID = 1;
                }

                StartTabNavigationFileWatcher();
            }
        }

        /// <summary>
        /// Starts tracking every window already open, such as when tab navigation is enabled from
        /// options.
        /// </summary>
        internal void AddActiveTabsToTabManager()
        {
            var queries = GetQueries();
            if (queries.Count == 0)
                return;
            foreach (var query in queries)
            {
                AddActiveTabToTabManagers(query);
            }
        }

        internal void DeactivateTabNavigation()
        {
            // After Cancel, m_ctsTabNav is replaced with a fresh source, so a later
            // ActivateTabNavigation passes an uncancelled token to PeriodicTaskFactory.
            m_ctsTabNav.Cancel();
            m_ctsTabNav = new CancellationTokenSource();
            // The flag is cleared and the watcher stopped after the periodic save is cancelled.
            IsTabNavigationActivated = false;
            StopTabNavigationFileWatcher();
        }

        /// <summary>
        /// Reloads the stored tab index from the versioned folder after pruning entries older than
        /// the recently-closed period. On failure the previous list is kept and the error is
        /// logged.
        /// </summary>
        internal void LoadAllTabsFromXmlToAList()
        {
            try
            {
                CompleteLogger.Instance.Info($"{nameof(LoadAllTabsFromXmlToAList)}::started");

                var filePath = AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + FileHelper.TabNavigationFileName;
                XmlHelperComplete.RemoveOlderTabsFromXml(filePath, CompleteOptions.Instance.RecentlyClosedTabsPeriod);
                AllStoredTabInfo = XmlHelperComplete.DeserializeFile<List<TabInfo>>(filePath);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(LoadAllTabsFromXmlToAList)}.", ex);
            }
        }

        /// <summary>
        /// Combines tabs open in this session with stored tabs not marked as opened, which make up
        /// the recently closed list. Returns null if an exception occurs.
        /// </summary>
        internal List<TabInfo> PrepareListOfAllTabs()
        {
            try
            {
                CompleteLogger.Instance.Info($"{nameof(PrepareListOfAllTabs)}::started");

                lock (m_prepareListOfAllTabs)
                {
                    var allTabs = m_tabNavigationManager.Values.ToList();
                    // The index file is reloaded on every call, so entries written by other
                    // sessions are included.
                    LoadAllTabsFromXmlToAList();
                    //Stored tabs may be missing, so we need a null check.
                    if (AllStoredTabInfo == null)
                        return allTabs;

                    foreach (var stored in AllStoredTabInfo)
                    {
                        // With 4 open tabs and 3 stored closed ones the result has 7 entries, open
                        // ones first.
                        if (!stored.IsOpened)
                            allTabs.Add(stored);
                    }

                    CompleteLogger.Instance.Info($"{nameof(PrepareListOfAllTabs)}::done");

                    return allTabs;
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(PrepareListOfAllTabs)}. Possible hang", ex);
            }

            return null;
        }

        /// <summary>
        /// Reopens tabs from the last session at startup. Recovery after a crash reopens every tab
        /// still marked as opened. Otherwise, when workspace restore on startup is on, it reopens
        /// workspace tabs and, if requested, opened tabs that have a close time.
        /// </summary>
        internal void ProcessTabsFromPreviousSessionsOnStartup(bool checkIfCrashed, bool restoreSession, bool restoreWorkspace, bool restoreOpenedTabs)
        {
            CompleteLogger.Instance.Info($"{nameof(ProcessTabsFromPreviousSessionsOnStartup)}::started");

            var workspaceChanged = false;

            if (restoreSession && checkIfCrashed)
            {
                CompleteLogger.Instance.Info($"{nameof(ProcessTabsFromPreviousSessionsOnStartup)}::restoring the previous session");
                foreach (var tabInfo in AllStoredTabInfo)
                {
                    if (tabInfo.IsOpened)
                    {
                        var tabItem = XmlHelperComplete.DeserializeFile<TabItem>(tabInfo.PathToXml);
                        if (tabItem == null)
                            continue;

                        // NewQueryTabNav must leave the new window active, because its full name
                        // and window object are read from the active query on the next lines.
                        NewQueryTabNav(tabItem, true);
                        // A workspace tab restored by crash recovery loses its workspace mark, so
                        // it is not opened a second time by a later workspace restore.
                        if (restoreWorkspace && tabInfo.WorkspaceTab)
                        {
                            tabInfo.WorkspaceTab = false;
                            workspaceChanged = true;
                        }
                        tabItem.FullName = GetActiveQueryFullName();
                        tabItem.PathToXml = tabInfo.PathToXml;
                        AddRestoredTabToTabManagers(GetActiveQuery().Item1, tabInfo, tabItem);
                    }
                }

                if (workspaceChanged)
                {
                    XmlHelperComplete.SerializeFile(AllStoredTabInfo, AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + FileHelper.TabNavigationFileName);
                }
            }
            else if (CompleteOptions.Instance.RestoreWorkspaceOnStartup)
            {
                CompleteLogger.Instance.Info($"{nameof(ProcessTabsFromPreviousSessionsOnStartup)}::trying to restore workspace");

                foreach (var tabInfo in AllStoredTabInfo)
                {
                    if ((restoreWorkspace && tabInfo.WorkspaceTab) || (restoreOpenedTabs && tabInfo.IsOpened))
                    {
                        CompleteLogger.Instance.Info($"{nameof(ProcessTabsFromPreviousSessionsOnStartup)}::trying to restore tab {tabInfo.UniqueTabKey}");
                        var tabItem = XmlHelperComplete.DeserializeFile<TabItem>(tabInfo.PathToXml);
                        // Tabs without a close time are skipped in this branch.
                        if (tabItem == null || tabInfo.ClosedOn == DateTime.MinValue)
                            continue;

                        CompleteLogger.Instance.Info($"{nameof(ProcessTabsFromPreviousSessionsOnStartup)}::Open a new query window for tab {tabInfo.UniqueTabKey}");
                        NewQueryTabNav(tabItem, true);
                        // A reopened tab is marked as opened again so the index no longer lists it
                        // as recently closed.
                        tabInfo.IsOpened = true;
                        workspaceChanged = true;
                        tabItem.FullName = GetActiveQueryFullName();
                        tabItem.PathToXml = tabInfo.PathToXml;
                        AddRestoredTabToTabManagers(GetActiveQuery().Item1, tabInfo, tabItem);
                    }
                }

                // The index is rewritten only when a flag changed.
                if (workspaceChanged)
                {
                    XmlHelperComplete.SerializeFile(AllStoredTabInfo, AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + FileHelper.TabNavigationFileName);
                }
            }


            // The session ID is computed again after restoration, over the same stored list.
            if (AllStoredTabInfo != null && AllStoredTabInfo.Count != 0)
            {
                var max = AllStoredTabInfo.Max(i => i.SessionID);
                m_currentSessionID = max + 1;
            }
            else
            {
                m_currentSessionID = 1;
            }
            RefreshOpenedTabs();

        }

        /// <summary>
        /// Pushes the current tab items to the grid if it exists.
        /// </summary>
        internal void RefreshOpenedTabs()
        {
            m_tabNavigationControl?.RefreshOpenedTabs(TabManager.Values.ToList());
        }

        /// <summary>
        /// Records a closed window: close time, opened flag, updated index entry, removal from the
        /// manager, grid refresh, and a new marker so other sessions refresh.
        /// </summary>
        internal void RemoveWindowFromTabNavigationManager(object window, bool isOpened = false)
        {
            try
            {
                CompleteLogger.Instance.Info($"{nameof(RemoveWindowFromTabNavigationManager)}::started");

                //Called only on query close
                lock (m_prepareListOfAllTabs)
                {
                    m_tabNavigationManager.TryGetValue(window, out var tabItemInfo);
                    if (tabItemInfo != null)
                    {
                        // The isOpened argument is stored as the flag, so a host shutdown can
                        // leave the tab marked as opened for recovery.
                        tabItemInfo.IsOpened = isOpened;
                        tabItemInfo.ClosedOn = DateTime.Now;
                        UpdateXMLTabInfo(tabItemInfo, true);
                        m_tabNavigationManager.Remove(window);
                    }

                    var allTabs = PrepareListOfAllTabs();
                    m_tabNavigationControl?.RefreshData(allTabs, TabManager.Values.ToList());
                    // The marker is recreated on every close, so each close raises a Created event
                    // for watchers in other sessions.
                    CreateRecentlyClosedTabsMarker();

                    CompleteLogger.Instance.Info($"{nameof(RemoveWindowFromTabNavigationManager)}::done");
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(RemoveWindowFromTabNavigationManager)}. Possible hang.", ex);
            }
        }

        /// <summary>
        /// Adds an already open window with a new TabInfo, records it in the index and saves its
        /// contents; windows already tracked are skipped.
        /// </summary>
        private void AddActiveTabToTabManagers(Tuple<object, Session> tabWindow)
        {
            //Check if we have it already added because of OnQueryOpen - query not saved on FileSystem
            //for that reason we need to add it before it's saved in order to have captions to right place in XML.
            if (!m_tabNavigationManager.ContainsKey(tabWindow.Item1))
            {
                var tabInfo = new TabInfo(CreateUniqueFileName(), AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder), m_currentSessionID);
                m_tabNavigationManager.Add(tabWindow.Item1, tabInfo);
                UpdateXMLTabInfo(tabInfo);
                SaveAlreadyActiveTab(tabWindow);
            }
        }

        /// <summary>
        /// A restored tab reuses its stored TabInfo and TabItem, so it keeps its key and XML path
        /// instead of getting new files.
        /// </summary>
        private void AddRestoredTabToTabManagers(object window, TabInfo restoredTabInfo, TabItem restoredTabItem)
        {
            if (!m_tabNavigationManager.ContainsKey(window))
            {
                m_tabNavigationManager.Add(window, restoredTabInfo);
                TabManager.TryAdd(window, restoredTabItem);
            }
        }

        /// <summary>
        /// Appends a per-host-version folder name. Versions containing "ssms" are matched on
        /// characters 4 to 7, others on characters 2 and 3: for another host, "15" there selects
        /// the 2017 folder. Anything unmatched goes to "Unknown host".
        /// </summary>
        private string AddVersionToPath(string folderPath)
        {
            var version = GetVersion();
            if (version.ToLower().Contains("ssms"))
            {
                if (version.Substring(4, 4) == VERSION2012)
                    return folderPath + "\\" + SSMSVERSION2012;
                if (version.Substring(4, 4) == VERSION2014)
                    return folderPath + "\\" + SSMSVERSION2014;
                if (version.Substring(4, 4) == VERSION2016)
                    return folderPath + "\\" + SSMSVERSION2016;
                if (version.Substring(4, 4) == VERSION2017)
                    return folderPath + "\\" + SSMSVERSION2017;
                if (version.Substring(4, 4) == VERSION2018)
                    return folderPath + "\\" + SSMSVERSION2018;
                if (version.Substring(4, 4) == VERSION2019)
                    return folderPath + "\\" + SSMSVERSION2019;
            }
            else
            {
                if (version.Substring(2, 2) == "10")
                    return folderPath + "\\" + MSVSVERSION2010;
                if (version.Substring(2, 2) == "11")
                    return folderPath + "\\" + MSVSVERSION2012;
                if (version.Substring(2, 2) == "12")
                    return folderPath + "\\" + MSVSVERSION2013;
                if (version.Substring(2, 2) == "14")
                    return folderPath + "\\" + MSVSVERSION2015;
                if (version.Substring(2, 2) == "15")
                    return folderPath + "\\" + MSVSVERSION2017;
                if (version.Substring(2, 2) == "16")
                    return folderPath + "\\" + MSVSVERSION2019;
            }

            return folderPath + "\\" + "Unknown host";
        }

        /// <summary>
        /// Deletes and recreates this session's marker, so the watcher in another session sees a
        /// creation each time rather than a change to an existing file.
        /// </summary>
        private void CreateRecentlyClosedTabsMarker()
        {
            DeleteRecentlyClosedTabsMarker();
            // File.Create's stream is disposed at once, leaving an empty marker file named after
            // the session ID.
            File.Create(AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + $"{m_currentSessionID}{FileHelper.TabNavigationMarkerFileFormat}").Dispose();
        }

        /// <summary>
        /// Builds a key from "SqlQuery" and the current time down to milliseconds (17 digits),
        /// which also becomes the tab's XML file name.
        /// </summary>
        private string CreateUniqueFileName()
        {
            return $"SqlQuery{DateTime.Now:yyyyMMddHHmmssfff}";
        }

        private void DeleteRecentlyClosedTabsMarker()
        {
            var markerFilePath = AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + $"{m_currentSessionID}{FileHelper.TabNavigationMarkerFileFormat}";
            if (File.Exists(markerFilePath))
            {
                File.Delete(markerFilePath);
            }
        }

        /// <summary>
        /// Saves the current workspace: every stored workspace mark is cleared, then each open
        /// window with text is marked, or every open window when blank queries may be saved.
        /// </summary>
        private void MarkTabsForWorkspace()
        {
            try
            {
                foreach (var tab in PrepareListOfAllTabs())
                {
                    if (tab.WorkspaceTab)
                    {
                        tab.WorkspaceTab = false;
                        UpdateXMLTabInfo(tab, true);
                    }
                }

                // Iterates over a copy so the manager can change during the loop without breaking
                // enumeration.
                var tabManagerCopy = new Dictionary<object, TabInfo>(m_tabNavigationManager);
                var allQueryWindowObjects = GetQueries();

                foreach (var tabItem in tabManagerCopy)
                {
                    object queryWindow = null;
                    foreach (var query in allQueryWindowObjects)
                    {
                        if (query.Item1 == tabItem.Key)
                        {
                            queryWindow = query.Item1;
                        }
                    }

                    if (queryWindow != null)
                    {
                        m_tabNavigationManager.TryGetValue(tabItem.Key, out var tabInfo);
                        if (!string.IsNullOrEmpty(GetQueryText(queryWindow)) || CompleteOptions.Instance.SaveBlankQueries)
                        {
                            if (tabInfo != null)
                            {
                                tabInfo.WorkspaceTab = true;
                                UpdateXMLTabInfo(tabInfo, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Rebuilds the full tab list and refreshes both grids and the last-saved time.
        /// </summary>
        private void OnSerializationDone()
        {
            RefreshGridsForTabNavigation(new Tabss(PrepareListOfAllTabs()));
        }

        /// <summary>
        /// Refreshes the recently closed grid when another session creates its marker file. It
        /// ignores other event kinds, other files and this session's own marker, and does nothing
        /// before the control exists.
        /// </summary>
        private void OnTabNavigationFile_Created(object source, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Created) return;
            if (m_tabNavigationControl == null) return;
            if (!e.Name.Contains(FileHelper.TabNavigationMarkerFileFormat)) return;

            //Ignore the marker created by this session
            if (e.Name.CompareTo($"{m_currentSessionID}{FileHelper.TabNavigationMarkerFileFormat}") == 0) return;
            try
            {
                CompleteLogger.Instance.Info($"{nameof(OnTabNavigationFile_Created)}::started");

                lock (m_prepareListOfAllTabs)
                {
                    var allTabs = PrepareListOfAllTabs();
                    //Refresh recently closed tabs grid.
                    m_tabNavigationControl.RefreshData(allTabs, TabManager.Values.ToList());
                }

                CompleteLogger.Instance.Info("OnTabNavigationFile_Changed::done");

            }
            catch (Exception exc)
            {
                CompleteLogger.Instance.Info("OnTabNavigationFile_Changed", exc);
            }
        }

        /// <summary>
        /// Reopens every stored workspace tab and returns whether at least one was reopened;
        /// returns false without stored tabs.
        /// </summary>
        private bool ProcessRestoringWorkspace()
        {
            var isWorkspaceRestored = false;
            if (AllStoredTabInfo == null)
                return false;
            m_workSpaceTab = true;
            foreach (var tabInfo in AllStoredTabInfo)
            {
                if (tabInfo.WorkspaceTab)
                {
                    var tabItem = XmlHelperComplete.DeserializeFile<TabItem>(tabInfo.PathToXml);
                    if (tabItem == null)
                        continue;

                    // Each tab's own XML and its index entry are deleted before reopening, so it
                    // is no longer listed as recently closed.
                    if (File.Exists(tabInfo.PathToXml)) File.Delete(tabInfo.PathToXml);
                    // The folder is the XML path minus the key and four more characters: for a
                    // path ending "\SqlQuery12.xml" with an 11-character key, 15 characters are
                    // removed, leaving the folder and its trailing backslash.
                    XmlHelperComplete.RemoveSpecificRecentlyClosedTab(tabInfo.PathToXml.Substring(0, tabInfo.PathToXml.Length - (tabInfo.UniqueTabKey.Length + 4)) + FileHelper.TabNavigationFileName, tabInfo.UniqueTabKey);
                    isWorkspaceRestored = true;
                    NewQueryTabNav(tabItem, false);
                }
            }
            m_workSpaceTab = false;
            RefreshOpenedTabs();
            return isWorkspaceRestored;
        }

        /// <summary>
        /// Wraps a tab list for RefreshGridsForTabNavigation.
        /// </summary>
        private class Tabss
        {
            private readonly List<TabInfo> m_tabList;

            public Tabss(List<TabInfo> tabs)
            {
                m_tabList = tabs;
            }

            public List<TabInfo> TabList
            {
                get
                {
                    return m_tabList;
                }
            }
        }

        /// <summary>
        /// Both grids and the last-saved time are refreshed only when the control exists.
        /// </summary>
        private void RefreshGridsForTabNavigation(Tabss tabs)
        {
            if (m_tabNavigationControl != null)
            {
                m_tabNavigationControl.RefreshData(tabs.TabList, TabManager.Values.ToList());
                m_tabNavigationControl.RefreshLastSavedTime(m_lastSaveTimeForTabNavigation);
            }
        }

        /// <summary>
        /// Lets the host close unmodified query windows, then refreshes both grids with the lists
        /// that result.
        /// </summary>
        private void RegulateCloseUnmodifiedTabs()
        {
            try
            {
                CompleteLogger.Instance.Info("RegulateCloseUnmodifiedTabs started");
                CloseUnmodifiedQueries();
                var allTabs = PrepareListOfAllTabs();
                if (m_tabNavigationControl != null)
                {
                    m_tabNavigationControl.RefreshData(allTabs, TabManager.Values.ToList());
                }
                CompleteLogger.Instance.Info("RegulateCloseUnmodifiedTabs ended.");
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Copies the new connection into the window's tab item. Trusted connections store empty
        /// user name and password, as in SaveNewlyCreatedTab.
        /// </summary>
        private void RegulateDatabaseConnectionChanged(object queryWindow, Session session)
        {
            TabManager.TryGetValue(queryWindow, out var tabItem);

            if (tabItem != null)
            {
                tabItem.ServerName = session.ServerName;
                tabItem.DatabaseName = session.DatabaseName;
                tabItem.AuthType = session.TrustedConnection;
                tabItem.AuthMethod = session.Authentication;
                tabItem.Username = session.TrustedConnection ? string.Empty : session.Login;
                tabItem.Password = session.TrustedConnection ? string.Empty : session.Password;
            }

            RefreshOpenedTabs();
        }

        /// <summary>
        /// Reopens a recently closed tab: its XML and index entry are removed first, then a new
        /// window opens with the stored caption, text and connection.
        /// </summary>
        private void RegulateRecentlyClosedTabsReopening(TabItem t)
        {
            if (File.Exists(t.PathToXml)) File.Delete(t.PathToXml);
            XmlHelperComplete.RemoveSpecificRecentlyClosedTab(t.PathToXmlFolder + FileHelper.TabNavigationFileName, t.UniqueTabKey);
            s_queryText = t.QueryText;
            var session = new Session(t.ServerName, t.DatabaseName, t.Username, t.Password, t.ServerType, t.AuthMethod);
            NewQueryWindow(t.Caption, t.QueryText, session);
            RefreshOpenedTabs();
        }

        private void RegulateSavingWorkspace()
        {
            MarkTabsForWorkspace();
        }

        private void RegulateSerializingOpenedTabs()
        {
            SaveTabsToXml("BtnSaveOpen");
        }

        /// <summary>
        /// Focuses an open tab by its caption; the host resolves the caption to a window.
        /// </summary>
        private void RegulateSettingFocusOnOpenedTab(TabItem t)
        {
            FocusQueryWindow(t.Caption);
        }

        /// <summary>
        /// Creates and saves the tab item for an already open window whose TabInfo was just added.
        /// </summary>
        private void SaveAlreadyActiveTab(Tuple<object, Session> tabWindow)
        {
            //Checking if the tab is already added into the tab manager.
            //In edge cases when query is opened, this event may subscribe into more then once recognizing it as an another new query.
            TabManager.TryGetValue(tabWindow.Item1, out var temp);
            // An existing item means the window was already handled, so the duplicate call
            // returns.
            if (temp != null)
            {
                CompleteLogger.Instance.Info($"Document is already added in TabItemManager::{nameof(SaveAlreadyActiveTab)}");
                return;
            }

            //We expect that some new queries opened in the meantime and therefore we could miss the information that we need.
            //Let's find it!
            object query = null;
            // Confirms that the window is still among the open queries; if it is gone the call
            // logs and returns.
            foreach (var q in GetQueries())
            {
                if (q.Item1 == tabWindow.Item1)
                {
                    query = tabWindow.Item1;
                }
            }

            //Trying to get the information what is the history that led us to this situation.
            if (query == null)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveAlreadyActiveTab)} Problem with new window caption incomplete.");
                return;
            }

            m_tabNavigationManager.TryGetValue(tabWindow.Item1, out var tabInfo);

            TabItem tabItem;
            //On query open inital is null
            var tabSession = tabWindow.Item2;
            // Without a session the item gets empty connection fields and a NotSpecified
            // authentication method.
            if (tabSession == null)
                tabItem = new TabItem(tabInfo.UniqueTabKey, string.Empty, string.Empty, false, SqlAuthenticationMethod.NotSpecified, string.Empty, string.Empty, string.Empty, GetQueryCaption(query), GetQueryFullname(query), DateTime.Now, GetQueryText(query));
            else
                tabItem = new TabItem(tabInfo.UniqueTabKey, tabSession.ServerName,
                    tabSession.DatabaseName,
                    tabSession.TrustedConnection,
                    tabSession.Authentication,
                    tabSession.TrustedConnection ? string.Empty : tabSession.Login,
                    tabSession.TrustedConnection ? string.Empty : tabSession.Password,
                    tabSession.ServerType,
                    GetQueryCaption(query), GetQueryFullname(query), DateTime.Now, GetQueryText(query));

            var oldTabInfo = tabInfo;
            tabItem.PathToXml = tabInfo.PathToXml;
            // The item is saved only if this thread added it. The true flag ends a batch,
            // refreshing the grids and the save time.
            if (TabManager.TryAdd(tabWindow.Item1, tabItem))
            {
                SerializeTabItem(tabItem, oldTabInfo, true);
            }
            else
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveAlreadyActiveTab)} Tab failed to be added.");
            }
        }

        /// <summary>
        /// Same steps as SaveAlreadyActiveTab for a window opened in this session, with logging at
        /// start and end and exceptions caught around the build and save.
        /// </summary>
        private void SaveNewlyCreatedTab(Tuple<object, Session> tabWindow)
        {
            CompleteLogger.Instance.Info($"{nameof(SaveNewlyCreatedTab)} started.");

            //Checking if the tab is already added into the tab manager.
            //In edge cases when query is opened, this event may subscribe into more then once recognizing it as an another new query.
            TabManager.TryGetValue(tabWindow.Item1, out var temp);
            if (temp != null)
            {
                CompleteLogger.Instance.Info($"Document is already added in TabItemManager::{nameof(SaveNewlyCreatedTab)}");
                return;
            }

            //We expect that some new queries opened in the meantime and therefore we could miss the information that we need.
            //Let's find it!
            object query = null;
            foreach (var q in GetQueries())
            {
                if (q.Item1 == tabWindow.Item1)
                {
                    query = tabWindow.Item1;
                }
            }

            //Trying to get the informationc what is the history that led us to this sitauation to explain what's goin on.
            if (query == null)
            {
                CompleteLogger.Instance.Warning($"AutocompleteProvider::{nameof(SaveNewlyCreatedTab)} Problem with new window caption incomplete.");
                return;
            }

            m_tabNavigationManager.TryGetValue(tabWindow.Item1, out var tabInfo);

            try
            {
                // The text is read once and reused for either constructor below.
                var query_text = GetQueryText(query);

                TabItem tabItem;
                //On query open inital is null
                var tabSession = tabWindow.Item2;
                if (tabSession == null)
                    tabItem = new TabItem(tabInfo.UniqueTabKey, string.Empty, string.Empty, false, SqlAuthenticationMethod.NotSpecified, string.Empty, string.Empty, string.Empty, GetQueryCaption(query), GetQueryFullname(query), DateTime.Now, query_text);
                else
                    tabItem = new TabItem(tabInfo.UniqueTabKey, tabSession.ServerName,
                        tabSession.DatabaseName,
                        tabSession.TrustedConnection,
                        tabSession.Authentication,
                        tabSession.TrustedConnection ? string.Empty : tabSession.Login,
                        tabSession.TrustedConnection ? string.Empty : tabSession.Password,
                        tabSession.ServerType,
                        GetQueryCaption(query), GetQueryFullname(query), DateTime.Now, query_text);

                var oldTabInfo = tabInfo;
                tabItem.PathToXml = tabInfo.PathToXml;
                if (TabManager.TryAdd(tabWindow.Item1, tabItem))
                {
                    SerializeTabItem(tabItem, oldTabInfo, true);
                }
                else
                {
                    CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveNewlyCreatedTab)} Tab failed to be added.");
                }
            }
            catch (NullReferenceException nre)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveNewlyCreatedTab)}. NullReferenceException occured.", nre);
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveNewlyCreatedTab)}. Exception occured:", ex);
            }

            CompleteLogger.Instance.Info($"{nameof(SaveNewlyCreatedTab)} ended.");
        }

        /// <summary>
        /// Rewrites the XML of every open, tracked window from its current state.
        /// </summary>
        private void SaveTabsToXml(string callingMethod)
        {
            try
            {
                CompleteLogger.Instance.Info($"{nameof(SaveTabsToXml)} started :: {callingMethod}");

                // A snapshot of the manager, so windows opened or closed meanwhile do not break
                // the loop.
                var tabManagerCopy = new Dictionary<object, TabInfo>(m_tabNavigationManager);
                var allQueryWindowObjects = GetQueries();
                foreach (var tabItem in tabManagerCopy)
                {
                    object queryWindow = null;
                    Session session = null;
                    // Closed tabs already have their final state on disk and are skipped.
                    if (tabItem.Value.IsOpened)
                    {
                        foreach (var query in allQueryWindowObjects)
                        {
                            if (query.Item1 == tabItem.Key)
                            {
                                queryWindow = query.Item1;
                                session = query.Item2;
                                break;
                            }
                        }

                        if (queryWindow != null)
                        {
                            TabItem oldTabItem;
                            TabManager.TryGetValue(queryWindow, out oldTabItem);

                            DateTime createdDate;
                            if (oldTabItem != null)
                            {
                                // The creation time is kept from the existing item and defaults to
                                // now for an untracked window.
                                createdDate = oldTabItem.CreatedDate;
                            }
                            else
                            {
                                createdDate = DateTime.Now;
                            }

                            //In case the session is null we are assigning empty connection string and database name.
                            TabItem newTabItem;
                            if (session == null)
                                newTabItem = new TabItem(tabItem.Value.UniqueTabKey, string.Empty, string.Empty, false,
                                    SqlAuthenticationMethod.NotSpecified, string.Empty, string.Empty, string.Empty,
                                    GetQueryCaption(queryWindow), GetQueryFullname(queryWindow), createdDate,
                                    GetQueryText(queryWindow));
                            else
                                newTabItem = new TabItem(tabItem.Value.UniqueTabKey, session.ServerName, session.DatabaseName,
                                    session.TrustedConnection, session.Authentication,
                                    session.TrustedConnection ? string.Empty : session.Login,
                                    session.TrustedConnection ? string.Empty : session.Password,
                                    oldTabItem != null ? oldTabItem.ServerType : session.ServerType,
                                    GetQueryCaption(queryWindow), GetQueryFullname(queryWindow), createdDate,
                                    GetQueryText(queryWindow));

                            if (oldTabItem != null)
                            {
                                //The possibility that the object hasn't been added into the tabmanager is very small
                                newTabItem.PathToXml = oldTabItem.PathToXml;
                                // TryUpdate replaces the item only if it is still the one read
                                // above, so a concurrent change wins over this copy.
                                if (!TabManager.TryUpdate(queryWindow, newTabItem, oldTabItem))
                                {
                                    CompleteLogger.Instance.Info($"AutocompleteProvider::{nameof(SaveTabsToXml)}. Tab failed to be updated");
                                }
                            }

                            var oldTabInfo = tabItem.Value;
                            // Only the last entry of the snapshot ends the batch, so the grids
                            // refresh once per pass and not once per tab.
                            var saveAndRefreshGrids = tabManagerCopy.Last().Key == tabItem.Key;
                            SerializeTabItem(newTabItem, oldTabInfo, saveAndRefreshGrids);
                            RefreshOpenedTabs();
                        }
                    }
                }

                CompleteLogger.Instance.Info($"{nameof(SaveTabsToXml)} ended.");
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Info($"{nameof(SaveTabsToXml)} did not complete.", ex);
            }
        }

        /// <summary>
        /// Target of the periodic task started in ActivateTabNavigation.
        /// </summary>
        private void SaveTabsToXmlTimer()
        {
            SaveTabsToXml("Timer");
        }

        /// <summary>
        /// Waits until fewer threads than the processor count are serializing, polling every 50 ms.
        /// Then it writes under the shared file lock, so only one writer touches the XML files at a
        /// time. The counter is decremented outside the lock, also when SerializeFile throws.
        /// </summary>
        private void SerializeTabItem(object tabItem, TabInfo tabInfo, bool last)
        {
            while (true)
            {
                lock (m_countLock)
                {
                    if (s_numCurrentThreads < Environment.ProcessorCount)
                    {
                        Interlocked.Increment(ref s_numCurrentThreads);
                        break;
                    }
                }
                Thread.Sleep(50);
            }
            // The object is cast back to a TabItem before writing.
            var element = tabItem as TabItem;
            try
            {
                lock (s_fileSerialization)
                {
                    XmlHelperComplete.SerializeFile(element, tabInfo.PathToXml);
                    // A batch-ending call refreshes the grids and the save time while it still
                    // holds the file lock.
                    if (last)
                    {
                        OnSerializationDone();
                        m_lastSaveTimeForTabNavigation = DateTime.Now;
                    }
                }
            }
            finally
            {
                Interlocked.Decrement(ref s_numCurrentThreads);
            }
        }

        /// <summary>
        /// Creates the versioned folder if needed and watches it for file creation only; a watcher
        /// that already exists is kept.
        /// </summary>
        private void StartTabNavigationFileWatcher()
        {
            CompleteLogger.Instance.Info($"{nameof(StartTabNavigationFileWatcher)}::started");

            if (m_tabNavigationFileWatcher == null)
            {
                var targetPath = AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder);
                if (!Directory.Exists(targetPath))
                    Directory.CreateDirectory(targetPath);
                m_tabNavigationFileWatcher = new FileSystemWatcher()
                {
                    Path = targetPath
                };
                m_tabNavigationFileWatcher.Created += OnTabNavigationFile_Created;
                m_tabNavigationFileWatcher.EnableRaisingEvents = true;
            }

            CompleteLogger.Instance.Info($"{nameof(StartTabNavigationFileWatcher)}::finished");
        }

        /// <summary>
        /// Stops raising events, drops the watcher and deletes this session's marker so others no
        /// longer see it.
        /// </summary>
        private void StopTabNavigationFileWatcher()
        {
            CompleteLogger.Instance.Info($"{nameof(StopTabNavigationFileWatcher)}::started");

            if (m_tabNavigationFileWatcher != null)
            {
                m_tabNavigationFileWatcher.EnableRaisingEvents = false;
            }

            m_tabNavigationFileWatcher = null;

            var markerFilePath = AddVersionToPath(CompleteOptions.Instance.TabNavigationLogFolder) + "\\" + $"{m_currentSessionID}{FileHelper.TabNavigationMarkerFileFormat}";

            if (File.Exists(markerFilePath))
            {
                File.Delete(markerFilePath);
            }

            CompleteLogger.Instance.Info($"{nameof(StopTabNavigationFileWatcher)}::finished");
        }

        /// <summary>
        /// Stores the window's current text in its tab item if the window is tracked.
        /// </summary>
        private void UpdateTabItemInTabItemManager(object document)
        {
            if (!TabManager.ContainsKey(document)) return;
            TabManager.TryGetValue(document, out var tabItem);
            if (tabItem != null)
            {
                tabItem.QueryText = GetQueryText(document);
            }
        }

        /// <summary>
        /// needDeactivate is the enabled state from before the options form. Tab navigation is
        /// stopped only when it was on before and is off now.
        /// </summary>
        private void UpdateTabNavigation(bool needDeactivate)
        {
            if (CompleteOptions.Instance.EnableTabNavigation)
            {
                ActivateTabNavigation();
                AddActiveTabsToTabManager();
            }
            else
            {
                if (needDeactivate)
                    DeactivateTabNavigation();
            }
        }

        /// <summary>
        /// Runs on its own thread. It polls the active query's text every 500 ms for up to 5
        /// seconds and, once text appears, stores the given window's text and updates the control.
        /// </summary>
        private void UpdateTabNavigationOnNewQuery(object queryWindow)
        {
            try
            {
                if (queryWindow == null) return;
                var timeout = 0;
                while (string.IsNullOrEmpty(GetActiveQueryAllCode()) && timeout < 5000 && GetActiveQueryAllCode != null)
                {
                    Thread.Sleep(500);
                    timeout += 500;
                }

                // Text appearing after 1.5 seconds leaves timeout at 1500 and the update runs; no
                // text for 5 seconds leaves 5000 and nothing is updated.
                if (timeout < 5000)
                {
                    UpdateTabItemInTabItemManager(queryWindow);
                    m_tabNavigationControl?.UpdateControl();
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Writes the TabInfo into the index file in its folder: an existing entry is updated, a
        /// new one appended.
        /// </summary>
        private void UpdateXMLTabInfo(TabInfo currentTabItemInfo, bool updateExistingNode = false)
        {
            // The folder is found as in ProcessRestoringWorkspace: the key plus four characters
            // are removed from the end of the XML path.
            var folderPath = currentTabItemInfo.PathToXml.Substring(0, currentTabItemInfo.PathToXml.Length - (currentTabItemInfo.UniqueTabKey.Length + 4));

            if (updateExistingNode)
            {
                XmlHelperComplete.SerializeTabInfoUpdate(currentTabItemInfo, folderPath + FileHelper.TabNavigationFileName);
            }
            else
                XmlHelperComplete.SerializeTabInfoAppend(currentTabItemInfo, folderPath + FileHelper.TabNavigationFileName);

        }

        /// <summary>
        /// Delete the Text Rang in ctest mode.
        /// </summary>
        private void DeleteTestModeTextRange()
        {
            //Sequence important for correct undo. 

            DeleteText(m_testModeRollbackTransactionStartLocation, m_testModeRollbackTransactionEndLocation);
            // The rollback text is deleted first because it lies after the BEGIN text. Deleting
            // BEGIN first would shift the rollback's recorded columns when both are on the same
            // line.
            DeleteText(m_testModeBeginTransacationStartLocation, m_testModeBeginTransacationEndLocation);
        }

        /// <summary>
        /// Gets the test mode status of the query window.
        /// </summary>
        /// <param name="query"></param>
        private bool GetTestModeStatus(object query)
        {
            // TryGetValue leaves false for windows without an entry.
            bool testActiveStatus;
            m_testModeWindowStatus.TryGetValue(query, out testActiveStatus);

            return testActiveStatus;
        }

        /// <summary>
        /// Reads a window's flag, giving false for null or unknown windows.
        /// </summary>
        private bool GetWindowTestModeStatus(object query)
        {
            var isActive = false;
            var windowExist = m_testModeWindowStatus.Keys.Contains(query);
            if (query != null & windowExist)
                isActive = m_testModeWindowStatus[query];
            return isActive;
        }

        /// <summary>
        /// Sets the status bar color in test mode context.
        /// </summary>
        /// <param name="query"></param>
        private void SetTestStatusBarColor(object query)
        {
            // Colors by the global TestModeOn, not by this window's flag: red while on, otherwise
            // the color saved for this window, if any.
            if (query != null)
            {
                if (TestModeOn)
                {
                    SetStatusBarColor(Color.Red);
                }
                else
                {
                    if (m_testModeOffColor.ContainsKey(query))
                        SetStatusBarColor(m_testModeOffColor[query]);
                }
            }
        }

        /// <summary>
        /// Only windows already registered by QueryOpenHandler can change state; unknown windows
        /// are ignored.
        /// </summary>
        private void SetWindowTestModeStatus(object query, bool status)
        {
            var windowExist = m_testModeWindowStatus.Keys.Contains(query);
            if (query != null && windowExist)
                m_testModeWindowStatus[query] = status;
        }

        /// <summary>
        /// Public entry so the host can recolor the status bar for a window, for example on
        /// activation.
        /// </summary>
        public void SetStatusBarColorHandler(object query)
        {
            SetTestStatusBarColor(query);
        }

        /// <summary>
        /// Forward enumerator over a string from a start index; currentIndex begins one before it
        /// so the first MoveNext lands on it.
        /// </summary>
        private class CharacterNextEnumerator : IEnumerator<char>
        {
            private readonly int beginIndex;
            private readonly string text;
            private int currentIndex;

            internal CharacterNextEnumerator(string text, int position)
            {
                this.text = text;
                beginIndex = position;
                currentIndex = beginIndex - 1;
            }

            #region IEnumerator<char> Members

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                currentIndex++;
                // Returns false once past the end: for "ab" from 0 it yields 'a', 'b', then false.
                return currentIndex >= 0 && currentIndex < text.Length;
            }

            public void Reset()
            {
                currentIndex = beginIndex - 1;
            }

            public char Current
            {
                get { return text[currentIndex]; }
            }

            #endregion
        }

        /// <summary>
        /// Backward enumerator; currentIndex begins one after the start so the first MoveNext lands
        /// on it.
        /// </summary>
        private class CharacterReverseEnumerator : IEnumerator<char>
        {
            private readonly int beginIndex;
            private readonly string text;
            private int currentIndex;

            internal CharacterReverseEnumerator(string text, int position)
            {
                this.text = text;
                beginIndex = position;
                currentIndex = beginIndex + 1;
            }

            #region IEnumerator<char> Members

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                currentIndex--;
                // Returns false once below index 0: for "ab" from 1 it yields 'b', 'a', then
                // false.
                return currentIndex >= 0 && currentIndex < text.Length;
            }

            public void Reset()
            {
                currentIndex = beginIndex + 1;
            }

            public char Current
            {
                get { return text[currentIndex]; }
            }

            #endregion
        }
    }
}
