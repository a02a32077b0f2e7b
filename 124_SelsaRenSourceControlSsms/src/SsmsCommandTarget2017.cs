/*
 * Connects a source-control add-in to SQL Server Management Studio. It builds the main menu, the
 * resources submenu and the toolbar entry, and turns DTE command names and Object Explorer
 * context-menu captions into calls on functionality objects. It also keeps the Action Center
 * window, its refresh banner and its toolbar button in step with the selected node. Many handlers
 * share the commit page functionality object, while static fields hold the DTE, the registered
 * menu items keyed by full command name, the change monitor and the most recently constructed
 * instance. VSPackageInit must run first, because it stores the package and toolbar objects that
 * the reflection-based helpers use before calling OnConnection; OnStartupComplete then walks the
 * main menu that AddToMainMenu stored. Commits and linking edit the dedicated monitoring table
 * while the change listener is paused, and turn the monitoring triggers off while framework
 * objects are created.
 */
namespace SelsaRen.SourceControl.Ssms
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.InteropServices;
    using System.Timers;
    using System.Windows.Forms;
    using Common.Scripting;
    using Common.SC;
    using Common.SourceControl.UI;
    using Common.UI;
    using Model;
    using MonitorObjects;
    using SourceControlUI.UI;
    using SourceControlUI.UI.Controls;
    using SourceControlUI.UI.Forms;
    using SsmsLibrary;
    using MenuFunctionalities;
    using MenuItems;
    using SourceControl.SC;
    using SourceControl.SC.Cache;
    using SourceControl.SC.Interfaces;
    using SourceControl.SC.Utility;
    using SourceControl.SC.Wrapper;
    using IdeIntegration;
    using Microsoft.SqlServer.Management.UI.VSIntegration;
    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
    using SourceControlTool;
    using SourceControlUI;
    using SourceControlTool.Framework;
    using SourceControlTool.Options;
    using Common.Db;
    using Extensibility;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio.CommandBars;
    using Microsoft.SqlServer.Management.Smo;
    using SelsaRen.SourceControl.Ssms.WrapperClasses;
    using System.Collections.Generic;
    using EventArgs = System.EventArgs;
    using System.Data.SqlClient;
    using Newtonsoft.Json;
    using System.Reflection;
    using System.Resources;
    using System.Linq;
    using System.Threading;
    using System.Text;
    using System.Threading.Tasks;
    using SelsaRen.Common.SourceControl;
    using SelsaRen.Common.SC.Properties;
    using Microsoft.Win32;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.SqlServer.Management.Common;

    /// <summary>
    /// Source Control menu for SSMS 2017.
    /// </summary>
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable, axSC.Common.Ssms.ISsms
    {
        #region Fields

        /// <summary>
        /// Name and caption given to the source-control popup that AddToMainMenu inserts at the
        /// first position of the main add-in menu.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Source Control";
        /// <summary>
        /// Name of the command bar that AddToToolbar looks up, and creates at the top position when
        /// the lookup fails.
        /// </summary>
        internal const string TOOLBAR_MENU_ID = "SelsaRen Toolbar";
        /// <summary>
        /// Searched case-sensitively as a substring of DTE window captions to find the Action
        /// Center window that can be activated without reloading.
        /// </summary>
        internal const string ACTION_CENTER = "Action center";
        internal const string CONFLICT_RESOLVER = "Merge";

        /// <summary>
        /// Name and caption of the popup that holds the help, logs, support, product page, about,
        /// activation and update items.
        /// </summary>
        const string RESOURCES_SUBMENU_NAME = "Resources";

        private CommandBarPopup m_addInMainMenu;
        private CommandBarPopup m_addInMenu;
        private CommandBarPopup m_addInResourcesSubMenu;
        private readonly System.Timers.Timer m_timer = new System.Timers.Timer();
        private const string MAIN_MENU_NAME = "SelsaRen";
        /// <summary>
        /// Prefix of full command names. Keys in s_menus are this prefix, a dot and the item's
        /// short name, and the Activate removal in Exec and ShowEvaluationFormWrapper looks items
        /// up in that full form.
        /// </summary>
        private const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.SourceControl.Ssms.SsmsCommandTarget";
        /// <summary>
        /// Name of the system-wide mutex requested in OnStartupComplete.
        /// </summary>
        private const string MUTEX_NAME = "SsmsRemoteControl";
        /// <summary>
        /// Key of the main add-in popup in the active menu bar; when the COM indexer throws because
        /// no such control exists, AddToMainMenu creates the popup instead.
        /// </summary>
        private const string MAIN_MENU_ID = "SelsaRen";
        /// <summary>
        /// Matched as a case-sensitive substring of Document.Language to decide whether a window
        /// holds a SQL script.
        /// </summary>
        private const string SQL_LANGUAGE = "SQL";

        /// <summary>
        /// Assigned by every constructor, so static helpers such as EnableActionCenterToolbarBtn
        /// act on the most recently created instance.
        /// </summary>
        private static SsmsCommandTarget s_activeSsmsCommandTarget;
        /// <summary>
        /// Registered menu items keyed by full command name. Dictionary.Add throws on a repeated
        /// key, so registering the same short name twice in one process fails; AddToMainMenu
        /// catches and logs that.
        /// </summary>
        private static readonly Dictionary<string, AddInMenuItemBase> s_menus = new Dictionary<string, AddInMenuItemBase>();
        /// <summary>
        /// Node tracker handed to the single-object link and unlink operation of the context menu.
        /// </summary>
        private readonly NodeTracker2008R2 m_nt = new NodeTracker2008R2();
        private static readonly MonitoredTableCollection s_monitoredTableCollection = new MonitoredTableCollection();
        /// <summary>
        /// Background task that runs the monitor's change check; TimerElapsed starts a replacement
        /// only after this one has finished or faulted.
        /// </summary>
        private static Task s_changesListener;
        /// <summary>
        /// Maps DTE windows to mapped objects; Exec uses it after a credentials failure to find the
        /// database behind the active window.
        /// </summary>
        private readonly WindowTracker m_tracker = new WindowTracker();
        /// <summary>
        /// Dedicated-model change monitor; RemoveCommittedObjectsFromMonitoredTable pauses its
        /// listener while it deletes monitoring rows.
        /// </summary>
        private static DedicatedMonitor s_monitorObjects;
        private AddIn m_addInInst;
        private static DTE2 s_dte;
        /// <summary>
        /// Supplies the product name for the link wizard and the product name and version for the
        /// subject of the log e-mail.
        /// </summary>
        private readonly SourceControlInfo m_scInfo = new SourceControlInfo();
        private WindowVisibilityEvents m_windowVisibilityEvents;
        private SsmsCommands m_commands;
        /// <summary>
        /// Held in a field so the named mutex stays referenced for as long as the add-in instance
        /// lives.
        /// </summary>
        private Mutex m_isReadyMutex;
        /// <summary>
        /// Owns the Action Center control and its window frame; CommitPageWindow and many handlers
        /// dereference it, so it must be set before commands run.
        /// </summary>
        private CommitPageFunctionality m_commitPageFunctionality;
        private CommandBar m_addinToolbar;
        /// <summary>
        /// Command event sources; DisconnectOEAfterExecute and CommandFileExitOnBeforeExecute have
        /// the matching after-execute and before-execute handler signatures.
        /// </summary>
        private CommandEvents m_disconnectOE;
        private CommandEvents m_commandFileExit;
        private MainWindowSubClass m_mainWindowSubclass;
        /// <summary>
        /// Paused for the length of each Object Explorer context-menu command and resumed in that
        /// handler's finally block when the node's server has a saved connection.
        /// </summary>
        private readonly IChangesListener m_changesListener;
        /// <summary>
        /// Set once the pending-changes prompt has appeared on exit; from then on the exit check
        /// returns at once without prompting again.
        /// </summary>
        private bool m_onExitPendingChangesShown;
        /// <summary>
        /// Database and server of the last Action Center load; opening again for the same pair
        /// while the window is visible only activates the existing window.
        /// </summary>
        private string m_databaseName;
        private string m_serverName;
        /// <summary>
        /// Shortcut switches and key strings copied from options by LoadShortcuts; the strings
        /// start empty so the Length checks in the shortcut updaters work even before the first
        /// load.
        /// </summary>
        private bool m_cbActionCenter;
        private bool m_cbHistory;
        private bool m_cbObjectStatus;
        private bool m_cbStaticData;
        private string m_txtActionCenterShort = string.Empty;
        private string m_txtHistoryShort = string.Empty;
        private string m_txtObjectStatusShort = string.Empty;
        private string m_txtStaticDataShort = string.Empty;

        /***********The properties are for VS integration **********/
        private static IObjectExplorerService s_objectExplorerService;
        /// <summary>
        /// Service provider built over the DTE object on the first call to GetObjectExplorerService
        /// and reused afterwards.
        /// </summary>
        private static Microsoft.VisualStudio.Shell.ServiceProvider s_serviceProvider;
        /// <summary>
        /// Package toolbar object whose public Visible and Enabled properties are set by reflection
        /// in SetAddinToolbarPropertyAndValue.
        /// </summary>
        private object m_addinToolbarVsPackage;
        /// <summary>
        /// Callback supplied through VSPackageInit for showing the Action Center window.
        /// </summary>
        private Func<Control, bool, Dictionary<object, Control>> m_showActionCenter;
        /// <summary>
        /// Package object searched by reflection for a public GetCommand method when shortcut
        /// bindings are refreshed.
        /// </summary>
        private object m_vsPackage;
        /// <summary>
        /// Dialog provider used for the About, activation, evaluation, update and options dialogs;
        /// Exec and ShowEvaluationFormWrapper dereference it.
        /// </summary>
        private IUIDialogProviders m_dialogProvidersUI;
        #endregion

        #region Constructors

        /// <summary>
        ///     Default constructor
        /// </summary>
        public SsmsCommandTarget()
        {
            // Static helpers reach an instance only through this field, so the latest constructed
            // target is the one they act on.
            s_activeSsmsCommandTarget = this;
            // Registers the product id together with the version number of this assembly.
            SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.SourceControl, typeof(SsmsCommandTarget).Assembly.GetName().Version);
            // Assigned once because the field is readonly; every context-menu command pauses and
            // resumes this same listener.
            m_changesListener = new ChangesListener();
            Theming();
        }

        #endregion

        private void Theming()
        {
            // Applies the add-in theme with the fixed version string and flag shown, then starts
            // the theme watcher.
            AddinTheming.ApplySsmsAddinTheme("14.0", false);
            AddinTheming.StartWatcher();
        }

        #region Properties

        /// <summary>
        /// Forwards the commit page's window frame and so throws if m_commitPageFunctionality has
        /// not been assigned yet.
        /// </summary>
        public object CommitPageWindow
        {
            get { return m_commitPageFunctionality.WindowFrame; }
        }

        /// <summary>
        ///     DTE2 Object
        /// </summary>
        public DTE2 DteObject
        {
            // Returns the shared static DTE, so every instance sees the same automation object.
            get { return s_dte; }
        }

        /// <summary>
        ///     AddIn object/instance
        /// </summary>
        public AddIn GetAddInObject
        {
            get { return m_addInInst; }
        }

        /// <summary>
        /// Gets the monitor objects.
        /// </summary>
        /// <value>
        /// The monitor objects.
        /// </value>
        internal static DedicatedMonitor MonitorObjects
        {
            get { return s_monitorObjects; }
        }

        /// <summary>
        /// Always true, so command names are split on dots and the Options case reloads shortcuts
        /// through LoadShortcuts and UpdateShortcuts2016.
        /// </summary>
        private bool IsVSPackage
        {
            get { return true; }
        }
        #endregion
        #region Methods

        #region IDTExtensibility2 Implementation

        /// <summary>
        ///     Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        ///     Receives notification when the collection of Add-ins has changed.
        /// </summary>
        /// <param name="custom">Retrieves the array of parameters that are host-specific.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
            // Not needed
        }

        /// <summary>
        ///     Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        ///     Receives notification that the host application is completely unloading.
        /// </summary>
        /// <param name="custom">Retrieves the array of parameters that are host-specific.</param>
        public void OnBeginShutdown(ref Array custom)
        {
            // Not needed
        }

        #endregion

        /// <summary>
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.
        /// </summary>
        /// <param name="custom">An array of parameters that are specific to the loading of the Add-In.</param>
        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                LogHelper.LogInformation("SsmsCT OnStartupComplete invoked.");
                bool created;
                // Requests initial ownership of the named mutex; ownership is granted only when
                // this call creates it, which `created` reports.
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out created);
                // Deletes main-menu controls captioned exactly "SQL Test". m_addInMainMenu must
                // already have been set by AddToMainMenu, otherwise the exception is caught and
                // logged below.
                foreach (CommandBarControl item in m_addInMainMenu.Controls)
                {
                    if (item.Caption == "SQL Test")
                        item.Delete();
                }

                // Restores the saved toolbar visibility through the reflection helper, which needs
                // the toolbar object stored by VSPackageInit.
                bool value = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Internal.SourceControlInternal.ToolbarVisibilitySsms;
                SetAddinToolbarPropertyAndValue("Visible", value);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::OnStartupComplete {0}", ex);
            }
        }

        /// <summary>
        /// Implements the QueryStatus method of the IDTCommandTarget interface.
        /// This is called when the command's availability is updated.
        /// </summary>
        /// <param name="cmdName">DTE Command object name.</param>
        /// <param name="neededText">Specifies the requested information, for example whether the command name should be returned.</param>
        /// <param name="statusOption">The state of the command in the user interface.</param>
        /// <param name="commandText">If requested in <paramref name="neededText" />, this will have the name of the command.</param>
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText,
            ref vsCommandStatus statusOption, ref object commandText)
        {
            try
            {
                // IsVSPackage is always true, so the command name is the text after the last dot.
                // For example, "SelsaRen.SourceControl.Ssms.SsmsCommandTarget.ActionCenter" gives
                // "ActionCenter".
                string command = IsVSPackage ? cmdName.Split('.').Last() : m_commands.ExtractCommandName(cmdName);
                // Every command is reported as enabled and supported whatever its name;
                // per-command gating happens later in Exec through DisableAddin and the evaluation
                // checks.
                statusOption = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::QueryStatus {0}", ex);
            }
        }

        /// <summary>
        /// Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.
        /// </summary>
        /// <param name="commandName">The name of the command to execute.</param>
        /// <param name="executeOption">Describes how the command should be run.</param>
        /// <param name="varIn">Parameters or input values for the command. </param>
        /// <param name="varOut">Return values for the command.</param>
        /// <param name="handled">Informs the caller if the command was handled or not.</param>
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn,
            ref object varOut, ref bool handled)
        {
            try
            {
                LogHelper.LogInformation(StringUtility.Format("Executing command {0}", commandName));
                // Parsed the same way as in QueryStatus, while the full commandName is kept
                // because s_menus is keyed by it.
                string command = IsVSPackage ? commandName.Split('.').Last() : m_commands.ExtractCommandName(commandName);
                // Starts false; cases that return early leave it false, so the finally block logs
                // those commands as not handled.
                handled = false;
                // The context comes from the currently selected Object Explorer node; dmi is null
                // when that database has no mapping, which several cases check before use.
                SsmsNodeContext context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                // A name with no matching case falls through the switch and stays not handled.
                switch (command)
                {
                    case "About":
                        m_dialogProvidersUI.UIActivationDialogs.ShowAbout(ServiceCache.MainShellWindow);
                        handled = true;
                        break;
                    case "Help":
                        Helper.ShowMainHelpContents();
                        handled = true;
                        break;
                    case "SupportCenter":
                        Helper.ShowSupportCenter();
                        handled = true;
                        break;
                    case "SendLog":
                        SendLogs();
                        handled = true;
                        break;
                    case "ProductPage":
                        Helper.ShowProductPage();
                        handled = true;
                        break;
                    case "ContactUs":
                        Helper.ShowContactUsPage();
                        handled = true;
                        break;
                    case "CheckForUpdates":
                        // A database blocked by DisableAddin, or an expired evaluation, stops the
                        // update check before any dialog opens.
                        if (DisableAddin(dmi))
                            return;
                        if (ActivationManagerInstance.IsEvaluationExpired(Assembly.GetExecutingAssembly()))
                            return;
                        m_dialogProvidersUI.UIActivationDialogs.ShowCheckForUpdates(ServiceCache.MainShellWindow, OptionsDialogForm.Instance);
                        handled = true;
                        break;
                    case "ActionCenter":
                        // OpenActionCenter returns true when it stopped before showing anything,
                        // which leaves handled false.
                        if (DisableAddin(dmi)) return;
                        if (OpenActionCenter(dmi)) return;
                        handled = true;
                        break;
                    case "ProjectHistory":
                        if (DisableAddin(dmi)) return;
                        // ShowEvaluationFormWrapper returns false only when the evaluation dialog
                        // was shown and not confirmed.
                        if (!ShowEvaluationFormWrapper()) return;
                        if (dmi == null) return;
                        ViewHistoryFunctionality functionality = new ViewHistoryFunctionality(m_commitPageFunctionality.ActionCenter, CommitPageWindow);
                        functionality.InvokeViewAllHistory(context);
                        handled = true;
                        break;
                    case "ObjectStatus":
                        if (DisableAddin(dmi)) return;
                        if (!ShowEvaluationFormWrapper()) return;
                        // Object Status runs only for mapped databases that do not use the
                        // dedicated database model.
                        if (dmi == null || dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel) return;
                        InvokeDatabaseReport(context);
                        handled = true;
                        break;
                    case "StaticData":
                        if (DisableAddin(dmi)) return;
                        if (!ShowEvaluationFormWrapper()) return;
                        if (dmi == null) return;
                        ManageStaticData static_Data = new ManageStaticData(m_commitPageFunctionality.ActionCenter);
                        // This menu path passes false here, while the context-menu path makes the
                        // same call with true.
                        static_Data.InvokeManageStaticData(context, false);
                        handled = true;
                        break;
                    case "Activate":
                        // Only an unactivated product shows the activation form, yet handled
                        // becomes true whether the form was confirmed, cancelled or never shown.
                        if (!ActivationManagerInstance.IsProductActivated() && m_dialogProvidersUI.UIActivationDialogs.ShowActivationForm() == DialogResult.OK)
                        {
                            LogHelper.LogInformation("Product activated");
                            
                            try
                            {
                                LogHelper.LogInformation("Removing menu item");
                                // Removes the Activate entry by the full dotted command name,
                                // which is the s_menus key; a missing key throws
                                // KeyNotFoundException and is only logged.
                                s_menus[commandName].DeleteCommand();
                                LogHelper.LogInformation("Menu item removed");
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException("Error removing activation menu", ex);
                            }
                        }
                        handled = true;
                        break;
                    case "Options":
                        if (DisableAddin(dmi)) return;
                        if (!ShowEvaluationFormWrapper()) return;
                        SourceControlUI.UI.Forms.Utility.Initializer.Start();
                        // CheckShortcuts is passed in so the dialog can check a typed shortcut
                        // against the bindings already in the DTE.
                        m_dialogProvidersUI.ShowOptions(CheckShortcuts);
                        // When the options request an Action Center refresh and the Action Center
                        // exists, its options are reloaded for the mapped source-control type, and
                        // a refresh banner appears if no metadata reload was requested and it
                        // shows the active database.
                        if (Helper.RefreshAc && m_commitPageFunctionality.ActionCenter != null)
                        {
                            // Set here and cleared again by M_nt_RefreshActionCenter.
                            Utility.RefreshActionCenter = true;
                            if (dmi != null)
                                m_commitPageFunctionality.LoadActionCenterOptions(dmi.ScConnectionInfo.ScConnectionInfo.SourceControlType);
                            if (!Helper.ReloadMetadata && Helper.ActiveDatabase == m_commitPageFunctionality.ActionCenter.ActiveDatabase)
                                m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                        }
                        // Because IsVSPackage is true, the new shortcuts are first read from
                        // options and then bound through the package's commands.
                        if (Helper.ReloadShortcuts)
                        {
                            if (!IsVSPackage)
                            {
                                UpdateShortcuts();
                            }
                            else
                            {
                                LoadShortcuts();
                                UpdateShortcuts2016();
                            }
                        }
                        handled = true;
                        break;
                }
            }
            catch (SelsaRen.SourceControl.SC.Interfaces.SourceControlOperationFailedException ex)
            {
                // Known source-control failures appear as a warning and leave handled at its
                // current value.
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
            }
            catch (SourceControlErrorException ex)
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT.", ex);
                // For a credentials error, the cached source-control system of the database behind
                // the active window is cleared and the command is reported as not handled. If the
                // active window has no mapped object, nothing is cleared and no message appears.
                if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
                {
                    IObjectMappingInfo omi = m_tracker.GetMappedObject(s_dte.ActiveWindow);
                    if (omi != null)
                    {
                        WrapperContainer.GetDatabaseMapping(omi.Database.DatabaseInfo.ServerName, omi.Database.DatabaseInfo.DatabaseName).SourceControlSystemForDB = null;
                        handled = false;
                    }
                }
                else
                {
                    // Any other exception goes to the exception reporter and counts as handled.
                    Utility.DisplayExceptionReporter(ex);
                    handled = true;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the switch.
                LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", commandName, handled ? "handled" : "not handled"));
            }
        }

        /// <summary>
        /// Returns true when it stopped early, because the evaluation dialog was declined or there
        /// is no mapping, and false once the window was shown or activated. Exec treats true as
        /// "leave the command not handled".
        /// </summary>
        private bool OpenActionCenter(DatabaseMappingInfo dmi)
        {
            if (!ShowEvaluationFormWrapper()) return true;
            if (dmi == null) return true;

            // The toolbar button stays disabled while the Action Center is open; WindowHiding
            // enables it again when that window hides.
            ManageActionCenterToolbar(false);

            // The condition reduces to "same database and server as last time AND the Action
            // Center is visible". In that case the existing window is brought forward without
            // reloading.
            if (dmi.DatabaseInfo.DatabaseName.Equals(m_databaseName) && dmi.DatabaseInfo.ServerName.Equals(m_serverName) &&
                !(dmi.DatabaseInfo.DatabaseName.Equals(m_databaseName) &&
                  !Utility.IsAcVisible(CommitPageWindow)))
            {
                ShowActionCenterWithoutRefresh();

                return false;
            }

            // The initializing splash is shown before the commit page is prepared and loaded for
            // this mapping.
            SourceControlUI.UI.Forms.Utility.Initializer.Text = Properties.GuiStrings.INITIALIZING;
            SourceControlUI.UI.Forms.Utility.Initializer.Start();
            m_commitPageFunctionality.PrepareAndShowCommitPage(dmi, false, false, false);
            // Remembering the database and its server lets the next open for the same database
            // skip the reload.
            m_databaseName = dmi.DatabaseInfo.DatabaseName;
            m_serverName = dmi.DatabaseInfo.ServerName;

            return false;
        }

        /// <summary>
        /// Activates the first DTE window whose caption contains the Action Center text, and does
        /// nothing if the DTE is unavailable or no such window exists.
        /// </summary>
        private void ShowActionCenterWithoutRefresh()
        {
            DTE2 dte = ServiceCache.ExtensibilityModel.DTE as DTE2;

            if (dte == null) return;

            foreach (Window window in dte.Windows)
            {
                if (!window.Caption.Contains(ACTION_CENTER))
                    continue;

                window.Activate();
                return;
            }
        }

        #region IDisposable methods

        /// <summary>
        ///     Must explicitly control management of unmanaged resources in ssms
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; the mutex, timer and event objects held in fields are
            // not released by this method.
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
        /// <summary>
        /// Formats with the invariant culture, so "About" becomes the namespace constant followed
        /// by ".About"; AddMenuItem uses this form as the s_menus key.
        /// </summary>
        public static string AddNamespaceToName(string name)
        {
            string fullCmdName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                SSMS_COMMAND_TARGET_NAMESPACE, name);

            return fullCmdName;
        }

        /// <summary>
        /// This maps the menu class names used by the shared ISsms interface to this target's
        /// command names. An unknown name leaves cmdName null, which yields
        /// "SelsaRen.SourceControl.Ssms.SsmsCommandTarget." with an empty suffix.
        /// </summary>
        string axSC.Common.Ssms.ISsms.AddNamespaceToName(string name)
        {
            // Rebuilt on every call; the options entry takes its command name from
            // OptionsMenu.command rather than from a literal.
            Dictionary<string, string> cmdNamesDict = new Dictionary<string, string>
            {
                {"AboutMenu", "About"},
                {"ActivateMenu", "Activate"},
                {"CheckForUpdatesMenu", "CheckForUpdates"},
                {"ContactUsMenu", "ContactUs"},
                {"HelpMenu", "Help"},
                {"OptionsMenu", OptionsMenu.command},
                {"ProductPageMenu", "ProductPage"},
                {"SendLogsMenu", "SendLog"},
                {"SupportCenterMenu", "SupportCenter"},
                {"ActionCenterMenu", "ActionCenter"},
                {"ProjectHistoryMenu", "ProjectHistory"},
                {"ObjectStatusMenu", "ObjectStatus"},
                {"StaticDataMenu", "StaticData"}
            };

            string cmdName;
            cmdNamesDict.TryGetValue(name, out cmdName);

            return AddNamespaceToName(cmdName);
        }

        #region User events handlers
        /// <summary>
        /// Deletes the monitoring rows of one committed object, and of rows whose parent is that
        /// object, then clears the modified flag and refreshes the image of each affected mapping.
        /// The dedicated listener is paused throughout and resumed in finally. Statements are built
        /// by string formatting with single quotes doubled, and each runs on its own connection.
        /// Errors are logged and rethrown.
        /// </summary>
        internal static void RemoveCommittedObjectsFromMonitoredTable(SqlObjClass type, string schema, string name, SourceControlTool.ObjectModels.IDatabaseMappingInfo dmi)
        {
            //Monitoring objects table isn't being used anywhere else in that time 
            s_monitorObjects.SetChangesListenerState(false);
            try
            {
                // Carries the mapped database's connection string into the monitor's
                // modified-objects query.
                SqlConnectionStringBuilder srvDbStr = new SqlConnectionStringBuilder(dmi.DatabaseInfo.ConnectionString);
                List<NamedObject> modifiedObjects = MonitorObjects.GetListOfModifiedObjects(srvDbStr);
                List<IObjectMappingInfo> mappings = new List<IObjectMappingInfo>();
                // Only rows whose database name equals the mapping's database, compared
                // case-sensitively, are considered.
                foreach (var modifiedObject in modifiedObjects)
                {
                    if (string.Equals(modifiedObject.Database, dmi.DatabaseInfo.DatabaseName))
                    {
                        // Both sides become "schema.name", or the bare name when the schema is
                        // empty; for schema "dbo" and name "Orders" the committed key is
                        // "dbo.Orders".
                        string modifiedObjectNoPrefix = string.IsNullOrEmpty(modifiedObject.Schema) ? modifiedObject.Name : string.Format("{0}.{1}", modifiedObject.Schema, modifiedObject.Name);
                        string objPrefix = string.IsNullOrEmpty(schema) ? name : string.Format("{0}.{1}", schema, name);

                        // A row matches when it is the object itself or a child whose schema and
                        // parent name give the same key, such as a row with schema "dbo" and
                        // parent "Orders". With an empty schema the parent form starts with a dot
                        // and cannot equal a bare name.
                        if (string.Equals(modifiedObjectNoPrefix, objPrefix) ||
                            string.Equals(string.Format("{0}.{1}", modifiedObject.Schema, modifiedObject.ParentObjName), objPrefix))
                        {
                            StringBuilder tempSb = new StringBuilder();
                            // origId is the committed object's current catalog id; currId is the
                            // id recorded in the monitoring row and may be null.
                            int origId = dmi.DatabaseInfo.GetSqlObjectID(type, schema, name);
                            int? currId = modifiedObject.ObjectId;
                            string origType;
                            // Converts the row's type into the spelling stored in the type column,
                            // with spaces in multiword kinds.
                            CheckSpecificSqlObjTypes(modifiedObject.Type, out origType);

                            // Full monitoring table name, taken from the resource format and
                            // filled in with the mapping's database name.
                            string completeTableName = string.Format(Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, dmi.DatabaseInfo.DatabaseName);

                            // Three cases pick the statement. A row without an id is deleted by
                            // null id, converted type, schema condition and name; when the
                            // recorded id equals the catalog id, rows with that id go; otherwise
                            // rows with the recorded id go.
                            string deleteQuery;
                            // A missing schema becomes "IS NULL"; otherwise the schema is quoted
                            // with single quotes doubled, so O'Neil gives = N'O''Neil'.
                            string schemaCond = string.IsNullOrEmpty(schema) ? "IS NULL" : string.Format("= N'{0}'", EscapeSqlLiteral(schema));

                            // Lower and rigth equals are just to prevent errors for foreign table objects
                            if (!currId.HasValue)
                            {
                                // Monitoring for non-cr objects by ObjectId is buggy but... Since we have name 
                                // and type of deleted object we will count of the id = null or id = negative number
                                deleteQuery = string.Format("DELETE FROM {0} \r\n                        WHERE ({1} is NULL) AND {2} = N'{3}' AND {4} {5} AND {6} = N'{7}'",
                                    completeTableName,
                                    Resource.COL_OBJECTID,
                                    Resource.COL_OBJTYPE,
                                    EscapeSqlLiteral(origType),
                                    Resource.COL_SCHEMANAME,
                                    schemaCond,
                                    Resource.COL_OBJNAME,
                                    EscapeSqlLiteral(name));
                            }
                            else if (origId.Equals(currId))
                            {
                                deleteQuery = string.Format("DELETE FROM {0} WHERE ({1} = {2})", completeTableName, Resource.COL_OBJECTID, origId);
                            }
                            else
                            {
                                // Something really worse happened
                                deleteQuery = string.Format("DELETE FROM {0} WHERE ({1} = {2})", completeTableName, Resource.COL_OBJECTID, currId);
                            }

                            // For a row marked for deletion, the id-based statement is replaced by
                            // one matching the row's name plus, when it has a parent, the parent
                            // name and parent type, or else the schema condition and converted
                            // type.
                            if (modifiedObject.MarkedForDeletaion)
                            {
                                tempSb.AppendLine();
                                tempSb.AppendLine(string.Format("DELETE FROM {0} WHERE ({1} = N'{2}' AND {3} {4} AND {5} = N'{6}')",
                                completeTableName,
                                Resource.COL_OBJNAME,
                                EscapeSqlLiteral(modifiedObject.Name),
                                string.IsNullOrEmpty(modifiedObject.ParentObjName) ? Resource.COL_SCHEMANAME : Resource.COL_PARENTOBJNAME,
                                string.IsNullOrEmpty(modifiedObject.ParentObjName) ? schemaCond : string.Format("= N'{0}'", EscapeSqlLiteral(modifiedObject.ParentObjName)),
                                string.IsNullOrEmpty(modifiedObject.ParentObjType) ? Resource.COL_OBJTYPE : Resource.COL_PARENTOBJTYPE,
                                EscapeSqlLiteral(string.IsNullOrEmpty(modifiedObject.ParentObjType) ? origType : modifiedObject.ParentObjType)
                                ));
                                deleteQuery = tempSb.ToString();
                            }

                            // The mapping is found by the row's own type, schema and name and
                            // passed through NewName. When that yields none and the row has a
                            // parent type, the parent's mapping is used instead, passed through
                            // NewName with the row's values.
                            IObjectMappingInfo mapping = dmi.MappedObjects.GetObjectMapping(modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                            mapping = dmi.NewName(mapping, modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                            if (mapping == null && !string.IsNullOrEmpty(modifiedObject.ParentObjType))
                            {
                                mapping = dmi.MappedObjects.GetObjectMapping(modifiedObject.ParentObjType.GetSqlObjType(), modifiedObject.Schema, modifiedObject.ParentObjName);
                                mapping = dmi.NewName(mapping, modifiedObject.Type, modifiedObject.Schema, modifiedObject.Name);
                            }

                            // Keeps each mapping once; a null result can be stored once too and is
                            // filtered out after the loop.
                            if (!mappings.Contains(mapping))
                            {
                                mappings.Add(mapping);
                            }

                            // Failures in this call are logged inside it, so the loop goes on with
                            // the next matching row.
                            RemoveRowsRelatedToThisDatabaseFromMonitoredTable(dmi, deleteQuery);
                        }
                    }
                }

                // Non-null mappings are reset and their images updated only after all matching
                // rows have been deleted.
                foreach (var iomInfo in from iomInfo in mappings where iomInfo != null select iomInfo)
                {
                    iomInfo.ObjectModified = false;
                    s_monitorObjects.OnImageUpdate(iomInfo);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::RemoveCommittedObjectsFromMonitoredTable: ", ex);
                // Rethrown after logging; the finally block still resumes the listener.
                throw;
            }
            finally
            {
                s_monitorObjects.SetChangesListenerState(true);
            }
        }
        
        /// <summary>
        /// Enables or disables the monitoring trigger by name. On-premises servers get two
        /// statements: one for the server trigger run in master, and one for the database trigger
        /// run in the mapped database through USE. Azure gets only the database statement, run in
        /// the connection's own database. Each statement is guarded by IF EXISTS, so a missing
        /// trigger is skipped. Failures are logged and swallowed, so callers cannot tell whether
        /// the state changed.
        /// </summary>
        internal static void SetTriggerStateForCurrentDatabase(bool triggerState, SourceControlTool.ObjectModels.IDatabaseMappingInfo dmi)
        {
            SqlDataContext cx = new SqlDataContext(dmi.DatabaseInfo.ConnectionString);
            List<string> script = new List<string>();

            string query = string.Empty;
            if (!dmi.ScConnectionInfo.ScConnectionInfo.IsAzure)
            {
                // The existence test reads sys.server_triggers, so the ALL SERVER statement runs
                // only when that server trigger exists.
                query = string.Format("IF EXISTS \r\n                (SELECT * FROM sys.server_triggers \r\n                WHERE [type] = 'TR' AND [name] = '{0}')", Resource.DB_MONITOR_TRIGGER);

                script.Add(string.Format("USE [{0}]; {1} BEGIN {2} TRIGGER [{3}] ON ALL SERVER END", "master", query,
                    triggerState ? "ENABLE" : "DISABLE", Resource.DB_MONITOR_TRIGGER));
            }

            // The database-level test reads sys.triggers in whichever database the statement runs
            // in.
            query = string.Format("IF EXISTS \r\n                (SELECT * FROM sys.triggers \r\n                WHERE [type] = 'TR' AND [name] = '{0}')", Resource.DB_MONITOR_TRIGGER);

            if (dmi.ScConnectionInfo.ScConnectionInfo.IsAzure)
            {
                script.Add(string.Format("{0} BEGIN {1} TRIGGER [{2}] ON DATABASE END", query,
                triggerState ? "ENABLE" : "DISABLE", Resource.DB_MONITOR_TRIGGER));
            }
            else
            {
                // The database name is bracket-escaped, so a name such as a]b is written as
                // [a]]b].
                script.Add(string.Format("USE [{0}]; {1} BEGIN {2} TRIGGER [{3}] ON DATABASE END", EscapeSqlIdentifier(dmi.DatabaseInfo.DatabaseName),
                query, triggerState ? "ENABLE" : "DISABLE", Resource.DB_MONITOR_TRIGGER));
            }

            try
            {
                cx.ExecuteNonQuery(script, false);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error:", ex);
            }

        }

        /// <summary>
        /// Exact, case-sensitive comparison with the working-folder type name.
        /// </summary>
        internal static bool IsWorkingFolderAsRepository(string scType)
        {
            return scType == "Working folder";
        }

        /// <summary>
        /// Forwards to the most recently constructed instance; the default argument enables the
        /// button.
        /// </summary>
        internal static void EnableActionCenterToolbarBtn(bool enableBtn = true)
        {
            s_activeSsmsCommandTarget.ManageActionCenterToolbar(enableBtn);
        }

        /// <summary>
        /// Returns null for a missing window or a non-SQL document; otherwise finds the script
        /// editor control from the window handle.
        /// </summary>
        internal static Control GetEditorForScriptWindow(Window scriptWindow)
        {
            if (scriptWindow == null || !IsSqlDocument(scriptWindow.Document))
            {
                return null;
            }

            return Ssms2012IntegrationUtils.FindScriptEditor(scriptWindow.HWnd);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Ignores SQL script windows. When the Action Center window hides, it cancels any running
        /// load through the cancellation source and enables the toolbar button that
        /// OpenActionCenter disabled.
        /// </summary>
        private void WindowHiding(Window window)
        {
            if (IsSqlDocument(window.Document))
            {
                return;
            }

            if (window.Object is ActionCenter)
            {
                if (m_commitPageFunctionality.CancellationTokenSource != null)
                {
                    m_commitPageFunctionality.CancellationTokenSource.Cancel();
                }
                ManageActionCenterToolbar(true);
            }
        }

        /// <summary>
        /// Returns true, after a relink message, when the mapping's database name is in the
        /// disabled set. The key is the database name only, so a same-named database on another
        /// server is blocked too; a null mapping is never blocked.
        /// </summary>
        private bool DisableAddin(DatabaseMappingInfo dmi)
        {
            // If the add-in was disabled because it tried to update C#
            // framework and C# framework isn't properly relinked ask for relinking
            if ((dmi != null) && SsmsManager.IsAddinDisable.ContainsKey(dmi.DatabaseInfo.DatabaseName))
            {
                MetroMessageSC.Info(ServiceCache.MainShellWindow, Properties.GuiStrings.FAILED_UPDATE_FRAMEWORK_RELINK);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cancels File Exit when the user declines to leave with pending changes. The prompt
        /// appears at most once: after answering No, a second exit attempt returns here at once and
        /// the exit proceeds.
        /// </summary>
        private void CommandFileExitOnBeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
            if (m_onExitPendingChangesShown)
            {
                return;
            }
            cancelDefault = !CheckPendingChangesAndPromptUserForExit();
        }

        /// <summary>
        /// Returns true to allow the exit. Only when the pending-changes warning option is on does
        /// it walk the top-level Object Explorer nodes. The first node with pending changes
        /// triggers a Yes/No question: Yes allows the exit, No or Cancel blocks it. Exceptions are
        /// logged and the exit is allowed.
        /// </summary>
        private bool CheckPendingChangesAndPromptUserForExit()
        {
            try
            {
                if (ApplicationOptions.Instance.Public.SourceControlPublic.WarnAboutPendChanges)
                {
                    // Without an Object Explorer tree there is nothing to check, so exit is allowed.
                    TreeView tv = Utility.GetTreeView(GetObjectExplorerService());
                    if (tv == null)
                    {
                        return true;
                    }
                    foreach (TreeNode tempNode in tv.Nodes)
                    {
                        // Each top-level node is checked through its own node information, and the
                        // loop stops at the first node with pending changes.
                        if (SsmsHelper.PendChangesExist(new SsmsNodeContext(tempNode.GetService<INodeInformation>())))
                        {
                            DialogResult dResult = MetroMessageSC.Question(ServiceCache.MainShellWindow, Properties.GuiStrings.WARNING_CHANGES_PENDING, MessageBoxButtons.YesNo);
                            m_onExitPendingChangesShown = true;
                            return dResult == DialogResult.No || dResult == DialogResult.Cancel ? false : true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("CheckPendingChangesAndPromptUserForExit failed with exception:", ex);
            }
            return true;
        }

        /// <summary>
        /// Handles Object Explorer context-menu clicks by the item's visible caption, so captions
        /// must match the literals below exactly. The change listener is paused for the command.
        /// Early returns inside the try still pass through finally, which resumes the listener and
        /// stops the splash.
        /// </summary>
        private void SsmsManagerMenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            try
            {
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(e.NodeContext.Server, e.NodeContext.Database);
                var toolstripMenuItem = sender as SsmsMenuItem;
                if (toolstripMenuItem == null)
                {
                    LogHelper.LogWarning("The clicked menu item is null");
                    return;
                }
                // The evaluation check is skipped for an empty caption and for the two items that
                // open more options or remove the link.
                if (!string.IsNullOrEmpty(toolstripMenuItem.Text) && !string.Equals(toolstripMenuItem.Text, "More source control options") && !string.Equals(toolstripMenuItem.Text, "Remove link to source control"))
                {
                    if (!ShowEvaluationFormWrapper()) return;
                }
                // Those two items also bypass DisableAddin, so a blocked database can still be
                // unlinked.
                if ((toolstripMenuItem.Text != "Remove link to source control") && (toolstripMenuItem.Text != "More source control options") && DisableAddin(dmi))
                    return;
                // Stays paused for the whole command; the finally block resumes it only when the
                // node's server has a saved connection.
                m_changesListener.SetChangesListenerState(false);

                switch (toolstripMenuItem.Text)
                {
                    case "Link database to source control...":
                        LinkDatabase(e);
                        break;
                    case "Remove link to source control":
                        RemoveLink(e);
                        break;
                    case "Check in...":
                    case "Commit changes...":
                        CheckinFunctionality ci = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        ci.InvokeCheckIn(e.NodeContext);
                        break;
                    case "Check out":
                        CheckinFunctionality co = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        co.InvokeCheckOut(e.NodeContext);
                        break;
                    case "Check out and lock":
                        CheckinFunctionality ex = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        ex.InvokeLock(e.NodeContext);
                        break;
                    case "Undo check out/lock":
                        CheckinFunctionality cl = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        cl.InvokeUndoCheckOut(e.NodeContext);
                        break;
                    case "Create label...":
                        LabelFunctionality functionality = new LabelFunctionality(m_commitPageFunctionality.PrepareAndShowCommitPage);
                        functionality.InvokeLabel(e.NodeContext);
                        break;
                    case "Show labels...":
                        LabelFunctionality label = new LabelFunctionality(m_commitPageFunctionality.PrepareAndShowCommitPage);
                        label.InvokeShowLabels(e.NodeContext);
                        break;
                    case "Create branch...":
                        BranchingFunctionality bf = new BranchingFunctionality();
                        bf.CreateBranchInvoke(e.NodeContext);
                        break;
                    case "Merge branches...":
                        MergeFunctionality mf = new MergeFunctionality(m_commitPageFunctionality);
                        mf.MergeInvoke(e.NodeContext);
                        break;
                    case "Object history...":
                        ViewHistoryFunctionality ofunc = new ViewHistoryFunctionality(m_commitPageFunctionality.ActionCenter, CommitPageWindow);
                        ofunc.InvokeViewHistory(e.NodeContext);
                        break;
                    case "Project history...":
                        if (!ShowEvaluationFormWrapper()) return;
                        ViewHistoryFunctionality pfunc = new ViewHistoryFunctionality(m_commitPageFunctionality.ActionCenter, CommitPageWindow);
                        pfunc.InvokeViewAllHistory(e.NodeContext);
                        break;
                    case "Object status...":
                        if (!ShowEvaluationFormWrapper()) return;
                        InvokeDatabaseReport(e.NodeContext);
                        break;
                    case "Apply all from source control...":
                        InvokeApplyAllFromSc(dmi);
                        break;
                    case "Action center...":
                        OpenActionCenter(dmi);
                        break;
                    case "Online status":
                        // An online mapping on a distributed system goes offline, backs up its
                        // last changes and reloads the commit page; a non-distributed system only
                        // gets a message; an offline mapping tries to reconnect.
                        if (dmi.RepoConnectionChecker.RepositoryConnectionAvailable)
                        {
                            if (Utility.IsCurrentSCSystemDistributed(dmi))
                            {
                                dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                                SourceControlExtHelper.SetLastChangesOfflineBackup(true, dmi.LastChangesPath);
                                m_commitPageFunctionality.PrepareAndShowCommitPage(dmi, false, false, false);
                            }
                            else
                            {
                                MetroMessageSC.Message(ServiceCache.MainShellWindow, Properties.GuiStrings.CANNOT_GO_OFFLINE_WITH_NONDISTRIBUTED_SC, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            m_commitPageFunctionality.TryToReconnectToRepository(dmi);
                        }
                        break;
                    case "Object change log...":
                    case "Database change log...":
                        CheckinFunctionality log = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        log.InvokeViewLogging(e.NodeContext);
                        break;
                    case "Static data...":
                    case "Link static data":
                        ManageStaticData men = new ManageStaticData(m_commitPageFunctionality.ActionCenter);
                        men.InvokeManageStaticData(e.NodeContext, true);
                        break;
                    case "Migration scripts...":
                        ManageMigrationScripts manageMigrationScripts = new ManageMigrationScripts(m_commitPageFunctionality.ActionCenter);
                        manageMigrationScripts.InvokeMigrationScriptsForm(e.NodeContext);
                        break;
                    case "Link object":
                    case "Unlink object":
                        CheckinFunctionality linkObject = new CheckinFunctionality(m_commitPageFunctionality, CommitPageWindow);
                        linkObject.InvokeSingleObjectMappings(e.NodeContext, m_nt);
                        break;
                    default:
                        // Captions without a case are logged with the item's name and text.
                        LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item 1: {0}: {1}", toolstripMenuItem.Name,
                            toolstripMenuItem.Text));
                        break;
                }
            }
            catch (SelsaRen.SourceControl.SC.Interfaces.SourceControlOperationFailedException ex)
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
            }
            catch (InternalException)
            {
                // An InternalException drops the mapping for this server and database and saves
                // the options, with no message to the user.
                WrapperContainer.RemoveDatabaseMappingInfo(e.NodeContext.Server, e.NodeContext.Database);
                ApplicationOptions.Instance.Save();
            }
            catch (Exception ex)
            {
                Utility.DisplayExceptionReporter(ex);
            }
            finally
            {
                var connectionStringBuilder = new SqlConnectionStringBuilder(e.NodeContext.ConnectionString);
                // Both server names go through FormatServerName before comparison; without a match
                // the listener stays paused after the command.
                if (ApplicationOptions.Instance.ScConnections
                    .FirstOrDefault(wrapper => Utility.FormatServerName(wrapper.Server, true).Equals(Utility.FormatServerName(connectionStringBuilder.DataSource, true))) != null)
                {
                    m_changesListener.SetChangesListenerState(true);
                }
                // Stops the splash only if some path started it.
                if (SourceControlUI.UI.Forms.Utility.Initializer.Started)
                {
                    SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Removes the link, passing ManageActionCenterToolbar as the toolbar callback. It then
        /// copies the helper's connection list into the options and saves them, so the removal
        /// persists.
        /// </summary>
        private void RemoveLink(SsmsMenuClickEventArgs e)
        {
            RemoveLinkFunctionality cp = new RemoveLinkFunctionality(m_commitPageFunctionality.ActionCenter, CommitPageWindow, s_dte.Windows, ManageActionCenterToolbar);
            cp.InvokeRemoveLinkToSourceControl(e.NodeContext, false);
            ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections.ToList();
            ApplicationOptions.Instance.Save();
        }

        /// <summary>
        /// Runs the link wizard, waits for the metadata reload, creates the framework objects in
        /// the target database with triggers disabled, stamps the connection and opens the commit
        /// page. A cancelled wizard only removes this login's row from the global temp table.
        /// </summary>
        private void LinkDatabase(SsmsMenuClickEventArgs e)
        {
            SqlConnection sqlConnection;
            // The session uses a server-level, non-pooled connection built from the node's
            // connection string.
            CurrentSession session = GetCurrentSession(e, out sqlConnection);

            SelsaRen.SourceControl.Ssms.MenuFunctionalities.LinkDatabase functionality = new SelsaRen.SourceControl.Ssms.MenuFunctionalities.LinkDatabase(session);
            Utility.IsAcVisible(CommitPageWindow, true);
            var dmi = functionality.ShowWizard(((SelsaRen.Common.Misc.IProductInfo)m_scInfo).ProductName, ServiceCache.MainShellWindow, e.NodeContext);
            // A null result means the wizard did not finish.
            if (dmi == null)
            {
                RemoveUserFromGlobalTempTable(sqlConnection, functionality.IsSqlAzure);
                return;
            }
            // The UI thread is pumped until the metadata reload finishes, so creating the
            // framework does not start while it runs.
            while (!dmi.InvalidateDatabase.TaskReloadMetadataResult.IsCompleted)
            {
                Application.DoEvents();
            }
            DatabaseModel databaseModel = dmi.DatabaseSCConnectionInfo.DatabaseModel;
            // The shared model puts framework objects in the configured database for system
            // objects; other models use the session's own database.
            FrameworkStorageInfo fsi = new FrameworkStorageInfo(session, databaseModel, new SelsaRen.Common.Db.Database(session)) { TargetDatabase = databaseModel == DatabaseModel.SharedDatabaseModel ? dmi.ScConnectionInfo.ScConnectionInfo.DatabaseForSysObjects : session.DatabaseName };

            SqlDataContext cx = new SqlDataContext(session.ConnectionString);

            FrameworkObjects fo = new FrameworkObjects(fsi, cx);
            // Turned off before creation and back on in finally, so an exception while creating
            // objects still restores the trigger.
            SetTriggerStateForCurrentDatabase(false, dmi);
            try
            {
                List<IFrameworkObject> objects = new FrameworkObjectsFactory(fsi, cx).CreateInstance().ToList();
                functionality.CreateFramework(fo, objects, dmi.ScConnectionInfo.DbTypeToFileNameMap.FilteredObjectsCollection);

                functionality.CreateDatabaseSettingsInfo(dmi);
            }
            finally
            {
                SetTriggerStateForCurrentDatabase(true, dmi);
            }

            // The first linked session becomes the initial connection only when none has been
            // recorded yet.
            if (string.IsNullOrEmpty(SsmsManager.InitialConnection))
                SsmsManager.InitialConnection = session.ConnectionString;

            // Stamps the fixed framework version on the saved connection for this server and
            // database; Find returns null if no such entry exists.
            SourceControlExtHelper.ScConnections.Find(info => info.Server.Equals(dmi.DatabaseInfo.ServerName) &&
                                                                info.Database.Equals(dmi.DatabaseInfo.DatabaseName)).FrameworkVersion = 1.4m;
            // Among the calls shown, only this linking path passes true as the last flag.
            m_commitPageFunctionality.PrepareAndShowCommitPage(dmi, false, false, true);
            ApplicationOptions.Instance.Save();
            RemoveUserFromGlobalTempTable(sqlConnection, functionality.IsSqlAzure);

            // Enables the toolbar button now that the database is linked.
            ManageActionCenterToolbar(true);
            ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections;
        }

        /// <summary>
        /// Builds the session from the node's connection string with the catalog cleared and
        /// pooling off, and returns the unopened SqlConnection for the temp-table cleanup. With
        /// integrated security the user is SMO's TrueLogin for that connection; otherwise it is the
        /// connection string's user id.
        /// </summary>
        private static CurrentSession GetCurrentSession(SsmsMenuClickEventArgs e, out SqlConnection sqlConnection)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(e.NodeContext.ConnectionString);
            sqlBuilder.InitialCatalog = string.Empty;
            sqlBuilder.Pooling = false;
            sqlConnection = new SqlConnection(sqlBuilder.ConnectionString);
            ServerConnection sc = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(sqlConnection.ConnectionString));
            string user = e.NodeContext.IntegratedSecurity ? sc.TrueLogin : sqlBuilder.UserID;
            CurrentSession session = new CurrentSession(e.NodeContext.Server, e.NodeContext.Database, e.NodeContext.IntegratedSecurity, user, sqlBuilder.Password);
            return session;
        }

        /// <summary>
        /// Removes the current login's row from the shared global temp table and drops the table
        /// once no rows remain; Azure connections skip the whole step. SqlExceptions are logged,
        /// other exceptions propagate. With two logins registered, removing one leaves one row, so
        /// the table is kept.
        /// </summary>
        private void RemoveUserFromGlobalTempTable(SqlConnection sqlConnection, bool isSqlAzure)
        {
            if (isSqlAzure) { return; }
            try
            {
                using (var cmd = new SqlCommand(string.Format("IF OBJECT_ID('tempdb..##{0}') IS NOT NULL DELETE FROM tempdb..##{0} WHERE userName = CONVERT(nvarchar(100), SYSTEM_USER)", "SelsaRen_SC_DBforFrameworkObj"), sqlConnection))
                {
                    // Opens the connection only while it is closed, so an open connection is
                    // reused as is.
                    if (sqlConnection.State == ConnectionState.Closed) { sqlConnection.Open(); }
                    cmd.ExecuteNonQuery();
                    string query = string.Format("IF OBJECT_ID('tempdb..##{0}') IS NOT NULL SELECT dbName, userName FROM ##{0}", "SelsaRen_SC_DBforFrameworkObj");
                    string dropTable = string.Format("IF OBJECT_ID('tempdb..##{0}') IS NOT NULL DROP TABLE ##{0}", "SelsaRen_SC_DBforFrameworkObj");
                    // ExecuteScalar returns null when this SELECT yields no row, including when
                    // the table is absent, and only then is the drop statement run.
                    cmd.CommandText = query;
                    // The global table is dropped only when no user has rows left in it.
                    if (cmd.ExecuteScalar() == null)
                    {
                        cmd.CommandText = dropTable;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                LogHelper.LogException("Deleting user from global temp table", ex);
            }
        }

        /// <summary>
        /// On each node selection, resets the mapping's online state, enables the toolbar only for
        /// mapped databases and then, if the Action Center is visible, decides which refresh banner
        /// to show. Exceptions are logged.
        /// </summary>
        private void SsmsManagerOnNodeSelected(object sender, SsmsNodeSelectedEventArgs ssmsNodeSelectedEventArgs)
        {
            try
            {
                SsmsNodeContext context = ssmsNodeSelectedEventArgs.NodeContext;
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                if (dmi != null)
                {
                    // The online flag is set again from the stored offline setting on every
                    // selection.
                    dmi.RepoConnectionChecker.RepositoryConnectionAvailable = !dmi.ScConnectionInfo.LinkedDatabaseInOffline;
                }

                ManageActionCenterToolbar(SsmsHelper.IsDatabaseMapped(context));

                bool isAcVisible = Utility.IsAcVisible(CommitPageWindow);

                // Nothing more happens while the Action Center does not exist or is hidden.
                if (m_commitPageFunctionality.ActionCenter == null || !isAcVisible) return;

                // Server names are compared after FormatServerName; database names are compared
                // case-sensitively.
                bool dbIsLinked = ApplicationOptions.Instance.ScConnections.Any(scConnection =>
                    Utility.FormatServerName(context.Server, true) == Utility.FormatServerName(scConnection.Server, true) && context.Database == scConnection.Database);

                // Selecting a node of another database shows the switch banner, worded by whether
                // that database is linked.
                if (context.Server != m_commitPageFunctionality.ActionCenter.ActiveServer ||
                    context.Database != m_commitPageFunctionality.ActionCenter.ActiveDatabase)
                {
                    m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, dbIsLinked ?
                        Properties.GuiStrings.ACTIVE_DATABASE_DIFFERENT_REFRESH_AC : Properties.GuiStrings.ACTIVE_DATABASE_NOT_LINKED);
                }
                else
                {
                    // Back on the Action Center's own database, only the two database-switch
                    // banners are reconsidered; any other banner is left alone.
                    if (string.CompareOrdinal(Properties.GuiStrings.ACTIVE_DATABASE_DIFFERENT_REFRESH_AC, m_commitPageFunctionality.ActionCenter.RefreshInfoMessageDisplayed) != 0 &&
                       string.CompareOrdinal(Properties.GuiStrings.ACTIVE_DATABASE_NOT_LINKED, m_commitPageFunctionality.ActionCenter.RefreshInfoMessageDisplayed) != 0)
                        return;

                    List<NamedObject> listOfModifiedObjects;
                    List<SharedObject> listOfEditedObjects;

                    var displayedObjects = GetListOfDisplayedAndEditedObjects(dmi, out listOfModifiedObjects, out listOfEditedObjects);
                    // With 3 modified objects and 2 displayed rows the changes banner appears;
                    // with no displayed rows and no excess the synced banner appears; otherwise
                    // the banner is hidden.
                    if (listOfModifiedObjects.Count > displayedObjects.Count || listOfEditedObjects.Count > displayedObjects.Count)
                    {
                        m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                    }
                    else if (!displayedObjects.Any())
                    {
                        m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, Properties.GuiStrings.DATABASE_SYNCED_TO_SC);
                    }
                    else
                    {
                        m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(false, null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsManagerOnNodeSelected:", ex);
            }
        }

        /// <summary>
        /// Returns the Action Center's displayed rows. The dedicated model fills the modified list
        /// from the monitor table entry keyed by server and database name; other models fill the
        /// edited list. The list left empty has count zero, so it never trips the count comparison
        /// in the caller.
        /// </summary>
        private IList<ICommitPageObject> GetListOfDisplayedAndEditedObjects(DatabaseMappingInfo dmi,
            out List<NamedObject> listOfModifiedObjects, out List<SharedObject> listOfEditedObjects)
        {
            var displayedObjects = m_commitPageFunctionality.ActionCenter.GetCommitPageDatasource();
            listOfModifiedObjects = new List<NamedObject>();
            listOfEditedObjects = new List<SharedObject>();
            if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
            {
                string srvDbName = Utility.GetSrvNameDbName(new SqlConnection(dmi.DatabaseInfo.ConnectionString));
                Utility.GetListOfModifiedObjects(MonitorObjects.MonitoredTableCollection[srvDbName], listOfModifiedObjects);
            }
            else
            {
                listOfEditedObjects = SsmsHelper.GetEditedObjects(dmi);
            }
            return displayedObjects;
        }

        /// <summary>
        /// An update interval of 0 turns these checks off. A new check task starts only once the
        /// previous one has finished or faulted, so s_changesListener must already hold a task.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval == 0)
            {
                return;
            }
            if (s_changesListener.IsCompleted || s_changesListener.IsFaulted)
            {
                s_changesListener = new Task(s_monitorObjects.CheckForChange);
                s_changesListener.Start();
            }
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Runs one statement on a new connection that is disposed after use; errors are logged and
        /// not rethrown.
        /// </summary>
        private static void RemoveRowsRelatedToThisDatabaseFromMonitoredTable(SourceControlTool.ObjectModels.IDatabaseMappingInfo dmi, string commandText)
        {
            try
            {
                using (var connection = new SqlConnection(dmi.DatabaseInfo.ConnectionString))
                {
                    string sqlCommand = commandText;
                    if (connection.State == ConnectionState.Closed)
                    {
                        connection.Open();
                    }
                    using (SqlCommand command = new SqlCommand { CommandText = sqlCommand, Connection = connection })
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::RRRelToThisDbFMonT: ", ex);
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside N'...' literals, so O'Neil becomes O''Neil; null
        /// stays null and string.Format renders it as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets for use inside [...], so a]b becomes a]]b.
        /// </summary>
        private static string EscapeSqlIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Returns the first direct child assignable to T, without searching nested controls, or
        /// null when none exists.
        /// </summary>
        private T FindControlInCollection<T>(Control.ControlCollection collection) where T : Control
        {
            foreach (Control control in collection)
            {
                T value = control as T;
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the mapped objects found by SMO's dependency walker in the parents direction
        /// from the node's URN. Each dependency URN is parsed and looked up in WrapperContainer,
        /// and objects with no mapping are dropped.
        /// </summary>
        private static List<SourceControlTool.IObjectMappingInfo> GetDependentObjects(SsmsNodeContext context,
            IDatabaseInfo session)
        {
            DependencyWalker walker = new DependencyWalker();
            // Connects to the node's database with the session's credentials and pooling off.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(session.ConnectionString)
            {
                InitialCatalog = context.Database,
                Pooling = false
            };
            ServerConnection conn = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(builder.ConnectionString));
            walker.Server = new Microsoft.SqlServer.Management.Smo.Server(conn);
            DependencyTree tree = walker.DiscoverDependencies(new UrnCollection
            {
                context.FullContext
            }, DependencyType.Parents);
            DependencyCollection depobjs = walker.WalkDependencies(tree);
            List<SourceControlTool.IObjectMappingInfo> dependentObjects = new List<SourceControlTool.IObjectMappingInfo>();

            foreach (DependencyCollectionNode dependencyNode in depobjs)
            {
                // Each URN is split into server, database, node type, schema and name, which key
                // the mapping lookup.
                var nip = new NodeInformationParser(dependencyNode.Urn);
                nip.ExtractBasicNodeData();

                SourceControlTool.IObjectMappingInfo omi = WrapperContainer.GetObject(nip.Server, nip.Database,
                    Utility.GetSqlObjType(nip.NodeType), nip.Schema, nip.Name);

                dependentObjects.Add(omi);
            }

            return dependentObjects.Where(o => o != null).ToList();
        }

        /// <summary>
        /// Shows the Object Status report as a modal dialog. The splash runs while statuses are
        /// gathered and is stopped before the dialog opens. Every stop is guarded by Started, so
        /// the extra stops in catch and finally do nothing once it has ended. Errors are logged and
        /// shown as a warning.
        /// </summary>
        private void InvokeDatabaseReport(SsmsNodeContext context)
        {
            try
            {
                SourceControlUI.UI.Forms.Utility.Initializer.Text = Properties.GuiStrings.INITIALIZING;
                SourceControlUI.UI.Forms.Utility.Initializer.Start();
                using (ObjectStatusForm reportForm = new ObjectStatusForm(context.Database))
                {
                    reportForm.FillReportList(SsmsHelper.GetObjectsStatus(context));
                    if (SourceControlUI.UI.Forms.Utility.Initializer.Started)
                    {
                        SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                    }

                    reportForm.ShowDialog(ServiceCache.MainShellWindow);
                }
            }
            catch (Exception ex)
            {
                if (SourceControlUI.UI.Forms.Utility.Initializer.Started)
                {
                    SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                }
                LogHelper.LogException("InvokeDatabaseReport ", ex);
                // Puts a line break after "with message:" so the inner message starts on its own
                // line.
                string exMessage = ex.Message.Replace("with message", "with message: \r\n");
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, exMessage, MessageBoxButtons.OK);
            }
            finally
            {
                if (SourceControlUI.UI.Forms.Utility.Initializer.Started)
                {
                    SourceControlUI.UI.Forms.Utility.Initializer.Stop();
                }
            }
        }

        /// <summary>
        /// Converts a type name string into SqlObjClass through GetSqlObjType.
        /// </summary>
        private SqlObjClass ReportGetGridExReportTypeNames(string type)
        {
            return type.GetSqlObjType();
        }

        /// <summary>
        /// Opens the commit page in apply-all mode; failures are only logged and the user sees no
        /// message.
        /// </summary>
        private void InvokeApplyAllFromSc(DatabaseMappingInfo dmi)
        {
            try
            {
                m_commitPageFunctionality.PrepareAndShowCommitPage(dmi, true);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::InvokeApplyAllFromSc {0}", ex);
            }
        }

        #region ActivationRelated Methods

        /// <summary>
        /// Returns false only when the evaluation dialog was shown and not confirmed. An activated
        /// product never sees it. An expired evaluation sees it on every call. During an evaluation
        /// it appears only while the ShowEvaluationForm option is false; confirming sets the
        /// option, so the next call returns true without a dialog. Any other state returns true.
        /// </summary>
        private bool ShowEvaluationFormWrapper()
        {
            bool show = false;
            if (ActivationManagerInstance.IsProductActivated())
            {
                LogHelper.LogInformation("Product activated");
            }
            else
            {
                if (ActivationManagerInstance.IsEvaluationExpired(Assembly.GetExecutingAssembly()))
                {
                    show = true;
                }
                else if (ActivationManagerInstance.IsProductInAnyEvaluation())
                {
                    show = !ApplicationOptions.Instance.Internal.SourceControlInternal.ShowEvaluationForm;
                }
            }

            if (!show)
            {
                return true;
            }

            if (m_dialogProvidersUI.UIActivationDialogs.ShowEvaluationForm() != DialogResult.OK)
            {
                return false;
            }

            // Recorded after confirmation, which stops the in-evaluation dialog on later calls.
            ApplicationOptions.Instance.Internal.SourceControlInternal.ShowEvaluationForm = (true);

            try
            {
                // If the dialog activated the product, the Activate entry is removed; the key must
                // match the one AddToMainMenu registered, and a missing key is only logged.
                if (ActivationManagerInstance.IsProductActivated())
                {
                    LogHelper.LogInformation("Removing menu item"); 
                    s_menus[StringUtility.Format("{0}{1}",
                        SSMS_COMMAND_TARGET_NAMESPACE, ".Activate")].DeleteCommand();
                    LogHelper.LogInformation("Menu item removed");
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error removing activation menu", ex);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// A null document gives false, and any exception while reading Language is logged and also
        /// gives false.
        /// </summary>
        private static bool IsSqlDocument(Document document)
        {
            if (document != null)
            {
                try
                {
                    return document.Language != null && document.Language.Contains(SQL_LANGUAGE);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in SsmsCT::IsSqlDocument {0}", ex);
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the package toolbar's Enabled property, not Visible, through reflection.
        /// </summary>
        private void ManageActionCenterToolbar(bool visible)
        {
            SetAddinToolbarPropertyAndValue("Enabled", visible);
        }

        /// <summary>
        /// Requires an existing Action Center. Shows the changes banner if the Action Center shows
        /// the active database, then clears the refresh flag set on the Options path.
        /// </summary>
        private void M_nt_RefreshActionCenter()
        {
            if (Helper.ActiveDatabase == m_commitPageFunctionality.ActionCenter.ActiveDatabase)
                m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);

            Utility.RefreshActionCenter = false;
        }

        /// <summary>
        /// Shows the changes banner when monitored changes touch the database of the visible, idle
        /// Action Center. It returns early for a missing or hidden Action Center, another database
        /// or work in progress.
        /// </summary>
        private void SetDatabaseChangesDetected(string db, List<NamedObject> modifiedList)
        {
            bool isAcVisible = Utility.IsAcVisible(CommitPageWindow);
            if (m_commitPageFunctionality.ActionCenter == null || !isAcVisible)
                return;

            if (!m_commitPageFunctionality.ActionCenter.ActiveDatabase.Equals(db) ||
                m_commitPageFunctionality.ActionCenter.InProgress)
                return;
            
            var modifiedDbTypes = modifiedList.Select(namedObject => namedObject.Type);
            // Types excluded from the mapping's file map, meaning entries with IsIncluded false.
            var filteredDmiDbTypes = m_commitPageFunctionality.ActionCenter.Dmi.Map.Items.Where(dbTypeToFileNameMapItem => !dbTypeToFileNameMapItem.IsIncluded).Select(dbTypeToFileNameMapItem => dbTypeToFileNameMapItem.Type).ToList();

            // Modified types Table and View with only View excluded leave Table, so the method
            // goes on; an empty list or excluded types alone return here.
            if (!modifiedDbTypes.Except(filteredDmiDbTypes).Any())
                return;

            // Skips the call when that banner is already displayed, so repeated change events do
            // not show it again.
            if (string.CompareOrdinal(Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC, m_commitPageFunctionality.ActionCenter.RefreshInfoMessageDisplayed) != 0 && modifiedList.Count > 0)
            {
                m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, Properties.GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
                LogHelper.LogInformation("Refresh iz SetDatabaseChangesDetected");
            }
        }

        /// <summary>
        /// Looks up a localized toolbar name under the key "two-letter language + Tools", so en-US
        /// gives "enTools"; Chinese cultures use the parent culture's name instead. On an exception
        /// the given name is returned, and the missing-resources message is not logged. If the
        /// resource set exists but lacks the key, GetString returns null, which is returned.
        /// </summary>
        private static string GetToolbarName(string name)
        {
            try
            {
                ResourceManager resourceManager =
                    new ResourceManager("iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());
                string toolbarName;
                CultureInfo ci = new CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);
                if (ci.TwoLetterISOLanguageName == "zh")
                {
                    toolbarName = ci.Parent.Name + "Tools";
                }
                else
                {
                    toolbarName = ci.TwoLetterISOLanguageName + "Tools";
                }
                return resourceManager.GetString(toolbarName);
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("Could not find any resources appropriate for the specified culture or the neutral culture."))
                {
                    LogHelper.LogException("Error in SsmsCT::GetToolbarName {0}", ex);
                }
            }

            return name;
        }

        #region Add-in menus and toolbar related methods 
        /// <summary>
        /// Builds the main add-in popup, the source-control popup, the resources popup and their
        /// items, then sets separators. Shortcuts are loaded first so the shortcut-aware items
        /// receive current values. Any failure is logged, and the menus built before it remain.
        /// </summary>
        private void AddToMainMenu(AddIn addIn)
        {
            LoadShortcuts();
            try
            {
                CommandBars commandBars = s_dte.CommandBars as CommandBars;
                CommandBar menuBarCommandBar = commandBars.ActiveMenuBar;
                if (commandBars != null)
                {
                    if (menuBarCommandBar == null)
                    {
                        throw new Exception("MenuBar CommandBar object is unavailable.");
                    }
                    try
                    {
                        // The COM indexer throws when the popup is absent; the catch then creates
                        // it at the index of Tools, placing it just before that menu.
                        m_addInMainMenu = menuBarCommandBar.Controls[MAIN_MENU_ID] as CommandBarPopup;
                    }
                    catch (Exception)
                    {
                        CommandBarControl toolsCommandBarControl = menuBarCommandBar.Controls["Tools"];
                        if (toolsCommandBarControl == null)
                        {
                            throw new Exception("Tools CommandBarControl object is unavailable.");
                        }
                        int iToolsIndex = toolsCommandBarControl.Index;
                        m_addInMainMenu = menuBarCommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing,
                                                                           Type.Missing, iToolsIndex, true) as CommandBarPopup;
                        if (m_addInMainMenu == null)
                        {
                            throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                        }
                        m_addInMainMenu.CommandBar.Name = MAIN_MENU_NAME;
                        m_addInMainMenu.Caption = MAIN_MENU_NAME;
                    }
                    // The source-control popup goes in at position 1 of the main popup, and the
                    // resources popup at position 1 inside it; both are created as temporary
                    // controls.
                    m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing,
                                                                              Type.Missing, 1, true) as CommandBarPopup;
                    if (m_addInMenu == null)
                    {
                        throw new Exception("AddInMenu CommandBar object couldn't be created.");
                    }
                    if (m_addInMenu != null)
                    {
                        m_addInMenu.CommandBar.Name = MENU_ID;
                        m_addInMenu.Caption = MENU_ID;
                        m_addInResourcesSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing,
                                                                                          Type.Missing, 1, true) as CommandBarPopup;
                        if (m_addInResourcesSubMenu == null)
                        {
                            throw new Exception("AddInMenu CommandBar object couldn't be created.");
                        }
                        try
                        {
                            // Naming the command bar may fail; that is logged and the caption is
                            // still set.
                            m_addInResourcesSubMenu.CommandBar.Name = RESOURCES_SUBMENU_NAME;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException("Error in SsmsCT::AddToMainMenu", ex);
                        }
                        m_addInResourcesSubMenu.Caption = RESOURCES_SUBMENU_NAME;

                        // Registered in s_menus without adding a command to any bar.
                        ResourcesMenu resourcesMenu = new ResourcesMenu(this);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, resourcesMenu.ShortName), resourcesMenu);

                        HelpMenu helpMenu = new HelpMenu(s_dte, addIn);
                        helpMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, helpMenu.ShortName), helpMenu);

                        SendLogsMenu sendLogsMenu = new SendLogsMenu(this);
                        sendLogsMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, sendLogsMenu.ShortName), sendLogsMenu);

                        SupportCenterMenu supportCenterMenu = new SupportCenterMenu(this);
                        supportCenterMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, supportCenterMenu.ShortName), supportCenterMenu);

                        ProductPageMenu productPageMenu = new ProductPageMenu(this);
                        productPageMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, productPageMenu.ShortName), productPageMenu);

                        AboutMenu aboutMenu = new AboutMenu(s_dte, addIn);
                        aboutMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, aboutMenu.ShortName), aboutMenu);

                        ContactUsMenu contactUsMenu = new ContactUsMenu(this);
                        contactUsMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, contactUsMenu.ShortName), contactUsMenu);

                        // The Activate item exists only for an unactivated product, so later
                        // removals may find no such key.
                        if (!ActivationManagerInstance.IsProductActivated())
                        {
                            ActivateMenu activateMenu = new ActivateMenu(s_dte, addIn);
                            activateMenu.AddCommand(m_addInResourcesSubMenu);
                            s_menus.Add(StringUtility.Format("{0}.{1}",
                                SSMS_COMMAND_TARGET_NAMESPACE, activateMenu.ShortName), activateMenu);
                        }

                        CheckForUpdatesMenu checkUpdateMenu = new CheckForUpdatesMenu(s_dte, addIn);
                        checkUpdateMenu.AddCommand(m_addInResourcesSubMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                        SSMS_COMMAND_TARGET_NAMESPACE, checkUpdateMenu.ShortName), checkUpdateMenu);

                        LocalizationShortcuts localizationShortcuts = new LocalizationShortcuts();
                        string toolbarName = localizationShortcuts.SetLocalization();

                        // These three are added with AddCommandOnly and are not registered in
                        // s_menus, so the separator pass finds no entry for them and sets
                        // BeginGroup false.
                        ProjectHistoryMenu projectHistoryMenu = new ProjectHistoryMenu(s_dte, addIn, toolbarName, m_cbHistory, m_txtHistoryShort);
                        projectHistoryMenu.AddCommandOnly(m_addInMenu);

                        ObjectStatusMenu objectStatusMenu = new ObjectStatusMenu(s_dte, addIn, toolbarName, m_cbObjectStatus, m_txtObjectStatusShort);
                        objectStatusMenu.AddCommandOnly(m_addInMenu);

                        StaticDataMenu staticDataMenu = new StaticDataMenu(s_dte, addIn, toolbarName, m_cbStaticData, m_txtStaticDataShort);
                        staticDataMenu.AddCommandOnly(m_addInMenu);

                        OptionsMenu optionsMenu = new OptionsMenu(s_dte, addIn);
                        optionsMenu.AddCommand(m_addInMenu);
                        s_menus.Add(StringUtility.Format("{0}.{1}",
                            SSMS_COMMAND_TARGET_NAMESPACE, optionsMenu.ShortName), optionsMenu);

                        
                        // Each control's BeginGroup comes from SeparatorMenu of the registered
                        // item whose ButtonText matches its caption case-insensitively; one level
                        // of nested popups is handled too.
                        foreach (CommandBarControl buttonControl in m_addInMenu.Controls)
                        {
                            buttonControl.BeginGroup = DoesCommandBeginGroup(buttonControl.Caption, s_menus);
                            if (buttonControl is CommandBarPopup)
                            {
                                foreach (CommandBarControl buttonInsideSubmenuControl in ((CommandBarPopup)buttonControl).Controls)
                                    buttonInsideSubmenuControl.BeginGroup = DoesCommandBeginGroup(buttonInsideSubmenuControl.Caption, s_menus);
                            }
                        }

                        if (m_addInResourcesSubMenu != null)
                        {
                            foreach (CommandBarControl buttonControl in m_addInResourcesSubMenu.Controls)
                            {
                                buttonControl.BeginGroup = DoesCommandBeginGroup(buttonControl.Caption, s_menus);
                                if (buttonControl is CommandBarPopup)
                                {
                                    foreach (CommandBarControl buttonInsideSubmenuControl in
                                        ((CommandBarPopup)buttonControl).Controls)
                                        buttonInsideSubmenuControl.BeginGroup = DoesCommandBeginGroup(buttonInsideSubmenuControl.Caption,
                                                s_menus);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::AddToMainMenu {0}", ex);
            }
        }

        /// <summary>
        /// Returns SeparatorMenu of the first entry whose ButtonText matches case-insensitively, or
        /// false when none matches.
        /// </summary>
        private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
        {
            bool check = false;
            foreach (KeyValuePair<string, AddInMenuItemBase> kvp in dict)
            {
                if (StringUtility.Compare(kvp.Value.ButtonText, commandCaption, true) == 0)
                {
                    check = kvp.Value.SeparatorMenu;
                    break;
                }
            }
            return check;
        }

        /// <summary>
        /// Skips items whose short name contains "SQL Test". Others go into the source-control
        /// popup, which must already exist, and are registered under their full command name; a
        /// repeated name throws.
        /// </summary>
        private void AddMenuItem(AddInMenuItemBase menuItem)
        {
            if (!menuItem.ShortName.Contains("SQL Test"))
            {
                menuItem.AddCommand(m_addInMenu);
                s_menus.Add(AddNamespaceToName(menuItem.ShortName), menuItem);
            }
        }

        /// <summary>
        /// Finds the toolbar by name or creates it at the top; the indexer throws when absent and
        /// that exception is swallowed. The Action Center item then goes through AddMenuItem into
        /// the source-control popup, so AddToMainMenu must have run first.
        /// </summary>
        private void AddToToolbar()
        {
            CommandBars cmdBars = (CommandBars)s_dte.CommandBars;
            try
            {
                m_addinToolbar = cmdBars[TOOLBAR_MENU_ID];
            }
            catch
            {
            }

            if (m_addinToolbar == null)
            {
                m_addinToolbar = cmdBars.Add(TOOLBAR_MENU_ID, MsoBarPosition.msoBarTop, Type.Missing, true);
            }

            LocalizationShortcuts localizationShortcuts = new LocalizationShortcuts();
            string toolbarName = localizationShortcuts.SetLocalization();
            AddMenuItem(new ActionCenterMenu(DteObject, GetAddInObject, toolbarName, m_cbActionCenter, m_txtActionCenterShort));
        }

        /// <summary>
        /// Delegates to Shortcuts.CheckCommands with the shared DTE.
        /// </summary>
        private string CheckShortcuts(string shortcut)
        {
            Shortcuts shortcuts = new Shortcuts();
            return shortcuts.CheckCommands(shortcut, s_dte);
        }

        /// <summary>
        /// For each of four commands, found by add-in ProgID plus suffix, an enabled non-empty
        /// shortcut replaces the bindings with one global binding, such as "Global::" followed by
        /// the stored key text; a rejected string is swallowed. Otherwise the bindings are cleared.
        /// Other exceptions are logged and rethrown.
        /// </summary>
        private void UpdateShortcuts()
        {
            try
            {
                LoadShortcuts();
                SsmsManager.UpdateShortcuts();

                Command cmd = s_dte.Commands.Item(m_addInInst.ProgID + ".ActionCenter");

                if (m_cbActionCenter && m_txtActionCenterShort.Length > 0)
                {
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtActionCenterShort };
                    }
                    catch
                    {
                    }
                }
                else
                    ClearShortcutsFromCmd(cmd);

                cmd = s_dte.Commands.Item(m_addInInst.ProgID + ".ProjectHistory");

                if (m_cbHistory && m_txtHistoryShort.Length > 0)
                {
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtHistoryShort };

                    }
                    catch
                    {
                    }
                }
                else
                    ClearShortcutsFromCmd(cmd);

                cmd = s_dte.Commands.Item(m_addInInst.ProgID + ".ObjectStatus");

                if (m_cbObjectStatus && m_txtObjectStatusShort.Length > 0)
                {
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtObjectStatusShort };

                    }
                    catch
                    {
                    }
                }
                else
                    ClearShortcutsFromCmd(cmd);

                cmd = s_dte.Commands.Item(m_addInInst.ProgID + ".StaticData");

                if (m_cbStaticData && m_txtStaticDataShort.Length > 0)
                {
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtStaticDataShort };

                    }
                    catch
                    {
                    }
                }
                else
                    ClearShortcutsFromCmd(cmd);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in UpdateShortcuts", ex);
                throw;
            }
        }

        /// <summary>
        /// Assigning the empty array removes every binding; the loop repeats that assignment once
        /// per existing binding, so a command with zero bindings is left as it is.
        /// </summary>
        private void ClearShortcutsFromCmd(Command cmd)
        {
            var objects = cmd.Bindings as IList;
            for (int i = 0; i < objects.Count; i++)
            {
                cmd.Bindings = new object[] { };
            }
        }

        /// <summary>
        /// Copies the four enable flags and shortcut strings from the public options; this must run
        /// before menus are built or bindings are updated.
        /// </summary>
        private void LoadShortcuts()
        {
            m_cbActionCenter = ApplicationOptions.Instance.Public.SourceControlPublic.EnabledActionCenterShort;
            m_cbHistory = ApplicationOptions.Instance.Public.SourceControlPublic.EnabledHistroyShort;
            m_cbObjectStatus = ApplicationOptions.Instance.Public.SourceControlPublic.EnabledObjectStatusShort;
            m_cbStaticData = ApplicationOptions.Instance.Public.SourceControlPublic.EnabledStaticDataShort;

            m_txtActionCenterShort = ApplicationOptions.Instance.Public.SourceControlPublic.ActionCenterShortcut;
            m_txtHistoryShort = ApplicationOptions.Instance.Public.SourceControlPublic.HistoryShortcut;
            m_txtObjectStatusShort = ApplicationOptions.Instance.Public.SourceControlPublic.ObjectStatusShortcut;
            m_txtStaticDataShort = ApplicationOptions.Instance.Public.SourceControlPublic.StaticDataShortcut;
        }
        #endregion

        #region Shortcuts loading and editing related code (Helpers)
        /// <summary>
        /// Applies the same binding rule as UpdateShortcuts, taking commands from the package's
        /// GetCommand. Nothing here catches exceptions, so the package must return a Command for
        /// each of the four names.
        /// </summary>
        private void UpdateShortcuts2016()
        {

            Command cmd = GetCommand("ActionCenter");

            if (m_cbActionCenter && m_txtActionCenterShort.Length > 0)
            {
                try
                {
                    cmd.Bindings = new object[] { "Global::" + m_txtActionCenterShort };
                }
                catch
                {
                }
            }
            else
                ClearShortcutsFromCmd(cmd);

            cmd = GetCommand("ProjectHistory");

            if (m_cbHistory && m_txtHistoryShort.Length > 0)
            {
                try
                {
                    cmd.Bindings = new object[] { "Global::" + m_txtHistoryShort };

                }
                catch
                {
                }
            }
            else
                ClearShortcutsFromCmd(cmd);

            cmd = GetCommand("ObjectStatus");

            if (m_cbObjectStatus && m_txtObjectStatusShort.Length > 0)
            {
                try
                {
                    cmd.Bindings = new object[] { "Global::" + m_txtObjectStatusShort };

                }
                catch
                {
                }
            }
            else
                ClearShortcutsFromCmd(cmd);

            cmd = GetCommand("StaticData");

            if (m_cbStaticData && m_txtStaticDataShort.Length > 0)
            {
                try
                {
                    cmd.Bindings = new object[] { "Global::" + m_txtStaticDataShort };

                }
                catch
                {
                }
            }
            else
                ClearShortcutsFromCmd(cmd);
        }

        /// <summary>
        /// Finds a public instance GetCommand method on the package and invokes it with the short
        /// name. The result is null when the method is absent or returns something other than a
        /// Command; overloads make GetMethod throw AmbiguousMatchException.
        /// </summary>
        private Command GetCommand(string cmdName)
        {
            Command cmd = null;
            MethodInfo method = m_vsPackage.GetType().GetMethod("GetCommand", BindingFlags.Public | BindingFlags.Instance);
            if (method != null)
            {
                cmd = method.Invoke(m_vsPackage, new object[] { cmdName }) as Command;
            }
            return cmd;
        }
        #endregion

        /// <summary>
        /// Zips the whole settings folder into a new temp folder and opens a mail compose window
        /// with the zip attached only if CheckMailClient passes; otherwise the zip stays in the
        /// temp folder and no message appears. Without a settings folder the user is told there are
        /// no logs.
        /// </summary>
        private void SendLogs()
        {
            string path;
            if (!Directory.Exists(LogHelper.GetSettingsFolder()))
            {
                MetroMessageSC.Info(ServiceCache.MainShellWindow, Properties.GuiStrings.NO_LOG_FILES);
                return;
            }
            // Draws new GUID folder names until one does not exist yet.
            do
            {
                path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            }
            while (Directory.Exists(path));

            Directory.CreateDirectory(path);
            string zipPath = Path.Combine(path, "SelsaRenSourceControlLog.zip");
            ZipFile.CreateFromDirectory(LogHelper.GetSettingsFolder(), zipPath);
            if (CheckMailClient())
            {
                Common.Win32.Mapi2.Mapi2 smtmp = new Common.Win32.Mapi2.Mapi2();
                smtmp.AddRecipientTo("bugs@vendor.example");
                smtmp.AddAttachment(zipPath);
                // Subject in the form "<product name> <version> Logs", formatted with the current
                // culture.
                string subject = string.Format(CultureInfo.CurrentCulture, "{0} {1} Logs", ((SelsaRen.Common.Misc.IProductInfo)m_scInfo).ProductName, ((SelsaRen.Common.Misc.IProductInfo)m_scInfo).FormatVersion);
                try
                {
                    smtmp.SendMailPopup(subject, string.Empty, ServiceCache.MainShellWindow);
                }
                catch (Exception ex)
                {
                    MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
                }
            }
        }

        private bool CheckMailClient()
        {
            // Reads the default value of the local machine's mail clients key, with "none" used
            // when that value is absent, and compares it case-insensitively with one client name.
            return string.Equals((Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "none")).ToString(), "Microsoft Outlook", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// After an Object Explorer disconnect, keeps the toolbar button enabled only while the
        /// current database is mapped and its server is still a top-level node; otherwise disables
        /// it.
        /// </summary>
        private void DisconnectOEAfterExecute(string guid, int id, object customIn, object customOut)
        {
            TreeView objExpBrowserControl = Utility.GetTreeView(GetObjectExplorerService());
            if (objExpBrowserControl == null)
            {
                return;
            }
            List<string> connNames = new List<string>();

            // If no database is selected, nothing more to do.
            if (SsmsManager.CurrentNodeInfo == null)
            {
                return;
            }

            // Disable Action Center only if no database is selected, if connection which is opened was never selected or
            // if current database is marked as not linked
            SsmsNodeContext context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

            foreach (TreeNode tempNode in objExpBrowserControl.Nodes)
            {
                // The server name is taken as the node path's text up to the first space, so a
                // server name containing a space would be cut short.
                string[] arr = tempNode.FullPath.Split(Convert.ToChar(" "));
                connNames.Add(arr[0]);
            }
            if (objExpBrowserControl.Nodes.Count != 0 && dmi != null && connNames.Contains(dmi.DatabaseInfo.ServerName))
            {
                return;
            }
            Utility.IsAcVisible(CommitPageWindow);
            ManageActionCenterToolbar(false);
        }

        #region SharedTableHelpers
        internal static string GetUsernameForSharedTableUserMappings()
        {
            return Environment.MachineName + "\\" + Environment.UserName;
        }
        #endregion

        #region Synch when object is changed since last editing

        /// <summary>
        /// Gives the spelling stored in the monitoring table's type column: multiword kinds are
        /// written with spaces, such as AppRole as "APPLICATION ROLE", and other kinds come from
        /// GetSqlObjType.
        /// </summary>
        private static void CheckSpecificSqlObjTypes(SqlObjClass type, out string origType)
        {
            switch (type)
            {
                case SqlObjClass.AppRole:
                    origType = "APPLICATION ROLE";
                    break;
                case SqlObjClass.User:
                    origType = "SQL USER";
                    break;
                case SqlObjClass.XmlSchemaCollection:
                    origType = "XML SCHEMA COLLECTION";
                    break;
                case SqlObjClass.PartitionScheme:
                    origType = "PARTITION SCHEME";
                    break;
                case SqlObjClass.PartitionFunction:
                    origType = "PARTITION FUNCTION";
                    break;
                case SqlObjClass.MessageType:
                    origType = "MESSAGE TYPE";
                    break;
                case SqlObjClass.FulltextCatalog:
                    origType = "FULLTEXT CATALOG";
                    break;
                case SqlObjClass.EventNotification:
                    origType = "EVENT NOTIFICATION";
                    break;
                case SqlObjClass.RemoteServiceBinding:
                    origType = "REMOTE SERVICE BINDING";
                    break;
                case SqlObjClass.SearchPropertyList:
                    origType = "SEARCH PROPERTY LIST";
                    break;
                case SqlObjClass.FulltextStopList:
                    origType = "FULLTEXT STOPLIST";
                    break;
                case SqlObjClass.ExternalDataSource:
                    origType = "EXTERNAL DATA SOURCE";
                    break;
                case SqlObjClass.ExternalFileFormat:
                    origType = "EXTERNAL FILE FORMAT";
                    break;
                default:
                    origType = type.GetSqlObjType();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Opens a dialog that moves the working-copy paths of all saved connections from the old
        /// location to the new one; a user cancel is swallowed.
        /// </summary>
        private void UpdateRepoWorkingCopy(object sender, RepoWorkingCopyEventArgs e)
        {
            MappedDatabases mapDb = new MappedDatabases();
            IFileSystem dbInfo = new FileSystem(e.NewValueRepoWorkingCopy, e.OldValueRepoWorkingCopy);
            UpdateRepoWorkingPaths ur = new UpdateRepoWorkingPaths(dbInfo, ApplicationOptions.Instance.ScConnections, mapDb);
            try
            {
                ur.Show(ServiceCache.MainShellWindow);
            }
            catch (CanceledByUserException)
            {
            }
        }

        /// <summary>
        /// The named public property must exist on the toolbar object stored by VSPackageInit, so
        /// that must have run first.
        /// </summary>
        private void SetAddinToolbarPropertyAndValue(string propertyName, bool visible)
        {
            PropertyInfo addinToolbarProperty = m_addinToolbarVsPackage.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            addinToolbarProperty.SetValue(m_addinToolbarVsPackage, visible);
        }

        /// <summary>
        /// Finds the Object Explorer node whose text equals the commit page object's "schema.name"
        /// and undoes check-out of its dependent objects. It requires the tree view's private
        /// nodeTable field to be a Hashtable and logs a warning otherwise.
        /// </summary>
        internal static void UpdateIconsForDependentObjs(DatabaseMappingInfo dmi, CommitPageObject cpo)
        {
            TreeView treeView;
            //Get all nodes from ObjectExplorer and find a node to update it with a new TreeIcon
            if (Utility.GetObjectExplorer(out treeView))
            {
                LogHelper.LogWarning("An error while trying to get ObjectExplorer");
                return;
            }

            FieldInfo fieldInfo = treeView.GetType().GetField("nodeTable", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo == null)
            {
                LogHelper.LogWarning("UpdateIconsForDependentObjs::!!!!Getting nodeTableFieldInfo failed!!!!");
                return;
            }

            if (!(fieldInfo.GetValue(treeView) is Hashtable)) //nodeTable is hashtable of TreeNodes
            {
                LogHelper.LogWarning("UpdateIconsForDependentObjs::!!!!Getting nodeTable failed!!!!");
                return;
            }

            var objName = string.Format("{0}.{1}", cpo.Schema, cpo.Name);

            // Searches the whole flattened tree; only the first matching node is used.
            var treeNodeList = treeView.FlattenTree().Where(n => n != null && n.Text == objName).ToList();

            if (!treeNodeList.Any())
            {
                return;
            }

            if (!string.Equals(objName, treeNodeList[0].Text)) return;

            var tempNodeContext = new SsmsNodeContext(treeNodeList[0].GetService<INodeInformation>());
            // A node without a database is logged with its server and skipped.
            if (tempNodeContext.Database == null)
            {
                LogHelper.LogWarning("UpdateIconsForDependentObjs::!!!!tempNodeContext.Database is null!!!! for : " + tempNodeContext.Server);
                return;
            }

            UpdateDependentObj(dmi, tempNodeContext);
        }

        /// <summary>
        /// Runs only when the node's database equals the mapping's connection database. For each
        /// named object of all used connections, it undoes check-out of each non-edited monitored
        /// object that is also a parent dependency of the node. Errors are logged and rethrown.
        /// </summary>
        private static void UpdateDependentObj(DatabaseMappingInfo dmi, SsmsNodeContext context)
        {
            try
            {
                if (!context.Database.Equals(dmi.ServerConnection.DatabaseName)) return;
                List<SourceControlTool.IObjectMappingInfo> dependentObjects = GetDependentObjects(context, dmi.CurrentSession);
                NamedObjectExt[] namedObjects = SourceControlExtHelper.MappingAllUsedConnectionsInfo.GetNamedObjects();
                if (namedObjects == null) return;

                var sqlConnBuilder = new SqlConnectionStringBuilder(dmi.CurrentSession.ConnectionString);
                // The undo statements run against the database for system objects, named without
                // square brackets.
                string originalDb = dmi.DatabaseForSystemObjectsWithoutSquareBrackets;
                sqlConnBuilder.InitialCatalog = originalDb;

                SqlDataContext sql = new SqlDataContext(sqlConnBuilder.ConnectionString);

                #region Check if server and database names are same

                foreach (var namedObject in namedObjects)
                {
                    // A connection is skipped only when both server and database differ; the same
                    // database name on another server is still processed.
                    if (!string.Equals(namedObject.NamedObject.Server, dmi.CurrentSession.ServerName))
                    {
                        if (!namedObject.NamedObject.Database.Equals(dmi.CurrentSession.DatabaseName))
                            continue;
                    }

                    // One placeholder entry sits at index 0 during the call and is removed
                    // afterwards; a null metadata result skips that connection.
                    var result = new List<MonitoredObjectWrapped>();
                    result.Add(new MonitoredObjectWrapped());

                    var tablesMetadata = Utility.CacheCore.GetListOfMonitoredObjects(namedObject, result);
                    result.RemoveAt(0);

                    if (tablesMetadata == null)
                    {
                        continue;
                    }

                    foreach (MonitoredObjectWrapped monitoredObjectWrapped in result)
                    {
                        // Objects currently set to edit keep their check-out.
                        if (monitoredObjectWrapped.IsEdited)
                        {
                            // Do not check out object that is set to edit
                            continue;
                        }

                        // Matches on NamedObject equality between the monitored object's mapping
                        // and the dependency list.
                        var omInfo = 
                            dependentObjects.Find(info => info.NamedObject.Equals(monitoredObjectWrapped.ObjectMappInfo.NamedObject));
                        if (omInfo == null)
                        {
                            continue;
                        }
                        SsmsHelper.UndoCheckOutQuery(string.Empty, omInfo, sql);
                        LogHelper.LogInformation(string.Format("Dependent obj uncheckout: {0}.{1}", monitoredObjectWrapped.ObjectMappInfo.NamedObject.Schema, monitoredObjectWrapped.ObjectMappInfo.NamedObject.Name));
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SsmsCT::UImgObj: ", ex);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// VSPackage UI integration
        /// </summary>
        /// <param name="dte">DTE</param>
        /// <param name="addinToolbar">SelsaRenToolbar</param>
        public void VSPackageInit(DTE2 dte, object addinToolbar, Func<Control, bool, Dictionary<object, Control>> showActionCenterWindow, object vsPackage)
        {
            // The callback and package objects are stored before OnConnection runs because the
            // reflection helpers read them. The connection is made in startup mode with no add-in
            // object and a null custom array.
            m_showActionCenter = showActionCenterWindow;
            m_addinToolbarVsPackage = addinToolbar;
            m_vsPackage = vsPackage;
            Array nullArray = null;
            OnConnection(dte, ext_ConnectMode.ext_cm_Startup, null, ref nullArray);
        }

        /// <summary>
        /// Localized title of the Action Center window.
        /// </summary>
        public string ActionCenterTitle => Properties.GuiStrings.ACTION_CENTER_TITLE;

        #region Methods for integration with actions in the toolbar
        /// <summary>
        /// Resolves the Object Explorer service lazily through the DTE's OLE service provider and
        /// caches both. A null lookup result is not kept, so the lookup is retried on the next
        /// call; s_dte must already be set.
        /// </summary>
        public static IObjectExplorerService GetObjectExplorerService()
        {
            if (s_objectExplorerService != null)
            {
                return s_objectExplorerService;
            }
            else
            {
                if (s_serviceProvider == null)
                {
                    s_serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(s_dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
                }

                s_objectExplorerService = s_serviceProvider.GetService(typeof(IObjectExplorerService)) as IObjectExplorerService;
                return s_objectExplorerService;
            }
        }
        #endregion
    }
}
