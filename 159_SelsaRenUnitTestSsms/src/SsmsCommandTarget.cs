/*
 * Hosts the unit-test add-in inside SQL Server Management Studio as the DTE command target. Menu,
 * toolbar and Object Explorer commands are routed by command name to handlers that create, edit,
 * delete and run tSQLt tests. The same instance is handed to TestsController, the Unit Test
 * Explorer window and ObjectExplorerHelper as their command, state, progress and Object Explorer
 * provider. A single busy flag, changed only through SetBusy, gates every test operation and
 * drives toolbar button states. Long operations go through ExecUnitTestAction, which runs in the
 * background or behind a ProgressForm depending on whether the explorer is visible. Window events
 * track the last editor tab and read its database-name status panel by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Classes.Logging;
using SelsaRen.Updater;
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Ignore;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Properties;
using SelsaRen.UnitTest.Ssms.MenuItems;
using SelsaRen.UnitTest.Ssms.MenuItems.EditorContextMenu;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using SelsaRen.UnitTest.Ssms.Model;
using SelsaRen.UnitTest.Ssms.Properties;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using SelsaRen.UnitTest.Ssms.WrapperClasses;
using SelsaRen.UnitTest.UI;
using SelsaRen.UnitTest.UI.Controls;
using SelsaRen.UnitTest.UI.Forms;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Utils;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Utility.Options;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SelsaRen.UnitTest.WrapperLocalization;
using SelsaRen.Common.UI;
using SelsaRen.UnitTest.Ssms.SsmsLibrary.OETree;

namespace SelsaRen.UnitTest.Ssms
{
    /// <summary>
    /// Implements the add-in lifecycle (IDTExtensibility2), command dispatch (IDTCommandTarget) and
    /// several provider and listener interfaces, so that one object both receives SSMS commands and
    /// answers callbacks from the controller and explorer window. The attribute suppresses the
    /// CA1405 analysis warning about COM-visible types with non-COM-visible base types.
    /// </summary>
    [
        SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")
    ]
    public sealed class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable, ICommandsProvider, IStateListener,
        IProgressListener, IObjectExplorerProvider
    {
        /// <summary>
        /// Top-level menu bar popup. AddToMainMenu finds it by MAIN_MENU_ID or creates it just
        /// before the Tools menu. OnStartupComplete enumerates its controls, so it must be set
        /// before that runs.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarPopup m_addInMainMenu;
        /// <summary>
        /// Resources submenu filled by AddResourcesMenu. AddSeparators processes it separately
        /// after the main popup.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarPopup m_addInResourcesSubMenu;
        /// <summary>
        /// Per-node submenu built from the last Object Explorer selection. UpdateMenuItems deletes
        /// it and sets it back to null before AddNodeMenu creates a new one.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarPopup m_addInNodeSubMenu;
        /// <summary>
        /// The "SelsaRen Unit Test" popup under the top-level menu. Options, resources, node
        /// submenu and toolbar-item commands are all added to its CommandBar.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarPopup m_addInMenu;
        /// <summary>
        /// Add-in instance passed to CreateToolWindow2 and to the menu item constructors.
        /// </summary>
        private AddIn m_addInInst;

        private DTE2 m_dte;
        private readonly object m_progressLock = new object();

        /// <summary>
        /// Every registered menu command, keyed by its full command name; Exec's Activate branch
        /// indexes it with the incoming command name. Because the dictionary is static and filled
        /// with Add, registering the same key a second time throws ArgumentException.
        /// </summary>
        private static readonly Dictionary<string, AddInMenuItemBase> s_menus =
            new Dictionary<string, AddInMenuItemBase>();

        /// <summary>
        /// Holds the NodeMenu container followed by each visible NodeSubMenu. AddNodeMenu reads its
        /// Count to decide whether the node submenu is shown.
        /// </summary>
        private readonly List<AddInMenuItemBase> m_nodeMenus = new List<AddInMenuItemBase>();
        /// <summary>
        /// Maps a namespaced command name to the Object Explorer menu description it came from.
        /// Exec's default branch uses this to turn an unrecognised command back into a node menu
        /// click.
        /// </summary>
        private readonly Dictionary<string, SsmsMenuItemDescription> m_nodeMenuItems =
                new Dictionary<string, SsmsMenuItemDescription>();
        private readonly List<AddInEditorContextMenuItemBase> m_contextMenus = new List<AddInEditorContextMenuItemBase>();
        /// <summary>
        /// Toolbar items registered by AddToolbarItem. The options dialog receives them as an
        /// array.
        /// </summary>
        private readonly List<AddInToolbarItemBase> m_toolbarItems = new List<AddInToolbarItemBase>();
        private WindowEvents m_windowsEvents;
        /// <summary>
        /// GUID that identifies the Unit Test Explorer tool window to CreateToolWindow2.
        /// </summary>
        private const string GUID_WINDOW_UNIT_TEST = "DB55DA6C-7CF2-4224-9151-52103661B627";
        /// <summary>
        /// GUID that identifies the progress bar tool window to CreateToolWindow2.
        /// </summary>
        private const string GUID_WINDOW_PROGRESS_BAR = "DB55DA6C-7CF2-4224-9151-52103661B702";
        /// <summary>
        /// Service GUID requested from ServiceCache.ServiceProvider. The result is passed to
        /// LocalizationAddin.TestMethod to build toolbar and context menu tooltips.
        /// </summary>
        private const string GUID_SHELL_SERVICE = "FD9DC8E3-2FFC-446D-8C50-99CA4A3D2D1C";
        internal const string EXTENDED_PROP_DESC_TRIGGER = "SelsaRen Description";
        /// <summary>
        /// Used as both the CommandBar name and the caption of m_addInMenu. RemoveMenuItems
        /// searches for this caption.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Unit Test";
        private const string MAIN_MENU_NAME = "SelsaRen";
        /// <summary>
        /// Prefix that AddNamespaceToName and the Activate registration put in front of short
        /// command names.
        /// </summary>
        private const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.UnitTest.Ssms.SsmsCommandTarget";
        /// <summary>
        /// Name of the mutex that OnStartupComplete creates with initial ownership.
        /// </summary>
        private const string MUTEX_NAME = "SsmsRemoteControl";
        private const string MAIN_MENU_ID = "SelsaRen";
        private const string PROGRESS_BAR = "Unit Test progress bar";
        /// <summary>
        /// Toolbar items whose ShortName contains this text are never registered. Menu entries
        /// whose caption equals it are deleted at startup.
        /// </summary>
        private const string REDGATE_SQL_TEST_SHORTNAME = "SQL Test";
        /// <summary>
        /// Passed through GetToolbarName by RemoveMenuItems to look up the menu bar.
        /// </summary>
        private const string MENUBAR = "MenuBar";
        /// <summary>
        /// Kind string passed to Document.Object to obtain the TextDocument automation object.
        /// </summary>
        private const string TEXT_DOCUMENT = "TextDocument";
        /// <summary>
        /// AddToToolbar compares SSMSVERSION2012 and SSMSVERSION2014 with m_ssmsVersion to choose
        /// which saved toolbar position string to parse.
        /// </summary>
        private const string SSMSVERSION2012 = "2011";
        private const string SSMSVERSION2014 = "2014";
        private const string SSMSVERSION2016 = "2015";
        /// <summary>
        /// Minimum explorer size. If either dimension is below its minimum, both are reset. For
        /// example, an 800x500 window becomes 870x360, so its height shrinks even though it was
        /// already large enough.
        /// </summary>
        private const int UTE_MIN_WIDTH = 870;
        private const int UTE_MIN_HEIGHT = 360;

        /// <summary>
        /// Object Explorer node tracker. The constructor subscribes its ItemAdded and ItemRemoved
        /// events through ListenTrackerEventsHandlers.
        /// </summary>
        private readonly NodeTrackerBase m_nt = CreateNodeTracker();
        private WindowVisibilityEvents m_windowVisibilityEvents;
        private readonly WindowTracker m_tracker = new WindowTracker();

        /// <summary>
        /// Single data provider shared by both test managers created in the constructor.
        /// </summary>
        private readonly TestsDataProvider m_testsDataProvider = new TestsDataProvider();
        /// <summary>
        /// Manager used for actions started from Object Explorer and menus.
        /// RunTestFromObjectExplorer sets its server list before a run-all.
        /// </summary>
        private readonly DataProviderBasedTestsManager m_dataProviderWrapper;
        private readonly DatabaseTestsManager m_databaseTestsManager;
        /// <summary>
        /// Shows every dialog here: about, options, update databases and installer prompts.
        /// </summary>
        private readonly IUIDialogsProvider m_uiDialogsProvider;
        private readonly IOptionsProvider m_optionsProvider;
        /// <summary>
        /// Holds the Object Explorer TreeView obtained by reflection in InitMarshallingControl. It
        /// stays null if neither private tree field is found.
        /// </summary>
        private Control m_objectExplorerMarshallingControl;
        /// <summary>
        /// Extracts short command names in Exec and QueryStatus when IsVSPackage is false.
        /// </summary>
        private SsmsCommands m_commands;
        private Mutex m_isReadyMutex;
        private CommandBar m_addinToolbar;
        private CommandEvents m_disconnectOE;
        /// <summary>
        /// Owner window passed to installer dialogs, messages and controller delete operations.
        /// </summary>
        private MainWindowSubClass m_mainWindowSubclass;
        /// <summary>
        /// Explorer user control. It exists only after CreateTestExplorerIfRequiredAndShow has run,
        /// so every use is guarded by IsUnitTestsExplorerAvailable or a null check.
        /// </summary>
        private UnitTestsWindow m_unitTestsWindowControl;
        private ProgressBarWindow m_progressBarControl;
        /// <summary>
        /// Tool window that hosts m_unitTestsWindowControl. A non-null value is the test for
        /// "explorer created".
        /// </summary>
        private Window2 m_unitTestsWindow;
        private Window2 m_progressBarWindow;
        /// <summary>
        /// Guards the add and remove accessors of the explicit interface events.
        /// </summary>
        private readonly object m_objectLock = new object();
        /// <summary>
        /// True until demo kits have been offered once. It is cleared only when DisplayDemoKits is
        /// on, so with that option off the threshold is applied every time the explorer toolbar
        /// command runs.
        /// </summary>
        private bool IsStartup = true;
        public DTE2 DteObject => m_dte;

        public AddIn GetAddInObject => m_addInInst;

        /// <summary>
        /// Exposes the Object Explorer tree view as a control, which other code can use for
        /// marshalling. It is null when the tree could not be found.
        /// </summary>
        public Control ObjectExplorerMarshallingControl
        {
            get { return m_objectExplorerMarshallingControl; }
            set { m_objectExplorerMarshallingControl = value; }
        }

        /// <summary>
        /// Selects how command names are shortened. When true, the text after the last dot is used;
        /// when false, SsmsCommands.ExtractCommandName is used.
        /// </summary>
        public bool IsVSPackage
        {
            get { return m_isVSPackage; }
            set { m_isVSPackage = value; }
        }

        /// <summary>
        /// Looks up the add-in toolbar by name on every access. The CommandBars indexer throws when
        /// no bar has that name, so the empty catch turns a missing toolbar into null.
        /// </summary>
        private CommandBar VSPackageToolbarBar
        {
            get
            {
                CommandBar toolbar = null;
                try
                {
                    toolbar = ((CommandBars)m_dte.CommandBars)["SelsaRen Unit Test toolbar"];
                }
                catch
                {
                }

                return toolbar;
            }
        }

        /// <summary>
        /// Controller that performs runs, deletes, renames and content loads. Its UiTestsManager is
        /// reassigned before most operations to choose which tree's data it works on.
        /// </summary>
        private readonly TestsController m_testsController;
        /// <summary>
        /// Context that ExecInUIAsync posts work to so that UI code runs on its thread.
        /// </summary>
        private SynchronizationContext m_originalSynchronizationContext;
        /// <summary>
        /// Non-null only while a ProgressForm started by ExecUnitTestAction is open. CloseProgress
        /// closes it and clears the field.
        /// </summary>
        private ProgressForm m_testsProgressForm;
        /// <summary>
        /// Busy flag read by IsBusy and written only by SetBusy. No other synchronisation protects
        /// it.
        /// </summary>
        private bool m_testsBusy;
        /// <summary>
        /// Last node selected in Object Explorer. It feeds toolbar commands, Quick New Test,
        /// DoesDbHasAnyTest and the node submenu.
        /// </summary>
        private SsmsNodeContext m_lastSelectedOENode;
        /// <summary>
        /// Object passed to the most recent RunTest, recorded even when the run failed. "Run last"
        /// re-runs it and is enabled only while it is non-null.
        /// </summary>
        private IObject m_lastExecutedObject = null;
        private List<SsmsMenuItemDescription> m_lastMenuItems;
        private StopTestToolbarItem m_stopTestToolbarItem;
        /// <summary>
        /// Last window that counted as a tab or document window. WindowHiding clears it when that
        /// exact window object hides.
        /// </summary>
        private Window m_lastSelectedTabOrDocumentWindow;
        /// <summary>
        /// Connection of m_lastSelectedTabOrDocumentWindow. Its ServerName picks the server for
        /// highlighted-test runs.
        /// </summary>
        private UIConnectionInfo m_lastSelectedTabConnectionInfo;
        /// <summary>
        /// Reflection handles cached after the first successful lookup. They come from the first
        /// editor and status bar manager types seen, and later windows are assumed to share those
        /// types.
        /// </summary>
        private FieldInfo m_qeStatusBarManagerFieldInfo;
        private FieldInfo m_databaseNamePanelFieldInfo;
        /// <summary>
        /// Text of the editor's database-name status panel, updated whenever that panel's text
        /// changes.
        /// </summary>
        private string m_lastSelectedDatabase;
        private Events2 m_events;
        private CommandEvents m_saveAllCommandEvent;
        private DocumentEvents m_documentEvents;
        /// <summary>
        /// Set by any document save during a Save All. SaveAll_AfterExecute checks it to run tests
        /// only when something was actually written.
        /// </summary>
        private bool m_hasSaved;
        private bool m_isVSPackage;
        /// <summary>
        /// Last position produced by ToolbarPosition. It is used as the position when AddToToolbar
        /// creates the toolbar.
        /// </summary>
        private MsoBarPosition m_lastPosition;
        private string m_ssmsVersion;
        /// <summary>
        /// Window that last gained focus. Its caption decides whether the Unit Test Explorer counts
        /// as focused.
        /// </summary>
        private Window m_wndThatHasFocus;

        /// <summary>
        /// Builds the managers in dependency order: DatabaseTestsManager first, because
        /// TestsController takes it. Theming errors are only logged, so a theme failure never stops
        /// the add-in from loading.
        /// </summary>
        public SsmsCommandTarget()
        {
            m_databaseTestsManager = new DatabaseTestsManager(m_testsDataProvider);
            m_uiDialogsProvider = new UIDialogsProvider();
            m_testsController = new TestsController(m_databaseTestsManager, m_uiDialogsProvider);
            m_dataProviderWrapper = new DataProviderBasedTestsManager(m_testsDataProvider);
            m_optionsProvider = UnitTestsOptions.Instance;
            // Sets a fixed log file name before anything else logs.
            LogHelper.LogFilename = GetSMSSLogVersion();
            // Subscribes to node tracker events so that classes and tests appearing in or leaving
            // Object Explorer reach the explorer window.
            ListenTrackerEventsHandlers();

            try
            {
                Theming();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        private string GetSMSSLogVersion()
        {
            return "SSMS2012.log";
        }

        private void Theming()
        {
            SSMS_Addin_Theming.ApplySSMSAddinTheme(string.Empty, false);
        }

        #region IDTExtensibility2 Members

        /// <summary>
        /// Both lifecycle notifications are intentionally empty.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// With connect true, restores toolbar visibility and position from options. With false,
        /// saves them back. The position is stored as the enum name, for example "msoBarLeft",
        /// which ToolbarPosition parses back into MsoBarPosition.msoBarLeft.
        /// </summary>
        private void VSPackageShowToolBar(bool connect)
        {
            CommandBar toolbar = VSPackageToolbarBar;
            if (toolbar != null)
            {
                if (connect)
                {
                    toolbar.Visible = UnitTestsOptions.Instance.ToolbarVisible;
                    toolbar.Position = ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2016);
                }
                else
                {
                    UnitTestsOptions.Instance.ToolbarVisible = toolbar.Visible;
                    UnitTestsOptions.Instance.ToolbarPositionSsms2016 = toolbar.Position.ToString();
                }
            }
        }

        /// <summary>
        /// Startup sequence: capture the Object Explorer tree, take the mutex, remove stale menu
        /// entries, check for product updates, then apply toolbar visibility. A failure in that
        /// block is logged, and the framework version check that follows still runs because it sits
        /// outside the try.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            LogHelper.LogInformation("SsmsUT OnStartupComplete invoked.");

            try
            {
                InitMarshallingControl();

                bool createdNew;
                // The mutex is requested with initial ownership. Whether it already existed is
                // ignored.
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out createdNew);

                //try to remove old SQLTest menu
                foreach (CommandBarControl menu in m_addInMainMenu.Controls.OfType<CommandBarControl>())
                {
                    if (REDGATE_SQL_TEST_SHORTNAME.Equals(menu.Caption))
                    {
                        menu.Delete();
                    }
                }

                // The product update check runs only while the evaluation has not expired.
                if (!ActivationHelper.IsEvaluationExpired())
                {
                    ProductUpdater.CheckForUpdatesAndRenewalAtStartup(ServiceCache.MainShellWindow, UnitTestsOptions.Instance, null, new UnitTestInfo());
                }

                m_addinToolbar.Visible = UnitTestsOptions.Instance.ToolbarVisible;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::OnStartupComplete {0}", ex);
            }

            //make sure framework version is up to date
            if (UnitTestsOptions.Instance.AutoChecktSQLtVersion)
            {
                string[] frameworkVersions = null;
                this.Async(() => SelsaRen.UnitTest.Utility.Updater.GetUpdatableDatabases(UnitTestExplorerLayout.Instance, m_testsController, CreateWebDataProvider(),
                                    m_optionsProvider, out frameworkVersions), (databasesToUpdate) =>
                {
                    if (databasesToUpdate == null)
                    {
                        return;
                    }

                    ExecInUIAsync(() => m_uiDialogsProvider.ShowUpdateDatabases(CreateWebDataProvider(), m_testsController, databasesToUpdate, frameworkVersions, m_mainWindowSubclass));
                }, ex =>
                {
                    LogHelper.LogException("Async check of framework updates failed", ex);
                });
            }
        }

        /// <summary>
        /// Reports every command as supported and enabled whatever its name. The shortened name is
        /// not used. Only an exception while extracting it changes the outcome: the exception is
        /// logged and statusOption keeps its incoming value.
        /// </summary>
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object commandText)
        {
            try
            {
                if (IsVSPackage)
                {
                    cmdName.Split(new[] { '.' }).Last();
                }
                else
                {
                    m_commands.ExtractCommandName(cmdName);
                }
                statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::QueryStatus {0}", ex);
            }

        }

        /// <summary>
        /// Offers demo kits for each connected server that lacks PUBS_QA, tSQLt_Example, or both. A
        /// server that already has PUBS_QA but not tSQLt_Example is still listed. After the dialog,
        /// the chosen kinds of database found on the selected server are added to the explorer.
        /// </summary>
        public void StartAddDemoKits()
        {
            List<ServerObject> servers = GetConnectedServers();
            List<ServerObject> srvList = new List<ServerObject>();
            foreach (ServerObject s in servers)
            {
                bool pubExists = false;
                bool tSqltExampleExists = false;
                DatabaseObject[] databases = m_databaseTestsManager.GetDatabases(s);
                foreach (DatabaseObject d in databases)
                {
                    if (d.Name == "PUBS_QA")
                        pubExists = true;
                    if (d.Name == "tSQLt_Example")
                        tSqltExampleExists = true;
                }
                if (!pubExists || !tSqltExampleExists)
                    srvList.Add(s);
            }

            if (srvList.Count > 0)
            {
                using (AddDemoKits form = new AddDemoKits(srvList, m_databaseTestsManager))
                {
                    form.ShowDialog();
                    bool installPubs = form.installedPubs;
                    bool installSample = form.installedSample;
                    ServerObject so = form.selectedServer;

                    foreach (ServerObject s in srvList)
                    {
                        if (so.Name == s.Name)
                        {
                            // Databases are listed again after the dialog closes, so the name
                            // checks see the server's state at that point rather than the earlier
                            // scan.
                            DatabaseObject[] databases = m_databaseTestsManager.GetDatabases(s);
                            foreach (DatabaseObject d in databases)
                            {
                                if (installPubs && d.Name == "PUBS_QA")
                                    AddDemoKit(s, d);
                                if (installSample && d.Name == "tSQLt_Example")
                                    AddDemoKit(s, d);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an existing server database to the Unit Test Explorer tree. The explorer control
        /// must already exist, because it is used without a null check.
        /// </summary>
        public void AddDemoKit(ServerObject s, DatabaseObject d)
        {
            string unknownError = global::SelsaRen.UnitTest.Properties.Resources.Unknown_error;
            m_unitTestsWindowControl.AddNewDatabase(s, d);
        }


        /// <summary>
        /// Dispatches a command by its short name. handled starts false and each recognised case
        /// sets it to true. The early returns taken when the evaluation has expired leave it false.
        /// Any exception is logged, shown in the exception reporter and reported as handled.
        /// </summary>
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            try
            {
                LogHelper.LogInformation(StringUtility.Format("Executing command {0}", commandName));
                // For example, with IsVSPackage true,
                // "SelsaRen.UnitTest.Ssms.SsmsCommandTarget.Options" is shortened to "Options".
                var name = IsVSPackage ? commandName.Split(new[] { '.' }).Last() : m_commands.ExtractCommandName(commandName);
                handled = false;
                switch (name)
                {
                    case "UnitTestExplorer":
                        if (!ActivationHelper.IsEvaluationExpired())
                        {
                            CreateTestExplorerIfRequiredAndShow(null);
                        }
                        handled = true;
                        break;
                    case "UnitTestAbout":
                        m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                        handled = true;
                        break;
                    case "Help":
                        m_uiDialogsProvider.ShowMainHelpContents();
                        handled = true;
                        break;
                    case "SupportCenter":
                        m_uiDialogsProvider.ShowSupportCenter();
                        handled = true;
                        break;
                    case "SendLogs":
                        SendEmail();
                        handled = true;
                        break;
                    case "ProductPage":
                        m_uiDialogsProvider.ShowProductPage();
                        handled = true;
                        break;
                    case "ContactUs":
                        m_uiDialogsProvider.ShowContactUsPage();
                        handled = true;
                        break;
                    case "CheckForUpdates":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                            return;
                        }
                        ActivationHelper.ShowCheckForUpdates(ServiceCache.MainShellWindow);
                        handled = true;
                        break;
                    case "Activate":
                        // After a successful activation, the Activate menu command is deleted.
                        // s_menus is indexed by the full incoming command name, matching the key
                        // built in AddResourcesMenu.
                        if (!ActivationHelper.IsProductActivated())
                        {
                            if (ActivationHelper.ShowActivationForm() == DialogResult.OK)
                            {
                                LogHelper.LogInformation("Product activated");
                                //activation successed - remove option from menu list
                                try
                                {
                                    LogHelper.LogInformation("Removing menu item");
                                    s_menus[commandName].DeleteCommand();
                                    LogHelper.LogInformation("Menu item removed");
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogException("Error removing activation menu", ex);
                                }
                            }
                        }
                        handled = true;
                        break;
                    case "Options":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                            return;
                        }
                        // The options dialog returns by reference which demo databases to add and
                        // on which server. If the explorer exists, the matching databases are
                        // added to it. Otherwise they are only loaded into the tests manager.
                        List<ServerObject> toolTipServers = GetConnectedServers();
                        DatabaseTestsManager toolTiptManager = m_databaseTestsManager;
                        bool pubsToolTip = false;
                        bool excampleToolTip = false;
                        ServerObject selectedServer = null;
                        m_uiDialogsProvider.ShowOptions(m_toolbarItems.ToArray(), CheckShortcuts, ref toolTipServers,
                                                        ref toolTiptManager, ref pubsToolTip, ref excampleToolTip, out selectedServer);

                        if (IsUnitTestsExplorerAvailable())
                        {
                            // The explorer's threshold is refreshed because the options dialog may
                            // have changed it.
                            m_unitTestsWindowControl.SetThreshold(UnitTestsOptions.Instance.Threshold);
                            if (selectedServer != null)
                            {
                                foreach (ServerObject s in toolTipServers)
                                {
                                    if (s.Name == selectedServer.Name)
                                    {
                                        DatabaseObject[] databases = m_databaseTestsManager.GetDatabases(s);
                                        if (IsUnitTestsExplorerAvailable())
                                        {
                                            foreach (DatabaseObject d in databases)
                                            {
                                                if (pubsToolTip && d.Name == "PUBS_QA")
                                                    AddDemoKit(s, d);
                                                if (excampleToolTip && d.Name == "tSQLt_Example")
                                                    AddDemoKit(s, d);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (selectedServer != null)
                        {
                            foreach (ServerObject s in toolTipServers)
                            {
                                if (s.Name == selectedServer.Name)
                                {
                                    DatabaseObject[] databases = m_databaseTestsManager.GetDatabases(s);
                                    foreach (DatabaseObject d in databases)
                                    {
                                        if (pubsToolTip && d.Name == "PUBS_QA")
                                            m_databaseTestsManager.LoadDatabase(s, d.Name);
                                        if (excampleToolTip && d.Name == "tSQLt_Example")
                                            m_databaseTestsManager.LoadDatabase(s, d.Name);
                                    }
                                }
                            }
                        }

                        handled = true;
                        break;
                    case "RunAllTestsToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // With no argument, this runs every test on the servers shown in the
                        // explorer.
                        RunTestFromObjectExplorer();
                        handled = true;
                        break;
                    case "RunHighlightedTestsToolbarItem":
                    case "EditorContextMenuRunHighlightedTests":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // Parses the text selected in the last editor tab. A null result, when
                        // nothing testable is selected, means nothing runs, but the command is
                        // still reported as handled.
                        var objToTest = ProcessHighlightedObject();

                        if (objToTest != null)
                            RunTestFromObjectExplorer(objToTest);

                        handled = true;
                        break;
                    case "RunSelectedUTETestsToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            return;
                        }

                        // If the explorer has focus, its current object runs. Otherwise the last
                        // Object Explorer node runs; if no node has been selected yet, nothing
                        // runs.
                        if (!UnitTestExplorerIsFocused())
                        {
                            if (m_lastSelectedOENode != null)
                            {
                                RunNodeTestsFromObjectExplorer(m_lastSelectedOENode);
                            }
                        }
                        else
                        {
                            RunSelectedTestFromUnitTestsExplorer();
                        }

                        handled = true;
                        break;
                    case "RunLastTestToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        RunLastTest();
                        handled = true;
                        break;
                    case "QuickNewTestToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // Outside the explorer, the new test is created under the Object Explorer
                        // selection. Inside it, the explorer's own new-test flow is used.
                        if (!UnitTestExplorerIsFocused())
                        {
                            QuickNewTest();
                        }
                        else
                        {
                            m_unitTestsWindowControl.NewTest();
                        }

                        handled = true;
                        break;
                    case "UnitTestExplorerToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                            return;
                        }

                        ShowUnitTestsExplorer();
                        handled = true;

                        // The first explorer command offers demo kits and applies the threshold.
                        // See IsStartup for when this repeats.
                        if (IsStartup)
                        {
                            if (UnitTestsOptions.Instance.DisplayDemoKits)
                            {
                                StartAddDemoKits();
                                IsStartup = false;
                            }
                            m_unitTestsWindowControl.SetThreshold(UnitTestsOptions.Instance.Threshold);
                        }
                        break;
                    case "StopTestToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // Stop only cancels while a run is in progress. Otherwise it does nothing
                        // but still counts as handled.
                        if (IsBusy())
                        {
                            CancelRun();
                        }
                        handled = true;
                        break;
                    default:
                        // Any other command may belong to the node submenu. It is looked up by
                        // full command name and counts as handled only if HandleMenuClick accepts
                        // the caption.
                        if (m_lastSelectedOENode != null && m_nodeMenuItems.ContainsKey(commandName))
                        {
                                var item = m_nodeMenuItems[commandName];
                                if (HandleMenuClick(m_lastSelectedOENode, item.Name, item.Text))
                                {
                                handled = true;
                                }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT.", ex);
                Utility.DisplayExceptionReporter(ex);
                handled = true;
            }
            finally
            {
                // Runs after early returns as well, so every command logs whether it was handled.
                LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", commandName, handled ? "handled" : "not handled"));
            }
        }

        #endregion //IDTExtensibility2 Members

        #region IDisposable Members

        /// <summary>
        /// Only suppresses finalization. None of the fields are released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion //IDisposable Members

        #region Public

        /// <summary>
        /// For example, "Options" becomes "SelsaRen.UnitTest.Ssms.SsmsCommandTarget.Options". This
        /// is the key form used in s_menus and m_nodeMenuItems.
        /// </summary>
        public static string AddNamespaceToName(string name)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, name);
        }

        #endregion

        #region IProgressListener iface

        /// <summary>
        /// The progress callbacks reach the explorer only if its window has been created.
        /// ResetProgress and HandleStateChanged also reach the progress bar window, while the
        /// others go to the explorer alone.
        /// </summary>
        public void ResetLogState()
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.ResetLogState();
            }
        }

        public void ResetProgress(string mainObjectName, int total, ObjectType type)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                ((IProgressListener)m_unitTestsWindowControl.Listener).ResetProgress(mainObjectName, total, type);
            }

            if (IsProgressBarAvailable())
            {
                m_progressBarControl.Listener.ResetProgress(mainObjectName, total, type);
            }
        }

        public void HandleRootObject(IObject obj)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleRootObject(obj);
            }
        }

        public void HandleStateChanged(IObject obj)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                ((IProgressListener)m_unitTestsWindowControl.Listener).HandleStateChanged(obj);
            }

            if (IsProgressBarAvailable())
            {
                m_progressBarControl.Listener.HandleStateChanged(obj);
            }
        }

        public void HandleMessage(IObject source, string message)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleMessage(source, message);
            }
        }
        #endregion

        #region IStateListener iface

        /// <summary>
        /// Changes reported through the interface also refresh the parent node in Object Explorer.
        /// </summary>
        public void HandleObjectAdded(IObject parent, IObject newObj)
        {
            HandleObjectAdded(parent, newObj, true);
        }

        /// <summary>
        /// Updates the explorer tree, then refreshes the children of the Object Explorer node found
        /// for oldObj. If no node is found, a warning is logged and Object Explorer is left
        /// unchanged.
        /// </summary>
        public void HandleObjectRenamed(IObject oldObj, IObject newObj)
        {
            //Refresh list items
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectRenamed(oldObj, newObj);
            }

            //update object explorer
            var node = FindParentOENode(oldObj);
            if (node == null)
            {
                LogHelper.LogWarning("PArent node not found : " + oldObj.Name);
                return;
            }
            TryRefreshNode(node);
        }

        /// <summary>
        /// Unlike add and rename, deletion does not refresh Object Explorer. It updates the
        /// explorer tree and drops the object from CachedProperties.
        /// </summary>
        public void HandleObjectDeleted(IObject obj)
        {
            HandleObjectDeleted(obj, true);
        }

        #endregion IStateListener iface

        #region ICommandsProvider iface

        /// <summary>
        /// Turns a server name into the name shown on its Object Explorer node.
        /// </summary>
        public string ResolveFullServerName(string name)
        {
            ServersWrapper wr = new ServersWrapper();
            return wr.GetServerNodeName(name);
        }

        public List<ServerObject> LoadServers(List<ServerRecord> servers, IMessagesListener listener)
        {
            return m_testsController.LoadServers(servers, listener);
        }

        /// <summary>
        /// Offers the currently connected Object Explorer servers in the add-database dialog.
        /// </summary>
        public DatabaseObject AddDatabase()
        {
            List<ServerObject> toolTipserverso = GetConnectedServers();
            return m_testsController.ShowAddDatabase(toolTipserverso.ToArray(), m_databaseTestsManager);
        }

        /// <summary>
        /// The editor work is posted to the UI thread, so this returns before the query window
        /// exists. A new query window is opened for the connection and database, the content is
        /// inserted and selected, and the selection is then collapsed.
        /// </summary>
        public void EditQuery(string content, string connectionString, string name)
        {
            Action action = () =>
            {
                Document doc = CreateActiveDocument(connectionString, name);
                if (doc != null)
                {
                    TextSelection textSelection = (TextSelection)doc.Selection;
                    textSelection.Insert(content, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    textSelection.Cancel();
                }
            };
            ExecInUIAsync(action);
        }

        /// <summary>
        /// Same flow as EditQuery, but the new document is also saved to fullScriptPath once the
        /// content is inserted.
        /// </summary>
        public void OpenNewOutputScript(string content, string connectionString, string name,
                                                        string fullScriptPath)
        {
            Action action = () =>
            {
                Document doc = CreateQueryForScript(connectionString, name, fullScriptPath);
                if (doc != null)
                {
                    TextSelection textSelection = (TextSelection)doc.Selection;
                    textSelection.Insert(content, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    textSelection.Cancel();
                    doc.Save(fullScriptPath);
                }
            };
            ExecInUIAsync(action);
        }

        /// <summary>
        /// Copies the connection of the currently active query window, overrides server, database
        /// and fixed connection options, opens a blank SQL script, and returns DTE's
        /// ActiveDocument. Without an active query connection, it shows "connect to server" and
        /// returns null.
        /// </summary>
        private Document CreateQueryForScript(string connectionString, string dbName, string fullPath)
        {
            Document doc = null;
            IScriptFactory scriptFactory = ServiceCache.ScriptFactory;
            if (scriptFactory != null)
            {
                // The SqlConnection is only used to parse DataSource from the connection string;
                // it is never opened.
                SqlConnection cnn = new SqlConnection(connectionString);
                UIConnectionInfo uici;
                if(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo != null)
                {
                    uici = new UIConnectionInfo(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
                }
                else
                {
                    MetroMessagesUnitTest.Info(ServiceCache.MainShellWindow, GuiStrings.Connect_To_Server);
                    return null;
                }

                // These values overwrite whatever the copied connection held, so only its
                // remaining settings carry over.
                uici.ServerName = cnn.DataSource;
                uici.AdvancedOptions["DATABASE"] = dbName;
                uici.AdvancedOptions["PACKET_SIZE"] = "4096";
                uici.AdvancedOptions["CONNECTION_TIMEOUT"] = "15";
                uici.AdvancedOptions["EXEC_TIMEOUT"] = "0";
                scriptFactory.CreateNewBlankScript(ScriptType.Sql, uici, null);
                doc = m_dte.ActiveDocument;
            }

            return doc;
        }

        /// <summary>
        /// Compares the connected servers before and after the new-connection dialog. It returns
        /// null unless the count grew. For example, with 2 servers before and 3 after, it returns
        /// the first server not in the old list, which depends on ServerObject equality.
        /// </summary>
        public ServerObject ConnectNewServer()
        {
            List<ServerObject> oldServers = GetConnectedServers();

            ServersWrapper wr = new ServersWrapper();
            wr.NewConnection();

            List<ServerObject> newServers = GetConnectedServers();
            if (oldServers.Count >= newServers.Count)
            {
                return null;
            }
            return newServers
                .Where(newServer => !oldServers.Contains(newServer))
                .FirstOrDefault();
        }
        #endregion ICommandsProvider iface

        #region ISqlCop iface

        public void ShowNewTest(IUITestsManager testsManager, IObject parent)
        {
            ShowNewTestWithEditor(testsManager, parent);
        }

        public TestClassObject ShowNewTestClass(DatabaseObject database)
        {
            return m_testsController.ShowNewTestClass(this, database);
        }

        /// <summary>
        /// RenameClass and RenameTest silently do nothing while a run is busy.
        /// </summary>
        public void RenameClass(TestClassObject testClass)
        {
            if (IsBusy())
            {
                return;
            }
            m_testsController.ShowRenameClass(this, testClass);
        }
        public void RenameTest(TestObject test)
        {
            if (IsBusy())
            {
                return;
            }
            m_testsController.ShowRenameTest(this, test);
        }

        /// <summary>
        /// Fails with an error text when busy or when the class script cannot be loaded. Otherwise
        /// it returns true even if opening the editor fails. Exceptions inside the action posted by
        /// EditQuery happen later on the UI thread and never reach this catch.
        /// </summary>
        public bool EditClass(TestClassObject testClass, out string error)
        {
            if (IsBusy())
            {
                error = GuiStrings.Tests_runner_is_busy;
                return false;
            }

            string content = m_testsController.GetTestClassContent(testClass, out error);
            if (error != null)
            {
                return false;
            }
            try
            {
                EditQuery(content, testClass.ConnectionString, testClass.Database.Name);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Edit class error", ex);
            }

            return true;
        }

        /// <summary>
        /// The flag is busy only while the test script loads. The finally clears it on every exit,
        /// including the early return when GetTestContent reports an error.
        /// </summary>
        public bool EditTest(TestObject test, out string error)
        {
            if (IsBusy())
            {
                error = GuiStrings.Tests_runner_is_busy;
                return false;
            }

            try
            {
                SetBusy(true);
                string content = m_testsController.GetTestContent(test, out error);
                if (error != null)
                {
                    return false;
                }
                try
                {
                    EditQuery(content, test.ConnectionString, test.TestClass.Database.Name);
                }
                catch { }
                return true;
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// DeleteClass and DeleteTest refuse to start while busy and point the controller at the
        /// caller's manager, so the right tree is updated.
        /// </summary>
        public ExecResult DeleteClass(IUITestsManager testsManager, TestClassObject testClass)
        {
            if (IsBusy())
            {
                string message = GuiStrings.Tests_runner_is_busy;
                return new ExecResult(false, message);
            }

            try
            {
                SetBusy(true);
                m_testsController.UiTestsManager = testsManager;
                return m_testsController.DeleteClass(m_mainWindowSubclass, this, testClass);
            }
            finally
            {
                SetBusy(false);
            }
        }

        public ExecResult DeleteTest(IUITestsManager testsManager, TestObject test)
        {
            if (IsBusy())
            {
                string message = GuiStrings.Tests_runner_is_busy;
                return new ExecResult(false, message);
            }
            try
            {
                SetBusy(true);
                m_testsController.UiTestsManager = testsManager;
                return m_testsController.DeleteTest(m_mainWindowSubclass, this, test);
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// Creates the progress bar window if needed and shows it when the explorer is not visible.
        /// A null object is replaced by ServerObject.EMPTY. Whether the run succeeds or throws, the
        /// finally records the object for "Run last", clears busy and tells the stop button and the
        /// explorer that the run ended.
        /// </summary>
        public ExecResult RunTest(IUITestsManager testsManager, IObject obj)
        {
            if (IsBusy())
            {
                string message = GuiStrings.Tests_runner_is_busy;
                return new ExecResult(false, message);
            }

            CreateProgressBarIfRequired();

            if (!IsUnitTestsExplorerVisible())
            {
                ShowProgressBar();
            }

            try
            {
                SetBusy(true);
                m_testsController.UiTestsManager = testsManager;
                if (obj == null)
                {
                    obj = ServerObject.EMPTY;
                }
                return m_testsController.RunTest(this, obj);
            }
            finally
            {
                m_lastExecutedObject = obj;
                SetBusy(false);
                if (m_stopTestToolbarItem != null)
                {
                    m_stopTestToolbarItem.Stopped();
                }
                if (IsUnitTestsExplorerAvailable())
                {
                    m_unitTestsWindowControl.Stopped();
                }
            }
        }

        /// <summary>
        /// Cancellation only applies while a run is in progress.
        /// </summary>
        public void Cancel()
        {
            if (IsBusy())
            {
                CancelRun();
            }
        }

        /// <summary>
        /// Returns null while busy, so callers cannot tell a skipped refresh from an empty result.
        /// </summary>
        public IObject Refresh(IUITestsManager testsManager, IObject obj)
        {
            if (IsBusy())
            {
                return null;
            }

            try
            {
                SetBusy(true);
                m_testsController.UiTestsManager = testsManager;
                return m_testsController.Refresh(obj);
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// Records the database in CachedProperties if it is not cached already.
        /// </summary>
        public void SetActiveDatabase(DatabaseObject database)
        {
            CachedProperties.CacheDatabaseIfNotCached(database.Server.ConnectionString, database.Server.Name, database.Name);
        }

        public void StartInstalltSQLt(DatabaseObject database)
        {
            StartInstalltSQLt(database.ConvertToMappedObject());
        }

        /// <summary>
        /// Starts uninstalling the framework. The callback given to the installer refreshes toolbar
        /// state and the explorer's copy of the database, raises UninstallFrameworkStatusEvent, and
        /// then shows the success message.
        /// </summary>
        public void UninstallFramework(IMappedObject nodeContext)
        {
            Installer.StartFrameworkUninstallation(m_uiDialogsProvider, nodeContext,
                () =>
            {
                UpdateMenusStates();
                var database = nodeContext.ConvertToDatabase();
                if (IsUnitTestsExplorerAvailable())
                {
                    m_unitTestsWindowControl.RefreshDatabase(database);
                }
                OnUninstallStatusEvent(nodeContext);
                MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.tSQLt_successfully_uninstalled);
            }
                                                        );
        }

        public void StartInstallSqlCopTests(DatabaseObject database)
        {
            StartInstallSQLCopTests(database.ConvertToMappedObject());
        }
        #endregion

        # region IMainFormInterface

        /// <summary>
        /// Subscribing through the interface event adds the handler to the public
        /// InstallFrameworkStatusEvent under m_objectLock, so both routes share one invocation
        /// list.
        /// </summary>
        [Obsolete("To remove")]
        event OnInstallFrameworkCanceledEventHandler ICommandsProvider.InstallFrameworkCanceled
        {
            add { lock (m_objectLock) { InstallFrameworkStatusEvent += value; } }
            remove { lock (m_objectLock) { InstallFrameworkStatusEvent -= value; } }
        }


        /// <summary>
        /// Raised through OnInstallStatusEvent when a framework install reports failure or an empty
        /// result.
        /// </summary>
        public event OnInstallFrameworkCanceledEventHandler InstallFrameworkStatusEvent;

        [Obsolete("To remove")]
        event OnUninstallFrameworkCanceledEventHandler ICommandsProvider.UninstallFrameworkCanceled
        {
            add { lock (m_objectLock) { UninstallFrameworkStatusEvent += value; } }
            remove { lock (m_objectLock) { UninstallFrameworkStatusEvent -= value; } }
        }


        /// <summary>
        /// Raised through OnUninstallStatusEvent after the uninstall callback runs.
        /// </summary>
        public event OnUninstallFrameworkCanceledEventHandler UninstallFrameworkStatusEvent;

        #endregion IMainFormInterface
        /// <summary>
        /// Document windows count, and so do docked windows that are not linkable. A null window or
        /// any automation exception gives false.
        /// </summary>
        private bool IsTabOrDocumentWindow(Window window)
        {
            try
            {
                if (window == null)
                {
                    return false;
                }

                return window.Type == vsWindowType.vsWindowTypeDocument ||
                       (!window.IsFloating && !window.Linkable);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SSUT::IsTabOrDocumentWindow", ex);
                return false;
            }
        }

        /// <summary>
        /// When a tab or document window gains focus, it and its query connection are remembered,
        /// and the database-name panel listener is bound to it. The listener is then removed from
        /// the window losing focus. If the active window has no query connection, the resulting
        /// exception is logged after the window was recorded but before the connection and listener
        /// were updated.
        /// </summary>
        private void WindowActivated(Window gotFocus, Window lostFocus)
        {
            //Unit Test explorer window is not tab window or document window
            //so m_lastSelectedTabOrDocumentWindow can't be set to Unit Test Explorer window
            try
            {
                if (IsTabOrDocumentWindow(gotFocus))
                {
                    m_lastSelectedTabOrDocumentWindow = gotFocus;
                    m_lastSelectedTabConnectionInfo = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo;
                    SetDatabaseChangeListenerState(gotFocus, true);
                }

                SetDatabaseChangeListenerState(lostFocus, false);
                m_wndThatHasFocus = gotFocus;
                UpdateAddinToolbar();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::WindowActivated {0}", ex);
            }
        }

        /// <summary>
        /// Before Save All starts, the saved marker is reset so that only saves made by this Save
        /// All count.
        /// </summary>
        private void SaveAll_BeforeExecute(string guid, int id, object customin, object customout, ref bool canceldefault)
        {
            m_hasSaved = false;
        }

        /// <summary>
        /// Runs all tests after Save All only if the RunAllOnSave option is on and a document was
        /// saved. Save All with nothing dirty does nothing. The run is posted to the UI thread.
        /// </summary>
        private void SaveAll_AfterExecute(string guid, int id, object customin, object customout)
        {
            if (!UnitTestsOptions.Instance.RunAllOnSave || !m_hasSaved)
            {
                return;
            }

            ExecInUIAsync(() => RunTestFromObjectExplorer());
        }

        private void AfterDocumentSaved(Document document)
        {
            m_hasSaved = true;
        }

        /// <summary>
        /// When the explorer window appears, the separate progress bar is hidden because the
        /// explorer shows progress itself. Windows are recognised by caption.
        /// </summary>
        private void WindowShowing(Window window)
        {
            if (window.Caption.Equals(GuiStrings.UNIT_TEST_EXPLORER))
            {
                HideProgressBar();
            }
        }

        /// <summary>
        /// If the explorer hides during a run, the progress bar is shown so that progress stays
        /// visible.
        /// </summary>
        private void WindowHiding(Window window)
        {
            //in case of aggregated tab or document windows IsFloating and Linkable will have odd behaviour
            //on how to determine if a window is a tab or document - it's easier to compare object reference
            if (m_lastSelectedTabOrDocumentWindow == window)
            {
                m_lastSelectedTabOrDocumentWindow = null;
                m_lastSelectedTabConnectionInfo = null;
                SetDatabaseChangeListenerState(window, false);
            }

            if (window.Caption.Equals(GuiStrings.UNIT_TEST_EXPLORER))
            {
                m_unitTestsWindowControl.OnHide();
                if (IsBusy())
                {
                    ShowProgressBar();
                }
            }

            UpdateAddinToolbar();
        }

        /// <summary>
        /// Enumerates the shell's document frames through the enumerator's non-public FrameList
        /// property and returns the frame whose extensibility window object is the given window. If
        /// the property is missing or not enumerable, it returns null.
        /// </summary>
        private IVsWindowFrame GetDocumentWindowFrameFromWindow(Window window)
        {
            IEnumWindowFrames enumFrames;
            ServiceCache.VsUIShell.GetDocumentWindowEnum(out enumFrames);

            PropertyInfo frameListProp = enumFrames.GetType().GetProperty("FrameList", BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (frameListProp == null)
            {
                return null;
            }

            System.Collections.IEnumerable frameList = frameListProp.GetValue(enumFrames, null) as System.Collections.IEnumerable;
            if (frameList == null)
            {
                return null;
            }

            foreach (IVsWindowFrame frame in frameList)
            {
                object objWnd;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out objWnd);
                if (objWnd == window)
                {
                    return frame;
                }
            }

            return null;
        }

        /// <summary>
        /// The frame's document view is the query editor control. It is null if the window has no
        /// frame or the view is not a WinForms Control.
        /// </summary>
        private Control GetSqlScriptEditorControl(Window window)
        {
            if (window == null)
            {
                return null;
            }

            IVsWindowFrame frame = GetDocumentWindowFrameFromWindow(window);
            Control c = null;
            if (frame != null)
            {
                object objView;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out objView);
                c = objView as Control;

            }
            return c;
        }

        /// <summary>
        /// Follows two private fields, editor.statusBarManager and then its databaseNamePanel, to
        /// reach the status-bar label showing the current database. Binding subscribes to its
        /// TextChanged event; unbinding removes the handler, which has no effect if it was never
        /// added. If any link in the chain is missing, nothing happens.
        /// </summary>
        private void SetDatabaseChangeListenerState(Window window, bool bind)
        {
            Control editor = GetSqlScriptEditorControl(window);
            if (editor == null)
            {
                return;
            }

            if (m_qeStatusBarManagerFieldInfo == null)
            {
                m_qeStatusBarManagerFieldInfo = editor.GetType().GetField("statusBarManager",
                                                                     BindingFlags.Instance | BindingFlags.NonPublic);
            }

            if (m_qeStatusBarManagerFieldInfo == null)
            {
                return;
            }

            object statusBarManager = m_qeStatusBarManagerFieldInfo.GetValue(editor);
            if (statusBarManager == null)
            {
                return;
            }

            if (m_databaseNamePanelFieldInfo == null)
            {
                m_databaseNamePanelFieldInfo = statusBarManager.GetType().GetField("databaseNamePanel",
                                                                                    BindingFlags.Instance |
                                                                                    BindingFlags.NonPublic);
            }

            if (m_databaseNamePanelFieldInfo == null)
            {
                return;
            }

            ToolStripStatusLabel databaseNamePanel = m_databaseNamePanelFieldInfo.GetValue(statusBarManager) as ToolStripStatusLabel;
            if (databaseNamePanel == null)
            {
                return;
            }

            if (bind)
            {
                databaseNamePanel.TextChanged += dbNamePanel_TextChanged;
            }
            else
            {
                databaseNamePanel.TextChanged -= dbNamePanel_TextChanged;
            }
        }

        /// <summary>
        /// The panel's text becomes the current database name, and toolbar state is refreshed so
        /// that "Run highlighted" follows database changes in the editor.
        /// </summary>
        private void dbNamePanel_TextChanged(object sender, EventArgs e)
        {
            ToolStripStatusLabel statusBarLabel = sender as ToolStripStatusLabel;
            m_lastSelectedDatabase = statusBarLabel == null ? null : statusBarLabel.Text;
            UpdateAddinToolbar();
        }

        private static IWebDataProvider CreateWebDataProvider()
        {
            return new WebDataProvider(new CommonDataProvider(), new FileSystemProvider());
        }

        /// <summary>
        /// Uses the object passed in if it is a DTE2. Otherwise it falls back to the shell's
        /// extensibility model.
        /// </summary>
        private static DTE2 GetDte(object application)
        {
            return application as DTE2 ?? ServiceCache.ExtensibilityModel.DTE as DTE2;
        }

        private void SetEventProvider()
        {
            IObjectExplorerService objectExplorer = ObjectExplorerHelper.GetObjectExplorerService();
            SetObjectExplorerEventProvider(objectExplorer);
        }

        /// <summary>
        /// Reads the Object Explorer tree by reflection. The result is null when neither private
        /// field exists.
        /// </summary>
        private void InitMarshallingControl()
        {
            IObjectExplorerService objectExplorer = ObjectExplorerHelper.GetObjectExplorerService();
            TreeView tree = GetTreeView(objectExplorer);
            m_objectExplorerMarshallingControl = tree;
        }

        private static NodeTracker2008R2 CreateNodeTracker()
        {
            return new NodeTracker2008R2();
        }

        private static void ThrowNotInitializedException()
        {
            throw new InvalidArgumentException("DTE is not initialized successfully");
        }

        /// <summary>
        /// Uses the R2 wiring only when the SqlWorkbench.Interfaces assembly has no
        /// IObjectExplorerEventProvider type. When that type exists, nothing is subscribed here.
        /// </summary>
        private void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
        {
            if (objectExplorer == null)
            {
                return;
            }

            LogHelper.LogInformation("Initializing Object Explorer event handlers.");
            Type objectExplorerEventsType = Assembly.Load("SqlWorkbench.Interfaces").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
            if (objectExplorerEventsType == null)
            {
                InitializeObjectExplorerEventProviderR2(objectExplorer);
            }
        }

        /// <summary>
        /// Reaches the Object Explorer context by reflection: service Container, then its
        /// Components, then the first component whose type name contains "ContextService", then its
        /// ObjectExplorerContext. SsmsManager.NodeSelected is subscribed to its
        /// CurrentContextChanged event. It throws if no context service is found, and
        /// CreateDelegate throws if NodeSelected's signature does not fit the event type.
        /// </summary>
        private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
        {
            LogHelper.LogInformation("SSMS 2008 R2 or newer found.");
            Type objectExplorerServiceType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer").GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");
            MethodInfo mi = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Static | BindingFlags.Public);
            int size;
            INodeInformation[] infos;
            objectExplorer.GetSelectedNodes(out size, out infos);

            object containerObject = objectExplorerServiceType.GetProperty("Container",
                                                                    BindingFlags.Instance | BindingFlags.Public).GetValue(objectExplorer, null);
            var components = containerObject.GetType()
                                .GetProperty("Components", BindingFlags.Instance | BindingFlags.Public)
                                .GetValue(containerObject, null)
                                as ComponentCollection;

            object contextService = null;

            foreach (Component c in components)
            {
                if (c.GetType().FullName.Contains("ContextService"))
                {
                    contextService = c;
                    break;
                }
            }

            if (contextService == null)
            {
                throw new Exception("Can't find ObjectExplorer ContextService.");
            }

            var context =
                contextService.GetType()
                    .GetProperty("ObjectExplorerContext", BindingFlags.Public | BindingFlags.Instance)
                    .GetValue(contextService, null);

            var ei = context.GetType()
                .GetEvent("CurrentContextChanged", BindingFlags.Instance | BindingFlags.Public);
            Delegate d = Delegate.CreateDelegate(ei.EventHandlerType, mi);

            ei.AddEventHandler(context, d);
        }

        /// <summary>
        /// Click events from the SSMS node menu are routed through the same caption dispatcher as
        /// the add-in's node submenu.
        /// </summary>
        private void SsmsManagerMenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            SsmsMenuItem mi = sender as SsmsMenuItem;

            HandleMenuClick(e.NodeContext, mi.Name, mi.Text);
        }

        /// <summary>
        /// Stores the selected node and its menu descriptions and refreshes the toolbar. Any
        /// exception is logged so that selection events never propagate errors.
        /// </summary>
        private void SsmsManagerOnNodeSelected(object sender, SsmsNodeSelectedEventArgs args)
        {
            try
            {
                m_lastSelectedOENode = args.NodeContext;
                m_lastMenuItems = args.MenuItems;
                UpdateMenusStates();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsManagerOnNodeSelected:", ex);
            }
        }

        /// <summary>
        /// Chooses an action from the node type and the exact English menu caption. For example, a
        /// Database node with "Run all" runs the whole database. An unknown caption is logged and
        /// returns false. Node types other than database, class and test fall through and return
        /// true without acting. Exceptions are shown and return false.
        /// </summary>
        private bool HandleMenuClick(SsmsNodeContext ssmsNodeContext, string menuName, string menuText)
        {
            try
            {
                switch (ssmsNodeContext.NodeType)
                {
                    case ObjectType.Database:
                        switch (menuText)
                        {
                            case "Install tSQLt":
                                StartInstalltSQLtFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Uninstall tSQLt":
                                StartUninstalltSQLtFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Reinstall or update tSQLt":
                                ReinstalltSQLtFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "New test":
                                CreateTestForDatabaseFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Run all":
                                RunDatabaseFromObjectExplorer(ssmsNodeContext);
                                break;
                            default:
                                LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item 1: {0}: {1}", menuName, menuText));
                                return false;
                        }
                        break;
                    case ObjectType.TestClass:
                        switch (menuText)
                        {
                            case "Run all":
                                RunClassFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "New test":
                                CreateTestForClassFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Edit":
                                EditClassFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Delete":
                                DeleteClassFromObjectExplorer(ssmsNodeContext);
                                break;
                            default:
                                LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item 1: {0}: {1}", menuName, menuText));
                                return false;
                        }
                        break;
                    case ObjectType.Test:
                        switch (menuText)
                        {
                            case "Run":
                                RunTestFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Edit":
                                EditTestFromObjectExplorer(ssmsNodeContext);
                                break;
                            case "Delete":
                                DeleteTestFromObjectExplorer(ssmsNodeContext);
                                break;
                            default:
                                LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item 1: {0}: {1}", menuName, menuText));
                                return false;
                        }
                        return true;
                }

                return true;
            }
            catch (Exception ex)
            {
                Utility.DisplayExceptionReporter(ex);
            }
            return false;
        }

        private void HandleCurrentTestsExplorerObjectChanged(object sender, ObjectChangedArgs e)
        {
            UpdateMenusStates();
        }

        private void ListenTrackerEventsHandlers()
        {
            m_nt.ItemAdded += ObjectExplorerOnItemAdded;
            m_nt.ItemRemoved += ObjectExplorerOnItemRemoved;
        }
        /// <summary>
        /// Sets each toolbar button's state by matching its caption literally, so renamed captions
        /// stop being managed. For example, "Stop running" is shown and enabled only while tests
        /// are busy and the Object Explorer selection is a unit-test object.
        /// </summary>
        private void ManageAddinToolbar(bool isOETestableObject, IMappedObject obj, bool testsBusy)
        {
            foreach (var item in VSPackageToolbarBar.Controls)
            {
                CommandBarButton button = item as CommandBarButton;
                if (button == null)
                {
                    continue;
                }

                switch (button.Caption)
                {
                    case "Unit Test explorer":
                        button.Enabled = !IsUnitTestsExplorerVisible();
                        break;
                    case "New test":
                        button.Enabled = (isOETestableObject && obj != null &&
                            (obj.NodeType == ObjectType.Database || obj.NodeType == ObjectType.TestClass));
                        break;
                    case "Run selected":
                        // With the explorer focused, "Run selected" depends on the explorer's
                        // current object. Otherwise it depends on whether the selected Object
                        // Explorer database has any test.
                        if (UnitTestExplorerIsFocused())
                        {
                             button.Enabled = (!testsBusy && IsLastUTEObjectTestableAndHasDbs());
                        }
                        else
                        {
                            button.Enabled = (!testsBusy && isOETestableObject && DoesDbHasAnyTest());
                        }
                        break;
                    case "Run last":
                        button.Enabled = (!testsBusy && isOETestableObject && m_lastExecutedObject != null);
                        break;
                    case "Run highlighted":
                        button.Enabled = (!testsBusy && IsActiveQueryEditorTestable());
                        break;
                    case "Run all":
                        button.Enabled = (!testsBusy && isOETestableObject);
                        break;
                    case "Stop running":
                        button.Visible = button.Enabled = (testsBusy && isOETestableObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Tries two private field names for the tree because the field name differs between Object
        /// Explorer implementations. It logs and returns null if neither exists.
        /// </summary>
        private TreeView GetTreeView(IObjectExplorerService objectExplorer)
        {
            FieldInfo fieldInfo = objectExplorer.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);

            if (fieldInfo == null)
            {
                fieldInfo = objectExplorer.GetType().GetField("objectExplorerTree", BindingFlags.Instance | BindingFlags.NonPublic);
            }

            if (fieldInfo == null)
            {
                LogHelper.LogWarning("!!!!Getting object explorer tree failed!!!!");
                return null;
            }
            return (TreeView)fieldInfo.GetValue(objectExplorer);
        }

        /// <summary>
        /// Looks up a localized command bar name under the key "&lt;language&gt;Tools", for example
        /// "deTools" for a German locale. Chinese locales use the parent culture's name instead of
        /// the two-letter code. The name argument is only returned when the lookup throws.
        /// </summary>
        private static string GetToolbarName(string name)
        {
            try
            {
                ResourceManager resourceManager = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());

                string partialResourceName;
                CultureInfo ci = CreateCultureInfo();
                if (ci.TwoLetterISOLanguageName == "zh")
                    partialResourceName = ci.Parent.Name + "Tools";
                else
                    partialResourceName = ci.TwoLetterISOLanguageName + "Tools";

                return resourceManager.GetString(partialResourceName);
            }
            catch (Exception ex)
            {
                // A missing resource set for the culture is expected, so only other errors are
                // logged.
                if (!ex.Message.Contains("Could not find any resources appropriate for the specified culture or the neutral culture."))
                {
                    LogHelper.LogException("Error in SsmsUT::GetToolbarName {0}", ex);
                }
            }

            return name;
        }

        /// <summary>
        /// Builds the culture from the locale ID reported by the extensibility model.
        /// </summary>
        private static CultureInfo CreateCultureInfo()
        {
            return new CultureInfo((int)ServiceCache.ExtensibilityModel.LocaleID);
        }

        /// <summary>
        /// Finds or creates the top-level "SelsaRen" menu, then adds the Unit Test popup at
        /// position 1 under it, with its resources, options and separators.
        /// </summary>
        private void AddToMainMenu(AddIn addIn)
        {
            try
            {
                var objCommandBars = m_dte.CommandBars as CommandBars;

                if (objCommandBars == null)
                {
                    return;
                }

                //find the main menu command bar (on the top of the main VS window)
                CommandBar objMenuBar = objCommandBars.ActiveMenuBar;

                if (objMenuBar == null)
                {
                    throw new Exception("MenuBar CommandBar object is unavailable.");
                }

                // The Controls indexer throws when no control has that caption. The catch then
                // creates the top-level popup at the Tools menu's index, placing it before Tools.
                try
                {
                    m_addInMainMenu = objMenuBar.Controls[MAIN_MENU_ID] as CommandBarPopup;
                }
                catch (Exception)
                {
                    var tools = objMenuBar.Controls["Tools"];

                    if (tools == null)
                        throw new Exception("Tools CommandBarControl object is unavailable.");

                    int toolsIndex = tools.Index;

                    m_addInMainMenu = objMenuBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing,
                                    toolsIndex, true) as CommandBarPopup;

                    if (m_addInMainMenu == null)
                    {
                        throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                    }

                    m_addInMainMenu.CommandBar.Name = MAIN_MENU_ID;
                    m_addInMainMenu.Caption = MAIN_MENU_ID;
                }

                // The Unit Test popup is inserted at position 1, the first slot under the
                // top-level menu.
                m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing,
                                                             1, true) as CommandBarPopup;

                if (m_addInMenu == null)
                {
                   throw new Exception("AddInMenu CommandBar object couldn't be created.");
                }

                if (m_addInMenu == null)
                {
                    return;
                }

                m_addInMenu.CommandBar.Name = MENU_ID;
                m_addInMenu.Caption = MENU_ID;

                //add resource menu
                AddResourcesMenu(addIn);

                AddOptionsMenu(addIn);

                AddSeparators();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::AddToMainMenu {0}", ex);
            }
        }

        /// <summary>
        /// Despite its name, this adds the command to the Unit Test popup. The item is registered
        /// in s_menus under its namespaced ShortName and in m_toolbarItems for the options dialog.
        /// </summary>
        private void AddToolbarItem(AddInToolbarItemBase toolbarItem)
        {
            if (!toolbarItem.ShortName.Contains(REDGATE_SQL_TEST_SHORTNAME))
            {
                toolbarItem.AddCommand(m_addInMenu.CommandBar, 0, false);
                s_menus.Add(AddNamespaceToName(toolbarItem.ShortName), toolbarItem);
                m_toolbarItems.Add(toolbarItem);
            }
        }

        /// <summary>
        /// Takes the first four characters of the DTE version. A version beginning "2014." gives
        /// "2014", and a string shorter than four characters throws.
        /// </summary>
        private string GetVersion()
        {
            return m_dte.Version.Substring(0, 4);
        }
       
        /// <summary>
        /// ToolbarPosition is called for its side effect of setting m_lastPosition. The existing
        /// toolbar is reused if one has the same name; otherwise one is created at that position.
        /// Default shortcuts are added when settingsExists is true. Six items are then registered,
        /// with the stop item kept for later state changes.
        /// </summary>
        private void AddToToolbar(bool settingsExists)
        {
            CommandBars cmdBars = (CommandBars)m_dte.CommandBars;

            if (m_ssmsVersion == SSMSVERSION2012)
            {
                ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2012);
            }
            else if (m_ssmsVersion == SSMSVERSION2014)
            {
                ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2014);
            }

            try
            {
                m_addinToolbar = cmdBars["SelsaRen Unit Test toolbar"];
            }
            catch { }

            if (m_addinToolbar == null)
            {
                // The final argument creates the toolbar as temporary.
                m_addinToolbar = cmdBars.Add("SelsaRen Unit Test toolbar", m_lastPosition, System.Type.Missing, true);
            }

            object shellService = ServiceCache.ServiceProvider.GetService(new Guid(GUID_SHELL_SERVICE));

            string toolTip = new LocalizationAddin().TestMethod(m_dte as DTE, shellService);

            UnitTestsOptions options = UnitTestsOptions.Instance;
            if (settingsExists)
            {
                SetDefaultShortcuts(options, new EventArgs());
            }

            AddToolbarItem(new RunHighlightedTestsToolbarItem(DteObject, GetAddInObject, toolTip, options));
            AddToolbarItem(new RunSelectedUTETestsToolbarItem(DteObject, GetAddInObject, toolTip, options));
            AddToolbarItem(new RunLastTestToolbarItem(DteObject, GetAddInObject, toolTip, options));
            AddToolbarItem(new QuickNewTestToolbarItem(DteObject, GetAddInObject, toolTip, options));
            AddToolbarItem(new UnitTestExplorerToolbarItem(DteObject, GetAddInObject, toolTip, options));
            m_stopTestToolbarItem = new StopTestToolbarItem(DteObject, GetAddInObject, toolTip, options);
            AddToolbarItem(m_stopTestToolbarItem);


            // Initial state: no Object Explorer object and not busy, so most buttons start
            // disabled.
            ManageAddinToolbar(false, null, false);
        }

        /// <summary>
        /// Appends one default key chord per toolbar command, identified by the item type's full
        /// name: Ctrl+Shift+Y highlighted, Ctrl+Shift+X selected, Ctrl+Shift+B last, Ctrl+Alt+E
        /// quick new test, Ctrl+Alt+U explorer, Ctrl+Alt+D stop. Neither parameter is read.
        /// </summary>
        private void SetDefaultShortcuts(object options, EventArgs e)
        {
            ShortcutDefinition highlightedTestRunner = new ShortcutDefinition(new KeyEventArgs(Keys.Y | Keys.Shift | Keys.Control));
            highlightedTestRunner.Id = typeof(RunHighlightedTestsToolbarItem).FullName;
            highlightedTestRunner.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(highlightedTestRunner);

            ShortcutDefinition selectedItem = new ShortcutDefinition(new KeyEventArgs(Keys.X | Keys.Shift | Keys.Control));
            selectedItem.Id = typeof(RunSelectedUTETestsToolbarItem).FullName;
            selectedItem.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(selectedItem);

            ShortcutDefinition lastItem = new ShortcutDefinition(new KeyEventArgs(Keys.B | Keys.Shift | Keys.Control));
            lastItem.Id = typeof(RunLastTestToolbarItem).FullName;
            lastItem.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(lastItem);

            ShortcutDefinition quickItem = new ShortcutDefinition(new KeyEventArgs(Keys.E | Keys.Control | Keys.Alt));
            quickItem.Id = typeof(QuickNewTestToolbarItem).FullName;
            quickItem.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(quickItem);

            ShortcutDefinition explorerItem = new ShortcutDefinition(new KeyEventArgs(Keys.U | Keys.Control | Keys.Alt));
            explorerItem.Id = typeof(UnitTestExplorerToolbarItem).FullName;
            explorerItem.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(explorerItem);

            ShortcutDefinition stop = new ShortcutDefinition(new KeyEventArgs(Keys.D | Keys.Control | Keys.Alt));
            stop.Id = typeof(StopTestToolbarItem).FullName;
            stop.ShortcutEnabled = true;
            UnitTestsOptions.Instance.Shortcuts.Add(stop);
        }


        /// <summary>
        /// Callback given to the options dialog to check a shortcut against existing DTE commands.
        /// </summary>
        private string CheckShortcuts(string shortcut)
        {
            Shortcuts sc = new Shortcuts();
            return sc.CheckCommands(shortcut, m_dte);
        }

        /// <summary>
        /// Finds the SQL editor context menu by localized name and inserts the "Run highlighted"
        /// item just after "Design Query In Editor...", starting a new group at "Execute". If the
        /// design command is missing, the exception from reading its Index is caught and logged.
        /// </summary>
        private void AddToEditorContextMenu()
        {
            CommandBars cmdBars = (CommandBars)m_dte.CommandBars;

            CommandBar editorContextMenu;

            try
            {
                editorContextMenu = cmdBars[GetToolbarName("SQL Files Editor Context")];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to modify editor context menu", ex);
                return;
            }

            if (editorContextMenu == null)
            {
                LogHelper.LogWarning("Unable to modify editor context menu");
                return;
            }

            CommandBarControl execute = editorContextMenu.Controls[GetToolbarName("Design Query In Editor...")];

            object shellService = ServiceCache.ServiceProvider.GetService(new Guid(GUID_SHELL_SERVICE));

            string toolTip = new LocalizationAddin().TestMethod(m_dte as DTE, shellService);

            try
            {
                CommandBarControl execDeb = editorContextMenu.Controls[GetToolbarName("E&xecute")];
                if (execDeb != null)
                {
                    execDeb.BeginGroup = true;
                }
                AddToEditorContextMenu(new RunHighlightedTestsEditorContextMenuItem(DteObject, GetAddInObject, toolTip), editorContextMenu, execute.Index + 1);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error adding context menus in SsmsCommandTarget::AddToEditorContextMenu", ex);
            }
        }

        private void AddToEditorContextMenu(AddInEditorContextMenuItemBase contextMenuItem, CommandBar cmb, int position)
        {
            contextMenuItem.AddCommand(cmb, position, true);
            m_contextMenus.Add(contextMenuItem);
        }

        /// <summary>
        /// If the explorer window already exists, it is enlarged to the minimum size if needed,
        /// shown and activated, and the callback runs at once. Otherwise the tool window is
        /// created, bound and subscribed, the controller is pointed at the explorer's manager, and
        /// the callback runs only after the asynchronous initialisation finishes.
        /// </summary>
        private void CreateTestExplorerIfRequiredAndShow(Action afterBecomeVisible)
        {
            object controlObject = null;

            Windows2 windows2 = (Windows2)m_dte.Windows;

            if (IsUnitTestsExplorerAvailable())
            {
                if (m_unitTestsWindow.Width < UTE_MIN_WIDTH || m_unitTestsWindow.Height < UTE_MIN_HEIGHT)
                {
                    m_unitTestsWindow.Width = UTE_MIN_WIDTH;
                    m_unitTestsWindow.Height = UTE_MIN_HEIGHT;
                }
                m_unitTestsWindow.Visible = true;
                ActivateUnitTestsWindow();
                if (afterBecomeVisible != null)
                {
                    afterBecomeVisible();
                }
                return;
            }

            List<ServerObject> serverObjects = GetConnectedServers();

            m_unitTestsWindow = (Window2)(windows2.CreateToolWindow2(m_addInInst,
                       typeof(UnitTestsWindow).Assembly.Location,
                       typeof(UnitTestsWindow).FullName,
                       GuiStrings.UNIT_TEST_EXPLORER, GUID_WINDOW_UNIT_TEST, ref controlObject));

            m_unitTestsWindowControl = (UnitTestsWindow)controlObject;

            m_unitTestsWindowControl.Bind(this, m_optionsProvider, m_databaseTestsManager);
            m_unitTestsWindowControl.UITestsManager.CurrentObjectChanged += HandleCurrentTestsExplorerObjectChanged;
            m_unitTestsWindowControl.UnitTestWindowSizeChange += UnitTestWindowSizeChange;
            // From here on the controller works on the explorer's data until an operation assigns
            // a different manager.
            m_testsController.UiTestsManager = m_unitTestsWindowControl.UITestsManager;

            // After initialisation, the window is maximised, docked and made non-linkable before
            // being shown.
            m_unitTestsWindowControl.InitAsync(serverObjects, () =>
            {
                if (m_unitTestsWindow != null)
                {
                    m_unitTestsWindow.WindowState = vsWindowState.vsWindowStateMaximize;
                    m_unitTestsWindow.IsFloating = false;
                    m_unitTestsWindow.Linkable = false;

                    m_unitTestsWindow.Visible = true;
                }

                if (afterBecomeVisible != null)
                {
                    afterBecomeVisible();
                }
            });
        }

        /// <summary>
        /// When the explorer control reports a size change while docked, the window is floated at
        /// the minimum size. A window that is already floating is left as it is.
        /// </summary>
        private void UnitTestWindowSizeChange()
        {
            if (m_unitTestsWindow.IsFloating == false)
            {
                m_unitTestsWindow.IsFloating = true;
                m_unitTestsWindow.Width = UTE_MIN_WIDTH;
                m_unitTestsWindow.Height = UTE_MIN_HEIGHT;
                m_unitTestsWindowControl.Width = UTE_MIN_WIDTH;
                m_unitTestsWindowControl.Height = UTE_MIN_HEIGHT;
            }
        }

        /// <summary>
        /// The lock makes sure only one progress bar window is created. The window starts
        /// minimised, docked and linkable.
        /// </summary>
        private void CreateProgressBarIfRequired()
        {
            lock (m_progressLock)
            {
                if (IsProgressBarAvailable())
                {
                    return;
                }

                object controlObject = null;

                Windows2 windows2 = (Windows2)m_dte.Windows;

                m_progressBarWindow = (Window2)(windows2.CreateToolWindow2(m_addInInst,
                                                                    typeof(ProgressBarWindow).Assembly.Location,
                                                                    typeof(ProgressBarWindow).FullName,
                                                                    PROGRESS_BAR, GUID_WINDOW_PROGRESS_BAR,
                                                                    ref controlObject));

                m_progressBarControl = (ProgressBarWindow)controlObject;
                if (m_progressBarWindow != null)
                {
                    m_progressBarWindow.WindowState = vsWindowState.vsWindowStateMinimize;
                    m_progressBarWindow.IsFloating = false;
                    m_progressBarWindow.Linkable = true;
                }
            }
        }

        private void DisconnectOEAfterExecute(string guid, int id, object customIn, object customOut)
        {
            LogHelper.LogInformation("disconnect");
        }

        /// <summary>
        /// Same steps as CreateQueryForScript: copy the active connection, override server,
        /// database and options, open a blank script, and return the active document. It returns
        /// null when no query window is connected.
        /// </summary>
        private Document CreateActiveDocument(string connectionString, string dbName)
        {
            Document doc = null;
            IScriptFactory scriptFactory = ServiceCache.ScriptFactory;
            if (scriptFactory != null)
            {
                SqlConnection cnn = new SqlConnection(connectionString);

                UIConnectionInfo uici;

                if (ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo != null)
                {
                    uici = new UIConnectionInfo(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
                }
                else
                {
                    MetroMessagesUnitTest.Info(ServiceCache.MainShellWindow, GuiStrings.Connect_To_Server);
                    return null;
                }

                uici.ServerName = cnn.DataSource;
                uici.AdvancedOptions["DATABASE"] = dbName;
                uici.AdvancedOptions["PACKET_SIZE"] = "4096";
                uici.AdvancedOptions["CONNECTION_TIMEOUT"] = "15";
                uici.AdvancedOptions["EXEC_TIMEOUT"] = "0";
                scriptFactory.CreateNewBlankScript(ScriptType.Sql, uici, null);
                doc = m_dte.ActiveDocument;
            }

            return doc;
        }

        /// <summary>
        /// The database is added to the saved explorer layout before installing. The failure
        /// handler is attached only when the event has no subscribers at all, so it is never
        /// attached twice.
        /// </summary>
        private void StartInstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            SaveLayout(nodeContext, false);
            //register framework install canceled, to be able to remove installed framework if iu was cancelled
            if (InstallFrameworkStatusEvent == null)
            {
                InstallFrameworkStatusEvent += OnInstallFrameworkStatusEvent;
            }
            StartInstalltSQLt(nodeContext);
        }

        /// <summary>
        /// Undoes the layout addition made before installing when the install reports failure. It
        /// only acts while the explorer window has not been created.
        /// </summary>
        private void OnInstallFrameworkStatusEvent(IMappedObject mappedObject)
        {
            if (m_unitTestsWindowControl == null)
            {
                SaveLayout(mappedObject);
            }
        }

        /// <summary>
        /// Rebuilds each saved server's database list and adds or removes the given database on the
        /// matching server. For example, server A with [db1], database db2 and remove false becomes
        /// [db1, db2]. Removal drops only the first matching entry. The layout is then saved
        /// through the options provider.
        /// </summary>
        private void SaveLayout(IMappedObject mappedObject, bool remove = true)
        {
            List<ServerRecord> servers = new List<ServerRecord>(UnitTestExplorerLayout.Instance.Servers);
            List<string> dbs = new List<string>();
            foreach (ServerRecord server in servers)
            {
                dbs.AddRange(server.Databases);
                if (server.Name.Equals(mappedObject.Server))
                {
                    if (remove)
                        dbs.Remove(mappedObject.Database);
                    else
                        dbs.Add(mappedObject.Database);
                }
                server.Databases = dbs.ToArray();
                dbs.Clear();
            }
            UnitTestExplorerLayout.Instance.Servers = servers;
            UnitTestExplorerLayout.Instance.Save(m_optionsProvider);
        }


        /// <summary>
        /// Attaches the layout cleanup once, then starts the uninstall. After uninstalling, the
        /// database is removed from the saved layout.
        /// </summary>
        private void StartUninstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            if (UninstallFrameworkStatusEvent == null)
            {
                UninstallFrameworkStatusEvent += OnUninstallFrameworkStatusEvent;
            }
            UninstallFramework(nodeContext);
        }

        private void OnUninstallFrameworkStatusEvent(IMappedObject obj)
        {
            SaveLayout(obj);
        }

        /// <summary>
        /// Reinstalls or updates the framework. On failure, menus and the explorer entry are
        /// refreshed before the warning is shown.
        /// </summary>
        private void ReinstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            Installer.StartFrameworkReinstallation(m_mainWindowSubclass, CreateWebDataProvider(), m_uiDialogsProvider, nodeContext, success =>
            {
                if (success)
                {
                    MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.tSQLt_successfully_installed);
                }
                else
                {
                    UpdateFrameworkInstallationState(nodeContext);
                    MetroMessagesUnitTest.Warning(m_mainWindowSubclass, GuiStrings.Failed_to_install_framework);
                }
            });
        }

        private void CreateTestForDatabaseFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            DatabaseObject database = nodeContext.ConvertToDatabase();
            ShowNewTestWithEditor(m_dataProviderWrapper, database);
        }

        /// <summary>
        /// The explorer is shown first and the run starts in its callback. DoesDbHasAnyTest
        /// examines the database of m_lastSelectedOENode. A failed result is turned into an
        /// exception so that ExecUnitTestAction's error path reports it.
        /// </summary>
        private void RunDatabaseFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            ShowUnitTestsExplorer(() =>
            {
                DatabaseObject databaseObj = nodeContext.ConvertToDatabase();

                if (!DoesDbHasAnyTest())
                {
                    MetroMessagesUnitTest.Info(null, "Selected database does not contain unit tests");
                    return;
                }

                Func<bool> backgroundExecute = () =>
                {

                    ExecResult result = RunTest(m_dataProviderWrapper, databaseObj);
                    if (result.Fail)
                    {
                        throw new Exception(result.Data);
                    }

                    return true;
                };
                ExecUnitTestAction(backgroundExecute, "Test execution", "Object explorer Run test execution error");
            });
        }

        private void RunClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            ShowUnitTestsExplorer(() =>
            {
                TestClassObject testClassObj = nodeContext.ConvertToClass();

                Func<bool> backgroundExecute = () =>
                {
                    ExecResult result = RunTest(m_dataProviderWrapper, testClassObj);
                    if (result.Fail)
                    {
                        throw new Exception(result.Data);
                    }

                    return true;
                };
                ExecUnitTestAction(backgroundExecute, "Test execution", "Object explorer Run test execution error");
            });
        }

        private void CreateTestForClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestClassObject testClass = nodeContext.ConvertToClass();
            ShowNewTestWithEditor(m_dataProviderWrapper, testClass);
        }


        /// <summary>
        /// Any error text from EditClass is discarded.
        /// </summary>
        private void EditClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestClassObject testClass = nodeContext.ConvertToClass();
            string error;
            EditClass(testClass, out error);
        }

        /// <summary>
        /// Runs the delete through ExecUnitTestAction. A result without Success becomes an
        /// exception with the result data as its message.
        /// </summary>
        private void DeleteClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestClassObject testClassObj = nodeContext.ConvertToClass();

            Func<bool> backgroundExecute = () =>
            {
                ExecResult result = DeleteClass(m_dataProviderWrapper, testClassObj);
                if (!result.Success)
                {
                    throw new Exception(result.Data);
                }

                return true;
            };

            ExecUnitTestAction(backgroundExecute, "Test execution", "Object explorer Run test execution error");
        }

        private void RunTestFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            var test = nodeContext == null ? null : nodeContext.ConvertToTest();
            RunTestFromObjectExplorer(test);
        }

        /// <summary>
        /// A null object means run all. In that case the explorer's server list is copied into the
        /// data provider wrapper first, so the run uses the same connections. RunTest then replaces
        /// null with ServerObject.EMPTY.
        /// </summary>
        private void RunTestFromObjectExplorer(IObject obj = null)
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backgroundExecute = () =>
                {
                    if (obj == null)
                    {
                        //update RunAll server selection in order to use correct connection string
                        var servers = m_unitTestsWindowControl.UITestsManager.GetServers();
                        m_dataProviderWrapper.SetServers(servers.ToList());
                    }

                    ExecResult result = RunTest(m_dataProviderWrapper, obj);
                    if (result.Fail)
                    {
                        throw new Exception(result.Data);
                    }

                    return true;
                };
                ExecUnitTestAction(backgroundExecute, "Test execution", "Object explorer Run test execution error");
            });
        }

        /// <summary>
        /// EditTest is called inside ExecUnitTestAction, so loading a large test shows progress,
        /// and its error text becomes the exception message.
        /// </summary>
        private void EditTestFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestObject testObj = nodeContext.ConvertToTest();

            string error;
            Func<bool> backgroundExecute = () =>
            {
                if (!EditTest(testObj, out error))
                {
                    throw new Exception(error);
                }

                return true;
            };

            this.ExecUnitTestAction(backgroundExecute, "Loading test data", "Object explorer edit test error");
        }

        private void DeleteTestFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestObject testObj = nodeContext.ConvertToTest();

            Func<bool> backgroundExecute = () =>
            {
                ExecResult result = DeleteTest(m_dataProviderWrapper, testObj);
                if (result.Fail)
                {
                    throw new Exception(result.Data);
                }

                return true;
            };

            ExecUnitTestAction(backgroundExecute, "Deleting test", "Object explorer delete test error");
        }

        /// <summary>
        /// "Available" means the tool window has been created, whether or not it is visible.
        /// </summary>
        private bool IsUnitTestsExplorerAvailable()
        {
            return m_unitTestsWindow != null;
        }

        private bool IsUnitTestsExplorerVisible()
        {
            return IsUnitTestsExplorerAvailable() && m_unitTestsWindow.Visible;
        }

        /// <summary>
        /// Focus is decided by caption, so it depends on the explorer keeping its localized title.
        /// </summary>
        private bool UnitTestExplorerIsFocused()
        {
            return (m_wndThatHasFocus != null && m_wndThatHasFocus.Caption.Equals(GuiStrings.UNIT_TEST_EXPLORER));
        }

        private bool IsProgressBarAvailable()
        {
            return m_progressBarWindow != null;
        }

        /// <summary>
        /// Activates the explorer only if it is not already DTE's active window.
        /// </summary>
        private void ActivateUnitTestsWindow()
        {
            if (m_dte.ActiveWindow != m_unitTestsWindow)
            {
                m_unitTestsWindow.Activate();
            }
        }

        /// <summary>
        /// Checks whether the explorer's current object can be run. A database needs tests via
        /// GetTestsOfClass, a class needs at least one test, and a test object always qualifies.
        /// The object must also be a testable object in CachedProperties.
        /// </summary>
        private bool IsLastUTEObjectTestableAndHasDbs()
        {
            if (!IsUnitTestsExplorerAvailable()) return false;

            var currentObj = m_unitTestsWindowControl.UITestsManager.GetCurrentObject();
            if (currentObj == null)
                return false;

            bool testable = false;

            switch (currentObj.ObjectType)
            {
                case ObjectType.None:
                    return false;
                case ObjectType.Server:
                        var server = currentObj as ServerObject;
                        var dbs = m_unitTestsWindowControl.UITestsManager.GetDatabases(server);

                        foreach (var db in dbs)
                        {
                            testable = GetTestsOfClass(db);
                        }
                    break;
                case ObjectType.Database:
                    DatabaseObject db1 = currentObj as DatabaseObject;
                    testable = GetTestsOfClass(db1);
                    break;
                case ObjectType.TestClass:
                    var classObj = currentObj as TestClassObject;
                    testable = GetTests(classObj);
                    break;
                case ObjectType.Test:
                    if (currentObj is TestObject)
                        testable = true;
                    break;
                default:
                    return false;
            }


            return (CachedProperties.IsTestableObject(currentObj) && testable);

        }

        /// <summary>
        /// Maps each test class to whether it has tests and takes the first value. With no test
        /// classes, FirstOrDefault on bool gives false.
        /// </summary>
        private bool GetTestsOfClass(DatabaseObject databaseObject)
        {
            return m_unitTestsWindowControl.UITestsManager.GetTestClasses(databaseObject).Data.Select(testClassObject => GetTests(testClassObject)).FirstOrDefault();
        }

        private bool GetTests(TestClassObject classObject)
        {
            if (m_unitTestsWindowControl.UITestsManager.GetTests(classObject).Data.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Points the controller at the data provider wrapper as a side effect, then checks the
        /// selected Object Explorer database class by class and stops at the first class that has a
        /// test. m_lastSelectedOENode must be set.
        /// </summary>
        private bool DoesDbHasAnyTest()
        {
            m_testsController.UiTestsManager = m_dataProviderWrapper;
            DatabaseObject db = m_lastSelectedOENode.ConvertToDatabase();
            foreach (TestClassObject classObject in m_testsController.GetTestClasses(db).Data)
            {
                if (m_testsController.GetTests(classObject).Data.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Testable only when a database can be worked out for the editor and CachedProperties
        /// marks it testable.
        /// </summary>
        private bool IsActiveQueryEditorTestable()
        {
            DatabaseObject database = GetDatabaseForTheActiveWindow();
            return (database != null && CachedProperties.IsTestableObject(database));
        }

        /// <summary>
        /// The installer callback receives a result list. An empty list raises the install status
        /// event. A first element of false shows the second element as a warning and raises the
        /// event. Otherwise menus are refreshed, the database is added to an existing explorer, and
        /// success is shown. For example, [false, "msg"] warns with "msg".
        /// </summary>
        private void StartInstalltSQLt(IMappedObject nodeContext)
        {
            Installer.StartFrameworkInstallation(m_mainWindowSubclass, CreateWebDataProvider(), m_uiDialogsProvider, nodeContext,
                                                 (success) =>
                                                 {
                                                     if (success.Count == 0)
                                                     {
                                                         OnInstallStatusEvent(nodeContext);
                                                     }
                                                     else if (!(bool)success[0])
                                                     {
                                                         MetroMessagesUnitTest.Warning(m_mainWindowSubclass, success[1].ToString());
                                                         OnInstallStatusEvent(nodeContext);
                                                     }
                                                     else
                                                     {
                                                         UpdateFrameworkInstallationState(nodeContext);
                                                         if (m_unitTestsWindowControl != null)
                                                         {
                                                             m_unitTestsWindowControl.AddNewDatabase(new ServerObject(nodeContext.Server, nodeContext.ConnectionString), nodeContext.ConvertToDatabase());
                                                         }
                                                         MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.tSQLt_successfully_installed);
                                                     }
                                                 });
        }

        /// <summary>
        /// On success, menus and the explorer entry are refreshed just as after a framework
        /// install.
        /// </summary>
        private void StartInstallSQLCopTests(IMappedObject nodeContext)
        {
            Installer.StartSqlCopInstallation(m_mainWindowSubclass, m_uiDialogsProvider, nodeContext, (success) =>
            {
                if (!success)
                {
                    MetroMessagesUnitTest.Warning(m_mainWindowSubclass, GuiStrings.SQLCOP_FAILED_TO_INSTALLED);
                }
                else
                {
                    UpdateFrameworkInstallationState(nodeContext);
                    MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.SQLCOP_INSTALLED_SUCCESS);
                }
            });
        }

        /// <summary>
        /// OnInstallStatusEvent and OnUninstallStatusEvent raise their event only when it has
        /// subscribers.
        /// </summary>
        private void OnInstallStatusEvent(IMappedObject obj)
        {
            if (InstallFrameworkStatusEvent != null)
            {
                InstallFrameworkStatusEvent(obj);
            }
        }

        private void OnUninstallStatusEvent(IMappedObject obj)
        {
            if (UninstallFrameworkStatusEvent != null)
            {
                UninstallFrameworkStatusEvent(obj);
            }
        }

        /// <summary>
        /// Refreshes toolbar state and reloads the database in the explorer if the explorer exists.
        /// </summary>
        private void UpdateFrameworkInstallationState(IMappedObject nodeContext)
        {
            UpdateMenusStates();

            var database = nodeContext.ConvertToDatabase();
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.RefreshDatabase(database);
            }
        }

        private bool IsBusy()
        {
            return m_testsBusy;
        }

        /// <summary>
        /// Every change of the busy flag is also sent to the Installer, the toolbar buttons and the
        /// explorer control, so all of them agree on whether a run is in progress.
        /// </summary>
        private void SetBusy(bool busy)
        {
            m_testsBusy = busy;
            SelsaRen.UnitTest.UI.Utils.Installer.SetBusy(busy);
            UpdateMenusStates();

            if (m_unitTestsWindowControl != null)
            {
                m_unitTestsWindowControl.SetBusy(busy);
            }
        }

        private void UpdateMenusStates()
        {
            UpdateAddinToolbar();
        }

        private void UpdateAddinToolbar()
        {
            ManageAddinToolbar(IsUnitTestsObject(), m_lastSelectedOENode, IsBusy());
        }

        /// <summary>
        /// Removes the old node submenu and its s_menus entries before building a new one from the
        /// last selection's menu items. Without the removal, re-adding the same keys would throw.
        /// </summary>
        private void UpdateMenuItems()
        {
            if (m_addInNodeSubMenu != null)
            {
                m_addInNodeSubMenu.Delete(System.Type.Missing);
                foreach (var menu in m_nodeMenus)
                {
                    s_menus.Remove(menu.FullName);
                }

                m_nodeMenus.Clear();
                m_nodeMenuItems.Clear();

                m_addInNodeSubMenu = null;
            }

            if (m_lastMenuItems != null && m_lastMenuItems.Any())
            {
                AddNodeMenu(m_addInInst, m_lastSelectedOENode, m_lastMenuItems);
            }
        }

        /// <summary>
        /// Reads the globally selected node and caches its unit-test properties. No selection gives
        /// false.
        /// </summary>
        private static bool IsUnitTestsObject()
        {
            if (SsmsManager.CurrentSelectedNode == null)
            {
                return false;
            }

            return CachedProperties.CacheIfNotCached(SsmsManager.CurrentSelectedNode);
        }

        /// <summary>
        /// Ignored while busy. Whether the explorer is visible is captured once at the start. When
        /// it is visible, the action runs through Async without a progress form and errors are only
        /// logged. Otherwise a ProgressForm runs it, and errors close the form and show the inner
        /// exception's message, or "unknown error" if there is none.
        /// </summary>
        private void ExecUnitTestAction(Func<bool> backgroundExecute, string progressMessage, string logErrorMessage)
        {
            if (IsBusy())
            {
                return;
            }

            bool utiTestsExplorerVisible = IsUnitTestsExplorerVisible();

            Action<bool> ok = result =>
            {
                SetBusy(false);
                if (!utiTestsExplorerVisible)
                {
                    CloseProgress();
                }
            };

            Action<AggregateException> error = ex =>
            {
                LogHelper.LogException(logErrorMessage, ex);
                SetBusy(false);
                if (utiTestsExplorerVisible)
                {
                    return;
                }
                CloseProgress();
                string errorMessage = ex == null || ex.InnerException == null ? global::SelsaRen.UnitTest.Properties.Resources.Unknown_error : ex.InnerException.Message;
                MetroMessagesUnitTest.Warning(errorMessage, MessageBoxButtons.OK);
            };

            if (utiTestsExplorerVisible)
            {
                this.Async(backgroundExecute, ok, error);
            }
            else
            {
                m_testsProgressForm = new ProgressForm(progressMessage, backgroundExecute, ok, error);
                m_testsProgressForm.Show();
            }
        }

        /// <summary>
        /// Closing also clears the field, so a second call does nothing.
        /// </summary>
        private void CloseProgress()
        {
            if (m_testsProgressForm != null)
            {
                m_testsProgressForm.Close();
                m_testsProgressForm = null;
            }
        }


        //Invoke in Main Thread
        private void ExecInUIAsync(Action uiAction)
        {
            m_originalSynchronizationContext.Post((state) => uiAction(), null);
        }

        /// <summary>
        /// Ignored while busy. After the new-test dialog, busy is cleared explicitly, and a created
        /// test is opened in the editor through EditTest.
        /// </summary>
        private void ShowNewTestWithEditor(IUITestsManager testsManager, IObject parent)
        {
            if (IsBusy())
            {
                return;
            }
            m_testsController.UiTestsManager = testsManager;
            TestObject testObject = m_testsController.ShowNewTest(this, parent);
            SetBusy(false);
            if (testObject != null)
            {
                string error;
                EditTest(testObject, out error);
            }
        }

        private INodeInformation FindOENode(IObject obj, out string context)
        {
            return ObjectExplorerHelper.FindOENode(this, obj, out context);
        }

        private INodeInformation FindParentOENode(IObject obj)
        {
            return ObjectExplorerHelper.FindParentOENode(this, obj);
        }

        /// <summary>
        /// Asks the node for its INavigableItem service and refreshes its children. If the service
        /// is missing, a warning with the node's context is logged.
        /// </summary>
        private void TryRefreshNode(INodeInformation node)
        {
            var navigable =
                (node as IServiceProvider).GetService(typeof(INavigableItem)) as INavigableItem;
            if (navigable == null)
            {
                LogHelper.LogWarning(string.Format("Navigable item not found for : {0}",
                    ((INodeContext)node).Context));
                return;
            }
            navigable.Refresh(NavigableItemRefreshFlags.RefreshChildren);
        }

        /// <summary>
        /// Changes that come from the Object Explorer tracker pass false, since the node already
        /// exists there. Other callers refresh the parent node.
        /// </summary>
        private void HandleObjectAdded(IObject parent, IObject newObj, bool updateObjectExplorer)
        {
            //Update UI
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectAdded(parent, newObj);
            }

            if (!updateObjectExplorer)
            {
                return;
            }

            //update object explorer
            INodeInformation node = FindParentOENode(newObj);
            if (node == null)
            {
                LogHelper.LogWarning("Parent node not found : " + newObj.Name);
                return;
            }
            TryRefreshNode(node);
        }

        /// <summary>
        /// Removes the object from the explorer tree if the explorer exists, and always clears it
        /// from CachedProperties.
        /// </summary>
        private void HandleObjectDeleted(IObject obj, bool updateObjectExplorer)
        {
            //Update UI
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectDeleted(obj);
            }

            //Update cached properties
            CachedProperties.CleanObjectCache(obj);
        }

        /// <summary>
        /// For each added class or test node, the node's properties are cached and the node is
        /// converted and reported to the explorer. A node that fails the cache check or conversion
        /// ends the handler for the rest of the batch.
        /// </summary>
        private void ObjectExplorerOnItemAdded(object sender, NodesChangedEventArgs nodesChangedEventArgs)
        {
            foreach (INavigationContext context in nodesChangedEventArgs.ChangedNodes)
            {
                SsmsNodeContext c = new SsmsNodeContext(context);

                switch (c.NodeType)
                {
                    case ObjectType.TestClass:
                        if (!CachedProperties.CacheIfNotCached(c))
                        {
                            return;
                        }

                        TestClassObject tco = c.ConvertToClass();
                        if (tco == null)
                        {
                            return;
                        }

                        HandleObjectAdded(tco.Database, tco, false);
                        break;
                    case ObjectType.Test:
                        if (!CachedProperties.CacheIfNotCached(c))
                        {
                            return;
                        }

                        TestObject to = c.ConvertToTest();
                        if (to == null)
                        {
                            return;
                        }

                        HandleObjectAdded(to.TestClass, to, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors ObjectExplorerOnItemAdded for removed class and test nodes and reports them as
        /// deleted without refreshing Object Explorer.
        /// </summary>
        private void ObjectExplorerOnItemRemoved(object sender, NodesChangedEventArgs e)
        {
            foreach (INavigationContext context in e.ChangedNodes)
            {
                SsmsNodeContext c = new SsmsNodeContext(context);

                switch (c.NodeType)
                {
                    case ObjectType.TestClass:
                        if (!CachedProperties.CacheIfNotCached(c))
                        {
                            return;
                        }

                        TestClassObject tco = c.ConvertToClass();
                        if (tco == null)
                        {
                            return;
                        }

                        HandleObjectDeleted(tco, false);
                        break;
                    case ObjectType.Test:
                        if (!CachedProperties.CacheIfNotCached(c))
                        {
                            return;
                        }

                        TestObject to = c.ConvertToTest();
                        if (to == null)
                        {
                            return;
                        }

                        HandleObjectDeleted(to, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the first registered item whose button text equals the caption, ignoring case, and
        /// returns that item's SeparatorMenu flag. No match gives false.
        /// </summary>
        private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
        {
            bool found = false;

            foreach (KeyValuePair<string, AddInMenuItemBase> kvp in dict)
            {
                if (StringUtility.Compare(kvp.Value.ButtonText, commandCaption, true) == 0)
                {
                    found = kvp.Value.SeparatorMenu;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Sets BeginGroup on the Unit Test popup's controls and one nested level below them. The
        /// resources submenu is then processed by AddSubMenuSeparators.
        /// </summary>
        private void AddSeparators()
        {
            foreach (CommandBarControl m in m_addInMenu.Controls)
            {
                m.BeginGroup = DoesCommandBeginGroup(m.Caption, s_menus);
                CommandBarPopup subMenu = m as CommandBarPopup;
                if (subMenu != null)
                {
                    foreach (CommandBarControl ccb in subMenu.Controls)
                    {
                        ccb.BeginGroup = DoesCommandBeginGroup(ccb.Caption, s_menus);
                    }
                }
            }

            if (m_addInResourcesSubMenu != null)
            {
                AddSubMenuSeparators(m_addInResourcesSubMenu);
            }
        }

        private void AddSubMenuSeparators(CommandBarPopup addInResourcesSubMenu)
        {
            foreach (CommandBarControl m in addInResourcesSubMenu.Controls)
            {
                m.BeginGroup = DoesCommandBeginGroup(m.Caption, s_menus);
                CommandBarPopup subMenu = m as CommandBarPopup;
                if (subMenu != null)
                {
                    foreach (CommandBarControl ccb in subMenu.Controls)
                    {
                        ccb.BeginGroup = DoesCommandBeginGroup(ccb.Caption, s_menus);
                    }
                }
            }
        }

        /// <summary>
        /// The resources popup goes at position 1 when the Unit Test popup is empty and at position
        /// 2 otherwise. Each resource item is added at position 0 and registered by FullName. The
        /// Activate item is registered under the namespaced ShortName instead, which is the key
        /// Exec uses to delete it.
        /// </summary>
        private void AddResourcesMenu(AddIn addIn)
        {
            object count;
            if (m_addInMenu.CommandBar.Controls.Count == 0)
            {
                count = 1;
            }
            else
            {
                count = 2;
            }
            m_addInResourcesSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing,
                                                            count, true) as CommandBarPopup;

            if (m_addInResourcesSubMenu == null)
            {
                throw new Exception("AddIn Resources CommandBar object couldn't be created.");
            }

            ResourcesMenu item = new ResourcesMenu(this);
            try
            {
                m_addInResourcesSubMenu.CommandBar.Name = item.ShortName;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::CreateResourcesSubMenu", ex);
            }
            m_addInResourcesSubMenu.Caption = item.ButtonText;
            s_menus.Add(item.FullName, item);

            SendLogsMenu sendLogItem = new SendLogsMenu(this);
            sendLogItem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(sendLogItem.FullName, sendLogItem);

            HelpMenu hitem = new HelpMenu(m_dte, addIn);
            hitem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(hitem.FullName, hitem);
            
            SupportCenterMenu supportCenter = new SupportCenterMenu(this);
            supportCenter.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(supportCenter.FullName, supportCenter);
            
            ProductPageMenu productPage = new ProductPageMenu(this);
            productPage.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(productPage.FullName, productPage);

            AboutMenu aitem = new AboutMenu(m_dte, addIn);
            aitem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(aitem.FullName, aitem);

            ContactUsMenu cusitem = new ContactUsMenu(this);
            cusitem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(cusitem.FullName, cusitem);

            //add activation
            if (!ActivationHelper.IsProductActivated())
            {
                ActivateMenu acitem = new ActivateMenu(m_dte, addIn);
                acitem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, acitem.ShortName), acitem);
            }

            CheckForUpdatesMenu cfuitem = new CheckForUpdatesMenu(m_dte, addIn);
            cfuitem.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(cfuitem.FullName, cfuitem);
        }

        private void AddOptionsMenu(AddIn addIn)
        {
            var optionsItem = new OptionsMenu(m_dte, addIn);
            optionsItem.AddCommand(m_addInMenu.CommandBar, 0, false);
            s_menus.Add(optionsItem.FullName, optionsItem);
        }

        /// <summary>
        /// Builds the node submenu at position 1 from the selected node's menu descriptions,
        /// visited last to first and skipping items hidden for this node. m_nodeMenus holds the
        /// container plus each added item. For example, three descriptions with one hidden give a
        /// Count of 3, so the submenu is shown. If all are hidden, the Count is 1 and it is hidden.
        /// </summary>
        private void AddNodeMenu(AddIn addIn, SsmsNodeContext nodeContext,
            List<SsmsMenuItemDescription> menuItems)
        {
            //create submenu
            m_addInNodeSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing,
                                               1, true) as CommandBarPopup;
            if (m_addInNodeSubMenu == null)
            {
                throw new Exception("AddIn node CommandBar object couldn't be created.");
            }
            NodeMenu item = new NodeMenu(this, nodeContext);


            try
            {
                m_addInNodeSubMenu.CommandBar.Name = item.ShortName;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::AddNodeMenu", ex);
            }

            m_addInNodeSubMenu.Caption = item.ButtonText;
            s_menus.Add(item.FullName, item);
            m_nodeMenus.Add(item);
            //populate it with submenus
            foreach (SsmsMenuItemDescription menuItem in menuItems.ToArray().Reverse())
            {
                if (!SsmsMenu.EvalItemVisibility(nodeContext, menuItem.Name))
                {
                    continue;
                }
                NodeSubMenu nodeSubMenu = new NodeSubMenu(m_dte, addIn, menuItem);
                nodeSubMenu.AddCommand(m_addInNodeSubMenu.CommandBar, 0, false);
                s_menus.Add(nodeSubMenu.FullName, nodeSubMenu);
                m_nodeMenus.Add(nodeSubMenu);
                // A duplicate menu item name would make this Add throw.
                m_nodeMenuItems.Add(AddNamespaceToName(menuItem.Name), menuItem);
            }

            //hide the submenu container when it holds no items
            m_addInNodeSubMenu.Visible = m_nodeMenus.Count > 1;
            AddSubMenuSeparators(m_addInNodeSubMenu);
        }

        /// <summary>
        /// Collects and packs the log files.
        /// </summary>
        private void SendEmail(bool blockCallingThread = false)
        {
            LogFilesCollector.PackLogFiles(m_unitTestsWindowControl);
        }

        /// <summary>
        /// If the explorer is already visible, it is activated and the callback runs immediately.
        /// Otherwise the callback runs once the window is shown, which can be after asynchronous
        /// initialisation.
        /// </summary>
        private void ShowUnitTestsExplorer(Action afterBecomeVisible = null)
        {
            if (IsUnitTestsExplorerVisible())
            {
                ActivateUnitTestsWindow();
                if (afterBecomeVisible != null)
                {
                    afterBecomeVisible();
                }
            }
            else
            {
                CreateTestExplorerIfRequiredAndShow(afterBecomeVisible);
            }
        }

        /// <summary>
        /// ShowProgressBar and HideProgressBar both create the window if it does not exist yet, so
        /// m_progressBarWindow is non-null before its visibility is set.
        /// </summary>
        private void ShowProgressBar()
        {
            if (!IsProgressBarAvailable())
            {
                CreateProgressBarIfRequired();
            }

            m_progressBarWindow.Visible = true;
        }

        private void HideProgressBar()
        {
            if (!IsProgressBarAvailable())
            {
                CreateProgressBarIfRequired();
            }

            m_progressBarWindow.Visible = false;
        }

        /// <summary>
        /// Returns the servers currently connected in Object Explorer.
        /// </summary>
        private static List<ServerObject> GetConnectedServers()
        {
            ServersWrapper wr = new ServersWrapper();
            return wr.GetServers();
        }

        /// <summary>
        /// Chooses the run scope from the node type. Other node types do nothing.
        /// </summary>
        private void RunNodeTestsFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            switch (nodeContext.NodeType)
            {
                case ObjectType.Database:
                    RunDatabaseFromObjectExplorer(nodeContext);
                    break;
                case ObjectType.TestClass:
                    RunClassFromObjectExplorer(nodeContext);
                    break;
                case ObjectType.Test:
                    RunTestFromObjectExplorer(nodeContext);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The explorer's current object is read when the background action runs, not when the
        /// command was issued.
        /// </summary>
        private void RunSelectedTestFromUnitTestsExplorer()
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backgroundExecute = () =>
                {
                    IObject selectedTest = m_unitTestsWindowControl.UITestsManager.GetCurrentObject();
                    ExecResult result = RunTest(m_unitTestsWindowControl.UITestsManager, selectedTest);
                    if (result.Fail)
                    {
                        throw new Exception(result.Data);
                    }

                    return true;
                };
                ExecUnitTestAction(backgroundExecute, "Test execution", "Tests explorer Run test execution error");
            });
        }

        private void RunLastTest()
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backgroundExecute = () =>
                {
                    ExecResult result = RunTest(m_unitTestsWindowControl.UITestsManager, m_lastExecutedObject);
                    if (result.Fail)
                    {
                        throw new Exception(result.Data);
                    }

                    return true;
                };
                ExecUnitTestAction(backgroundExecute, "Test execution", "Tests explorer Run test execution error");
            });
        }

        /// <summary>
        /// Requires a selected unit-test node. A test node uses its class as the parent, and other
        /// node types return without creating anything.
        /// </summary>
        private void QuickNewTest()
        {
            if (m_lastSelectedOENode == null || !IsUnitTestsObject())
            {
                MetroMessagesUnitTest.Warning(GuiStrings.Select_unit_test_object, MessageBoxButtons.OK);
                return;
            }

            IObject parent;
            switch (m_lastSelectedOENode.NodeType)
            {
                case ObjectType.Database:
                    parent = m_lastSelectedOENode.ConvertToDatabase();
                    break;
                case ObjectType.TestClass:
                case ObjectType.Test:
                    parent = m_lastSelectedOENode.ConvertToClass();
                    break;
                default:
                    return;
            }

            ShowNewTestWithEditor(m_dataProviderWrapper, parent);
        }

        /// <summary>
        /// Deletes the first menu bar control captioned "SelsaRen Unit Test". When there is none,
        /// nothing happens.
        /// </summary>
        private static void RemoveMenuItems(CommandBars bars)
        {
            // Looks up the menu bar by its localized name through GetToolbarName.
            CommandBar cmd = bars[GetToolbarName(MENUBAR)];
            CommandBarControl item = null;
            foreach (CommandBarControl temp in cmd.Controls)
            {
                if (MENU_ID.Equals(temp.Caption))
                {
                    item = temp;
                    break;
                }
            }
            if (item != null)
            {
                item.Delete(false);
            }
        }

        /// <summary>
        /// Finds the editor's database, parses the selected text into a test object and returns it
        /// only if it is testable. GetDatabaseForTheActiveWindow returns null when no text document
        /// exists, so td is non-null by the time its selection is read.
        /// </summary>
        private IObject ProcessHighlightedObject()
        {
            DatabaseObject database = GetDatabaseForTheActiveWindow();
            if (database == null || !CachedProperties.IsTestableObject(database))
            {
                return null;
            }

            TextDocument td = GetTextDocumentForTheLastSelectedTabOrDocumentWindow();
            IObject objToTest = ParserHelper.ParseObject(database, td.Selection.Text);
            if (objToTest == null)
            {
                return null;
            }

            if (!CachedProperties.IsTestableObject(objToTest))
            {
                return null;
            }

            return objToTest;
        }

        /// <summary>
        /// Matches the server by name against the last tab's connection and takes the database from
        /// the status panel text. For example, a tab connected to server "S1" whose panel shows
        /// "Sales" gives DatabaseObject(S1, "Sales"). It returns null if either part is missing.
        /// </summary>
        private DatabaseObject GetDatabaseForTheActiveWindow()
        {
            if (m_lastSelectedTabConnectionInfo == null)
            {
                return null;
            }

            TextDocument td = GetTextDocumentForTheLastSelectedTabOrDocumentWindow();
            if (td == null)
            {
                return null;
            }

            ServerObject selectedServer = GetConnectedServers()
                                    .Where(s => s.Name.Equals(m_lastSelectedTabConnectionInfo.ServerName))
                                    .FirstOrDefault();
            string selectedDatabaseName = m_lastSelectedDatabase;

            if (selectedServer == null || String.IsNullOrEmpty(selectedDatabaseName))
            {
                return null;
            }

            return new DatabaseObject(selectedServer, selectedDatabaseName);
        }

        private TextDocument GetTextDocumentForTheLastSelectedTabOrDocumentWindow()
        {
            if (m_lastSelectedTabOrDocumentWindow == null || m_lastSelectedTabOrDocumentWindow.Document == null)
            {
                return null;
            }
            return GetTextDocumentForTheWindow(m_lastSelectedTabOrDocumentWindow);
        }

        /// <summary>
        /// A window without a document, or a document that is not a text document, gives null.
        /// Automation exceptions are logged and also give null.
        /// </summary>
        private TextDocument GetTextDocumentForTheWindow(Window window)
        {
            try
            {
                return window?.Document?.Object(TEXT_DOCUMENT) as TextDocument;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SSUT::GetTextDocumentForTheWindow", ex);
                return null;
            }
        }

        /// <summary>
        /// Requests cancellation and switches the stop button and the explorer into their stopping
        /// state. RunTest's finally later marks them stopped when the run ends.
        /// </summary>
        private void CancelRun()
        {
            m_testsController.CancelRun();
            if (m_stopTestToolbarItem != null)
            {
                m_stopTestToolbarItem.SetStopping();
            }
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.SetStopping();
            }
        }


        /// <summary>
        /// Parses a stored position name and also records it in m_lastPosition. For example,
        /// "msoBarRight" gives msoBarRight, while an empty or unknown string gives msoBarTop.
        /// </summary>
        public MsoBarPosition ToolbarPosition(string position)
        {
            switch (position)
            {
                case "msoBarTop":
                    m_lastPosition = MsoBarPosition.msoBarTop;
                    break;
                case "msoBarLeft":
                    m_lastPosition = MsoBarPosition.msoBarLeft;
                    break;
                case "msoBarRight":
                    m_lastPosition = MsoBarPosition.msoBarRight;
                    break;
                case "msoBarBottom":
                    m_lastPosition = MsoBarPosition.msoBarBottom;
                    break;
                case "msoBarFloating":
                    m_lastPosition = MsoBarPosition.msoBarFloating;
                    break;
                case "msoBarPopup":
                    m_lastPosition = MsoBarPosition.msoBarPopup;
                    break;
                case "msoBarMenuBar":
                    m_lastPosition = MsoBarPosition.msoBarMenuBar;
                    break;
                default:
                    m_lastPosition = MsoBarPosition.msoBarTop;
                    break;
            }

            return m_lastPosition;
        }
    }
}
