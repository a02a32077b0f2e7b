/*
 * Connects the unit-test tooling for tSQLt-based tests to SQL Server Management Studio, acting as
 * both the add-in command target and the package host. Command names from the IDE come in through
 * Exec and are routed to dialogs, test runs, framework installs or Object Explorer node actions.
 * Menus, toolbar buttons and an editor context-menu entry are built from menu item objects that
 * are registered by full command name. Event handlers track the selected Object Explorer node, the
 * focused window and the active query editor's database, and these feed the toolbar's enabled
 * state. A single busy flag serialises test operations, and long work runs either in the
 * background or inside a ProgressForm, depending on whether the Unit Test Explorer tool window is
 * visible.
 */
using SelsaRen.Common.Misc;
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms.MenuItems;
using SelsaRen.UnitTest.Ssms.MenuItems.EditorContextMenu;
using SelsaRen.UnitTest.Ssms.Model;
using SelsaRen.UnitTest.Ssms.Properties;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using SelsaRen.UnitTest.Ssms.Wrappers;
using SelsaRen.UnitTest.Ssms.WrapperClasses;
using SelsaRen.UnitTest.UI.Controls;
using SelsaRen.UnitTest.UI.Forms;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Utils;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.Options;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.UnitTest.Ssms.MenuItems.Toolbar;
using Extensibility;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using SelsaRen.UnitTest.UI;
using Logger = SelsaRen.Common.Logging.Logger;
using Microsoft.VisualStudio.OLE.Interop;

namespace SelsaRen.UnitTest.Ssms
{
    /// <summary>
    /// The object for implementing an Add-in.
    /// </summary>
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable, ICommandsProvider, IStateListener, IProgressListener, IObjectExplorerProvider
    {
        // GUIDs of MS Visual Studio 10.0 tool windows
        private const string GUID_WINDOW_UNIT_TEST = "DB55DA6C-7CF2-4224-9151-52103661B627";
        private const string GUID_WINDOW_PROGRESS_BAR = "DB55DA6C-7CF2-4224-9151-52103661B702";

        // GUID of SVsShell service
        private const string GUID_SHELL_SERVICE = "FD9DC8E3-2FFC-446D-8C50-99CA4A3D2D1C";

        internal const string EXTENDED_PROP_DESC_TRIGGER = "SelsaRen Description";
        /// <summary>
        /// Serves as both the name and the caption of the product popup that AddToMainMenu creates.
        /// RemoveMenuItems finds that popup again by comparing control captions against this value.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Unit Test";
        /// <summary>
        /// Used as the lookup key for the top-level menu bar popup. When no control with this name
        /// exists, AddToMainMenu creates one just before the Tools menu and gives it this name and
        /// caption.
        /// </summary>
        private const string MAIN_MENU_NAME = "SelsaRen";
        /// <summary>
        /// Prefix for fully qualified command names. For example, AddNamespaceToName("Options")
        /// yields "SelsaRen.UnitTest.Ssms.SsmsCommandTarget.Options". The keys of s_menus and
        /// m_nodeMenuItems use this form, which is why Exec's Activate and default branches look up
        /// the raw commandName rather than the stripped name.
        /// </summary>
        private const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.UnitTest.Ssms.SsmsCommandTarget";
        /// <summary>
        /// Name of the system-wide mutex that OnStartupComplete creates, requesting initial
        /// ownership.
        /// </summary>
        private const string MUTEX_NAME = "SsmsRemoteControl";
        private const string MAIN_MENU_ID = "SelsaRen";
        private const string PROGRESS_BAR = "Unit Test progress bar";
        private const string REDGATE_SQL_TEST_SHORTNAME = "SQL Test";
        private const string MENUBAR = "MenuBar";
        private const string TEXT_DOCUMENT = "TextDocument";
        /// <summary>
        /// AddToToolbar compares these version strings against m_ssmsVersion to choose which stored
        /// toolbar position to apply. When m_ssmsVersion matches none of them, no position is read
        /// from options.
        /// </summary>
        private const string SSMSVERSION2012 = "2011";
        private const string SSMSVERSION2014 = "2014";
        private const string SSMSVERSION2016 = "2015";
        /// <summary>
        /// Minimum Unit Test Explorer frame size, in the units returned by GetFramePos.
        /// CreateTestExplorerIfRequiredAndShow enlarges a floating frame only when both dimensions
        /// are below these values, whereas UnitTestWindowSizeChange reacts when either one is.
        /// </summary>
        private const int UTE_MIN_WIDTH = 870;
        private const int UTE_MIN_HEIGHT = 360;
        private CommandBarPopup m_addInMainMenu;
        private CommandBarPopup m_addInResourcesSubMenu;
        private CommandBarPopup m_addInNodeSubMenu;
        private CommandBarPopup m_addInMenu;
        private AddIn m_addInInst;
        private DTE2 m_dte;
        private WindowEvents m_windowsEvents;
        private WindowVisibilityEvents m_windowVisibilityEvents;
        private Control m_objectExplorerMarshallingControl;
        private SsmsCommands m_commands;
        /// <summary>
        /// Serialises CreateProgressBarIfRequired, so two callers cannot both find the frame
        /// missing and each create a progress window.
        /// </summary>
        private readonly object m_progressLock = new object();
        /// <summary>
        /// Static registry of menu and toolbar items, keyed by full command name and shared by
        /// every instance. Dictionary.Add throws on a repeated key, so each item can be registered
        /// only once; UpdateMenuItems removes the node menu entries before they are added again.
        /// </summary>
        private static readonly Dictionary<string, AddInMenuItemBase> s_menus = new Dictionary<string, AddInMenuItemBase>();
        /// <summary>
        /// Holds the named mutex handle from OnStartupComplete for as long as this object lives.
        /// </summary>
        private Mutex m_isReadyMutex;
        private CommandBar m_addinToolbar;
        private CommandEvents m_disconnectOE;
        /// <summary>
        /// Dynamic items of the node submenu: the NodeMenu popup itself plus one NodeSubMenu per
        /// visible entry. Because the popup is counted too, AddNodeMenu shows the submenu only when
        /// the count exceeds one.
        /// </summary>
        private readonly List<AddInMenuItemBase> m_nodeMenus = new List<AddInMenuItemBase>();
        /// <summary>
        /// Maps each namespace-qualified node menu command name to its description. Exec's default
        /// branch looks the incoming command name up here and passes the description's Name and
        /// Text to HandleMenuClick.
        /// </summary>
        private readonly Dictionary<string, SsmsMenuItemDescription> m_nodeMenuItems = new Dictionary<string, SsmsMenuItemDescription>();
        private readonly List<AddInEditorContextMenuItemBase> m_contextMenus = new List<AddInEditorContextMenuItemBase>();
        /// <summary>
        /// Toolbar items handed to the Options dialog in Exec. AddToolbarItem fills this in add-in
        /// mode and AddToolbars in package mode.
        /// </summary>
        private readonly List<AddInToolbarItemBase> m_toolbarItems = new List<AddInToolbarItemBase>();
        /// <summary>
        /// Guards subscription and unsubscription through the explicit ICommandsProvider events,
        /// which forward to the public events.
        /// </summary>
        private readonly object m_objectLock = new object();
        private MainWindowSubClass m_mainWindowSubclass;
        /// <summary>
        /// Created by a static factory so that it can run inside a field initializer. The
        /// constructor subscribes to its ItemAdded and ItemRemoved events.
        /// </summary>
        private readonly NodeTrackerBase m_nt = CreateNodeTracker();
        private readonly WindowTracker m_tracker = new WindowTracker();
        private UnitTestsWindow m_unitTestsWindowControl;
        private ProgressBarWindow m_progressBarControl;
        private Window2 m_unitTestsWindow;
        private Window2 m_progressBarWindow;
        private readonly DataProviderBasedTestsManager m_dataProviderWrapper;
        private readonly DatabaseTestsManager m_databaseTestsManager;
        private readonly IUIDialogsProvider m_uiDialogsProvider;
        private readonly IOptionsProvider m_optionsProvider;
        /// <summary>
        /// Set only on the first UnitTestExplorerToolbarItem command. It is cleared solely when
        /// DisplayDemoKits is on, so while that option is off every use of the command also
        /// reapplies the threshold.
        /// </summary>
        private bool IsStartup = true;
        private readonly TestsController m_testsController;
        private readonly TestsDataProvider m_testsDataProvider = new TestsDataProvider();
        /// <summary>
        /// The context that ExecInUIAsync posts to. It must be assigned before EditQuery,
        /// OpenNewOutputScript or a save-all triggered run, because Post is called on it directly.
        /// </summary>
        private SynchronizationContext m_originalSynchronizationContext;
        private ProgressForm m_testsProgressForm;
        /// <summary>
        /// One flag covers every test operation (run, delete, refresh, edit). It is written only
        /// through SetBusy, which also pushes the state to the installer, the toolbar and the
        /// explorer.
        /// </summary>
        private bool m_testsBusy;

        /// <summary>
        /// Set whenever Object Explorer selection changes. Exec's default and run-selected
        /// branches, QuickNewTest and DoesDbHasAnyTest all read it.
        /// </summary>
        private SsmsNodeContext m_lastSelectedOENode;
        /// <summary>
        /// Written in RunTest's finally block, so it records the last object even when that run
        /// failed. RunLastTest reruns it, and the "Run last" button stays disabled while it is
        /// null.
        /// </summary>
        private IObject m_lastExecutedObject;
        private List<SsmsMenuItemDescription> m_lastMenuItems;
        private StopTestToolbarItem m_stopTestToolbarItem;
        /// <summary>
        /// Last document or docked tab window that received focus, recorded together with its
        /// connection info. WindowHiding clears both when that window hides. The active-editor
        /// database lookup depends on them.
        /// </summary>
        private Window m_lastSelectedTabOrDocumentWindow;
        private UIConnectionInfo m_lastSelectedTabConnectionInfo;
        /// <summary>
        /// Reflection handles cached from the first editor that exposes them. Later editors reuse
        /// them, which assumes every editor has the same control types.
        /// </summary>
        private FieldInfo m_qeStatusBarManagerFieldInfo;
        private FieldInfo m_databaseNamePanelFieldInfo;
        /// <summary>
        /// Text of the query editor's database status-bar label, updated by dbNamePanel_TextChanged
        /// and used as the database name for the highlighted-test commands.
        /// </summary>
        private string m_lastSelectedDatabase;
        private Events2 m_events;
        private CommandEvents m_saveAllCommandEvent;
        private DocumentEvents m_documentEvents;
        /// <summary>
        /// Reset before Save All runs, set by any document save, and read after Save All finishes
        /// to decide whether to run all tests.
        /// </summary>
        private bool m_hasSaved;
        private bool m_isVSPackage = false;
        /// <summary>
        /// Written as a side effect by ToolbarPosition and read by AddToToolbar when it creates the
        /// command bar.
        /// </summary>
        MsoBarPosition lastPosition;
        private string m_ssmsVersion;
        /// <summary>
        /// Window that most recently gained focus. UnitTestExplorerIsFocused compares its caption
        /// to decide which object the run-selected and quick-new-test commands act on.
        /// </summary>
        private Window m_wndThatHasFocus;
        /// <summary>
        /// Tool window frames returned by the host delegates. The availability checks rely only on
        /// these being non-null, not on the controls.
        /// </summary>
        private IVsWindowFrame m_windowFrame;
        private IVsWindowFrame m_progressWindowFrame;
        private object m_vsPackage;

        public SsmsCommandTarget()
        {
            // Both managers share the m_testsDataProvider instance, which the field initializer
            // has already created before this body runs.
            m_databaseTestsManager = new DatabaseTestsManager(m_testsDataProvider);
            m_uiDialogsProvider = new UIDialogsProvider();
            m_testsController = new TestsController(m_databaseTestsManager, m_uiDialogsProvider);
            m_dataProviderWrapper = new DataProviderBasedTestsManager(m_testsDataProvider);
            m_optionsProvider = UnitTestsOptions.Instance;

            // GetSMSSLogVersion always returns the fixed name "SSMS2016.log".
            LogHelper.LogFilename = GetSMSSLogVersion();
            ListenTrackerEventsHandlers();
            // A theming failure is logged and swallowed so that construction still completes and
            // the command target stays usable.
            try {
                Theming();
            }
            catch (Exception ex) {
                Logger.Exception(ex);
            }
        }

        private string GetSMSSLogVersion()
        {
            return "SSMS2016.log";
        }
        /// <summary>
        /// Sets exactly one of the three MetroMessagesUnitTest version flags to true, then applies
        /// the add-in theme and starts the theme watcher with the same version string.
        /// </summary>
        private void Theming()
        {
            MetroMessagesUnitTest.IsSSMS2016 = true;
            MetroMessagesUnitTest.IsSSMS2017 = false;
            MetroMessagesUnitTest.IsSSMS2018 = false;
            SSMS_Addin_Theming.ApplySSMSAddinTheme("13.0", false);
            SSMS_Addin_Theming.StartWatcher("13.0");
        }
        /// <summary>
        /// Gets a reference to the MS Visual Studio automation root object.
        /// </summary>
        public DTE2 DteObject
        {
            get { return m_dte; }
        }

        /// <summary>
        /// Gets addin object.
        /// </summary>
        public AddIn GetAddInObject
        {
            get { return m_addInInst; }
        }

        /// <summary>
        /// Set by InitMarshallingControl to the Object Explorer tree view. It is null when neither
        /// known private tree field is found.
        /// </summary>
        public Control ObjectExplorerMarshallingControl
        {
            get { return m_objectExplorerMarshallingControl; }
            set { m_objectExplorerMarshallingControl = value; }
        }

        /// <summary>
        /// Gets or sets value designating if SelsaRen Unit test is invoked from other Visual Studio package
        /// </summary>
        public bool IsVSPackage
        {
            get => m_isVSPackage;
            set
            {
                m_isVSPackage = value;
            }
        }

        /// <summary>
        /// Looks the package toolbar up by its fixed name. The CommandBars indexer throws when no
        /// bar has that name, and the empty catch turns that case into null.
        /// </summary>
        private CommandBar VSPackageToolbarBar
        {
            get
            {
                CommandBar ret = null;
                try { ret = (m_dte.CommandBars as CommandBars)["SelsaRen Unit Test toolbar"]; }
                catch { }
                return ret;
            }
        }

        /// <summary>
        /// Explicit interface events that add and remove handlers on the public events under
        /// m_objectLock, so interface callers and direct subscribers share one invocation list.
        /// </summary>
        event OnInstallFrameworkCanceledEventHandler ICommandsProvider.InstallFrameworkCanceled
        {
            add { lock (m_objectLock) { InstallFrameworkStatusEvent += value; } }
            remove { lock (m_objectLock) { InstallFrameworkStatusEvent -= value; } }
        }

        event OnUninstallFrameworkCanceledEventHandler ICommandsProvider.UninstallFrameworkCanceled
        {
            add { lock (m_objectLock) { UninstallFrameworkStatusEvent += value; } }
            remove { lock (m_objectLock) { UninstallFrameworkStatusEvent -= value; } }
        }

        public event OnInstallFrameworkCanceledEventHandler InstallFrameworkStatusEvent;
        public event OnUninstallFrameworkCanceledEventHandler UninstallFrameworkStatusEvent;

        /// <summary>
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        /// Receives notification when the collection of Add-ins has changed.
        /// </summary>
        /// <param name="custom">An array of context-specific parameters whose contents and length vary depending on where the add-in was 
        /// launched from and the capabilities of the host application.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface. 
        /// Receives notification that the host application  is being unloaded.
        /// </summary>
        /// <param name="custom">An array of context-specific parameters whose contents and length vary depending on where the add-in was launched 
        /// from and the capabilities of the host application.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }


        /// <summary>
        /// With connect true, restores the package toolbar's visibility and position from options;
        /// with false, stores them back. The position is saved as the enum name, for example
        /// "msoBarLeft", which ToolbarPosition parses on the next connect; an unrecognised string
        /// falls back to the top. Nothing happens when the toolbar does not exist.
        /// </summary>
        void VSPackageShowToolBar(bool connect)
        {
            CommandBar packageToolbar = VSPackageToolbarBar;

            if (packageToolbar != null)
            {
                if (connect)
                {
                    packageToolbar.Visible = UnitTestsOptions.Instance.ToolbarVisible;
                    packageToolbar.Position = ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2016);
                } else
                {
                    UnitTestsOptions.Instance.ToolbarVisible = packageToolbar.Visible;
                    UnitTestsOptions.Instance.ToolbarPositionSsms2016 = packageToolbar.Position.ToString();
                }
            }
        }

        /// <summary>
        /// Called on Startup completed
        /// </summary>
        /// <param name="custom"></param>
        public void OnStartupComplete(ref Array custom)
        {
            LogHelper.LogInformation("SsmsUT OnStartupComplete invoked.");

            try
            {
                InitMarshallingControl();
                bool ownerMutex;
                // Requests initial ownership of the named mutex. If another process already owns
                // it, this call still returns a handle but ownership is not granted; ownerMutex is
                // not consulted.
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out ownerMutex);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::OnStartupComplete {0}", ex);
            }
            // Check for tsqlt version for updates
            if (UnitTestsOptions.Instance.AutoChecktSQLtVersion)
            {
                string[] currentDbServerVersions;
                // Produces the list of databases whose framework can be updated, and fills
                // currentDbServerVersions, which is passed unchanged to the update dialog.
                // CreateWebDataProvider is called again below, so the check and the dialog each
                // use their own provider instance.
                var updates = UnitTest.Utility.Updater.GetUpdatableDatabases(UnitTestExplorerLayout.Instance, m_testsController, CreateWebDataProvider(), m_optionsProvider, out currentDbServerVersions);
                if (updates == null)
                {
                    return;
                }
                m_uiDialogsProvider.ShowUpdateDatabases(CreateWebDataProvider(), m_testsController, updates, currentDbServerVersions, m_mainWindowSubclass);
            }
        }

        /// <summary>
        /// Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated
        /// </summary>
        /// <param name="commandName">The name of the command to determine state for.</param>
        /// <param name="neededText">Text that is needed for the command.</param>
        /// <param name="statusOption">The state of the command in the user interface.</param>
        /// <param name="commandText">Text requested by the neededText parameter.</param>
        /// <seealso class="Exec"/>
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object commandText)
        {
            // Every command is reported as Supported and Enabled whatever its name. The extracted
            // name does not influence the status; if extraction throws, statusOption keeps its
            // incoming value and the error is logged.
            try
            {
                string commandName;
                if (IsVSPackage)
                {
                    // In package mode, command names are dot-separated and only the last segment
                    // is used; "Pkg.Cmds.UnitTestAbout" becomes "UnitTestAbout". Otherwise the
                    // name comes from m_commands.
                    string[] foo = cmdName.Split('.');
                    commandName = foo.Last();
                }
                else
                {
                    commandName = m_commands.ExtractCommandName(cmdName);
                }
                statusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::QueryStatus {0}", ex);
            }
        }

        /// <summary>
        /// Offers demo databases for servers that lack one. Every connected server missing PUBS_QA,
        /// tSQLt_Example or both is passed to the AddDemoKits dialog. Afterwards, for the server
        /// the dialog selected, the databases now present are listed again, and the chosen demo
        /// ones are added to the Unit Test Explorer.
        /// </summary>
        public void StartAddDemoKits()
        {
            var serverList = GetConnectedServers();
            var list = new List<ServerObject>();
            foreach (var server in serverList)
            {
                bool foundPubs = false;
                bool foundSample = false;
                foreach (var db in m_databaseTestsManager.GetDatabases(server))
                {
                    if (db.Name == "PUBS_QA")
                        foundPubs = true;
                    if (db.Name == "tSQLt_Example")
                        foundSample = true;
                }
                // A server is listed unless both demo databases already exist. For example, one
                // holding only PUBS_QA is listed so that the sample database can still be offered.
                if (!foundPubs || !foundSample)
                {
                    list.Add(server);
                }
            }
            if (list.Count > 0)
            {
                using (var frm = new AddDemoKits(list, m_databaseTestsManager))
                {
                    frm.ShowDialog();
                    // The dialog's flags and selected server are read after ShowDialog returns,
                    // whatever the dialog result.
                    bool installPubsDemo = frm.installedPubs;
                    bool installSampleDemo = frm.installedSample;
                    ServerObject selectedServer = frm.selectedServer;
                    foreach (var server in list)
                    {
                        if (selectedServer.Name == server.Name)
                        {
                            // Databases are enumerated again after the dialog so that databases it
                            // just created are found; only those matching a chosen kit are added.
                            foreach (var db in m_databaseTestsManager.GetDatabases(server))
                            {
                                if (installPubsDemo)
                                {
                                    if (db.Name == "PUBS_QA")
                                        AddDemoKit(server, db);
                                }
                                if (installSampleDemo)
                                {
                                    if (db.Name == "tSQLt_Example")
                                        AddDemoKit(server, db);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void AddDemoKit(ServerObject s, DatabaseObject d)
        {
            // Dereferences m_unitTestsWindowControl without a check. Exec reaches this either
            // after confirming the explorer exists or right after ShowUnitTestsExplorer, which
            // assigns the control synchronously when it first creates the window.
            m_unitTestsWindowControl.AddNewDatabase(s, d);
        }

        /// <summary>
        /// Implements the Exec method of the IDTCommandTarget interface.
        /// This is called when the command is invoked.
        /// </summary>
        /// <param name="commandName">The name of the command to execute.</param>
        /// <param name="executeOption">Describes how the command should be run.</param>
        /// <param name="varIn">Parameters passed from the caller to the command handler.</param>
        /// <param name="varOut">Parameters passed from the command handler to the caller.</param>
        /// <param name="handled">Informs the caller if the command was handled or not.</param>
        /// <seealso class="Exec"/>
        public void Exec(string commandName,
                                  vsCommandExecOption executeOption,
                                  ref object varIn,
                                  ref object varOut,
                                  ref bool handled)
        {
            try
            {
                // Logs the raw command name; the finally block logs whether it was handled.
                // Together they bracket each command in the log.
                LogHelper.LogInformation(StringUtility.Format("Executing command {0}", commandName));
                string name = null;
                if (IsVSPackage)
                {
                    string[] foo = commandName.Split('.');
                    name = foo.Last();
                }
                else
                {
                    name = m_commands.ExtractCommandName(commandName);
                }

                // Each case sets handled explicitly. Branches that return early because the
                // evaluation period has expired leave it false, and the finally block logs them as
                // not handled.
                handled = false;

                switch (name)
                {
                    case "UnitTestExplorer":
                        // When the evaluation period has expired, nothing is shown, yet the
                        // command is still reported as handled.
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
                    // When expired, the About dialog is shown instead and handled stays false.
                    case "CheckForUpdates":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                        }
                        else
                        {
                            ActivationHelper.ShowCheckForUpdates(ServiceCache.MainShellWindow);
                            handled = true;
                        }
                        break;
                    // Offered only while the product is not activated. After a successful
                    // activation, the activation menu item is deleted so it disappears from the
                    // Resources submenu.
                    case "Activate":
                        if (ActivationHelper.IsProductActivated() == false)
                        {
                            if (ActivationHelper.ShowActivationForm() == DialogResult.OK)
                            {
                                LogHelper.LogInformation("Product activated");
                                try
                                {
                                    // product was just activated
                                    LogHelper.LogInformation("Removing menu item");
                                    // The key is the full command name, which matches how
                                    // AddResourcesMenu registers the activation item (namespace
                                    // prefix plus ShortName). A missing key throws
                                    // KeyNotFoundException, which the inner catch logs.
                                    var menu = s_menus[commandName];
                                    menu.DeleteCommand();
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
                    // Shows the Options dialog. The dialog may replace the server list and
                    // reports, through ref and out arguments, which demo databases were newly
                    // created and on which server. The chosen demo databases are then added to the
                    // explorer if it exists; otherwise they are loaded into
                    // m_databaseTestsManager.
                    case "Options":
                        if (ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                            return;
                        }
                            
                        var servers = GetConnectedServers();
                        var selectedDbServer = m_databaseTestsManager;
                        var newPubsDatabase = false;
                        var newSampleDatabase = false;
                        ServerObject selectedServer = null;
                        // CheckShortcuts is passed as a callback so the dialog can check a
                        // candidate shortcut against existing IDE commands.
                        m_uiDialogsProvider.ShowOptions(m_toolbarItems.ToArray(), CheckShortcuts, ref servers, ref selectedDbServer, ref newPubsDatabase, ref newSampleDatabase, out selectedServer);
                        if (IsUnitTestsExplorerAvailable())
                        {
                            m_unitTestsWindowControl.SetThreshold(UnitTestsOptions.Instance.Threshold);
                            if (selectedServer != null)
                            {
                                foreach (var server in servers)
                                {
                                    if (selectedServer.Name == server.Name)
                                    {
                                        var databases = m_databaseTestsManager.GetDatabases(server);
                                        if (IsUnitTestsExplorerAvailable())
                                        {
                                            foreach (var db in databases)
                                            {
                                                if (newPubsDatabase)
                                                {
                                                    if (db.Name == "PUBS_QA")
                                                        AddDemoKit(server, db);
                                                }
                                                if (newSampleDatabase)
                                                {
                                                    if (db.Name == "tSQLt_Example")
                                                        AddDemoKit(server, db);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            if (selectedServer != null)
                            {
                                foreach (var server in servers)
                                {
                                    if (selectedServer.Name == server.Name)
                                    {
                                        var databases = m_databaseTestsManager.GetDatabases(server);
                                        foreach (var db in databases)
                                        {
                                            // Without an explorer window, the new demo databases
                                            // are loaded into the shared tests manager, so they
                                            // are present once the explorer is opened.
                                            if (newPubsDatabase)
                                            {
                                                if (db.Name == "PUBS_QA")
                                                    m_databaseTestsManager.LoadDatabase(server, db.Name);
                                            }
                                            if (newSampleDatabase)
                                            {
                                                if (db.Name == "tSQLt_Example")
                                                    m_databaseTestsManager.LoadDatabase(server, db.Name);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        handled = true;
                        break;
                    // Runs every test. The parameterless overload passes a null node, which
                    // RunTestFromObjectExplorer handles by loading all servers known to the
                    // explorer.
                    case "RunAllTestsToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        RunTestFromObjectExplorer();
                        handled = true;
                        break;
                    case "RunHighlightedTestsToolbarItem":
                    case "EditorContextMenuRunHighlightedTests":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // Parses the selected text of the last active query editor into a testable
                        // object. A null result means no run happens, but the command still counts
                        // as handled.
                        IObject objectForTest = ProcessHighlightedObject();
                        if (objectForTest != null)
                        {
                            RunTestFromObjectExplorer(objectForTest);
                        }
                        handled = true;
                        break;
                    case "RunSelectedUTETestsToolbarItem":
                        if (ActivationHelper.IsEvaluationExpired())
                            return;

                        // The target depends on focus. With the explorer focused, its current
                        // object runs; otherwise the last selected Object Explorer node runs, if
                        // there is one.
                        if (UnitTestExplorerIsFocused() == false)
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

                        // Without explorer focus, the new test is created under the selected
                        // Object Explorer node; with focus, the explorer's own NewTest creates it.
                        if (UnitTestExplorerIsFocused() == false)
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
                        if(ActivationHelper.IsEvaluationExpired())
                        {
                            m_uiDialogsProvider.ShowAboutDialog(ServiceCache.MainShellWindow);
                            return;
                        }
                        // Shows or creates the explorer window. On the first invocation, when demo
                        // kits are enabled, servers lacking the demo databases are offered them
                        // once, and IsStartup is cleared.
                        ShowUnitTestsExplorer();
                        handled = true;
                        if(IsStartup)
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

                        // Cancels only while a run is in progress; otherwise the command just
                        // counts as handled.
                        if (IsBusy())
                        {
                            CancelRun();
                        }
                        handled = true;
                        break;
                    default:
                        // Node menu commands: the full commandName, not the stripped name, is
                        // looked up, because AddNodeMenu keys m_nodeMenuItems with
                        // namespace-qualified names. The command counts as handled only when
                        // HandleMenuClick accepts the caption.
                        if (m_lastSelectedOENode != null && m_nodeMenuItems.ContainsKey(commandName))
                        {
                            SsmsMenuItemDescription itemDescription = m_nodeMenuItems[commandName];

                            if (HandleMenuClick(m_lastSelectedOENode, itemDescription.Name, itemDescription.Text))
                            {
                                handled = true;
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure is logged and shown through the exception reporter, and the command
                // is then marked handled so the host does not treat it as unprocessed.
                LogHelper.LogException("Error in SsmsUT.", ex);
                Utility.DisplayExceptionReporter(ex);
                handled = true;
            }
            finally
            {
                LogHelper.LogInformation(StringUtility.Format("Command {0} {1}",
                            commandName,
                            handled ? "handled" : "not handled"));
            }
        }

        /// <summary>
        /// Only suppresses finalization; no field is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds the full command name, for example "X" becomes
        /// "SelsaRen.UnitTest.Ssms.SsmsCommandTarget.X", using the invariant culture.
        /// </summary>
        public static string AddNamespaceToName(string name)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, name);
        }

        public void ResetLogState()
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.ResetLogState();
            }
        }

        /// <summary>
        /// Progress resets and state changes are forwarded to both the explorer and the progress
        /// bar window if each exists. Log resets, root objects, messages, renames and additions go
        /// only to the explorer.
        /// </summary>
        public void ResetProgress(string mainObjectName, int total, ObjectType type)
        {
            if (IsUnitTestsExplorerAvailable())
            {
               m_unitTestsWindowControl.Listener.ResetProgress(mainObjectName, total, type);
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
                m_unitTestsWindowControl.Listener.HandleStateChanged(obj);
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

        public void HandleObjectAdded(IObject parent, IObject newObj)
        {
            HandleObjectAdded(parent, newObj, true);
        }

        /// <summary>
        /// After the explorer is updated, the Object Explorer parent node of the old object is
        /// refreshed so the new name appears there. A missing parent node is logged and the refresh
        /// is skipped.
        /// </summary>
        public void HandleObjectRenamed(IObject oldObj, IObject newObj)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectRenamed(oldObj, newObj);
            }

            INodeInformation ni = FindParentOENode(oldObj);

            if (ni == null)
            {
                LogHelper.LogWarning(String.Format("PArent node not found : {0}", oldObj.Name));
                return;
            }

            TryRefreshNode(ni);
        }

        public void HandleObjectDeleted(IObject obj)
        {
            HandleObjectDeleted(obj, true);
        }


        /// <summary>
        /// Asks a new ServersWrapper for the Object Explorer server node name that corresponds to
        /// the given name.
        /// </summary>
        public string ResolveFullServerName(string name)
        {
            var serversWrapper = new ServersWrapper();
            return serversWrapper.GetServerNodeName(name);
        }

        public List<ServerObject> LoadServers(List<ServerRecord> servers, IMessagesListener listener)
        {
            return m_testsController.LoadServers(servers, listener);
        }

        /// <summary>
        /// Passes the currently connected Object Explorer servers to the Add Database dialog and
        /// returns what it produces.
        /// </summary>
        public DatabaseObject AddDatabase()
        {
            var servers = GetConnectedServers();
            return m_testsController.ShowAddDatabase(servers.ToArray(), m_databaseTestsManager);
        }

        public void EditQuery(string content, string connectionString, string name)
        {
            // The action runs later on the UI synchronization context, so EditQuery returns before
            // the window exists, and failures inside the action do not reach the caller's try
            // block. vsInsertFlagsContainNewText leaves the inserted text selected, and Cancel
            // then collapses that selection.
            Action action = () =>
            {
                var doc = CreateActiveDocument(connectionString, name);
                if (doc != null)
                {
                    TextSelection selection = doc.Selection as TextSelection;

                    selection.Insert(content, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    selection.Cancel();
                }
            };

            ExecInUIAsync(action);
        }

        public void OpenNewOutputScript(string content, string connectionString, string name, string fullScriptPath)
        {
            Action action = () =>
            {
                // Same flow as EditQuery, except that the new document is saved to fullScriptPath
                // after the content is inserted.
                var doc = CreateQueryForScript(connectionString, name, fullScriptPath);
                if (doc != null)
                {
                    TextSelection selection = doc.Selection as TextSelection;
                    selection.Insert(content, (int)vsInsertFlags.vsInsertFlagsContainNewText);
                    selection.Cancel();
                    doc.Save(fullScriptPath);
                }
            };

            ExecInUIAsync(action);
        }

        /// <summary>
        /// Opens a new blank query window connected to the given database.
        /// Returns null when no window with an active connection is open.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="dbName"></param>
        /// <returns>EnvDTE.Document</returns>
        private EnvDTE.Document CreateQueryForScript(string connectionString, string dbName, string fullPath)
        {
            // Only the server name, the database and three fixed advanced options are changed from
            // the active window's connection info, so the other connection settings are copied
            // from that window. When ServiceCache.ScriptFactory is null, the method returns null
            // without a message.
            EnvDTE.Document retVal = null;

            IScriptFactory factory = ServiceCache.ScriptFactory;
            if (factory != null)
            {
                SqlConnection sqlConnection = new SqlConnection(connectionString);
                UIConnectionInfo info;

                if (ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo != null)
                {
                    info = new UIConnectionInfo(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
                }
                else
                {
                    MetroMessagesUnitTest.Info(ServiceCache.MainShellWindow, GuiStrings.Connect_To_Server);
                    return null;
                }
                // The server comes from the DataSource of the connection string; for "Data
                // Source=srv1;Initial Catalog=x" this is "srv1". The catalog in the connection
                // string is ignored, and dbName is used instead.
                info.ServerName = sqlConnection.DataSource;
                info.AdvancedOptions.Set("DATABASE", dbName);
                info.AdvancedOptions.Set("PACKET_SIZE", "4096");
                info.AdvancedOptions.Set("CONNECTION_TIMEOUT", "15");
                info.AdvancedOptions.Set("EXEC_TIMEOUT", "0");
                // No document is returned by CreateNewBlankScript here; the result is taken from
                // DTE.ActiveDocument, which relies on the new script having just become the active
                // document.
                factory.CreateNewBlankScript(ScriptType.Sql, info, null);
                retVal = m_dte.ActiveDocument;
            }

            return retVal;
        }

        /// <summary>
        /// Opens a new blank query window connected to the given database.
        /// Returns null when no window with an active connection is open.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="dbName"></param>
        /// <returns>EnvDTE.Document</returns>
        private EnvDTE.Document CreateActiveDocument(string connectionString, string dbName)
        {
            // Body identical to CreateQueryForScript; the two must be kept in step if the
            // connection options change.
            EnvDTE.Document retVal = null;

            IScriptFactory factory = ServiceCache.ScriptFactory;
            if (factory != null)
            {
                SqlConnection sqlConnection = new SqlConnection(connectionString);
                UIConnectionInfo info;

                if (ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo != null)
                {
                    info = new UIConnectionInfo(ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
                }
                else
                {
                    MetroMessagesUnitTest.Info(ServiceCache.MainShellWindow, GuiStrings.Connect_To_Server);
                    return null;
                }
                info.ServerName = sqlConnection.DataSource;
                info.AdvancedOptions.Set("DATABASE", dbName);
                info.AdvancedOptions.Set("PACKET_SIZE", "4096");
                info.AdvancedOptions.Set("CONNECTION_TIMEOUT", "15");
                info.AdvancedOptions.Set("EXEC_TIMEOUT", "0");
                factory.CreateNewBlankScript(ScriptType.Sql, info, null);
                retVal = m_dte.ActiveDocument;
            }

            return retVal;
        }

        /// <summary>
        /// Compares the connected server lists before and after the connect dialog. If the count
        /// did not grow, for example because the dialog was cancelled or an already listed server
        /// was connected, the result is null. Otherwise it is the first server from the new list
        /// that Contains does not find in the old list; with [A] before and [A, B] after, the
        /// result is B.
        /// </summary>
        public ServerObject ConnectNewServer()
        {
            var oldServers = GetConnectedServers();
            var connect = new ServersWrapper();

            connect.NewConnection();
            var newServers = GetConnectedServers();

            if (oldServers.Count >= newServers.Count)
            {
                return null;
            }

            return newServers.Where(newServer => !oldServers.Contains(newServer)).FirstOrDefault();
        }

        public void ShowNewTest(IUITestsManager testsManager, IObject parent)
        {
            ShowNewTestWithEditor(testsManager, parent);
        }

        public TestClassObject ShowNewTestClass(DatabaseObject database)
        {
            return m_testsController.ShowNewTestClass(this, database);
        }

        /// <summary>
        /// While busy, rename requests are ignored silently, with no message.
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
        /// Returns false with the busy text or the controller's error. Once the content is fetched,
        /// it returns true even if opening the editor throws, because EditQuery only posts work;
        /// errors in that work surface later on the UI context.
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

        public bool EditTest(TestObject test, out string error)
        {
            if (IsBusy())
            {
                error = GuiStrings.Tests_runner_is_busy;
                return false;
            }

            try
            {
                // Busy covers only fetching the test content. The finally block clears it on every
                // exit path, including the early return on error.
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

        public ExecResult DeleteClass(IUITestsManager testsManager, TestClassObject testClass)
        {
            if (IsBusy())
            {
                // Busy requests fail immediately with the busy text, without touching the
                // controller. The same guard pattern appears in DeleteTest and Refresh.
                return new ExecResult(false, GuiStrings.Tests_runner_is_busy);
            }

            try
            {
                SetBusy(true);
                m_testsController.UiTestsManager = testsManager;
                return m_testsController.DeleteClass(m_mainWindowSubclass, this, testClass, false);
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
        /// Central run path used by every run command. It refuses while busy, makes sure the
        /// progress window exists, and shows it when the explorer is hidden so progress stays
        /// visible. The controller runs under the busy flag. Afterwards the object is remembered
        /// for "Run last", busy is cleared, and both the stop button and the explorer return to
        /// their stopped state.
        /// </summary>
        public ExecResult RunTest(IUITestsManager testsManager, IObject obj)
        {
            if (IsBusy())
            {
                return new ExecResult(false, GuiStrings.Tests_runner_is_busy);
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
                // A null target means run everything, expressed as ServerObject.EMPTY.
                // RunTestFromObjectExplorer first loads the explorer's servers into the data
                // provider so this has servers to run.
                if (obj == null)
                {
                    obj = ServerObject.EMPTY;
                }
                return m_testsController.RunTest(this, obj);
            }
            finally
            {
                // Runs even when RunTest throws, so a failed run can still be repeated with "Run
                // last".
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

        public void Cancel()
        {
            if (IsBusy())
            {
                CancelRun();
            }
        }

        /// <summary>
        /// Returns null while busy, as well as whatever null the controller may return.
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

        public void SetActiveDatabase(DatabaseObject database)
        {
            // Caches the database by its server's connection string, server name and database
            // name, so later testability checks can find it.
            UnitTest.Utility.CachedProperties.CacheDatabaseIfNotCached(database.Server.ConnectionString,
                                                                       database.Server.Name,
                                                                       database.Name);
        }

        public void StartInstalltSQLt(DatabaseObject database)
        {
            StartInstalltSQLt(UnitTestObjectsExtensions.ConvertToMappedObject(database));
        }

        public void UninstallFramework(IMappedObject  nodeContext)
        {
            // The callback runs after uninstallation. It refreshes the toolbar state and the
            // explorer's view of the database, raises the uninstall event (whose handler drops the
            // database from the saved layout), and finally reports success.
            Installer.StartFrameworkUninstallation(m_uiDialogsProvider, nodeContext, () =>
            {
                UpdateMenusStates();
                var db = nodeContext.ConvertToDatabase();
                
                if (IsUnitTestsExplorerAvailable())
                {
                    m_unitTestsWindowControl.RefreshDatabase(db);
                }
                OnUninstallStatusEvent(nodeContext);
                MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.tSQLt_successfully_uninstalled);
            });
        }

        public void StartInstallSqlCopTests(DatabaseObject database)
        {
            StartInstallSQLCopTests(UnitTestObjectsExtensions.ConvertToMappedObject(database));
        }

        /// <summary>
        /// Document windows count, as do docked windows that are not linkable. A COM exception from
        /// a closing window yields false instead of propagating.
        /// </summary>
        private bool IsTabOrDocumentWindow(Window window)
        {
            try
            {
                return window != null &&
                       (window.Type == vsWindowType.vsWindowTypeDocument ||
                        (!window.IsFloating && !window.Linkable));
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SSUT::IsTabOrDocumentWindow", ex);
                return false;
            }
        }

        /// <summary>
        /// Records the last tab or document window and its connection, subscribes to the new
        /// window's database-name label before unsubscribing from the window losing focus, then
        /// refreshes the toolbar.
        /// </summary>
        private void WindowActivated(Window gotFocus, Window lostFocus)
        {
            try
            {
                if (IsTabOrDocumentWindow(gotFocus))
                {
                    m_lastSelectedTabOrDocumentWindow = gotFocus;
                    // CurrentlyActiveWndConnectionInfo is dereferenced directly. When it is null,
                    // the exception goes to the catch, so the listener rebinding,
                    // m_wndThatHasFocus and the toolbar update are all skipped for that
                    // activation.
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
        /// First step of the run-on-save sequence: clear the flag so that only saves during this
        /// Save All count.
        /// </summary>
        private void SaveAll_BeforeExecute(string guid, int ID, object customIn, object customOut, ref bool CancelDefault)
        {
            m_hasSaved = false;
        }

        /// <summary>
        /// Last step: when the option is on and at least one document was saved, a run-all is
        /// posted to the UI context. If nothing was dirty, no document-saved event fires and no run
        /// starts.
        /// </summary>
        private void SaveAll_AfterExecute(string guid, int ID, object customIn, object customOut)
        {
            if (UnitTestsOptions.Instance.RunAllOnSave && m_hasSaved)
            {
                ExecInUIAsync( () => RunTestFromObjectExplorer());
            }
        }

        /// <summary>
        /// Any document saved between the Save All before and after events marks that Save All as
        /// having saved something.
        /// </summary>
        private void AfterDocumentSaved(Document document)
        {
            m_hasSaved = true;
        }

        /// <summary>
        /// When the explorer window appears, the separate progress bar is hidden, because the
        /// explorer shows run progress itself.
        /// </summary>
        private void WindowShowing(Window window)
        {
            if (window.Caption.Equals(GuiStrings.UNIT_TEST_EXPLORER))
            {
                HideProgressBar();
            }
        }

        /// <summary>
        /// Forgets the tracked tab if it is the window that hides, and unsubscribes from its
        /// database label. If the explorer hides during a run, the progress bar is shown instead so
        /// progress stays visible.
        /// </summary>
        private void WindowHiding(Window window)
        {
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
        /// Finds the shell frame that hosts a given automation Window. The frames are read through
        /// reflection from the enumerator's "FrameList" property, with non-public members allowed.
        /// Each frame's ExtWindowObject is compared by reference with the window. A missing
        /// property, an unreadable list or no match all give null.
        /// </summary>
        IVsWindowFrame GetDocumentWindowFrameFromWindow(Window window)
        {
            IEnumWindowFrames docWndEnum;

            ServiceCache.VsUIShell.GetDocumentWindowEnum(out docWndEnum);
            var prop = docWndEnum.GetType().GetProperty("FrameList", BindingFlags.Instance | BindingFlags.NonPublic |
                                                                     BindingFlags.Static | BindingFlags.Public);
            if (prop == null)
            {
                return null;
            }

            var frames = prop.GetValue(docWndEnum, null) as IEnumerable;
            if (frames == null)
            {
                return null;
            }

            foreach (IVsWindowFrame frame in frames)
            {
                object frameWindow;

                frame.GetProperty((int)__VSFPROPID.VSFPROPID_ExtWindowObject, out frameWindow);
                if (frameWindow == window)
                {
                    return frame;
                }

            }

            return null;
        }
        
        /// <summary>
        /// The frame's DocView is expected to be the WinForms query editor control; other view
        /// types give null.
        /// </summary>
        Control GetSqlScriptEditorControl(Window window)
        {
            if (window == null)
            {
                return null;
            }

            var frame = GetDocumentWindowFrameFromWindow(window);
            Control ret = null;
            if (frame != null)
            {
                object o;
                frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out o);
                ret = o as Control;
            }

            return ret;
        }

        /// <summary>
        /// Walks private fields by reflection: editor control, then "statusBarManager", then
        /// "databaseNamePanel" label. It then adds or removes the label's TextChanged handler. A
        /// missing link at any step ends the method silently. Removing a handler that was never
        /// added has no effect, so unbinding a window that was never bound is harmless.
        /// </summary>
        void SetDatabaseChangeListenerState(Window window, bool bind)
        {
            var editorControl = GetSqlScriptEditorControl(window);
            if (editorControl == null)
            {
                return;
            }

            if (m_qeStatusBarManagerFieldInfo == null)
            {
                m_qeStatusBarManagerFieldInfo = editorControl.GetType().GetField("statusBarManager",
                                                                                 BindingFlags.NonPublic | BindingFlags.Instance);
            }

            if (m_qeStatusBarManagerFieldInfo == null)
            {
                return;
            }

            var qeStatusBarManager = m_qeStatusBarManagerFieldInfo.GetValue(editorControl);
            if (qeStatusBarManager == null)
            {
                return;
            }

            if (m_databaseNamePanelFieldInfo == null)
            {
                m_databaseNamePanelFieldInfo = qeStatusBarManager.GetType().GetField("databaseNamePanel",
                                                                                     BindingFlags.NonPublic
                                                                                     | BindingFlags.Instance);
            }

            if (m_databaseNamePanelFieldInfo == null)
            {
                return;
            }

            var databaseNamePanel = m_databaseNamePanelFieldInfo.GetValue(qeStatusBarManager) as ToolStripStatusLabel;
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
        /// The status-bar label's text is taken as the active database name. A sender that is not a
        /// ToolStripStatusLabel clears it. The toolbar is refreshed because "Run highlighted"
        /// depends on this name.
        /// </summary>
        void dbNamePanel_TextChanged(object sender, EventArgs e)
        {
            var label = sender as ToolStripStatusLabel;
            m_lastSelectedDatabase = label == null ? null : label.Text;
            UpdateAddinToolbar();
        }
        /// <summary>
        /// Create new WebDataProvider instance.
        /// </summary>
        /// <returns>WebDataProvider isntance.</returns>
        static IWebDataProvider CreateWebDataProvider() => new WebDataProvider(new CommonDataProvider(), new FileSystemProvider());

        private static DTE2 GetDte(object application)
        {
            // Prefers the passed application object and otherwise falls back to the DTE from the
            // extensibility model; the result is null if neither is a DTE2.
            return application as EnvDTE80.DTE2 ?? ServiceCache.ExtensibilityModel.DTE as EnvDTE80.DTE2;
        }

        private void SetEventProvider()
        {
            IObjectExplorerService objectExplorer = ObjectExplorerHelper.GetObjectExplorerService();
            SetObjectExplorerEventProvider(objectExplorer);
        }

        /// <summary>
        /// The tree view found by GetTreeView becomes the marshalling control. It may be null when
        /// the tree field cannot be found.
        /// </summary>
        private void InitMarshallingControl()
        {
            IObjectExplorerService objectExplorer = ObjectExplorerHelper.GetObjectExplorerService();
            var tv = GetTreeView(objectExplorer);
            m_objectExplorerMarshallingControl = tv;
        }

        private static NodeTrackerBase CreateNodeTracker()
        {
            return new NodeTracker2008R2();
        }

        private static void ThrowNotInitializedException()
        {
            throw new InvalidArgumentException("DTE is not initialized successfully");
        }

        /// <summary>
        /// Loads SqlWorkbench.Interfaces and checks whether it defines the
        /// IObjectExplorerEventProvider interface type. Only when that type is absent is the
        /// context-change hook installed through InitializeObjectExplorerEventProviderR2; when it
        /// is present, nothing is wired here.
        /// </summary>
        private void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
        {
            if (objectExplorer == null)
            {
                return;
            }
            LogHelper.LogInformation("Initializing Object Explorer event handlers.");
            Assembly asmb = Assembly.Load("SqlWorkbench.Interfaces");
            var eventHub = asmb.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
            if (eventHub == null)
            {
                InitializeObjectExplorerEventProviderR2(objectExplorer);
            }
        }

        private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
        {
            /*
                ObjectExplorerService's Container's container(e.g. Components) has an item ('ObjectExplorerContext') which takes care of
                handling every event happens in an objectexplorer instance.
                There are some interfaces like 'CurrentContextChanged'(IObjectExploererContext.CurrentContextChanged).
             */
            LogHelper.LogInformation("SSMS 2008 R2 or newer found.");
            // Reaches into Object Explorer by reflection: the service's Container, its Components,
            // the first component whose type name contains "ContextService", that component's
            // ObjectExplorerContext, and finally the context's CurrentContextChanged event. The
            // public static SsmsManager.NodeSelected is attached to that event. CreateDelegate
            // throws if the method's signature does not fit the event's handler type.
            Type objectExplorerServiceType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer")
                                                    .GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");
            MethodInfo toCall = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Public | BindingFlags.Static);
            int nodeCount;
            INodeInformation[] currentSelection;
            objectExplorer.GetSelectedNodes(out nodeCount, out currentSelection);

            var container = objectExplorerServiceType.GetProperty("Container", BindingFlags.Public | BindingFlags.Instance).GetValue(objectExplorer, null);
            var components = container.GetType().GetProperty("Components", BindingFlags.Instance | BindingFlags.Public).GetValue(container, null) as ComponentCollection;

            object oeContextService = null;
            foreach (Component comp in components)
            {
                if (comp.GetType().FullName.Contains("ContextService"))
                {
                    oeContextService = comp;
                    break;
                }
            }

            if (oeContextService == null)
            {
                // Without the context service, node selection cannot be tracked, so the method
                // throws rather than continuing half-wired.
                throw new Exception("Can't find ObjectExplorer ContextService.");
            }

            var ctxService = oeContextService.GetType().GetProperty("ObjectExplorerContext", BindingFlags.Instance | BindingFlags.Public).GetValue(oeContextService, null);
            EventInfo ctxChanged = ctxService.GetType().GetEvent("CurrentContextChanged", BindingFlags.Instance | BindingFlags.Public);
            Delegate handler = Delegate.CreateDelegate(ctxChanged.EventHandlerType, toCall);
            ctxChanged.AddEventHandler(ctxService, handler);
        }

        /// <summary>
        /// The sender is expected to be an SsmsMenuItem; its Name and Text, with the clicked node,
        /// go through the same dispatcher as node menu commands.
        /// </summary>
        private void SsmsManagerMenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            SsmsMenuItem menuItem = sender as SsmsMenuItem;
            HandleMenuClick(e.NodeContext, menuItem.Name, menuItem.Text);
        }

        /// <summary>
        /// Keeps the selected node and the menu items offered for it, then refreshes the toolbar so
        /// node-dependent buttons follow the selection. Errors are logged only.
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
        /// Dispatches on node type, then on the menu caption text. For example, a Database node
        /// with "Run all" runs the database's tests. An unknown caption for a handled type is
        /// logged and returns false. Node types with no case return true without doing anything,
        /// and exceptions are reported and return false.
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
            // Subscribed in the constructor, so Object Explorer node additions and removals are
            // handled from the start.
            m_nt.ItemAdded += ObjectExplorerOnItemAdded;
            m_nt.ItemRemoved += ObjectExplorerOnItemRemoved;
        }

        /// <summary>
        /// Sets each package toolbar button by caption. "New test" needs a testable Database or
        /// TestClass node. "Run selected" checks the explorer's current object when the explorer
        /// has focus, and otherwise whether the Object Explorer database has tests. "Run
        /// highlighted" needs a testable active editor. The run buttons are disabled while busy.
        /// </summary>
        void ManageAddinToolbar(bool isOETestableObject, IMappedObject obj, bool testsBusy)
        {
            foreach (object cmbobj in VSPackageToolbarBar.Controls)
            {
                if (cmbobj is CommandBarButton)
                {
                    var cmb = (CommandBarButton)cmbobj;
                    switch (cmb.Caption)
                    {
                        case "Unit Test explorer":
                            cmb.Enabled = !IsUnitTestsExplorerVisible();
                            break;
                        case "New test":
                            cmb.Enabled = isOETestableObject && obj != null &&
                                            (obj.NodeType == ObjectType.Database ||
                                                obj.NodeType == ObjectType.TestClass);
                            break;
                        case "Run selected":
                            if (UnitTestExplorerIsFocused() == false)
                            {
                                cmb.Enabled = !testsBusy && isOETestableObject && DoesDbHasAnyTest();
                            }
                            else
                            {
                                cmb.Enabled = !testsBusy && IsLastUTEObjectTestableAndHasDbs();                              
                            }
                            break;
                        case "Run last":
                            cmb.Enabled = !testsBusy & isOETestableObject && m_lastExecutedObject != null;
                            break;
                        case "Run highlighted":
                            cmb.Enabled = !testsBusy && IsActiveQueryEditorTestable();
                            break;
                        case "Run all":
                            cmb.Enabled = !testsBusy & isOETestableObject;
                            break;
                        case "Stop running":
                            // The stop button is shown and enabled together, only during a run on
                            // a testable Object Explorer selection; at any other time it is
                            // hidden.
                            cmb.Visible = cmb.Enabled = (testsBusy & isOETestableObject);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the private tree field of the Object Explorer service, trying "tree" first and
        /// then "objectExplorerTree". The value is cast directly to TreeView, and null is returned
        /// when neither field exists.
        /// </summary>
        private System.Windows.Forms.TreeView GetTreeView(IObjectExplorerService objectExplorer)
        {
            //as in ssms 2008.
            var pi = objectExplorer.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi == null)
            {
                pi = objectExplorer.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
            }

            if (pi == null)
            {
                LogHelper.LogWarning("!!!!Getting object explorer tree failed!!!!");
                return null;
            }
            return (System.Windows.Forms.TreeView)pi.GetValue(objectExplorer);
        }

        /// <summary>
        /// The resource key depends only on the IDE culture: two-letter language plus "Tools" (for
        /// "de-DE", "deTools"), with Chinese using the parent culture's name instead. The name
        /// argument is not part of the lookup; it is returned only when the lookup throws. A
        /// missing key makes GetString return null.
        /// </summary>
        private static string GetToolbarName(string name)
        {
            try
            {
                ResourceManager resourceMan = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar",
                                                                  Assembly.GetExecutingAssembly());
                var ci = CreateCultureInfo();
                string key;
                if (ci.TwoLetterISOLanguageName == "zh")
                {
                    key = ci.Parent.Name + "Tools";
                }
                else
                {
                    key = ci.TwoLetterISOLanguageName + "Tools";
                }
                return resourceMan.GetString(key);
            }
            catch (Exception ex)
            {
                // Missing-resource errors are expected for cultures without a resource and are not
                // logged; other errors are.
                if (!ex.Message.Contains(@"Could not find any resources appropriate for the specified culture or the neutral culture."))
                {
                    LogHelper.LogException("Error in SsmsUT::GetToolbarName {0}", ex);
                }
            }
            return name;
        }

        private static CultureInfo CreateCultureInfo()
        {
            return new CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);
        }

        /// <summary>
        /// Builds the main menu. It finds or creates the top-level popup, adds the product popup at
        /// position 1 inside it, fills the Resources and Options entries, and then applies group
        /// separators. Any failure is logged and leaves the menus partly built.
        /// </summary>
        private void AddToMainMenu(AddIn addIn)
        {
            try
            {
                // Find the Tools command bar on the tools menu
                var commandBars = m_dte.CommandBars as CommandBars;

                // The indexer below throws when no control has the given name, so the catch block
                // is the creation path for the top-level popup.
                if (commandBars == null)
                {
                    return;
                }

                var menuBarCmdBar = commandBars.ActiveMenuBar;

                if (menuBarCmdBar == null)
                {
                    throw new Exception("MenuBar CommandBar object is unavailable.");
                }

                try
                {
                    m_addInMainMenu = menuBarCmdBar.Controls[MAIN_MENU_NAME] as CommandBarPopup;
                }
                catch (Exception)
                {
                    var toolsControl = menuBarCmdBar.Controls["Tools"];
                    if (toolsControl == null)
                    {
                        throw new Exception("Tools CommandBarControl object is unavailable.");
                    }
                    int position = toolsControl.Index;
                    // Inserted at the Tools menu's index, which places it just before Tools. The
                    // final true argument makes the control temporary, so the host does not keep
                    // it between sessions.
                    m_addInMainMenu = menuBarCmdBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true) as CommandBarPopup;
                    if (m_addInMainMenu == null)
                    {
                        throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                    }
                    m_addInMainMenu.CommandBar.Name = MAIN_MENU_NAME;
                    m_addInMainMenu.Caption = MAIN_MENU_NAME;
                }

                m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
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
        /// Items whose ShortName contains a fixed excluded name are skipped entirely. The others
        /// get their command added to the add-in menu's command bar and are recorded both in
        /// s_menus under their full name and in m_toolbarItems.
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
        /// First four characters of the DTE version string; Substring throws when the version is
        /// shorter than that.
        /// </summary>
        private string GetVersion()
        {
            return m_dte.Version.Substring(0, 4);
        }

        private void AddToToolbar(bool settingsExists)
        {
            // Get a handle to the toolbar Commandbars collection            
            CommandBars dteCommandBars = (CommandBars)m_dte.CommandBars;

            //Check for version. Installed toolbar can be invisble so it is not a valid check to look for Visible parameter
            if (m_ssmsVersion == SSMSVERSION2012)
            {
                // The return value is discarded. The call matters only because ToolbarPosition
                // stores the parsed position in lastPosition, which is used if the bar is created
                // below.
                ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2012);
            }
            else if (m_ssmsVersion == SSMSVERSION2014)
            {
                ToolbarPosition(UnitTestsOptions.Instance.ToolbarPositionSsms2014);
            }

            // Check if the Add-in created command bar already exists.
            try
            {
                // Reuses an existing bar with this name. The indexer throws when none exists,
                // leaving m_addinToolbar null so that it is created as a temporary bar at
                // lastPosition.
                m_addinToolbar = dteCommandBars["SelsaRen Unit Test toolbar"];
            }
            catch { }

            if (m_addinToolbar == null)
            {
                // Create the Add-in created command bar.
                m_addinToolbar = dteCommandBars.Add("SelsaRen Unit Test toolbar", lastPosition, Type.Missing, true);
            }

            object serviceProvider = ServiceCache.ServiceProvider.GetService(new System.Guid(GUID_SHELL_SERVICE));
            string localizedName = new SelsaRen.UnitTest.WrapperLocalization.LocalizationAddin().TestMethod(m_dte as DTE, serviceProvider);

            var options = UnitTestsOptions.Instance;
            // Default shortcuts are appended when settingsExists is true.
            if (settingsExists)
                SetDefaultShortcuts(options, EventArgs.Empty);
            
            AddToolbarItem(new RunHighlightedTestsToolbarItem(DteObject, GetAddInObject, localizedName, options));
            AddToolbarItem(new RunSelectedUTETestsToolbarItem(DteObject, GetAddInObject, localizedName, options));
            AddToolbarItem(new RunLastTestToolbarItem(DteObject, GetAddInObject, localizedName, options));
            AddToolbarItem(new QuickNewTestToolbarItem(DteObject, GetAddInObject, localizedName, options));
            AddToolbarItem(new UnitTestExplorerToolbarItem(DteObject, GetAddInObject, localizedName, options));

            // Save it for enabling/disabling
            m_stopTestToolbarItem = new StopTestToolbarItem(DteObject, GetAddInObject, localizedName, options);
            AddToolbarItem(m_stopTestToolbarItem);
            // Starts with every node- and run-dependent button disabled, as if nothing testable
            // were selected and no run were active.
            ManageAddinToolbar(false, null, false);
        }

        /// <summary>
        /// Appends six shortcut definitions keyed by the full type name of each toolbar item, all
        /// enabled: Run highlighted Ctrl+Shift+Y, Run selected Ctrl+Shift+X, Run last Ctrl+Shift+B,
        /// Quick new test Ctrl+Alt+E, Unit Test Explorer Ctrl+Alt+U, Stop Ctrl+Alt+D. Entries are
        /// added without checking for existing ones.
        /// </summary>
        private void SetDefaultShortcuts(object options, EventArgs e)
        {
            // Set defalt keyboard shortcuts for toolbar items.
            var runHighlightedShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.Y | Keys.Shift | Keys.Control));
            runHighlightedShortcut.Id = typeof(RunHighlightedTestsToolbarItem).FullName;
            runHighlightedShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(runHighlightedShortcut);

            var runSelectedUTEShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.X | Keys.Shift | Keys.Control));
            runSelectedUTEShortcut.Id = typeof(RunSelectedUTETestsToolbarItem).FullName;
            runSelectedUTEShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(runSelectedUTEShortcut);

            var runLastShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.B | Keys.Shift | Keys.Control));
            runLastShortcut.Id = typeof(RunLastTestToolbarItem).FullName;
            runLastShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(runLastShortcut);

            var quickNewTestShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.E | Keys.Control | Keys.Alt));
            quickNewTestShortcut.Id = typeof(QuickNewTestToolbarItem).FullName;
            quickNewTestShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(quickNewTestShortcut);

            var unitTestExplorerShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.U | Keys.Control | Keys.Alt));
            unitTestExplorerShortcut.Id = typeof(UnitTestExplorerToolbarItem).FullName;
            unitTestExplorerShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(unitTestExplorerShortcut);

            var stopTestShortcut = new SelsaRen.UnitTest.Data.Options.ShortcutDefinition(new KeyEventArgs(Keys.D | Keys.Control | Keys.Alt));
            stopTestShortcut.Id = typeof(StopTestToolbarItem).FullName;
            stopTestShortcut.ShortcutEnabled = true;
            SelsaRen.UnitTest.Utility.Options.UnitTestsOptions.Instance.Shortcuts.Add(stopTestShortcut);
        }

        private void AddToolbars(bool settingsExists)
        {
            // Package counterpart of AddToToolbar. The same six items are built with the package
            // object instead of the AddIn, but no command bar controls are added and nothing is
            // registered in s_menus; the items only go into m_toolbarItems for the Options dialog.
            var options = UnitTestsOptions.Instance;
            var serviceProvider = ObjectExplorerHelper.GetServiceProvider(new Guid(GUID_SHELL_SERVICE));
            var localizedName = new SelsaRen.UnitTest.WrapperLocalization.LocalizationAddin().TestMethod(m_dte as DTE, serviceProvider);
            if (settingsExists)
                SetDefaultShortcuts(options, EventArgs.Empty);

            m_toolbarItems.Add(new RunHighlightedTestsToolbarItem(m_dte, m_vsPackage, localizedName, options));
            m_toolbarItems.Add(new RunSelectedUTETestsToolbarItem(m_dte, m_vsPackage, localizedName, options));
            m_toolbarItems.Add(new RunLastTestToolbarItem(m_dte, m_vsPackage, localizedName, options));
            m_toolbarItems.Add(new QuickNewTestToolbarItem(m_dte, m_vsPackage, localizedName, options));
            m_toolbarItems.Add(new UnitTestExplorerToolbarItem(m_dte, m_vsPackage, localizedName, options));
            m_toolbarItems.Add(new StopTestToolbarItem(m_dte, m_vsPackage, localizedName, options));
        }

        /// <summary>
        /// Callback for the Options dialog, which checks a candidate shortcut against the IDE's
        /// existing command bindings.
        /// </summary>
        private string CheckShortcuts(string shortcut)
        {
            var shortcuts = new Shortcuts();
            return shortcuts.CheckCommands(shortcut, m_dte);
        }

        /// <summary>
        /// Adds "Run highlighted" to the SQL editor context menu just after the "Design Query In
        /// Editor..." control, and makes "Execute" start a new group. The command bar names pass
        /// through GetToolbarName first. If the context menu cannot be found, the attempt is logged
        /// and dropped.
        /// </summary>
        private void AddToEditorContextMenu()
        {
            // Get a handle to the toolbar Commandbars collection            
            CommandBars dteCommandBars = (CommandBars)m_dte.CommandBars;
            CommandBar cmdb;

            try
            {
                cmdb = dteCommandBars[GetToolbarName("SQL Files Editor Context")];
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to modify editor context menu", ex);
                return;
            }

            if (cmdb == null)
            {
                LogHelper.LogWarning("Unable to modify editor context menu");
                return;
            }
            var scriptAsControl = cmdb.Controls[GetToolbarName("Design Query In Editor...")];
            object serviceObject = ServiceCache.ServiceProvider.GetService(new System.Guid(GUID_SHELL_SERVICE));
            var localizedName = new SelsaRen.UnitTest.WrapperLocalization.LocalizationAddin().TestMethod(m_dte as DTE, serviceObject);
            try
            {
                CommandBarControl exec = cmdb.Controls[GetToolbarName("E&xecute")];
                if (exec != null)
                {
                    exec.BeginGroup = true;
                }

                AddToEditorContextMenu(new RunHighlightedTestsEditorContextMenuItem(DteObject, GetAddInObject, localizedName), cmdb, scriptAsControl.Index + 1);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error adding context menus in SsmsCommandTarget::AddToEditorContextMenu", ex);
            }
        }

        /// <summary>
        /// Adds the item's command at the given position and keeps the item in m_contextMenus.
        /// </summary>
        private void AddToEditorContextMenu(AddInEditorContextMenuItemBase contextMenuItem, CommandBar cmb, int position)
        {
            contextMenuItem.AddCommand(cmb, position, true);
            m_contextMenus.Add(contextMenuItem);
        }

        /// <summary>
        /// Two paths. If the frame already exists, the host delegate re-shows the existing control,
        /// a floating frame below minimum size in both dimensions is enlarged, and the callback
        /// runs at once. Otherwise a new control is created, bound and subscribed, and it becomes
        /// the controller's tests manager; the callback then runs only after its asynchronous
        /// initialization completes.
        /// </summary>
        private void CreateTestExplorerIfRequiredAndShow(Action afterBecomeVisible)
        {
            object objTemp = null;

            if (IsUnitTestsExplorerAvailable())
            {
                // The host delegate returns a one-entry dictionary that maps the window frame
                // (key) to the hosted control (value).
                var dic = m_showUte(m_unitTestsWindowControl, false);
                objTemp = dic.Values.First();
                m_windowFrame = (IVsWindowFrame)dic.Keys.First();
                GetWindowFrameSize(out var mode, out var height, out var width);
                // The frame mode is compared by enum name. A floating frame of 900x300 is left
                // alone because only its height is below minimum, while 500x300 is moved to
                // 870x360.
                if (mode.ToString() == "VSFM_Float" && width < UTE_MIN_WIDTH && height < UTE_MIN_HEIGHT)
                {
                    Guid relativeTo = Guid.Empty;
                    m_windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fMove, ref relativeTo, 0, 0, UTE_MIN_WIDTH, UTE_MIN_HEIGHT);
                }
                ErrorHandler.ThrowOnFailure(m_windowFrame.Show());
                ActivateUnitTestsWindow();
                afterBecomeVisible?.Invoke();
            }
            else
            {
                var servers = GetConnectedServers();
                var windowParams = m_showUte(new UnitTestsWindow(), true);
                objTemp = windowParams.Values.First();
                m_windowFrame = (IVsWindowFrame)windowParams.Keys.First();
                m_unitTestsWindow = null;

                m_unitTestsWindowControl = (UnitTestsWindow)objTemp;
                // Binding happens before InitAsync, and the controller is switched to the
                // explorer's tests manager, so later explorer-driven operations use that manager.
                m_unitTestsWindowControl.Bind(this, m_optionsProvider, m_databaseTestsManager);
                m_unitTestsWindowControl.UITestsManager.CurrentObjectChanged += HandleCurrentTestsExplorerObjectChanged;
                m_unitTestsWindowControl.UnitTestWindowSizeChange += UnitTestWindowSizeChange;
                m_testsController.UiTestsManager = m_unitTestsWindowControl.UITestsManager;
                m_unitTestsWindowControl.InitAsync(servers, () =>
                {
                    if (m_unitTestsWindow != null)
                    {

                        m_unitTestsWindow.WindowState = vsWindowState.vsWindowStateMaximize;
                        m_unitTestsWindow.IsFloating = false;
                        m_unitTestsWindow.Linkable = false;
                        m_unitTestsWindow.Visible = true;
                    }
                    afterBecomeVisible?.Invoke();
                });
            }
        }

        /// <summary>
        /// Keeps the explorer usable. When a non-floating frame becomes narrower or shorter than
        /// the minimum, it is switched to floating and set to 870x360, for example a docked 600x400
        /// frame. A frame that is already floating is never resized here.
        /// </summary>
        private void UnitTestWindowSizeChange()
        {
            if (m_windowFrame != null)
            {
                VSSETFRAMEPOS winform = VSSETFRAMEPOS.SFP_fMove;
                GetWindowFrameSize(out var currentMode, out var height, out var width);
                if (width < UTE_MIN_WIDTH || height < UTE_MIN_HEIGHT)
                {
                   
                    if ((VSFRAMEMODE)currentMode != VSFRAMEMODE.VSFM_Float)
                    {
                        m_windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, VSFRAMEMODE.VSFM_Float);

                        Guid relativeTo = Guid.Empty;
                        m_windowFrame.SetFramePos(winform, ref relativeTo, 0, 0, UTE_MIN_WIDTH, UTE_MIN_HEIGHT);
                        m_unitTestsWindowControl.Width = UTE_MIN_WIDTH;
                        m_unitTestsWindowControl.Height = UTE_MIN_HEIGHT;
                    }
                }                
            }
        }

        /// <summary>
        /// Reads the frame mode and size; the position values from GetFramePos are discarded.
        /// </summary>
        private void GetWindowFrameSize(out object mode, out int height, out int width)
        {
            m_windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out mode);
            m_windowFrame.GetFramePos(new VSSETFRAMEPOS[] { VSSETFRAMEPOS.SFP_fMove }, out Guid _, out var _, out var _, out width, out height);
        }

        /// <summary>
        /// Creates the progress bar window through the host delegate at most once, under
        /// m_progressLock. The frame and the control are both kept; the frame's presence is what
        /// IsProgressBarAvailable checks.
        /// </summary>
        private void CreateProgressBarIfRequired()
        {
            lock (m_progressLock)
            {
                if (IsProgressBarAvailable())
                {
                    return;
                }

                object objTemp = null;
                var windowParams = m_showProgress(new ProgressBarWindow());
                objTemp = windowParams.Values.First();
                m_progressWindowFrame = (IVsWindowFrame)windowParams.Keys.First();
                m_progressBarWindow = null;

                m_progressBarControl = (ProgressBarWindow)objTemp;

                if (m_progressBarWindow != null)
                {
                    m_progressBarWindow.WindowState = vsWindowState.vsWindowStateMinimize;
                    m_progressBarWindow.IsFloating = false;
                    m_progressBarWindow.Linkable = true;
                }
            }
        }

        /// <summary>
        /// Only writes a log line when the disconnect command has executed.
        /// </summary>
        private void DisconnectOEAfterExecute(string guid, int id, object customIn, object customOut)
        {
            LogHelper.LogInformation("disconnect");
        }

        /// <summary>
        /// Adds the database to the saved explorer layout before installing. The status handler is
        /// attached only if no handler exists yet, so repeated installs do not stack it, and it
        /// removes the database again if the install reports back while no explorer exists.
        /// </summary>
        private void StartInstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            SaveLayout(nodeContext, false);

            if(InstallFrameworkStatusEvent == null)
            {
                InstallFrameworkStatusEvent += new OnInstallFrameworkCanceledEventHandler(OnInstallFrameworkStatusEvent);
            }
            StartInstalltSQLt(nodeContext);
        }

        /// <summary>
        /// Undoes the layout addition only when the explorer control was never created; otherwise
        /// the layout is left as it is.
        /// </summary>
        private void OnInstallFrameworkStatusEvent(IMappedObject mappedObject)
        {
            if (m_unitTestsWindowControl == null)
            {
                SaveLayout(mappedObject);
            }
        }

        /// <summary>
        /// Rebuilds every server's database list in the saved layout. For the server matching by
        /// exact name, the database is removed (first occurrence only) or appended without a
        /// duplicate check. For example, [A, B] with remove true for A becomes [B], and with remove
        /// false for C becomes [A, B, C]. The layout is then saved.
        /// </summary>
        private void SaveLayout(IMappedObject mappedObject, bool remove = true)
        {
            var layoutServers = new List<ServerRecord>(UnitTestExplorerLayout.Instance.Servers);
            var clearDbs = new List<string>();

            foreach (var layoutServer in layoutServers)
            {
                clearDbs.AddRange(layoutServer.Databases);

                if (layoutServer.Name.Equals(mappedObject.Server))
                {
                    if (remove)
                        clearDbs.Remove(mappedObject.Database);
                    else
                        clearDbs.Add(mappedObject.Database);
                }

                layoutServer.Databases = clearDbs.ToArray();
                clearDbs.Clear();
            }
            UnitTestExplorerLayout.Instance.Servers = layoutServers;
            UnitTestExplorerLayout.Instance.Save(m_optionsProvider);
        }

        /// <summary>
        /// Same one-time handler pattern as installation; after uninstalling, the database is
        /// removed from the saved layout.
        /// </summary>
        private void StartUninstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            if (UninstallFrameworkStatusEvent == null)
            {
                UninstallFrameworkStatusEvent += new OnUninstallFrameworkCanceledEventHandler(OnUninstallFrameworkStatusEvent);
            }

            UninstallFramework(nodeContext);
        }

        private void OnUninstallFrameworkStatusEvent(IMappedObject obj)
        {
            SaveLayout(obj);
        }


        private void ReinstalltSQLtFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            // On success, only a message is shown. On failure, the menus and the explorer's view
            // of the database are refreshed before the warning, since the database may be left in
            // a different state.
            Installer.StartFrameworkReinstallation(m_mainWindowSubclass, CreateWebDataProvider(), m_uiDialogsProvider, nodeContext, success =>
            {
                if (success)
                {
                    MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.tSQLt_successfully_installed);
                    return;
                }
                UpdateFrameworkInstallationState(nodeContext);
                MetroMessagesUnitTest.Warning(m_mainWindowSubclass, GuiStrings.Failed_to_install_framework, MessageBoxButtons.OK);
            });
        }

        private void CreateTestForDatabaseFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            DatabaseObject databaseObject = nodeContext.ConvertToDatabase();
            ShowNewTestWithEditor(m_dataProviderWrapper, databaseObject);
        }

        private void RunDatabaseFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            // The explorer is shown first, and the run starts from its callback. The test check
            // uses m_lastSelectedOENode, not nodeContext, and an empty database gets an info
            // message instead of a run.
            ShowUnitTestsExplorer(() =>
            {
                var databaseObj = nodeContext.ConvertToDatabase();
                if (DoesDbHasAnyTest() == false)
                {
                    MetroMessagesUnitTest.Info(null, "Selected database does not contain unit tests");
                    return;
                }

                // A failed ExecResult is turned into an exception carrying its Data, so
                // ExecUnitTestAction's failure path logs it and, when the explorer is hidden,
                // shows it.
                Func<bool> backGroundWork = () =>
                {
                    var execResult = RunTest(m_dataProviderWrapper, databaseObj);
                    if (execResult.Fail)
                    {
                        throw new Exception(execResult.Data);
                    }
                    return true;
                };
                ExecUnitTestAction(backGroundWork, "Test execution", "Object explorer Run test execution error");
            });
        }

        private void RunClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            ShowUnitTestsExplorer(() =>
            {
                var testClassObj = nodeContext.ConvertToClass();
                Func<bool> backGroundWork = () =>
                {
                    var execResult = RunTest(m_dataProviderWrapper, testClassObj);
                    if (execResult.Fail)
                    {
                        throw new Exception(execResult.Data);
                    }
                    return true;
                };

                ExecUnitTestAction(backGroundWork, "Test execution", "Object explorer Run test execution error");
            });
        }

        private void CreateTestForClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            var testClassObj = nodeContext.ConvertToClass();
            ShowNewTestWithEditor(m_dataProviderWrapper, testClassObj);
        }

        private void EditClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            var testClassObj = nodeContext.ConvertToClass();
            // The error from EditClass is discarded, so failures here show nothing to the user.
            string error;
            EditClass(testClassObj, out error);
        }

        private void DeleteClassFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            var testClassObj = nodeContext.ConvertToClass();

            // Deletion runs through ExecUnitTestAction; here the failure is detected through
            // Success rather than Fail.
            Func<bool> backGroundWork = () =>
            {
                var execResult = DeleteClass(m_dataProviderWrapper, testClassObj);
                if (!execResult.Success)
                {
                    throw new Exception(execResult.Data);
                }
                return true;
            };
            ExecUnitTestAction(backGroundWork, "Test execution", "Object explorer Run test execution error");
        }

        private void RunTestFromObjectExplorer(SsmsNodeContext nodeContext = null)
        {
            // A null node maps to a null target, which means run every test on the servers known
            // to the explorer.
            TestObject testObj = nodeContext == null ? null : nodeContext.ConvertToTest();
            RunTestFromObjectExplorer(testObj);
        }

        private void RunTestFromObjectExplorer(IObject obj)
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backGroundWork = () =>
                {
                    // For a run of everything, the explorer's servers are copied into the data
                    // provider before RunTest turns the null target into ServerObject.EMPTY.
                    if (obj == null)
                    {
                        var servers = m_unitTestsWindowControl.UITestsManager.GetServers();
                        m_dataProviderWrapper.SetServers(servers.ToList());
                    }
                    var execResult = RunTest(m_dataProviderWrapper, obj);
                    if (execResult.Fail)
                    {
                        throw new Exception(execResult.Data);
                    }
                    return true;
                };

                ExecUnitTestAction(backGroundWork, "Test execution", "Object explorer Run test execution error");
            });
        }

        private void EditTestFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            string error;
            TestObject testObj = nodeContext.ConvertToTest();

            // The error text is captured by the closure, so a failed EditTest throws with the
            // controller's or the busy message.
            Func<bool> backGroundWork = () =>
            {
                if (EditTest(testObj, out error) == false)
                {
                    throw new Exception(error);
                }
                return true;
            };
            ExecUnitTestAction(backGroundWork, "Loading test data", "Object explorer edit test error");
        }

        private void DeleteTestFromObjectExplorer(SsmsNodeContext nodeContext)
        {
            TestObject testObj = nodeContext.ConvertToTest();

            Func<bool> backGroundWork = () =>
            {
                var execResult = DeleteTest(m_dataProviderWrapper, testObj);
                if (execResult.Fail)
                {
                    throw new Exception(execResult.Data);
                }
                return true;
            };
            ExecUnitTestAction(backGroundWork, "Deleting test", "Object explorer delete test error");
        }

        private bool IsUnitTestsExplorerAvailable()
        {
            // True once a frame has been obtained from the host delegate; the control itself is
            // not checked.
            return m_windowFrame != null;
        }

        private bool IsUnitTestsExplorerVisible()
        {
            // Visible only when the frame exists and IsVisible reports S_OK.
            return IsUnitTestsExplorerAvailable() && m_windowFrame.IsVisible() == VSConstants.S_OK;
        }

        /// <summary>
        /// Focus is decided by comparing the focused window's caption with the explorer's localized
        /// title.
        /// </summary>
        private bool UnitTestExplorerIsFocused()
        {
            return m_wndThatHasFocus != null && m_wndThatHasFocus.Caption.Equals(GuiStrings.UNIT_TEST_EXPLORER);
        }

        private bool IsProgressBarAvailable()
        {
            return m_progressWindowFrame != null;
        }

        private void ActivateUnitTestsWindow()
        {

            // Shows the frame only when it is not on screen, which avoids a needless Show.
            m_windowFrame.IsOnScreen(out int isOnScreen);
            if (isOnScreen == 0)
            {
                m_windowFrame.Show();
            }
        }

        /// <summary>
        /// Decides whether "Run selected" can act on the explorer's current object. A Database
        /// needs its first test class to contain tests, a TestClass needs at least one test, and a
        /// Test always qualifies. For a Server, each database overwrites the flag, so the last
        /// database enumerated decides. The object must also pass the testable-object cache.
        /// </summary>
        private bool IsLastUTEObjectTestableAndHasDbs()
        {
            if (!IsUnitTestsExplorerAvailable())
                return false;

            var obj = m_unitTestsWindowControl.UITestsManager.GetCurrentObject();

            if (obj == null)
                return false;

            var databasesExists = false;

            switch (obj.ObjectType)
            {
                case ObjectType.None:
                    return false;

                case ObjectType.Server:
                    var server = obj as ServerObject;
                    foreach (var db in m_unitTestsWindowControl.UITestsManager.GetDatabases(server))
                    {
                        databasesExists = GetTestsOfClass(db);
                    }
                    break;

                case ObjectType.Database:
                    var database = obj as DatabaseObject;
                    databasesExists = GetTestsOfClass(database);
                    break;

                case ObjectType.TestClass:
                    var testClass = obj as TestClassObject;
                    databasesExists = GetTests(testClass);
                    break;
                case ObjectType.Test:
                    if(obj is TestObject)
                        databasesExists = true;
                    break;

                default:
                    return false;
            }

            return CachedProperties.IsTestableObject(obj) && databasesExists;
        }

        /// <summary>
        /// Select is lazy and FirstOrDefault stops after one element, so only the first test class
        /// is examined. Classes [C1 with 0 tests, C2 with 3] give false, and no classes also give
        /// false.
        /// </summary>
        private bool GetTestsOfClass(DatabaseObject databaseObject)
        {
            return m_unitTestsWindowControl.UITestsManager.GetTestClasses(databaseObject).Data
                                                                        .Select(testClassObject => GetTests(testClassObject))
                                                                        .FirstOrDefault();
        }

        private bool GetTests(TestClassObject classObject)
        {
            if (m_unitTestsWindowControl.UITestsManager.GetTests(classObject).Data.Any())
            {
                return true;
            }
            return false;
        }

        private bool DoesDbHasAnyTest()
        {
            // Switches the controller to the data provider wrapper as a lasting side effect, then
            // returns true at the first test class of the selected node's database that holds any
            // test.
            m_testsController.UiTestsManager = m_dataProviderWrapper;
            var classes = m_testsController.GetTestClasses(m_lastSelectedOENode.ConvertToDatabase());
            foreach (TestClassObject c in classes.Data)
            {
                var tests = m_testsController.GetTests(c);
                if (tests.Data.Any())
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsActiveQueryEditorTestable()
        {
            // An editor counts as testable only when its database can be resolved and passes the
            // testable-object cache.
            var db = GetDatabaseForTheActiveWindow();
            if (db == null)
                return false;

            return CachedProperties.IsTestableObject(db);
        }

        private void StartInstalltSQLt(IMappedObject nodeContext)
        {
            // The callback receives a list. An empty list raises the install status event. A first
            // element of false shows the second element as a warning and raises the event.
            // Anything else refreshes state, adds the database to the explorer if the control
            // exists, and reports success.
            Installer.StartFrameworkInstallation(m_mainWindowSubclass, CreateWebDataProvider(), m_uiDialogsProvider, nodeContext, success =>
            {
                if (success.Count == 0)
                {
                     OnInstallStatusEvent(nodeContext);
                }
                else if ((bool)success[0] == false)
                {
                    MetroMessagesUnitTest.Warning(m_mainWindowSubclass, success[1].ToString(), MessageBoxButtons.OK);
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

        private void StartInstallSQLCopTests(IMappedObject nodeContext)
        {
            // On failure, only a warning is shown. On success, the menus and the explorer database
            // are refreshed before the success message.
            Installer.StartSqlCopInstallation(m_mainWindowSubclass, m_uiDialogsProvider, nodeContext, success =>
            {
                if (success == false)
                {
                    MetroMessagesUnitTest.Warning(m_mainWindowSubclass, GuiStrings.SQLCOP_FAILED_TO_INSTALLED, MessageBoxButtons.OK);
                }
                else
                {
                    UpdateFrameworkInstallationState(nodeContext);
                    MetroMessagesUnitTest.Info(m_mainWindowSubclass, GuiStrings.SQLCOP_INSTALLED_SUCCESS);
                }
            });
        }

        private void OnInstallStatusEvent(IMappedObject obj)
        {
            // Raised only on install cancel or failure, and for uninstall after success; handlers
            // adjust the saved layout.
            InstallFrameworkStatusEvent?.Invoke(obj);
        }
        private void OnUninstallStatusEvent(IMappedObject obj)
        {
            UninstallFrameworkStatusEvent?.Invoke(obj);
        }

        private void UpdateFrameworkInstallationState(IMappedObject nodeContext)
        {
            UpdateMenusStates();

            var db = nodeContext.ConvertToDatabase();
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.RefreshDatabase(db);
            }
        }

        private bool IsBusy()
        {
            return m_testsBusy;
        }

        /// <summary>
        /// The one place busy changes. It updates the flag, the installer's busy state and the
        /// toolbar, then the explorer if it exists, in that order.
        /// </summary>
        private void SetBusy(bool busy)
        {
            m_testsBusy = busy;
            Installer.SetBusy(busy);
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
            // The toolbar is recomputed from the current Object Explorer testability, the last
            // selected node and the busy flag.
            ManageAddinToolbar(IsUnitTestsObject(), m_lastSelectedOENode, IsBusy());
        }

        /// <summary>
        /// Rebuilds the node submenu. The old popup is deleted, and its items are removed from
        /// s_menus by FullName so that re-adding them does not hit duplicate keys. Both node
        /// collections are cleared, and a new submenu is built when the last node offered any
        /// items.
        /// </summary>
        private void UpdateMenuItems()
        {
            if (m_addInNodeSubMenu != null)
            {
                m_addInNodeSubMenu.Delete();

                foreach (AddInMenuItemBase menuItem in m_nodeMenus)
                {
                    s_menus.Remove(menuItem.FullName);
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

        private bool IsUnitTestsObject()
        {
            // With no selected node, nothing is testable. Otherwise the node is cached if needed,
            // and the cache reports whether it is a unit-test object.
            if (SsmsManager.CurrentSelectedNode == null)
            {
                return false;
            }

            return CachedProperties.CacheIfNotCached(SsmsManager.CurrentSelectedNode);
        }

        /// <summary>
        /// Runs test work in one of two ways. While busy it returns silently. Explorer visibility
        /// is read once at the start. If the explorer is visible, the work runs in the background
        /// with no progress form and no error dialog. Otherwise a ProgressForm runs it and is
        /// closed afterwards, and failures show the inner exception's message or a generic error.
        /// </summary>
        private void ExecUnitTestAction(Func<bool> backgroundExecute, string progressMessage, string logErrorMessage)
        {
            if (IsBusy())
            {
                return;
            }

            bool isUnitTestsExplorerVisible = IsUnitTestsExplorerVisible();

            Action<bool> completedSuccessfullyAction = result =>
            {
                SetBusy(false);
                if (!isUnitTestsExplorerVisible)
                {
                    CloseProgress();
                }
            };

            Action<AggregateException> failedWithErrorAction = delegate(AggregateException ex)
            {
                LogHelper.LogException(logErrorMessage, ex);
                SetBusy(false);

                if (isUnitTestsExplorerVisible)
                {
                    return;
                }

                CloseProgress();
                // The AggregateException wraps the exception thrown by the work, so the message
                // shown is the ExecResult data from the run, for example the controller's error
                // text.
                MetroMessagesUnitTest.Warning((ex != null && ex.InnerException != null) ? ex.InnerException.Message : UnitTest.Properties.Resources.Unknown_error,
                                MessageBoxButtons.OK);
            };

            if (isUnitTestsExplorerVisible)
            {
                this.Async(backgroundExecute, completedSuccessfullyAction, failedWithErrorAction);
            }
            else
            {
                m_testsProgressForm = new ProgressForm(progressMessage, backgroundExecute, completedSuccessfullyAction, failedWithErrorAction);
                m_testsProgressForm.Show();
            }
        }

        /// <summary>
        /// Closes and forgets the form, so a later call does nothing.
        /// </summary>
        private void CloseProgress()
        {
            if (m_testsProgressForm != null)
            {
                m_testsProgressForm.Close();
                m_testsProgressForm = null;
            }
        }

        private void ExecInUIAsync(Action uiAction)
        {
            // Posts without waiting. The action runs on the captured context after this call
            // returns, and its exceptions are not seen by the caller.
            m_originalSynchronizationContext.Post((object state) => uiAction(), null);
        }

        /// <summary>
        /// While busy, nothing happens. The new-test dialog runs with the given manager, busy is
        /// then cleared, and a created test is opened in a query editor through EditTest, which
        /// sets busy again while it fetches content.
        /// </summary>
        private void ShowNewTestWithEditor(IUITestsManager testsManager, IObject parent)
        {
            if (IsBusy())
            {
                return;
            }
            m_testsController.UiTestsManager = testsManager;
            TestObject newTest = m_testsController.ShowNewTest(this, parent);
            SetBusy(false);

            if (newTest != null)
            {
                string error;
                EditTest(newTest, out error);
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

        private void TryRefreshNode(INodeInformation node)
        {
            // Only nodes that provide INavigableItem can be refreshed; others are logged and
            // skipped.
            var navItem = node.GetService(typeof(INavigableItem)) as INavigableItem;
            if (navItem == null)
            {
                LogHelper.LogWarning(String.Format("Navigable item not found for : {0}", node.Context));
                return;
            }

            navItem.Refresh(NavigableItemRefreshFlags.FlInvalidateAll);
        }

        /// <summary>
        /// The explorer is always notified. Object Explorer is refreshed only when requested,
        /// because node-tracker events already come from Object Explorer and pass false.
        /// </summary>
        private void HandleObjectAdded(IObject parent, IObject newObj, bool updateObjectExplorer)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectAdded(parent, newObj);
            }

            if (!updateObjectExplorer)
            {
                return;
            }

            INodeInformation ni = FindParentOENode(newObj);

            if (ni == null)
            {
                LogHelper.LogWarning(String.Format("Parent node not found : {0}", newObj.Name));
                return;
            }

            TryRefreshNode(ni);
        }

        private void HandleObjectDeleted(IObject obj, bool updateObjectExplorer)
        {
            if (IsUnitTestsExplorerAvailable())
            {
                m_unitTestsWindowControl.Listener.HandleObjectDeleted(obj);
            }

            // The cache entry is always removed, whether or not the explorer exists.
            CachedProperties.CleanObjectCache(obj);
        }

        /// <summary>
        /// For each added test class or test node that the cache confirms as a unit-test object,
        /// the explorer is told about the addition under its parent.
        /// </summary>
        private void ObjectExplorerOnItemAdded(object sender, NodesChangedEventArgs nodesChangedEventArgs)
        {
            foreach (var navigationContext in nodesChangedEventArgs.ChangedNodes)
            {
                var ssmsNodeContext = new SsmsNodeContext(navigationContext);
                switch (ssmsNodeContext.NodeType)
                {
                    case ObjectType.TestClass:
                        // No test will be added to unloaded database therefore no cache testable object
                        if (!CachedProperties.CacheIfNotCached(ssmsNodeContext))
                            return;
                        // A node that fails the cache check or conversion returns from the whole
                        // handler, so later nodes in the same batch are not processed.
                        TestClassObject tco = ssmsNodeContext.ConvertToClass();
                        if (tco == null)
                            return;
                        HandleObjectAdded(tco.Database, tco, false);
                        break;

                    case ObjectType.Test:
                        // No test will be added to unloaded database therefore no cache testable object
                        if (!CachedProperties.CacheIfNotCached(ssmsNodeContext))
                            return;
                        TestObject to = ssmsNodeContext.ConvertToTest();
                        if (to == null)
                            return;
                        HandleObjectAdded(to.TestClass, to, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of the added handler for removals; the same early return ends processing of the
        /// remaining nodes in the batch.
        /// </summary>
        private void ObjectExplorerOnItemRemoved(object sender, NodesChangedEventArgs e)
        {
            foreach (var navigationContext in e.ChangedNodes)
            {
                var ssmsNodeContext = new SsmsNodeContext(navigationContext);
                switch (ssmsNodeContext.NodeType)
                {
                    case ObjectType.TestClass:
                        // No test will be added to unloaded database therefore no cache testable object
                        if (!CachedProperties.CacheIfNotCached(ssmsNodeContext))
                            return;
                        TestClassObject tco = ssmsNodeContext.ConvertToClass();
                        if (tco == null)
                            return;
                        HandleObjectDeleted(tco, false);
                        break;

                    case ObjectType.Test:
                        // No test will be added to unloaded database therefore no cache testable object
                        if (!CachedProperties.CacheIfNotCached(ssmsNodeContext))
                            return;
                        TestObject to = ssmsNodeContext.ConvertToTest();
                        if (to == null)
                            return;
                        HandleObjectDeleted(to, false);
                        break;
                }
            }
        }

        private void AddResourcesMenu(AddIn addIn)
        {
            object position;
            // The Resources popup goes first in an empty product menu and second otherwise.
            if (m_addInMenu.CommandBar.Controls.Count == 0)
            {
                position = 1;
            }
            else
            {
                position = 2;
            }

            m_addInResourcesSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true) as CommandBarPopup;
            if (m_addInResourcesSubMenu == null)
            {
                throw new Exception("AddIn Resources CommandBar object couldn't be created.");
            }
            ResourcesMenu menu = new ResourcesMenu(this);
            try
            {
                // Setting the command bar name can throw; that is logged, and the caption is still
                // set so the popup remains usable.
                m_addInResourcesSubMenu.CommandBar.Name = menu.ShortName;
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::CreateResourcesSubMenu", ex);
            }
            m_addInResourcesSubMenu.Caption = menu.ButtonText;
            s_menus.Add(menu.FullName, menu);

            SendLogsMenu sendLogsMenu = new SendLogsMenu(this);
            sendLogsMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(sendLogsMenu.FullName, sendLogsMenu);

            HelpMenu helpMenu = new HelpMenu(m_dte, addIn);
            helpMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(helpMenu.FullName, helpMenu);

            SupportCenterMenu supportCenterMenu = new SupportCenterMenu(this);
            supportCenterMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(supportCenterMenu.FullName, supportCenterMenu);

            ProductPageMenu productPageMenu = new ProductPageMenu(this);
            productPageMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(productPageMenu.FullName, productPageMenu);

            AboutMenu aboutMenu = new AboutMenu(m_dte, addIn);
            aboutMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(aboutMenu.FullName, aboutMenu);

            ContactUsMenu contactUsMenu = new ContactUsMenu(this);
            contactUsMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(contactUsMenu.FullName, contactUsMenu);

            // The activation item exists only while the product is not activated. Its key is built
            // from the namespace and ShortName to match the full command name that Exec's Activate
            // case looks up.
            if (!ActivationHelper.IsProductActivated())
            {
                var activateMenu = new ActivateMenu(m_dte, addIn);
                activateMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
                s_menus.Add(string.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, activateMenu.ShortName), activateMenu);
            }

            CheckForUpdatesMenu checkForUpdatesMenu = new CheckForUpdatesMenu(m_dte, addIn);
            checkForUpdatesMenu.AddCommand(m_addInResourcesSubMenu.CommandBar, 0, false);
            s_menus.Add(checkForUpdatesMenu.FullName, checkForUpdatesMenu);
        }

        private void AddOptionsMenu(AddIn addIn)
        {
            var optionsMenu = new OptionsMenu(m_dte, addIn);
            optionsMenu.AddCommand(m_addInMenu.CommandBar, 0, false);
            s_menus.Add(optionsMenu.FullName, optionsMenu);
        }

        /// <summary>
        /// Builds the node submenu at position 1 of the product menu. It registers the popup, then
        /// walks the item descriptions in reverse and adds those that SsmsMenu.EvalItemVisibility
        /// allows for the node, recording each one in s_menus, m_nodeMenus and m_nodeMenuItems.
        /// </summary>
        private void AddNodeMenu(AddIn addIn, SsmsNodeContext nodeContext, List<SsmsMenuItemDescription> menuItems)
        {
            m_addInNodeSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
            if (m_addInNodeSubMenu == null)
            {
                throw new Exception("AddIn node CommandBar object couldn't be created.");
            }

            NodeMenu nodeMenu = new NodeMenu(this, nodeContext);

            try
            {
                m_addInNodeSubMenu.CommandBar.Name = nodeMenu.ShortName;
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::AddNodeMenu", ex);
            }
            m_addInNodeSubMenu.Caption = nodeMenu.ButtonText;
            s_menus.Add(nodeMenu.FullName, nodeMenu);
            m_nodeMenus.Add(nodeMenu);

            foreach (SsmsMenuItemDescription menuItem in Enumerable.Reverse(menuItems.ToArray()))
            {
                if (SsmsMenu.EvalItemVisibility(nodeContext, menuItem.Name))
                {
                    NodeSubMenu subMenu = new NodeSubMenu(m_dte, addIn, menuItem);
                    subMenu.AddCommand(m_addInNodeSubMenu.CommandBar, 0, false);
                    s_menus.Add(subMenu.FullName, subMenu);
                    m_nodeMenus.Add(subMenu);
                    // The key must equal the command name Exec receives for the item.
                    // Dictionary.Add throws when two visible descriptions share a Name.
                    m_nodeMenuItems.Add(AddNamespaceToName(menuItem.Name), menuItem);
                }
            }

            // The popup itself is in m_nodeMenus, so the submenu is shown only when at least one
            // item was added.
            m_addInNodeSubMenu.Visible = m_nodeMenus.Count > 1;

            AddSubMenuSeparators(m_addInNodeSubMenu);
        }

        /// <summary>
        /// Sets BeginGroup on the product menu's controls and their direct popup items from the
        /// matching registered item, then does the same for the Resources submenu.
        /// </summary>
        private void AddSeparators()
        {
            foreach (CommandBarControl menuControl in m_addInMenu.Controls)
            {
                menuControl.BeginGroup = DoesCommandBeginGroup(menuControl.Caption, s_menus);

                var cmdBarControlPopup = menuControl as CommandBarPopup;

                if (cmdBarControlPopup != null)
                {
                    foreach (CommandBarControl popupItem in cmdBarControlPopup.Controls)
                    {
                        popupItem.BeginGroup = DoesCommandBeginGroup(popupItem.Caption, s_menus);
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
            foreach (CommandBarControl menuControl in addInResourcesSubMenu.Controls)
            {
                menuControl.BeginGroup = DoesCommandBeginGroup(menuControl.Caption, s_menus);

                var cmdBarControlPopup = menuControl as CommandBarPopup;
                if (cmdBarControlPopup != null)
                {
                    foreach (CommandBarControl popupItem in cmdBarControlPopup.Controls)
                    {
                        popupItem.BeginGroup = DoesCommandBeginGroup(popupItem.Caption, s_menus);
                    }
                }
            }
        }

        /// <summary>
        /// Matches a caption against the ButtonText of the registered items. The first match found
        /// decides, and a caption with no registered item gets no separator. When several items
        /// share a text, which one wins depends on the dictionary's enumeration order.
        /// </summary>
        private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
        {
            var retVal = false;

            foreach (KeyValuePair<string, AddInMenuItemBase> menuItemPair in dict)
            {
                if (StringUtility.Compare(menuItemPair.Value.ButtonText, commandCaption, true) == 0)
                {
                    retVal = menuItemPair.Value.SeparatorMenu;
                    break;
                }
            }

            return retVal;
        }

        private void SendEmail(bool blockCallingThread = false)
        {
            // Packs the log files and passes the explorer control, which may be null if the
            // explorer was never created.
            LogFilesCollector.PackLogFiles(m_unitTestsWindowControl, null, null);
        }

        /// <summary>
        /// If the explorer is already visible, it is activated and the callback runs synchronously.
        /// Otherwise it is created or re-shown, and the callback may run only after asynchronous
        /// initialization.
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

                return;
            }

            CreateTestExplorerIfRequiredAndShow(afterBecomeVisible);
        }

        private void ShowProgressBar()
        {
            if (!IsProgressBarAvailable())
            {
                CreateProgressBarIfRequired();
            }

            // A floating progress window is docked before being shown; docked or tabbed windows
            // keep their mode.
            m_progressWindowFrame.GetProperty((int) __VSFPROPID.VSFPROPID_FrameMode, out object currentMode);

            if ((VSFRAMEMODE) currentMode == VSFRAMEMODE.VSFM_Float)
            {
                m_progressWindowFrame.SetProperty((int) __VSFPROPID.VSFPROPID_FrameMode,
                    VSFRAMEMODE.VSFM_Dock);
            }

            m_progressWindowFrame.Show();
        }

        private void HideProgressBar()
        {
            // The frame must exist before Hide is called, so the first hide request creates the
            // progress window only to hide it.
            if (!IsProgressBarAvailable())
            {
                CreateProgressBarIfRequired();
            }

            m_progressWindowFrame.Hide();
        }

        private static List<ServerObject> GetConnectedServers()
        {
            // Every call builds a new ServersWrapper and returns the servers currently connected
            // in Object Explorer.
            var serversWrapper = new ServersWrapper();
            return serversWrapper.GetServers();
        }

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
                    // Other node types throw; when reached from Exec, the exception is caught and
                    // shown through the exception reporter.
                    throw new NotSupportedException();
            }
        }

        private void RunSelectedTestFromUnitTestsExplorer()
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backGroundWork = () =>
                {
                    // The current object is read inside the background work, so the run uses the
                    // selection at execution time rather than at the click.
                    var obj = m_unitTestsWindowControl.UITestsManager.GetCurrentObject();
                    var execResult = RunTest(m_unitTestsWindowControl.UITestsManager, obj);
                    if (execResult.Fail)
                    {
                        throw new Exception(execResult.Data);
                    }
                    return true;
                };

                ExecUnitTestAction(backGroundWork, "Test execution", "Tests explorer Run test execution error");
            });
        }

        private void RunLastTest()
        {
            ShowUnitTestsExplorer(() =>
            {
                Func<bool> backGroundWork = () =>
                {
                    // Reruns m_lastExecutedObject with the explorer's tests manager. If nothing
                    // has run yet, it is null, and RunTest turns that into a run of everything.
                    var execResult = RunTest(m_unitTestsWindowControl.UITestsManager, m_lastExecutedObject);
                    if (execResult.Fail)
                    {
                        throw new Exception(execResult.Data);
                    }
                    return true;
                };

                ExecUnitTestAction(backGroundWork, "Test execution", "Tests explorer Run test execution error");
            });
        }

        private void QuickNewTest()
        {
            // A testable Object Explorer selection is required; otherwise a warning is shown.
            if (m_lastSelectedOENode == null || !IsUnitTestsObject())
            {
                MetroMessagesUnitTest.Warning(GuiStrings.Select_unit_test_object, MessageBoxButtons.OK);
                return;
            }

            IObject obj;
            switch (m_lastSelectedOENode.NodeType)
            {
                case ObjectType.Database:
                    obj = m_lastSelectedOENode.ConvertToDatabase();
                    break;
                case ObjectType.TestClass:
                // For a test node, the new test goes into that test's class; for a database node,
                // the database is the parent. Other node types do nothing.
                case ObjectType.Test:
                    obj = m_lastSelectedOENode.ConvertToClass();
                    break;
                default:
                    return;
            }

            ShowNewTestWithEditor(m_dataProviderWrapper, obj);
        }

        /// <summary>
        /// Finds the menu bar, named through GetToolbarName, and deletes its first top-level
        /// control whose caption equals MENU_ID. Passing false to Delete removes the control
        /// permanently rather than just for this session.
        /// </summary>
        private static void RemoveMenuItems(CommandBars bars)
        {
            var mbar = bars[GetToolbarName(MENUBAR)];
            CommandBarControl item = null;
            foreach (CommandBarControl c in mbar.Controls)
            {
                if (MENU_ID.Equals(c.Caption))
                {
                    item = c;
                    break;
                }
            }

            if (item != null)
            {
                item.Delete(false);
            }
        }

        private IObject ProcessHighlightedObject()
        {
            // The active editor's database must be resolvable and testable. Because
            // GetDatabaseForTheActiveWindow already required a text document, td is non-null
            // below.
            var db = GetDatabaseForTheActiveWindow();
            if (db == null || !CachedProperties.IsTestableObject(db))
            {
                return null;
            }

            TextDocument td = GetTextDocumentForTheLastSelectedTabOrDocumentWindow();
            // The editor's selected text is parsed into an object within that database. The result
            // must also pass the testable-object cache, so a selection naming an unknown test
            // yields null.
            IObject obj = ParserHelper.ParseObject(db, td.Selection.Text);
            if (obj == null)
            {
                return null;
            }

            if (!CachedProperties.IsTestableObject(obj))
            {
                return null;
            }

            return obj;
        }


        /// <summary>
        /// Resolves the editor's database in four steps: recorded connection info, a text document
        /// in the tracked window, a connected server whose name matches exactly, and a non-empty
        /// database name from the status bar. Any missing piece gives null.
        /// </summary>
        private DatabaseObject GetDatabaseForTheActiveWindow()
        {
            if (m_lastSelectedTabConnectionInfo == null)
            {
                return null;
            }

            if (GetTextDocumentForTheLastSelectedTabOrDocumentWindow() == null)
            {
                return null;
            }

            var ss = GetConnectedServers();
            var s = ss.Where(server => server.Name.Equals(m_lastSelectedTabConnectionInfo.ServerName)).FirstOrDefault();
            String dbName = m_lastSelectedDatabase;
            if (s == null || String.IsNullOrEmpty(dbName))
                return null;
            return new DatabaseObject(s, dbName);
        }

        private TextDocument GetTextDocumentForTheLastSelectedTabOrDocumentWindow()
        {
            if (m_lastSelectedTabOrDocumentWindow == null || m_lastSelectedTabOrDocumentWindow.Document == null)
            {
                return null;
            }

            return GetTextDocumentForTheWindow(m_lastSelectedTabOrDocumentWindow);
        }

        private TextDocument GetTextDocumentForTheWindow(Window window)
        {
            try
            {
                // Null-conditional calls cover a missing window or document, and COM exceptions
                // from closing documents are logged and give null.
                return window?.Document?.Object(TEXT_DOCUMENT) as TextDocument;

            }
            catch (Exception ex)
            {
                LogHelper.LogException("SSUT::GetTextDocumentForTheWindow", ex);
                return null;
            }
        }

        /// <summary>
        /// Asks the controller to cancel and puts the stop button and the explorer into their
        /// stopping state. The stopped state is set later by RunTest's finally block when the run
        /// ends.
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
        /// Parses a stored MsoBarPosition name, for example "msoBarRight", and falls back to
        /// msoBarTop for unknown or null text. The result is both returned and stored in
        /// lastPosition.
        /// </summary>
        public MsoBarPosition ToolbarPosition(string position)
        {
            switch (position)
            {
                case "msoBarTop":
                    lastPosition = MsoBarPosition.msoBarTop;
                    break;
                case "msoBarLeft":
                    lastPosition = MsoBarPosition.msoBarLeft;
                    break;
                case "msoBarRight":
                    lastPosition = MsoBarPosition.msoBarRight;
                    break;
                case "msoBarBottom":
                    lastPosition = MsoBarPosition.msoBarBottom;
                    break;
                case "msoBarFloating":
                    lastPosition = MsoBarPosition.msoBarFloating;
                    break;
                case "msoBarPopup":
                    lastPosition = MsoBarPosition.msoBarPopup;
                    break;
                case "msoBarMenuBar":
                    lastPosition = MsoBarPosition.msoBarMenuBar;
                    break;
                default:
                    lastPosition = MsoBarPosition.msoBarTop;
                    break;
            }

            return lastPosition;
        }
        public string UnitTestExplorerTitle => GuiStrings.UNIT_TEST_EXPLORER;

        public string ProgressBarWindowTitle => PROGRESS_BAR;

        /// <summary>
        /// Supplied by the host in VSPackageInit. Each creates or re-shows a tool window for the
        /// given control and returns the frame-to-control map; the bool tells the explorer delegate
        /// whether the control is new.
        /// </summary>
        private Func<Control, bool, Dictionary<object, Control>> m_showUte;
        private Func<Control, Dictionary<object, Control>> m_showProgress;



        /// <summary>
        /// Package entry point. It must run before any explorer or progress window is created,
        /// because m_showUte and m_showProgress are invoked without null checks. It switches
        /// command-name parsing to package mode, then connects as at startup with a null custom
        /// array.
        /// </summary>
        public void VSPackageInit(DTE2 dte, object addinToolbar, Func<Control, bool, Dictionary<object, Control>> showUteWindow, Func<Control, Dictionary<object, Control>> showProgressWindow, object vsPackage)
        {
            m_showUte = showUteWindow;
            m_showProgress = showProgressWindow;
            IsVSPackage = true;
            m_vsPackage = vsPackage;
            Array custom = null;
            OnConnection(dte, Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
        }
    }
}
