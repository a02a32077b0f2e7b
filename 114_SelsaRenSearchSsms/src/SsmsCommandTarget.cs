using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Misc;
using SelsaRen.Search.Ssms.MenuItems;
using SelsaRen.Search.Ssms.Properties;
using SelsaRen.Search.Ssms.SsmsLibrary;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;
using Extensibility;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using stdole;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Search.Ssms
{
    /// <summary>The object that implements the command</summary>
    public partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget
    {
        /// <summary>SsmsCommandTarget namespace</summary>
        public const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.Search.Ssms.SsmsCommandTarget";
        /// <summary>Add-in main menu name</summary>
        private const string MENU_NAME = "SelsaRen &Search";
        /// <summary>Add-in help sub-menu name</summary>
        private const string HELP_SUBMENU_NAME = "Help";
        /// <summary>Main menu name</summary>
        private const string MAIN_MENU_NAME = "SelsaRen";
        /// <summary>Add-in main menu ID</summary>
        internal const string MAIN_MENU_ID = "SelsaRen";
        /// <summary>Add-in menu ID</summary>
        internal const string MENU_ID = "SelsaRen Search";
        /// <summary>Add-in help sub-menu ID</summary>
        internal const string HELP_SUBMENU_ID = "Help";
        /// <summary>Document kind</summary>
        internal const string DOCUMENT_KIND = "Document";
        /// <summary>SQL language</summary>
        internal const string SQL_LANGUAGE = "SQL";
        /// <summary>Mutually exclusive mutex name</summary>
        private const string MUTEX_NAME = "SsmsRemoteControl";
        /// <summary>SQL Server object context string pattern (used to filter object explorer candidate nodes)</summary>
        private const string JOB_SERVER_CONTEXT_PATTERN = "Server[@Name='{0}']/JobServer";
        /// <summary>Connect form name</summary>
        private const string CONNECTION_DIALOG_FORM_NAME = "ConnectionDialog";
        /// <summary>IPC channel name</summary>
        private const string IPC_CHANNEL_NAME = "SQL Sentry SSMS";
       
        /// <summary>New command GUID</summary>
        private static readonly Guid newCommandGuid = new Guid("10A6A733-A0F7-408a-8759-1E1172359309");
        /// <summary>GUI command GUID</summary>
        private static readonly Guid propertiesCommandGuid = new Guid("F44A6FA5-53CF-4ee6-90D3-4360B26293F5");
        /// <summary>Evaluation form counter</summary>
        private static int s_countForEvaluationForm;
        /// <summary>Currently active command target</summary>
        private static SsmsCommandTarget s_activeSsmsCommandTarget;
        /// <summary>Dictionary containing all SSMS menu item</summary>
        private static readonly Dictionary<string, AddInMenuItemBase> s_menus =
            new Dictionary<string, AddInMenuItemBase>();
        /// <summary>SQL Server instance context string pattern</summary>
        private readonly string serverContextPattern = "Server[@Name='{0}']";
        /// <summary> A reference to a control whose marshalling context is to be used when 
        /// invoking a dependency property.  This is set and consumed by the portal app.</summary>
        private Control m_marshallingControl;
        /// <summary>DTE object</summary>
        private DTE2 m_dte;
        /// <summary>Add-in object</summary>
        private AddIn m_addInInstance;
        /// <summary>Add-in main menu</summary>
        private CommandBarPopup m_addInMainMenu;
        /// <summary>Add-in menu</summary>
        private CommandBarPopup m_addInMenu;
        /// <summary>Add-in Help menu</summary>
        private CommandBarPopup m_addInHelpSubMenu;
        /// <summary>Add-in object search tool window</summary>
        private Window m_myToolWindowObjectSearch;
        /// <summary>Add-in object user control</summary>
        private ObjectSearchWraper m_objectSearchUserControl;
        /// <summary>Add-in object explorer window event</summary>
        private WindowVisibilityEvents m_objectSearchVisibilityEvents;
        /// <summary>Mutex object</summary>
        private Mutex m_isReadyMutex;
        /// <summary>Single search shortcut</summary>
        private bool m_chkObject;
        /// <summary>Database text search shortcut</summary>
        private bool m_chkText;
        /// <summary>Smart rename shortcut</summary>
        private bool m_chkRename;
        /// <summary>Database visual dependency shortcut</summary>
        private bool m_chkVisual;
        /// <summary>Edit extended properties shortcut</summary>
        private bool m_chkExtended;
        /// <summary>Single search shortcut key</summary>
        private string m_txtObject = string.Empty;
        /// <summary>Database text search shortcut key</summary>
        private string m_txtText = string.Empty;
        /// <summary>Smart rename shortcut key</summary>
        private string m_txtRename = string.Empty;
        /// <summary>Database visual dependency shortcut key</summary>
        private string m_txtVisual = string.Empty;
        /// <summary>Edit extended properties shortcut key</summary>
        private string m_txtExtended = string.Empty;
        /// <summary>Timer delegate for automatic rename feature</summary>
        private TimerProc m_proc;

        /// <summary>SsmsCommandTarget class constructor</summary>       
        public SsmsCommandTarget()
        {
            // Each construction replaces the static instance that ActiveSsmsCommandTarget returns,
            // so static helpers such as GetIsServerConnected always work against the most recently
            // constructed target.
            s_activeSsmsCommandTarget = this;
        }

        /// <summary>SelsaRen Object Search Tool Widnow DTE2 object</summary>
        public DTE2 GetDteObject
        {
            get
            {
                // Stays null until OnConnection assigns it, either from the host's application
                // object or, when that is not a DTE2, from ServiceCache.
                return m_dte;
            }
        }

        /// <summary>The currently active object explorer control.  Refactoring depends on the context 
        /// of the current node selection in the active object explorer control so don't store 
        /// a reference to it.</summary>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            // Static helpers use this to reach the instance methods that walk the Object Explorer
            // tree stored in MarshallingControl.
            get { return s_activeSsmsCommandTarget; }
        }

        /// <summary>Active IPC channel name</summary>
        public string IpcChannelName
        {
            // Returns the fixed channel-name constant; the value is the same for every instance.
            get { return IPC_CHANNEL_NAME; }
        }

        /// <summary> A reference to a control whose marshalling context is to be used when 
        /// invoking a dependency property.  This is set and consumed by the portal app.</summary>
        public Control MarshallingControl
        {
            // OnStartupComplete stores the Object Explorer TreeView here. GetChildNodeByContext
            // and CountTreeNodes cast it back with "as TreeView", so a value of any other type
            // makes their lookups fail.
            get { return m_marshallingControl; }
            set { m_marshallingControl = value; }
        }

        #region static Methods
        /// <summary>Check existance of connection to SQL Server instance in Objecct Explorer control</summary>
        /// <param name="serverName">Name of SQL server instance</param>
        /// <param name="useCounting">Should count all nodes</param>
        /// <returns>True if SQL server instance in Objecct Explorer control exist; otherwise, false</returns>
        public static bool GetIsServerConnected(string serverName, bool useCounting)
        {
            try
            {
                // A null parent makes the lookup scan only the top-level tree nodes. It matches
                // the node whose context equals "Server[@Name='<serverName>']", ignoring case.
                bool found = ActiveSsmsCommandTarget.GetChildNodeByContext(null, serverName) != null;
                if (!found)
                {
                    if (useCounting)
                    {
                        // With counting on, the check also passes when no node matched serverName,
                        // as long as the tree holds at least one top-level node. CountTreeNodes
                        // returns 0 after its own errors, which leaves found false.
                        found = ActiveSsmsCommandTarget.CountTreeNodes(null) > 0;
                    }
                }

                return found;
            }
            catch (Exception ex)
            {
                // If OnStartupComplete has not yet stored a TreeView, the tree walk throws a null
                // reference. The error is reported to the user and the method falls through to
                // return false.
                Utils.DisplayExceptionReporter(ex);
            }

            return false;
        }
        #endregion static Methods

        #region IDTExtensibility2 Members

        /// <summary>Notification that the collection of Add-ins has changed</summary>
        /// <param name="custom">Custom parameters</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Notification that the host application is about to shut down</summary>
        /// <param name="custom">Custom parameters</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>The object is notified when it is loaded</summary>
        /// <param name="application">Root object for the host application</param>
        /// <param name="connectMode">Describes how the Add-in is being loaded</param>
        /// <param name="addInInst">Object representing this Add-in</param>
        /// <param name="custom">Custom parameters</param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                // OnConnection reports every error itself and never rethrows, so the host always
                // finishes loading the add-in even when part of the setup failed.
                LogHelper.LogInformation("SsmsCommandTarget OnConnection invoked.");

                // Product info is set up with this assembly's version before anything else. Exec
                // repeats the same call at the start of every command.
                ProductInfo.Instance.Initialize(SelsaRenProductId.Search, Assembly.GetExecutingAssembly().GetName().Version);

                // Cast the application object to be of type DTE2
                m_dte = application as DTE2;
                // A hard cast: if addInInst is not an AddIn, the InvalidCastException jumps to the
                // catch below and skips all remaining setup.
                m_addInInstance = (AddIn)addInInst;

                if (m_dte == null)
                {
                    // Fallback for hosts whose application object does not implement DTE2.
                    // Everything below relies on m_dte being non-null.
                    m_dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
                }
                // The refactor manager gets the DTE before any menu exists, so later menu commands
                // find it already initialized.
                RefactorManager.Instance.Initialize(m_dte);

                // AddToMainMenu logs and rethrows its errors. A menu failure therefore also skips
                // Object Explorer setup and automatic renaming and lands in the catch below.
                AddToMainMenu(addInInst);

                //Configure the object explorer handlers
                ObjectExplorerManager.Initialize();
                // Selection hooks and the context-menu click handler are attached only for startup
                // and after-startup loads. Other connect modes leave both unattached, so
                // SsmsManager.CurrentNodeInfo is not fed by these handlers.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup ||
                    connectMode == ext_ConnectMode.ext_cm_Startup)
                {
                    // The service is cast directly. SetObjectExplorerEventProvider returns without
                    // doing anything when it gets null.
                    IObjectExplorerService objectExplorer = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));
                    SetObjectExplorerEventProvider(objectExplorer);

                    // Context-menu clicks raised by SsmsManager reach SsmsManager_MenuItemClicked,
                    // which dispatches them by menu caption.
                    SsmsManager.OnMenuItemClicked += SsmsManager_MenuItemClicked;
                }

                // Deal with auto-naming
                if (ApplicationOptions.Instance.Public.SearchOptionsPublic.AutomaticRenameEnabled)
                    EnableAutomaticRenaming();
            }
            catch (Exception ex)
            {
                // If showing the exception reporter fails too, both the reporter's error and the
                // original exception are written to the log instead.
                try
                {
                    Utils.DisplayExceptionReporter(ex);
                }
                catch (Exception ex1)
                {
                    LogHelper.LogException("OnConnection: Error displaying exception reporter", ex1);
                    LogHelper.LogException("OnConnection: Original exception was", ex);
                }
            }
        }
        #endregion 

        #region IDTCommandTarget Members

        /// <summary>Close connection  window form</summary>
        public void CloseConnectToDialog()
        {
            try
            {
                // The open forms are copied first, because closing a form changes
                // Application.OpenForms; closing while enumerating that collection directly would
                // make the foreach throw.
                List<Form> openForms = new List<Form>();
                foreach (Form form in Application.OpenForms)
                {
                    openForms.Add(form);
                }

                foreach (Form form in openForms)
                {
                    // Forms are matched by their Name property, not their caption, and every open
                    // form with that name is closed.
                    if (form.Name == CONNECTION_DIALOG_FORM_NAME)
                    {
                        form.Close();
                        // Pumps pending messages so each close is processed before the next form
                        // is examined.
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>Provide to Portal app the programmatic equivalent of selecting New Connection ...
        /// from Connect menu</summary>
        /// <param name="serverName">SQL Server instance name</param>
        /// <param name="integratedAuth">Integrated Security</param>
        /// <param name="logOn">SQL Server logon</param>
        /// <param name="password">SQL Server password</param>
        public void ConnectToServer(string serverName, bool integratedAuth, string logOn, string password)
        {
            try
            {
                // A null service would fail at the ConnectToServer call below; the catch turns
                // that into the exception reporter.
                IObjectExplorerService oes =
                    (IObjectExplorerService)
                    ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                UIConnectionInfo uici;
                UIConnectionInfo ui = new UIConnectionInfo();
                ui.ServerName = serverName;
                ui.ServerType = new Guid("046A99A9-7A53-4c11-867F-CCABACEC1025");

                // uici and ui refer to the same object, so the authentication settings below go
                // onto the instance that already carries the server name and type.
                uici = ui;

                if (!integratedAuth)
                {
                    // SQL Server authentication
                    uici.AuthenticationType = 1;
                    uici.UserName = logOn;
                    uici.Password = password;
                    // The password is used for this connection only and is not persisted by the
                    // connection info.
                    uici.PersistPassword = false;
                }
                else
                {
                    // Windows authentication
                    uici.AuthenticationType = 0;
                }

                // Any exception from the Object Explorer connect call is caught below and shown
                // through the exception reporter rather than returned.
                oes.ConnectToServer(uici);
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>DTE QueryStatus method</summary>
        /// <param name="cmdName">Context menu command name</param>
        /// <param name="neededText">Needed info in support message for command status bar (enable/disable)</param>
        /// <param name="StatusOption">Current command status (enabled or disabled)</param>
        /// <param name="commandText">Havn't used</param>
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus StatusOption, ref object commandText)
        {
            // Every command reports as supported and enabled, whatever cmdName is and whatever is
            // selected. Whether an action can actually run is decided inside Exec, which shows a
            // message when no usable node is selected.
            StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
        }

        /// <summary>IDTCommandTarget Exec method - executed on context menu item click</summary>
        /// <param name="cmdName">Context menu command name</param>
        /// <param name="executeOption">Command behavior</param>
        /// <param name="variantIn">Passed argument list</param>
        /// <param name="variantOut">Returned value (havn't used)</param>
        /// <param name="handled">Command behavior</param>
        public void Exec(string cmdName, vsCommandExecOption executeOption, ref object variantIn,
            ref object variantOut, ref bool handled)
        {
            try
            {
                // Repeats the product initialization from OnConnection, so product info is set
                // even if OnConnection failed before reaching it.
                ProductInfo.Instance.Initialize(SelsaRenProductId.Search, Assembly.GetExecutingAssembly().GetName().Version);

                LogHelper.LogInformation(StringUtility.Format("Executing command {0}", cmdName));

                // handled starts false and is set true only by branches that complete their
                // action. The finally block logs the outcome even after the early returns below.
                handled = false;
                // Only the About command is matched exactly; every other branch matches cmdName by
                // prefix. The first branch whose prefix fits wins, so the order of these branches
                // matters when two prefixes share a start.
                if (cmdName == SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.AboutMenu.COMMAND_NAME)
                {
                    RefactorManager.Instance.ShowAboutDialog(ServiceCache.MainShellWindow);
                    handled = true;
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + ".SupportForum"))
                {
                    AddinWrapper.SupportCenter();
                    handled = true;
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + ".Activate"))
                {
                    // Already activated products skip the dialog entirely, and handled stays false
                    // for them.
                    if (ActivationManager.Instance().State != ActivationState.Activated)
                    {
                        if (ActivationUI.ShowActivation(ServiceCache.MainShellWindow, ActivationManager.Instance()))
                        {
                            LogHelper.LogInformation("Product activated");
                            try
                            {
                                // s_menus is keyed by the full command name, the same string as
                                // cmdName. A missing key throws KeyNotFoundException, which is
                                // only logged, leaving the activation itself in effect.
                                s_menus[cmdName].DeleteCommand();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException("Error removing activation menu", ex);
                            }
                        }
                        handled = true;
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + ".CheckForUpdates"))
                {
                    AddinWrapper.CheckForUpdates(ServiceCache.MainShellWindow, false);
                    handled = true;
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + ".Help"))
                {
                    AddinWrapper.Help();
                    handled = true;
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.SmartRenameMenu.COMMAND_NAME))
                {
                    // With no node selected, the user sees a message and the method returns with
                    // handled still false.
                    if (SsmsManager.CurrentNodeInfo == null)
                    {
                        Messages.ShowMessage(GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME, string.Empty);
                        return;
                    }

                    NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                    // If the parser cannot extract basic node data, no action runs. Only the
                    // connection state is checked, and a message is shown if the server is not
                    // connected.
                    if (nodeParser.ExtractBasicNodeData())
                    {
                        // Passing true means a tree with any top-level node counts as connected,
                        // even if no node matched this server name.
                        if (!GetIsServerConnected(nodeParser.Server, true))
                        {
                            Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                            return;
                        }

                        // shortType comes from the node type. InvokeSmartRename may change it to
                        // Column or Parameter after looking at the context string.
                        string shortType = NodeInformationParser.GetShortTypeFromNodeType(nodeParser.NodeType);

                        string contextString = string.Empty;
                        if (SsmsManager.CurrentNodeInfo != null)
                        {
                            // CurrentNodeInfo was already checked above, so the context is taken
                            // from it; the empty default applies only if the selection changed in
                            // between.
                            contextString = SsmsManager.CurrentNodeInfo.Context;
                        }
                        // InvokeSmartRename parses the context string again and repeats the trial
                        // and connection checks before renaming.
                        InvokeSmartRename(contextString, shortType);
                        handled = true;
                    }
                    else if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.ExtendedPropertyEditorMenu.COMMAND_NAME))
                {
                    if (SsmsManager.CurrentNodeInfo == null)
                    {
                        Messages.ShowMessage(GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES, string.Empty);
                        return;
                    }

                    // Same pattern as smart rename: parse the selected node, require a connected
                    // server, then pass the node's full context string to the action.
                    NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                    if (nodeParser.ExtractBasicNodeData())
                    {
                        if (!GetIsServerConnected(nodeParser.Server, true))
                        {
                            Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                            return;
                        }

                        string shortType = NodeInformationParser.GetShortTypeFromNodeType(nodeParser.NodeType);

                        string contextString = string.Empty;
                        if (SsmsManager.CurrentNodeInfo != null)
                        {
                            contextString = SsmsManager.CurrentNodeInfo.Context;
                        }
                        // InvokeEditExtendedProperties parses contextString itself but reads the
                        // object name from SsmsManager.CurrentNodeInfo, so both must describe the
                        // same selection.
                        InvokeEditExtendedProperties(contextString);
                        handled = true;
                    }
                    else if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.DatabaseObjectSearchMenu.COMMAND_NAME))
                {
                    if (SsmsManager.CurrentNodeInfo == null)
                    {
                        Messages.ShowMessage(GuiStrings.GUI_CANNOT_PERFORM_OBJECT_DATABASE_SEARCH, string.Empty);
                        return;
                    }

                    // Object search follows the same checks but passes no arguments; the invoked
                    // method is expected to read the current selection itself.
                    NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                    if (nodeParser.ExtractBasicNodeData())
                    {
                        if (!GetIsServerConnected(nodeParser.Server, true))
                        {
                            Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                            return;
                        }

                        // Reached only when a node is selected, its basic data was parsed and its
                        // server is present in Object Explorer.
                        InvokeDatabaseObjectSearch();
                        handled = true;
                    }
                    else if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.DatabaseTextSearchMenu.COMMAND_NAME))
                {
                    if (SsmsManager.CurrentNodeInfo == null)
                    {
                        Messages.ShowMessage(GuiStrings.GUI_CANNOT_PERFORM_TEXT_DATABASE_SEARCH, string.Empty);
                        return;
                    }

                    // Text search repeats these checks inside InvokeDatabaseTextSearch, which also
                    // opens and closes a test SqlConnection before showing its tool window.
                    NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                    if (nodeParser.ExtractBasicNodeData())
                    {
                        if (!GetIsServerConnected(nodeParser.Server, true))
                        {
                            Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                            return;
                        }

                        // InvokeDatabaseTextSearch reads SsmsManager.CurrentNodeInfo again rather
                        // than taking the parser built here.
                        InvokeDatabaseTextSearch();
                        handled = true;
                    }
                    else if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.ViewDependenciesMenu.COMMAND_NAME))
                {
                    if (SsmsManager.CurrentNodeInfo == null)
                    {
                        Messages.ShowMessage(GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER, string.Empty);
                        return;
                    }

                    // The dependency viewer builds its own parser from
                    // SsmsManager.CurrentNodeInfo, so this parse only gates the call and the
                    // connection message.
                    NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                    if (nodeParser.ExtractBasicNodeData())
                    {
                        if (!GetIsServerConnected(nodeParser.Server, true))
                        {
                            Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                            return;
                        }

                        // InvokeVisualDependencyViewer catches its own exceptions, so failures
                        // inside it do not reach the catch of Exec.
                        InvokeVisualDependencyViewer();
                        handled = true;
                    }
                    else if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
                else if (StringUtility.StartsWith(cmdName, SSMS_COMMAND_TARGET_NAMESPACE + "." + MenuItems.OptionsMenu.COMMAND_NAME))
                {
                    // The options form calls CheckShortcuts through SCCallback while it is open.
                    // That lets the refactor manager report which key a shortcut name is assigned
                    // to.
                    var form = new SearchOptionsForm();
                    form.SCCallback = CheckShortcuts;
                    // Only an OK result reloads shortcut bindings and restarts or stops the
                    // auto-rename timer. handled is not set true in this branch.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        UpdateShortcuts();
                        UpdateAutomaticRenaming();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a branch is routed through the message filters in
                // HandleExceptionForRefactors, and the command then counts as handled.
                HandleExceptionForRefactors(ex);
                handled = true;
            }
            finally
            {
                // Logs once per call, including after the early returns above, with the final
                // value of handled.
                LogHelper.LogInformation(StringUtility.Format("Command {0} {1}", cmdName, handled ? "handled" : "not handled"));
            }
        }
        #endregion

        #region Public Methods

        /// <summary>DTE OnStartupComplete method</summary>
        /// <param name="custom">Custom parameters (havn't been used)</param>
        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                // Must run before any command that checks the connection, because it stores the
                // Object Explorer tree that GetChildNodeByContext and CountTreeNodes walk.
                LogHelper.LogInformation("SsmsCommandTarget OnStartupComplete invoked.");

                IObjectExplorerService objectExplorerService = (IObjectExplorerService)
                                                        ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                // The tree is read from a private field of the service object, looked up first as
                // "tree" and then as "objectExplorerTree". If neither exists, fieldInfo stays null
                // and the next line throws into the catch, leaving MarshallingControl unset.
                FieldInfo fieldInfo = objectExplorerService.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fieldInfo == null)
                {
                    fieldInfo = objectExplorerService.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
                }
                // "as TreeView" yields null if the field holds another control type; connection
                // checks then fail because they cast MarshallingControl the same way.
                TreeView objTree = fieldInfo.GetValue(objectExplorerService) as TreeView;

                m_marshallingControl = objTree;

                bool createdNew;
                // Asks for initial ownership of the named mutex and keeps it in a field. If a
                // mutex with that name already exists, it is opened without ownership; createdNew
                // is not examined.
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out createdNew);
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>Smallest number of a given numbers</summary>
        /// <param name="i1">Number of comparison</param>
        /// <param name="i2">Number of comparison</param>
        /// <param name="i3">Number of comparison</param>
        /// <param name="i4">Number of comparison</param>
        /// <param name="i5">Number of comparison</param>
        /// <param name="i6">Number of comparison</param>
        /// <param name="i7">Number of comparison</param>
        /// <param name="i8">Number of comparison</param>
        /// <returns>Smallest number</returns>
        public int Min(int i1, int i2, int i3, int i4, int i5, int i6, int i7, int i8)
        {
            // Takes the minimum pairwise. For example, Min(40, 7, MaxValue, 12, MaxValue,
            // MaxValue, MaxValue, MaxValue) returns 7. CreateTitle passes int.MaxValue for
            // keywords it did not find, so the result is MaxValue only when none was found.
            return Math.Min(Math.Min(Math.Min(i1, i2), Math.Min(i3, i4)),
                            Math.Min(Math.Min(i5, i6), Math.Min(i7, i8)));
        }
        #endregion Public Methods

        #region Helper Methods
        /// <summary>Get tools bar name</summary>
        /// <param name="name">Name of tools bar</param>
        /// <returns>Tools bar name</returns>
        private static string GetToolBarName(string name)
        {
            // Falls back to the name argument when the culture or resource lookup throws one of
            // the exception types caught below.
            try
            {
                //Get the list of tool bar names from the CommandBar.resx embedded resource file
                var manager = new ResourceManager(
                    "iucon.ssms.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());

                //Get the names of each tool bar for the different languages
                var culture = new System.Globalization.CultureInfo(ServiceCache.ExtensibilityModel.LocaleID);

                string resourceName;

                // Chinese cultures use the parent culture's full name as the key prefix, so
                // different Chinese variants get different keys. Every other culture uses its
                // two-letter code, so German gives "deTools".
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    var parentCulture = culture.Parent;
                    resourceName = parentCulture.Name + "Tools";
                }
                else
                {
                    resourceName = culture.TwoLetterISOLanguageName + "Tools";
                }

                // ResourceManager.GetString returns null when the key is missing, and that null is
                // returned as is; only thrown exceptions lead back to name.
                return manager.GetString(resourceName);
            }
            catch (ArgumentException)
            {
                // Covers a LocaleID that CultureInfo does not accept, since the culture-not-found
                // and out-of-range exceptions both derive from ArgumentException.
                return name;
            }
            catch (OutOfMemoryException)
            {
                return name;
            }
            catch (InvalidOperationException)
            {
                return name;
            }
            catch (MissingManifestResourceException)
            {
                // Raised when the named resource is not embedded in this assembly.
                return name;
            }
        }

        /// <summary>Register our object explorer handler</summary>
        /// <param name="objectExplorer">Object Exlorer instance</param>
        public static void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
        {
            // No service means no selection handler is attached, so SsmsManager.CurrentNodeInfo is
            // not fed by these events.
            if (objectExplorer == null)
                return;

            LogHelper.LogInformation("Initializing Object Explorer event handlers.");

            // Which path runs depends on whether this interface type exists in the
            // SqlWorkbench.Interfaces assembly. If Assembly.Load cannot find that assembly, its
            // exception reaches the caller.
            Type objectExplorerEventProvider = Assembly.Load("SqlWorkbench.Interfaces").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
            if (objectExplorerEventProvider != null)
            {
                // SSMS 2005,2008 pre R2 found
                InitializeObjectExplorerEventProviderPreR2(objectExplorer, objectExplorerEventProvider);
            }
            else
            {
                // SSMS 2008 R2 or newer
                InitializeObjectExplorerEventProviderR2(objectExplorer);
            }
        }

        /// <summary>Register our object explorer handler for versions older than 2008R2</summary>
        /// <param name="objectExplorer">Object Exlorer instance</param>
        /// <param name="type">Message type</param>
        private static void InitializeObjectExplorerEventProviderPreR2(IObjectExplorerService objectExplorer, Type type)
        {
            try
            {
                LogHelper.LogInformation("SSMS prior to 2008 R2 found.");
                // SsmsManager.NodeSelected must be public and static. Otherwise GetMethod returns
                // null and CreateDelegate throws, which is logged and rethrown below.
                MethodInfo methodAdd = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Public | BindingFlags.Static);

                EventInfo addListener = type.GetEvent("SelectionChanged", BindingFlags.Instance | BindingFlags.Public);
                // The static method is bound directly to the event's own handler type, so its
                // signature must be compatible with that type or CreateDelegate throws.
                Delegate dEmpty = Delegate.CreateDelegate(addListener.EventHandlerType, methodAdd);
                // The handler goes onto the service object itself, whose runtime type must expose
                // a public SelectionChanged event.
                addListener.AddEventHandler(objectExplorer, dEmpty);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsCommandTarget) Error initializing object explorer event provider, Pre-2008 R2", ex);
                // Rethrown after logging, so OnConnection's catch shows the reporter and the
                // remaining setup, including automatic renaming, is skipped.
                throw;
            }
        }

        /// <summary>Register our object explorer handler for SSMS 2008 R2 and newer</summary>
        /// <param name="objectExplorer">Object Exlorer instance</param>
        private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
        {
            try
            {
                LogHelper.LogInformation("SSMS 2008 R2 or newer found.");
                // The concrete service type is loaded from the explorer assembly so its public
                // Container property can be read. The objectExplorer argument must be an instance
                // of that type for GetValue to work.
                Type objectExplorerServiceType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer").GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");

                MethodInfo methodAdd = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Public | BindingFlags.Static);

                int count;
                INodeInformation[] nodes;
                // Attach to the event provider
                objectExplorer.GetSelectedNodes(out count, out nodes);

                // Path to the event source: the service's Container, then its Components, then the
                // component whose type name contains "ContextService", then its
                // ObjectExplorerContext, then that object's CurrentContextChanged event.
                PropertyInfo containerProperty = objectExplorerServiceType.GetProperty("Container", BindingFlags.Public | BindingFlags.Instance);
                object container = containerProperty.GetValue(objectExplorer, null);

                PropertyInfo propertyInfoComponents = container.GetType().GetProperty("Components", BindingFlags.Public | BindingFlags.Instance);

                var components = propertyInfoComponents.GetValue(container, null) as System.ComponentModel.ComponentCollection;
                object componentFromService = null;

                // Matches on a substring of the full type name, and the first matching component
                // wins.
                foreach (Component item in components)
                {
                    if (item.GetType().FullName.Contains("ContextService"))
                    {
                        componentFromService = item;
                        break;
                    }
                }

                if (componentFromService == null)
                {
                    // Without that component no handler can be attached. The exception is logged
                    // and rethrown by the catch below.
                    throw new Exception("Can't find ObjectExplorer ContextService.");
                }

                PropertyInfo contextProp = componentFromService.GetType().GetProperty("ObjectExplorerContext", BindingFlags.Public | BindingFlags.Instance);
                object serviceContext = contextProp.GetValue(componentFromService, null);

                EventInfo addListener = serviceContext.GetType().GetEvent("CurrentContextChanged", BindingFlags.Public | BindingFlags.Instance);
                // Binds the same static NodeSelected method used by the older path, so both paths
                // update the current node the same way.
                Delegate dEmpty = Delegate.CreateDelegate(addListener.EventHandlerType, methodAdd);
                addListener.AddEventHandler(serviceContext, dEmpty);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsCommandTarget) Error initializing object explorer event provider, 2008 R2", ex);
                throw;
            }
        }

        /// <summary>Start edit extended properties funcionality</summary>
        /// <param name="contextString">Selected object explorer node context string</param>
        private static void InvokeEditExtendedProperties(string contextString)
        {
            // The trial check comes first, so a declined notice stops the action before any
            // parsing or database access.
            if (!ShowEvaluationFormWrapper())
                return;

            NodeInformationParser nodeParser = new NodeInformationParser(contextString);
            if (nodeParser.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(nodeParser.Server, true))
                {
                    Messages.ShowWarning(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                // Extended properties are edited per database, so server-level nodes with no
                // database part are refused with a warning.
                if (string.IsNullOrEmpty(nodeParser.Database))
                {
                    Messages.ShowWarning(GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES, string.Empty);
                    return;
                }

                var node = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
                // A Database node itself is allowed without an object name; any other node type
                // must yield a name from the current selection.
                if (StringUtility.Compare(nodeParser.NodeType, "Database") != 0 && string.IsNullOrEmpty(node.Name))
                {
                    Messages.ShowWarning(GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES, string.Empty);
                    return;
                }
                // Integrated security is used exactly when the parsed Username is null; an empty
                // username still selects SQL authentication.
                SelsaRen.Common.Db.CurrentSession m_session = new SelsaRen.Common.Db.CurrentSession(nodeParser.Server, nodeParser.Database,
                                                                  nodeParser.Username == null, nodeParser.Username, nodeParser.Password);
                try
                {
                    SelsaRen.Common.Db.Database db = new SelsaRen.Common.Db.Database(m_session);

                    // A new, unshown Form is passed as the editor's first argument.
                    // "MS_Description" is passed as the property name, and the dialog is shown
                    // modally over the main shell window.
                    var extendedDialog = new ExtendedPropertiesEditorForm(new Form(), db.DatabaseInfo, "MS_Description");
                    extendedDialog.ShowDialog(ServiceCache.MainShellWindow);
                }
                catch (Exception ex)
                {
                    // Errors from building the Database object or running the dialog go through
                    // the same message filters that Exec uses.
                    HandleExceptionForRefactors(ex);
                }
            }
        }

        /// <summary>Improove exception reporting for some of the known exceptions </summary>
        /// <param name="ex">Exception object</param>
        private static void HandleExceptionForRefactors(Exception ex)
        {
            // Disabled-server and permission messages are shown with ShowException first. The
            // checks below still run afterwards, so for these messages the final else also shows
            // the exception reporter.
            if (AddinWrapper.IsServerDisabled(ex.Message) || AddinWrapper.IsInsufficientPermission(ex.Message))
            {
                Messages.ShowException(ex, "");
            }
            // For the message "a:b:c:[Col1]: column name is missing or empty", splitting on ':'
            // gives five parts. Part 3 is "[Col1]"; cutting at ']' gives "[Col1", and removing '['
            // leaves "Col1", which is shown as a warning. Messages with fewer than four parts go
            // to the reporter.
            if (ex.Message.Contains("column name is missing or empty") && ex.Message.Split(':').Length > 3)
            {
                string error = ex.Message;
                string[] temp = error.Split(":".ToCharArray());
                string temp2 = temp[3];
                string[] temp3 = temp2.Split("]".ToCharArray());
                string str = temp3[0].Replace("[", "");
                Messages.ShowWarning(str);
            }
            else if (ex.Message.ToLower().Contains("cannot recognize token") && ex.Message.Split(':').Length > 3)
            {
                string error = ex.Message;
                string[] temp = error.Split(":".ToCharArray());
                string temp2 = temp[3];
                string[] temp3 = temp2.Split("]".ToCharArray());
                string str = temp3[0].Replace("[", "");
                Messages.ShowWarning(str + ".");
            }
            else
            {
                // Every other message, including those already shown above, goes to the generic
                // exception reporter.
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>Create SelsaRen.Common.Db.CurrentSession from NodeInformationParser</summary>
        /// <param name="nodeParser">NodeInformationParser object</param>
        /// <returns>Current session object</returns>
        private static SelsaRen.Common.Db.CurrentSession ConvertFromNodeParser(NodeInformationParser nodeParser)
        {
            // Integrated security is chosen only when Username is null; the same rule is repeated
            // inline in InvokeEditExtendedProperties and InvokeSmartRename.
            SelsaRen.Common.Db.CurrentSession m_session = new SelsaRen.Common.Db.CurrentSession(nodeParser.Server, nodeParser.Database,
                                                                  nodeParser.Username == null, nodeParser.Username, nodeParser.Password);

            return m_session;
        }

        /// <summary>Start visual dependency viewer funcionality</summary>
        private static void InvokeVisualDependencyViewer()
        {
            LogHelper.LogInformation("SSMS:InvokeVisualDependencyViewer is called.");
            try
            {
                // The trial check sits inside the try, so failures while showing the notice are
                // handled by HandleExceptionForRefactors.
                if (!ShowEvaluationFormWrapper())
                    return;

                NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);

                if (nodeParser.ExtractBasicNodeData())
                {
                    if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowWarning(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                        return;
                    }
                    // Dependencies are looked up per database, so nodes with no database part get
                    // a warning and nothing is opened.
                    if (string.IsNullOrEmpty(nodeParser.Database))
                    {
                        Messages.ShowWarning(GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER, string.Empty);
                        return;
                    }

                    var node = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
                    if (StringUtility.Compare(nodeParser.NodeType, "Database") != 0 && string.IsNullOrEmpty(node.Name))
                    {
                        Messages.ShowWarning(GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER, string.Empty);
                        return;
                    }

                    // The session uses the credentials parsed from the node: integrated security
                    // when the node carries no username.
                    SelsaRen.Common.Db.CurrentSession m_session = ConvertFromNodeParser(nodeParser);

                    string[] objTypes = null;
                    string schemaName = nodeParser.Schema;

                    // For these node types the schema part of the object name becomes "*". A role
                    // "R" in database "Db" on server "S1" is therefore passed as "S1.Db.*.R". The
                    // case labels match exactly, including letter case.
                    switch (nodeParser.NodeType)
                    {
                        case "Role":
                        case "Assembly":
                        case "PartitionFunction":
                        case "PartitionScheme":
                        case "FullTextCatalog":
                        case "FullTextStopList":
                        case "Schema":
                        case "DdlTrigger":
                        case "MessageType":
                        case "Contract":
                        case "ServiceContract":
                        case "Service":
                        case "BrokerService":
                        case "Route":
                        case "ServiceRoute":
                        case "RemoteServiceBinding":
                        case "EventNotification":
                        case "Certificate":
                        case "AsymmetricKey":
                        case "SymmetricKey":
                        case "User":
                            schemaName = "*";
                            break;
                    }

                    // For the Database node itself, compared ignoring case, objTypes stays null
                    // and the viewer receives no object name.
                    if (StringUtility.Compare(nodeParser.NodeType, "database", true) != 0)
                    {
                        // An empty schema defaults to dbo: server "S1", database "Db" and table
                        // "T" give "S1.Db.dbo.T". Otherwise the schema is used as parsed, for
                        // example "S1.Db.sales.T".
                        if (String.IsNullOrEmpty(schemaName))
                        {
                            objTypes = new string[]
                                           {
                                               StringUtility.Format("{0}.{1}.dbo.{2}", nodeParser.Server, nodeParser.Database,
                                                                node.Name)
                                           };
                        }
                        else
                        {
                            objTypes = new string[]
                                           {
                                               StringUtility.Format("{0}.{1}.{2}.{3}", nodeParser.Server, nodeParser.Database,
                                                                schemaName, node.Name)
                                           };
                        }
                    }


                    // Receives the session and either a single four-part object name or null.
                    RefactorManager.Instance.InvokeVisualDependencies(m_session, objTypes);
                }
                else
                {
                    // Reached when basic node data could not be parsed; only the connection state
                    // is reported, and no viewer opens.
                    if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleExceptionForRefactors(ex);
            }
        }

        // When the evalution form is shown, it will show up every 25th call
        /// <summary>Start evalution form</summary>
        /// <returns>True if successful; otherwise, false</returns>
        private static bool ShowEvaluationFormWrapper()
        {
            // The trial notice is shown every time when the product is not runnable. It is shown
            // every 25th call when the product runs unactivated, and never when it is activated.
            bool doShow = false;
            if (!ActivationManager.Instance().IsRunnable)
            {
                doShow = true;
            }
            else if (ActivationManager.Instance().State != ActivationState.Activated)
            {
                // The counter is read before it is increased, so the notice shows on calls 1, 26,
                // 51 and so on. For example, counter 0 shows it and becomes 1, and counters 1 to
                // 24 skip it. The counter is static and shared by every action.
                doShow = s_countForEvaluationForm % 25 == 0;
                s_countForEvaluationForm++;
            }

            if (doShow)
            {
                // A true result lets the action go on, even if the user continued the trial
                // without activating.
                if (ActivationUI.ShowTrialNotice(ServiceCache.MainShellWindow, ActivationManager.Instance()))
                {
                    LogHelper.LogInformation("Product activated");
                    try
                    {
                        if (ActivationManager.Instance().State == ActivationState.Activated)
                        {
                            // The Activate menu entry is removed only when activation actually
                            // happened. A failed removal is only logged and does not stop the
                            // action.
                            s_menus[SSMS_COMMAND_TARGET_NAMESPACE + ".Activate"].DeleteCommand();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error removing activation menu", ex);
                    }

                    return true;
                }
                // A false result makes every caller return without running its action.
                return false;
            }

            return true;
        }

        /// <summary>Populate object explorer context menu; Method uses reflection to call non-public method on object explorer node</summary>
        /// <param name="objectExplorerTreeNode">Object explorer node</param>
        private static void PopulateObjectExplorerTreeNodeMenu(
            System.Windows.Forms.TreeNode objectExplorerTreeNode)
        {
            // GetService is looked up as a public instance method on the node's runtime type. The
            // invariant culture is passed only for the reflection binder's argument conversion.
            Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IMenuHandler menu =
                                (Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IMenuHandler)objectExplorerTreeNode.GetType().
                                InvokeMember("GetService", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, objectExplorerTreeNode, new object[] { typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IMenuHandler) }, System.Globalization.CultureInfo.InvariantCulture);

            // SetupMenuParent is non-public. Nodes whose type lacks it make InvokeMember throw
            // MissingMethodException to the caller.
            objectExplorerTreeNode.GetType().InvokeMember("SetupMenuParent", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, objectExplorerTreeNode, new object[] { menu }, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Return child node of parent node by it's text</summary>
        /// <param name="parentNode">Node for searching process</param>
        /// <param name="nodeText">Child node text</param>
        /// <returns>Child node object; otherwise, null</returns>
        private static TreeNode GetChildNodeByText(TreeNode parentNode, string nodeText)
        {
            TreeNode result = null;

            // Compares every child ignoring case and keeps the last match, so with duplicate texts
            // the later node is returned.
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (StringUtility.Compare(node.Text, nodeText, true) == 0)
                {
                    result = node;
                }
            }

            if (result == null)
            {
                // A missing child is only logged as a warning; callers get null and must check it.
                LogHelper.LogWarning(StringUtility.Format("Explorer node with text '{0}' was not found.", nodeText));
            }

            return result;
        }

        /// <summary>Start smart rename funcionality</summary>
        /// <param name="contextString">Selected object explorer node context string</param>
        /// <param name="type">Message type</param>
        private static void InvokeSmartRename(string contextString, string type)
        {
            LogHelper.LogInformation("Refactor SmartRename is called.");
            // Only these six types can be renamed; any other type, including one refined below,
            // ends in a warning.
            string[] suportedObjTypes = new string[6] { "Table", "View", "Procedure", "Function", "Column", "Parameter" };

            // The trial check runs before parsing, so declining the notice skips the connection
            // warning as well.
            if (!ShowEvaluationFormWrapper())
                return;

            NodeInformationParser nodeParser = new NodeInformationParser(contextString);
            if (nodeParser.ExtractBasicNodeData())
            {
                if (!GetIsServerConnected(nodeParser.Server, true))
                {
                    Messages.ShowWarning(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    return;
                }

                SelsaRen.Common.Db.CurrentSession m_session = new SelsaRen.Common.Db.CurrentSession(nodeParser.Server, nodeParser.Database,
                                                                  nodeParser.Username == null, nodeParser.Username, nodeParser.Password);

                // A Table type whose context contains a Column segment is renamed as a column;
                // Procedure or Function contexts with a Param segment become Parameter below.
                if (StringUtility.Compare(type, "Table") == 0)
                {
                    if (contextString.Contains(@"/Column[@Name='"))
                    {
                        type = "Column";
                    }
                }
                if (StringUtility.Compare(type, "Procedure") == 0 ||
                    StringUtility.Compare(type, "Function") == 0)
                {
                    // This marker has no quote after "@Name=", unlike the column marker above, so
                    // it matches either quoting style of the name.
                    if (contextString.Contains(@"/Param[@Name="))
                    {
                        type = "Parameter";
                    }
                }

                // Types outside the list, such as Trigger, get a warning and no rename dialog.
                if (Array.IndexOf(suportedObjTypes, type) < 0)
                {
                    Messages.ShowWarning(GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                    return;
                }

                if (type == "Column" || type == "Parameter")
                {
                    try
                    {
                        // The added offsets skip the marker texts, which are 18 and 15 characters
                        // long. For "Server[@Name='S']/Database[@Name='D']/Table[@Name='T' and
                        // @Schema='dbo']/Column[@Name='C']", temp starts at "D']/Table…", and the
                        // schema slice starts at "dbo']/Column…".
                        string temp = contextString.Substring(StringUtility.IndexOf(contextString, @"]/Database[@Name='") + 18);
                        string schema = temp.Substring(StringUtility.IndexOf(temp, @"' and @Schema='") + 15);
                        string temp2 = temp.Substring(StringUtility.IndexOf(temp, @"[@Name='") + 8);
                        string colname = temp2.Substring(StringUtility.IndexOf(temp2, @"[@Name='") + 8);
                        // Cuts at the first quote, so the example's "dbo']/Column[@Name='C']"
                        // becomes "dbo".
                        schema = schema.Substring(0, StringUtility.IndexOf(schema, @"'"));
                        string tabName;
                        if (StringUtility.Compare(type, "Column") == 0)
                        {
                            // A column can belong to a table or a view, so an empty table name
                            // falls back to the view name.
                            tabName = nodeParser.ExtractTableName();
                            if (StringUtility.Compare(tabName, string.Empty) == 0)
                            {
                                tabName = nodeParser.ExtactView();
                            }
                            colname = nodeParser.ExtractColumnName();
                        }
                        else
                        {
                            // For parameters, the parent passed to the refactor is the procedure
                            // or function name.
                            colname = nodeParser.ExtractParameterName();
                            tabName = nodeParser.ExtractStoredProcedureOrFunction();
                        }

                        try
                        {
                            // Errors from the refactor itself are shown through the message
                            // filters, while parsing errors above are only logged.
                            RefactorManager.Instance.InvokeSmartRenameRefactor(m_session, type, schema, colname, tabName);
                        }
                        catch (Exception ex)
                        {
                            HandleExceptionForRefactors(ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // String parsing failures are logged with no message to the user, so the
                        // command silently does nothing.
                        LogHelper.LogException("Unable to get parent object's properties for safe rename;", ex);
                    }
                }
                else
                {
                    try
                    {
                        // Tables, views, procedures and functions are renamed directly by schema
                        // and name, with no parent object.
                        RefactorManager.Instance.InvokeSmartRenameRefactor(m_session, type, nodeParser.Schema, nodeParser.Name, null);
                    }
                    catch (Exception ex)
                    {
                        HandleExceptionForRefactors(ex);
                    }
                }
            }
        }

        /// <summary>Expand objectExplorerTreeNode node and populate context menu</summary>
        /// <param name="objectExplorerTreeNode">Node to expand</param>
        /// <param name="populateMenu">Whether to populate node's menu, invalid for non-ObjectPickerLazyNode</param>
        /// <param name="expandChildren">Whether to expand child nodes</param>
        private void ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren = false)
        {
            // Delegates to the full overload with an empty index list, which means every child
            // when expandChildren is true. Children inherit menu population but do not expand
            // further, and the result is discarded.
            ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, new List<int>(), true, false);
        }

        /// <summary>Expand objectExplorerTreeNode node and populate context menu</summary>
        /// <param name="objectExplorerTreeNode">Node to expand</param>
        /// <param name="populateMenu">Whether to populate node's menu, invalid for non-ObjectPickerLazyNode</param>
        /// <param name="expandChildren">Whether to expand child nodes</param>
        /// <param name="childIndices">List of indices of children to be expanded (only if expandChildren is true)</param>
        /// <param name="inheritPopulateMenu">Whether expanded children nodes should also have their nodes populated</param>
        /// <param name="inheritExpandChildren">Whether expanded children nodes should also expand their own children nodes</param>
        /// <returns>Bool indicating if node was successfully expanded</returns>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<int> childIndices, bool inheritPopulateMenu = true, bool inheritExpandChildren = false)
        {
            // Anything that is not a LazyNode is left untouched and reported as not expanded.
            var objectExplorerLazyNode = objectExplorerTreeNode as LazyNode;
            bool nodeFullyExpanded = false;

            if (objectExplorerLazyNode == null)
                return false;

            if (objectExplorerLazyNode.Expandable)
            {
                // Expand may finish later, so the loop pumps window messages until Expanding
                // clears. Other handlers, such as the auto-rename timer, can run during this wait.
                objectExplorerLazyNode.Expand();
                while (objectExplorerLazyNode.Expanding)
                {
                    Application.DoEvents();
                }

                if (expandChildren)
                {
                    // Every child must be a LazyNode, because the foreach casts each one and
                    // throws on any other type.
                    foreach (LazyNode node in objectExplorerLazyNode.Nodes)
                    {
                        //if child node index is found in passed in child indices list; expand it
                        if (childIndices.Count == 0 || childIndices.Contains(node.Index))
                        {
                            //if params are true, pass to children as true; otherwise, children params should match parent params
                            var childPopulateMenu = populateMenu ? inheritPopulateMenu : false;
                            // Inside this branch expandChildren is always true, so children take
                            // inheritExpandChildren directly. Menu population passes down only
                            // when both populateMenu and inheritPopulateMenu are true.
                            var childExpandChildren = expandChildren ? inheritExpandChildren : false;
                            // The result is overwritten per child, so it reflects only the last
                            // child processed. If no child index matched, it stays false.
                            nodeFullyExpanded = ExpandObjectExplorerTreeNode(node, childPopulateMenu, childExpandChildren, new List<int>(), inheritPopulateMenu, inheritExpandChildren);
                        }
                    }
                }
                else
                {
                    // Without child expansion, an expandable node counts as fully expanded once
                    // its own expansion finished.
                    nodeFullyExpanded = true;
                }
            }

            if (populateMenu)
            {
                // The context menu is prepared only for nodes that were fully expanded;
                // non-expandable nodes never get their menu populated.
                if (nodeFullyExpanded)
                {
                    PopulateObjectExplorerTreeNodeMenu(objectExplorerLazyNode);
                }
            }

            return nodeFullyExpanded;
        }

        /// <summary>Returns child node of given parent node by different identification criteria</summary>
        /// <param name="parentNode">Node for searching process</param>
        /// <param name="objectName">Name of child node</param>
        /// <returns>Child node object; otherwise, null</returns>
        private TreeNode GetChildNodeByContext(TreeNode parentNode, string objectName)
        {
            TreeNodeCollection children;
            TreeNode result = null;
            INodeInformation nodeInformation;
            string expectedContext;

            // Null parent: search the top-level nodes of the stored TreeView for the server
            // context. This throws if MarshallingControl was never set to a TreeView.
            if (parentNode == null)
            {
                TreeView treeView = MarshallingControl as TreeView;
                children = treeView.Nodes;
                expectedContext = StringUtility.Format(serverContextPattern, objectName);
            }
            else
            {
                ExpandObjectExplorerTreeNode(parentNode, false);
                children = parentNode.Nodes;
                // Under a parent, the lookup first expands it and then matches the job-server
                // context. With objectName "S1", the expected context is
                // "Server[@Name='S1']/JobServer".
                expectedContext = StringUtility.Format(JOB_SERVER_CONTEXT_PATTERN, objectName);
            }

            foreach (TreeNode node in children)
            {
                nodeInformation = (INodeInformation)node.GetType().
                                  InvokeMember("GetService", BindingFlags.InvokeMethod,
                                               null, node, new object[] { typeof(INodeInformation) }, System.Globalization.CultureInfo.InvariantCulture);

                // Matching ignores case and does not stop early, so the last node with that
                // context is returned.
                if (StringUtility.Compare(nodeInformation.Context, expectedContext, true) == 0)
                {
                    result = node;
                }
            }

            return result;
        }

        /// <summary>Returns child node of given parent node by index</summary>
        /// <param name="parentNode">Node for searching process</param>
        /// <param name="nodeIndex">Index of child node</param>
        /// <returns>Child node object; otherwise, null</returns>
        private TreeNode GetChildNodeByIndex(TreeNode parentNode, int nodeIndex)
        {
            TreeNode result = null;

            // Expands the parent and prepares its menu before reading children, so lazily loaded
            // children exist when indexed.
            ExpandObjectExplorerTreeNode(parentNode, true);
            // An index at or beyond the child count returns null. A negative index still passes
            // this check and makes the indexer throw.
            if (parentNode.Nodes.Count > nodeIndex)
            {
                result = parentNode.Nodes[nodeIndex];
            }

            if (result == null)
            {
                LogHelper.LogWarning(StringUtility.Format("Explorer node with index '{0}' was not found.", nodeIndex));
            }

            return result;
        }

        /// <summary>Call into Refactor manager ro CheckShortcuts</summary>
        /// <param name="shortcut">Name of shortcut</param>
        /// <returns>Assigned shortcut</returns>
        private string CheckShortcuts(string shortcut)
        {
            // Passed to SearchOptionsForm as its callback so the options dialog can ask the
            // refactor manager about a shortcut name.
            return RefactorManager.Instance.InvokeOptions(shortcut);
        }

        /// <summary>Count all child nodes of given parent node</summary>
        /// <param name="parentNode">Node for searching process</param>
        /// <returns>Total nodes</returns>
        private int CountTreeNodes(TreeNode parentNode)
        {
            // Counts only the direct children of one level, not the whole subtree. A null parent
            // counts the top-level nodes.
            TreeNodeCollection children;
            int totalNodes = 0;

            try
            {
                if (parentNode == null)
                {
                    TreeView treeView = MarshallingControl as TreeView;
                    children = treeView.Nodes;
                }
                else
                {
                    // A parent node is expanded first so lazily loaded children are included in
                    // the count.
                    ExpandObjectExplorerTreeNode(parentNode, false);
                    children = parentNode.Nodes;
                }

                totalNodes += children.Count;
            }
            catch (Exception ex)
            {
                // Errors are logged and the count so far, normally 0, is returned, which
                // GetIsServerConnected treats as not connected.
                LogHelper.LogException("Error in CountTreeNodes", ex);
            }

            return totalNodes;
        }

        /// <summary>Object Search Window shown event</summary>
        /// <param name="window">Window object</param>
        private void objectSearch_WindowShowing(Window window)
        {
            //check window kind
            switch (window.Type)
            {
                case vsWindowType.vsWindowTypeDocument:
                    break;
                default:
                    break;
            }
        }

        /// <summary>Object Search Window hidden event</summary>
        /// <param name="window">Window object</param>
        private void objectSearch_WindowHiding(Window window)
        {
            // Only non-document windows stop a running object search, and only when the hosted
            // control is a DatabaseObjectSearchForm.
            if (window.Type != vsWindowType.vsWindowTypeDocument)
            {
                if (m_objectSearchUserControl != null
                    && m_objectSearchUserControl.SearchControl != null
                    && m_objectSearchUserControl.SearchControl is DatabaseObjectSearchForm)
                {
                    (m_objectSearchUserControl.SearchControl as DatabaseObjectSearchForm).StopSearching();
                }
            }
        }

        /// <summary>Add item to main menu</summary>
        /// <param name="addIn">AddIn object</param>
        private void AddToMainMenu(object addIn)
        {
            // Runs from OnConnection. It must run after m_dte is set and it reloads the shortcut
            // options, because the menu constructors below take the loaded shortcut flags and
            // keys.
            LogHelper.LogInformation("Creating main menu commands.");

            try
            {
                // Load GUI component shortcut keys
                LoadShortcuts();

                CommandBars commandBars = m_dte.CommandBars as CommandBars;
                AddIn addInInstance = addIn as AddIn;

                // Missing command bars abort menu creation; the catch at the end logs and rethrows
                // to OnConnection.
                if (commandBars == null)
                    throw new Exception("DTE.CommandBars object is unavailable.");

                // Get Add-In Command Bars
                CommandBar menuBarCommandBar = commandBars.ActiveMenuBar;

                if (menuBarCommandBar == null)
                    throw new Exception("MenuBar CommandBar object is unavailable.");

                try
                {
                    // The indexer throws when the popup does not exist, and the catch creates it.
                    // An existing SelsaRen menu is reused.
                    m_addInMainMenu = menuBarCommandBar.Controls[MAIN_MENU_ID] as CommandBarPopup;
                }
                catch (Exception)
                {
                    // Add the Main Menu popup.
                    int index = 1;
                    // Finds the position of the Tools popup, so the new main menu is inserted
                    // before Tools. If there is no Tools popup, position 1 is used, and if several
                    // match the last one wins.
                    foreach (CommandBarControl menu in menuBarCommandBar.Controls)
                    {
                        if (menu.Type == MsoControlType.msoControlPopup)
                        {
                            CommandBarPopup popupMenu = (CommandBarPopup)menu;
                            if (popupMenu.CommandBar.Name == "Tools")
                            {
                                index = menu.Index;
                            }
                        }
                    }
                    // The final true adds the control as temporary, so it is not saved with the
                    // host's command bar layout and is rebuilt on every load.
                    m_addInMainMenu = menuBarCommandBar.Controls.Add(
                            MsoControlType.msoControlPopup,
                            System.Type.Missing,
                            System.Type.Missing,
                            index,
                            true) as CommandBarPopup;
                    if (m_addInMainMenu == null)
                        throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                    try
                    {
                        // A failed rename is only logged; the caption is still set, so the menu
                        // stays visible under its caption.
                        m_addInMainMenu.CommandBar.Name = MAIN_MENU_ID;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(ex);
                    }
                    m_addInMainMenu.Caption = MAIN_MENU_NAME;
                }

                // Add the Add-In Popup menu
                m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(
                    MsoControlType.msoControlPopup,
                    System.Type.Missing,
                    System.Type.Missing,
                    1,
                    true) as CommandBarPopup;

                if (m_addInMenu == null)
                    throw new Exception("AddInMenu CommandBar object couldn't be created.");
                try
                {
                    m_addInMenu.CommandBar.Name = MENU_ID;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ex);
                }
                m_addInMenu.Caption = MENU_NAME;

                // Add the Add-In Help sub-menu
                m_addInHelpSubMenu = m_addInMenu.CommandBar.Controls.Add(
                    MsoControlType.msoControlPopup,
                    System.Type.Missing,
                    System.Type.Missing,
                    1,
                    true) as CommandBarPopup;

                if (m_addInHelpSubMenu == null)
                    throw new Exception("AddInMenu CommandBar object couldn't be created.");
                try
                {
                    m_addInHelpSubMenu.CommandBar.Name = HELP_SUBMENU_ID;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ex);
                }
                m_addInHelpSubMenu.Caption = HELP_SUBMENU_NAME;


                // Add the Add-In Help sub-menu menu items
                var aboutMenu = new AboutMenu(m_dte, addIn as AddIn);
                aboutMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                // Keys have the form "<namespace>.<ShortName>", the same form as the command names
                // Exec receives. Exec and ShowEvaluationFormWrapper look items up by these keys.
                // s_menus is static, and Add throws on a key that is already present.
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, aboutMenu.ShortName), (AddInMenuItemBase)aboutMenu);

                var helpMenu = new HelpMenu(m_dte, addIn as AddIn);
                helpMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, helpMenu.ShortName), (AddInMenuItemBase)helpMenu);

                var supportForumMenu = new SupportForumMenu(m_dte, addIn as AddIn);
                supportForumMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, supportForumMenu.ShortName), (AddInMenuItemBase)supportForumMenu);

                // Add the Add-In main menu menu items
                var checkForUpdatesMenu = new CheckForUpdatesMenu(m_dte, addIn as AddIn);
                // When activated, no Activate entry follows, and this entry starts a new group in
                // the menu.
                if (ActivationManager.Instance().State == ActivationState.Activated)
                {
                    checkForUpdatesMenu.SeparatorMenu = true;
                }
                checkForUpdatesMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, checkForUpdatesMenu.ShortName), (AddInMenuItemBase)checkForUpdatesMenu);

                // The Activate entry exists only before activation. ShowEvaluationFormWrapper
                // removes it through the key "<namespace>.Activate".
                if (ActivationManager.Instance().State != ActivationState.Activated)
                {
                    ActivateMenu activateMenu = null;

                    activateMenu = new ActivateMenu(m_dte, addIn as AddIn);
                    activateMenu.AddCommand(m_addInMenu.CommandBar);
                    s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, activateMenu.ShortName),
                                (AddInMenuItemBase)activateMenu);
                }

                // Add the Add-In main menu menu items
                var optionsMenu = new OptionsMenu(m_dte, addIn as AddIn);
                optionsMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, optionsMenu.ShortName), (AddInMenuItemBase)optionsMenu);

                // The shortcut flag and key loaded by LoadShortcuts are passed to each feature
                // menu here, so later option changes reach them only through UpdateShortcuts.
                var editExtPropMenu = new ExtendedPropertyEditorMenu(m_dte, addIn as AddIn, m_chkExtended, m_txtExtended);
                editExtPropMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, editExtPropMenu.ShortName), (AddInMenuItemBase)editExtPropMenu);

                var smartRenameMenu = new SmartRenameMenu(m_dte, addIn as AddIn, m_chkRename, m_txtRename);
                smartRenameMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, smartRenameMenu.ShortName), (AddInMenuItemBase)smartRenameMenu);

                var viewDependiensMenu = new ViewDependenciesMenu(m_dte, addIn as AddIn, m_chkVisual, m_txtVisual);
                viewDependiensMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, viewDependiensMenu.ShortName), (AddInMenuItemBase)viewDependiensMenu);

                var databaseTextSearchMenu = new DatabaseTextSearchMenu(m_dte, addIn as AddIn, m_chkText, m_txtText);
                databaseTextSearchMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, databaseTextSearchMenu.ShortName), (AddInMenuItemBase)databaseTextSearchMenu);

                var databaseObjSearchMenu = new DatabaseObjectSearchMenu(m_dte, addIn as AddIn, m_chkObject, m_txtObject);
                databaseObjSearchMenu.AddCommand(m_addInMenu.CommandBar);
                s_menus.Add(StringUtility.Format("{0}.{1}", SSMS_COMMAND_TARGET_NAMESPACE, databaseObjSearchMenu.ShortName), (AddInMenuItemBase)databaseObjSearchMenu);

                // Separators are set by caption. Each control's caption is looked up in s_menus by
                // button text, ignoring case, and that item's SeparatorMenu flag decides
                // BeginGroup. One level of nested popups is handled the same way.
                foreach (CommandBarControl menuItem in m_addInMenu.Controls)
                {
                    menuItem.BeginGroup = DoesCommandBeginGroup(menuItem.Caption, s_menus);

                    CommandBarPopup popup = menuItem as CommandBarPopup;
                    if (popup != null)
                    {
                        foreach (CommandBarControl controlPopup in popup.Controls)
                        {
                            controlPopup.BeginGroup = DoesCommandBeginGroup(controlPopup.Caption, s_menus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so OnConnection's catch handles it and skips the remaining
                // setup.
                LogHelper.LogException("Error creating main menu commands", ex);
                throw;
            }
        }

        /// <summary>Load shortcut keys</summary>
        private void LoadShortcuts()
        {
            // Load Options configuration
            ApplicationOptions.Instance.Load();
            
            // Options are loaded from storage right before they are copied. AddToMainMenu and
            // UpdateShortcuts both call this first, so fields and stored options match.
            m_chkObject = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck;
            m_txtObject = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter;
            m_chkText = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchCheck;
            m_txtText = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter;
            m_chkRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameCheck;
            m_txtRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter;
            m_chkVisual = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepCheck;
            m_txtVisual = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepLetter;
            m_chkExtended = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedCheck;
            m_txtExtended = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter;
            
        }

        /// <summary>Updae automatic renaming feature</summary>
        private void UpdateAutomaticRenaming()
        {
            // The timer is stopped first and re-enabling below builds a new delegate, so the old
            // delegate is no longer needed once it runs.
            if (m_proc != null)
                KillTimer(new IntPtr((int)m_dte.MainWindow.HWnd), new IntPtr(13333));
            // Cleared even when no timer was running, so a fresh delegate is always built by
            // EnableAutomaticRenaming.
            m_proc = null;
            // With the option off, the timer stays stopped after the kill above.
            if (ApplicationOptions.Instance.Public.SearchOptionsPublic.AutomaticRenameEnabled)
                EnableAutomaticRenaming();
        }

        /// <summary>Update  shortcut keys</summary>
        private void UpdateShortcuts()
        {
            try
            {
                // Load GUI component shortcut keys
                LoadShortcuts();

                // SsmsManager refreshes its own shortcut state before the host command bindings
                // are rewritten.
                SsmsManager.UpdateShortcuts();

                Command cmd;
                // Commands are found by the add-in's ProgID plus a fixed suffix. A missing command
                // throws, and the outer catch logs and rethrows to Exec's handler.
                cmd = m_dte.Commands.Item(m_addInInstance.ProgID + ".DatabaseObjectSearchMenu", -1);
                if (m_chkObject && m_txtObject.Length > 0)
                    try
                    {
                        // The key is bound in both the global scope and the query editor scope. A
                        // key string the host rejects is ignored silently, leaving the old
                        // binding.
                        cmd.Bindings = new object[] { "Global::" + m_txtObject, "SQL Query Editor::" + m_txtObject };
                    }
                    catch { }
                else
                    cmd.Bindings = new object[] { };

                // A cleared checkbox or an empty key removes every binding from the command
                // instead of keeping the old one.
                cmd = m_dte.Commands.Item(m_addInInstance.ProgID + ".DatabaseTextSearchMenu", -1);
                if (m_chkText && m_txtText.Length > 0)
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtText, "SQL Query Editor::" + m_txtText };
                    }
                    catch { }
                else
                    cmd.Bindings = new object[] { };

                cmd = m_dte.Commands.Item(m_addInInstance.ProgID + ".ViewDependenciesMenu", -1);
                if (m_chkVisual && m_txtVisual.Length > 0)
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtVisual, "SQL Query Editor::" + m_txtVisual };
                    }
                    catch { }
                else
                    cmd.Bindings = new object[] { };

                // Four commands are rebound here, each with the same enable-or-clear rule.
                cmd = m_dte.Commands.Item(m_addInInstance.ProgID + ".SmartRename", -1);
                if (m_chkRename && m_txtRename.Length > 0)
                    try
                    {
                        cmd.Bindings = new object[] { "Global::" + m_txtRename, "SQL Query Editor::" + m_txtRename };
                    }
                    catch { }
                else
                    cmd.Bindings = new object[] { };
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in UpdateShortcuts", ex);
                throw;
            }
        }

        /// <summary>Start automatic rename feature</summary>
        private void EnableAutomaticRenaming()
        {
            // The timer is tied to the main window handle, so OnTimer runs on that window's thread
            // while its messages are being dispatched.
            int h = (int)m_dte.MainWindow.HWnd;
            // Fires every 2000 ms with the same id that UpdateAutomaticRenaming kills. m_proc
            // keeps the delegate reachable, so the garbage collector does not free it while native
            // code still holds its pointer.
            SetTimer(new IntPtr(h), new IntPtr(13333), 2000, m_proc = new TimerProc(OnTimer));
        }

        /// <summary>Firing timer process</summary>
        /// <param name="hWnd">Timer's handler</param>
        /// <param name="uMsg">Timer's message</param>
        /// <param name="nIDEvent">Event identifer</param>
        /// <param name="dwTime">Timer interval</param>
        private void OnTimer(IntPtr hWnd, uint uMsg, IntPtr nIDEvent, uint dwTime)
        {
            // Timer procedure
            if (ApplicationOptions.Instance.Public.SearchOptionsPublic.AutomaticRenameEnabled)
            {
                // The option is checked on every tick, so turning it off stops renaming even
                // before the timer is killed. Every error in the try is swallowed, so the timer
                // keeps firing without showing dialogs.
                try
                {
                    // Check if a document is active
                    if (m_dte.ActiveDocument == null)
                        return; // No, ok continue

                    // Documents that are not text documents make this cast throw, which the empty
                    // catch absorbs.
                    EnvDTE.TextDocument doc = (EnvDTE.TextDocument)m_dte.ActiveDocument.Object("TextDocument");

                    if (doc == null)
                        return; // Can't handle document, just continue

                    // Get the current saved state
                    bool wasSaved = m_dte.ActiveDocument.Saved;
                    int lastTime = 0;

                    // Acts only when there is one text range and a bare caret with no selected
                    // text, so renaming does not interfere with an active selection.
                    if (doc.Selection.TextRanges.Count == 1 && doc.Selection.BottomPoint.AbsoluteCharOffset ==
                        doc.Selection.TopPoint.AbsoluteCharOffset)
                    {
                        string fileName = m_dte.ActiveDocument.FullName;
                        string title, sql;
                        // At most the first 32768 characters are read. A 50000-character query is
                        // titled only from its first 32768 characters.
                        int length = doc.EndPoint.AbsoluteCharOffset - doc.StartPoint.AbsoluteCharOffset;

                        if (length <= 32768)
                        {
                            sql = doc.CreateEditPoint(doc.StartPoint).GetText(doc.EndPoint);
                        }
                        else
                        {
                            sql = doc.CreateEditPoint(doc.StartPoint).GetText(32768);
                        }

                        // Titles are saved under "SQL Server Management Studio\Queries" in the
                        // user's personal folder, which is created on every tick if it is missing.
                        string folder = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                            "SQL Server Management Studio\\Queries");

                        Directory.CreateDirectory(folder);

                        // Paths are compared ignoring case. A document under the temp path is
                        // saved into the queries folder under its generated title.
                        if (fileName.ToUpper().StartsWith(Path.GetTempPath().ToUpper()))
                        {
                            title = CombineTitle(m_dte.ActiveDocument, sql);
                            if (title == null)
                                return; // No valid title generated

                            fileName = Path.Combine(folder, title + ".sql");
                            m_dte.ActiveDocument.Save(fileName);
                            // Restores the saved flag read before the save, so an edited document
                            // still shows as unsaved after the automatic save.
                            m_dte.ActiveDocument.Saved = wasSaved;
                        }
                        else if (fileName.ToUpper().StartsWith(folder.ToUpper()))
                        {
                            int thisTime = Environment.TickCount - lastTime;

                            if (thisTime >= 5000)
                            {
                                title = CombineTitle(m_dte.ActiveDocument, sql);
                                if (title == null)
                                    return; // No valid title generated

                                // A document already in the queries folder is saved again only
                                // when its generated name differs, so an unchanged title causes no
                                // save.
                                if (string.CompareOrdinal(fileName.ToUpper(), Path.Combine(folder, title + ".sql").ToUpper()) != 0)
                                {
                                    fileName = Path.Combine(folder, title + ".sql");
                                    m_dte.ActiveDocument.Save(fileName);
                                    m_dte.ActiveDocument.Saved = wasSaved;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>Combine documnent title</summary>
        /// <param name="doc">Document object</param>
        /// <param name="sql">Selected SQL statement</param>
        /// <returns>Document title</returns>
        private string CombineTitle(Document doc, string sql)
        {
            // Find a proper auto title
            try
            {
                // A null title, meaning no recognized statement, ends the search with null, and
                // the caller then skips the save.
                string title = CreateTitle(sql);
                string fileName = doc.FullName;
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "SQL Server Management Studio\\Queries");

                if (title == null)
                    return null;

                // Tries the title, then the title with 1, 2 and so on appended. If "SELECT
                // Orders.sql" belongs to another open document, "SELECT Orders1" is returned.
                for (int n = 0; n < Int32.MaxValue; n++)
                {
                    bool used = false;
                    string t = title + (n == 0 ? string.Empty : n.ToString());

                    foreach (Document d in m_dte.Documents)
                    {
                        // The document being renamed is skipped, so its own current name does not
                        // count as taken. Only open documents are checked, not files on disk.
                        if (string.CompareOrdinal(d.FullName, fileName) != 0)
                        {
                            if (string.CompareOrdinal(d.FullName.ToUpper(), Path.Combine(folder, t + ".sql").ToUpper()) == 0)
                            {
                                used = true;
                                break;
                            }
                        }
                    }

                    if (used == false)
                        return t;
                }
            }
            catch { }
            return null;
        }

        /// <summary>Create SQL title</summary>
        /// <param name="sql">Selected SQL statement</param>
        /// <returns>SQL title</returns>
        private string CreateTitle(string sql)
        {
            // Only double-dash comments are recognized. When a newline ends one, every occurrence
            // of that comment text is replaced with spaces of the same length, so later positions
            // keep their offsets.
            bool inSqlComment = false;
            string comments = "";

            // Get rid of SQL comments
            for (int n = 0; n < sql.Length; n++)
            {
                // The comment starts at the second dash; the first dash is included in the "--"
                // prefix.
                if (n > 0 && sql[n] == '-' && sql[n - 1] == '-')
                {
                    inSqlComment = true;
                    comments = "--";
                }
                else if (inSqlComment && sql[n] == '\n')
                {
                    inSqlComment = false;
                    sql = sql.Replace(comments, new String(' ', comments.Length));
                }
                else if (inSqlComment)
                {
                    // Collects the comment's characters up to the newline. A comment on the last
                    // line with no newline after it is left in place.
                    comments += sql[n];
                }
            }

            // Tabs and line breaks become spaces, so keywords followed by a tab or a line break
            // still match the "KEYWORD " patterns below.
            string origSql = sql.Replace("\t", " ").Replace("\n", " ").Replace("\r", " ");

            // Keywords are searched in the upper-case copy. Their positions are then used on
            // origSql to read names in their original case, which relies on ToUpper keeping the
            // string length.
            sql = origSql.ToUpper();

            // Each pattern needs a trailing space, so "EXECUTE " does not match "EXEC ", and a
            // keyword inside a longer word like "SELECTED" does not match either.
            int create = sql.IndexOf("CREATE ");
            int alter = sql.IndexOf("ALTER ");
            int insert = sql.IndexOf("INSERT ");
            int select = sql.IndexOf("SELECT ");
            int update = sql.IndexOf("UPDATE ");
            int exec = sql.IndexOf("EXEC ");
            int delete = sql.IndexOf("DELETE ");
            int trunc = sql.IndexOf("TRUNCATE ");

            // A missing keyword becomes int.MaxValue, so it can never be the minimum unless
            // nothing was found at all.
            create = (create < 0 ? int.MaxValue : create);
            alter = (alter < 0 ? int.MaxValue : alter);
            insert = (insert < 0 ? int.MaxValue : insert);
            select = (select < 0 ? int.MaxValue : select);
            update = (update < 0 ? int.MaxValue : update);
            exec = (exec < 0 ? int.MaxValue : exec);
            delete = (delete < 0 ? int.MaxValue : delete);
            trunc = (trunc < 0 ? int.MaxValue : trunc);

            // SELECT counts only when no other keyword occurs anywhere. "INSERT INTO T SELECT *
            // FROM S" therefore titles from INSERT, and "SELECT 1; UPDATE X" from UPDATE.
            if (create != int.MaxValue ||
                alter != int.MaxValue ||
                insert != int.MaxValue ||
                update != int.MaxValue ||
                exec != int.MaxValue ||
                delete != int.MaxValue ||
                trunc != int.MaxValue)
                select = int.MaxValue;

            int p;
            int min = Min(create, alter, insert, select, update, exec, delete, trunc);

            if (create < int.MaxValue && create == min)
            {
                // For "CREATE PROCEDURE dbo.MyProc", the next word is PROCEDURE, so the title
                // becomes "CREATE MyProc". For "CREATE VIEW dbo.V", the kind stays, giving "CREATE
                // VIEW V".
                string x = GetNextWord(sql, create, out p);
                if (x == "PROCEDURE" || x == "TABLE" || x == "FUNCTION" || x == "DATABASE")
                    return "CREATE " + GetNextWord(origSql, p, out p);
                else
                    return "CREATE " + x + " " + GetNextWord(origSql, p, out p);
            }
            else if (alter < int.MaxValue && alter == min)
            {
                string x = GetNextWord(sql, alter, out p);
                if (x == "PROCEDURE" || x == "TABLE" || x == "FUNCTION" || x == "DATABASE")
                    return "ALTER " + GetNextWord(origSql, p, out p);
                else
                    return "ALTER " + x + " " + GetNextWord(origSql, p, out p);
            }
            else if (insert < int.MaxValue && insert == min)
            {
                // For "INSERT INTO dbo.[T] ...", the word after INSERT is INTO (matched ignoring
                // case), so the following name gives "INSERT T". Without INTO, the first word is
                // the name.
                string x = GetNextWord(origSql, insert, out p);
                if (string.Compare(x, "INTO", true) == 0)
                    return "INSERT " + GetNextWord(origSql, p, out p);
                else
                    return "INSERT " + x;
            }
            else if (select < int.MaxValue && select == min)
            {
                // The table comes from the first " FROM " after SELECT. "SELECT a FROM
                // dbo.[Orders]" gives "SELECT Orders", and a SELECT with no FROM yields no title.
                int from = sql.IndexOf(" FROM ", select);
                if (from < 0)
                    return null;
                // from + 1 points at "FROM" itself, so GetNextWord skips it and reads the
                // following name.
                string x = GetNextWord(origSql, from + 1, out p);
                return "SELECT " + x;
            }
            else if (update < int.MaxValue && update == min)
            {
                string x = GetNextWord(origSql, update, out p);
                return "UPDATE " + x;
            }
            else if (exec < int.MaxValue && exec == min)
            {
                // Takes the first word after EXEC as the procedure name, so "EXEC dbo.usp_Load"
                // gives "EXEC usp_Load".
                string x = GetNextWord(origSql, exec, out p);
                return "EXEC " + x;
            }
            else if (delete < int.MaxValue && delete == min)
            {
                // DELETE requires FROM, as SELECT does; "DELETE T" with no FROM yields no title.
                int from = sql.IndexOf(" FROM ", delete);
                if (from < 0)
                    return null;
                string x = GetNextWord(origSql, from + 1, out p);
                return "DELETE " + x;
            }
            else if (trunc < int.MaxValue && trunc == min)
            {
                string x = GetNextWord(origSql, trunc, out p);
                // The title uses the shorter prefix "TRUNC", so "TRUNCATE TABLE T" gives "TRUNC
                // TABLE".
                return "TRUNC " + x;
            }

            // Reached when no keyword was found; the caller then leaves the document name
            // unchanged.
            return null;
        }

        /// <summary>Get next word</summary>
        /// <param name="str">String for searching process</param>
        /// <param name="currIdx">Current index</param>
        /// <param name="pos">Found index position</param>
        /// <returns>Next word</returns>
        private string GetNextWord(string str, int currIdx, out int pos)
        {
            // Skips the rest of the word at currIdx, then the whitespace after it. The word after
            // that is read, and pos is set to its start.
            for (; currIdx < str.Length && !Char.IsWhiteSpace(str[currIdx]); currIdx++)
            {
            }
            for (; currIdx < str.Length && Char.IsWhiteSpace(str[currIdx]); currIdx++)
            {
            }

            string t = "";
            // pos is where the returned word begins. CreateTitle passes it back in to read the
            // word after it: from "CREATE PROCEDURE x" at 0, pos is 7, at "PROCEDURE".
            pos = currIdx;
            for (; currIdx < str.Length && !Char.IsWhiteSpace(str[currIdx]); currIdx++)
            {
                if (str[currIdx] == '.')
                {
                    // A dot restarts the word, so only the last part of a dotted name is kept, and
                    // brackets are dropped: "db.dbo.[T]" yields "T". Past the end of the string
                    // the result is empty.
                    t = "";
                }
                else if (str[currIdx] != '[' && str[currIdx] != ']')
                {
                    t += str[currIdx];
                }
            }

            return t;
        }

        /// <summary>Does command begin groupe</summary>
        /// <param name="commandCaption">Command's caption</param>
        /// <param name="dict">Command's dictionary</param>
        /// <returns>True if command begin groupe; otherwise, false</returns>
        private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
        {
            bool found = false;
            foreach (KeyValuePair<string, AddInMenuItemBase> pair in dict)
            {
                // Captions are matched to button texts ignoring case, and the first match decides.
                // Captions with no matching item never begin a group.
                if (StringUtility.Compare(pair.Value.ButtonText, commandCaption, true) == 0)
                {
                    found = pair.Value.SeparatorMenu;
                    break;
                }
            }

            return found;
        }

        /// <summary>Marshall argument to main thread</summary>
        /// <param name="sender">SSMS manager menu item</param>
        /// <param name="e">Object that containes SSMS manager menu item arguments</param>
        private void SsmsManager_MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            try
            {
                SsmsMenuItem menuItem = sender as SsmsMenuItem;
                // A null sender is logged with a placeholder. The switch below then dereferences
                // menuItem, which throws into the catch and the exception reporter.
                LogHelper.LogInformation(StringUtility.Format("Executing context menu command {0}.", menuItem != null ? menuItem.Text : "!NULL!"));

                string shortType = NodeInformationParser.GetShortTypeFromNodeType(e.MenuItem.NodeType);
                string contextString = e.NodeContext.FullContext;

                // Dispatch is by exact caption text, so renaming a context-menu item's text
                // without changing these labels sends it to the warning below.
                switch (menuItem.Text)
                {
                    case "Database object search...":
                        InvokeDatabaseObjectSearch();
                        break;
                    case "Database text search...":
                        InvokeDatabaseTextSearch();
                        break;
                    case "View dependencies...":
                        InvokeVisualDependencyViewer();
                        break;
                    case "Safe rename...":
                        // Context-menu actions get the node's full context from the event
                        // arguments. Exec, by contrast, reads it from SsmsManager.CurrentNodeInfo.
                        InvokeSmartRename(contextString, shortType);
                        break;
                    case "Edit extended properties...":
                        InvokeEditExtendedProperties(contextString);
                        break;
                    default:
                        LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item: {0}: {1}", menuItem.Name, menuItem.Text));
                        break;
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>Start database text search funcionality</summary>
        private void InvokeDatabaseTextSearch()
        {
            try
            {
                // The splash screen is shown before the trial check and the connection test, so
                // long checks have visible progress.
                ProgressSplashScreen.ShowSplashScreen(null, false, 100);

                if (!ShowEvaluationFormWrapper())
                    return;

                NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
                if (nodeParser.ExtractBasicNodeData())
                {
                    if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowWarning(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                        return;
                    }

                    SqlConnection connection;
                    try
                    {
                        // A test connection is opened and closed at once to confirm the
                        // credentials. Integrated security is used when Username is null, and null
                        // database, user or password become empty strings.
                        connection = new SqlConnection(new SqlConnectionStringBuilder { DataSource = nodeParser.Server, InitialCatalog = nodeParser.Database ?? string.Empty,
                                                       IntegratedSecurity = nodeParser.Username == null, UserID = nodeParser.Username ?? string.Empty, Password = nodeParser.Password ?? string.Empty }.ConnectionString);
                        connection.Open();
                        connection.Close();
                    }
                    catch (Exception ex)
                    {
                        // The splash closes on any connection error. Only insufficient-permission
                        // errors stop the search; other failures continue to the tool window.
                        ProgressSplashScreen.CloseForm();

                        if (AddinWrapper.IsInsufficientPermission(ex.Message))
                        {
                            Messages.ShowException(ex, "");
                            return;
                        }
                    }

                    SelsaRen.Common.Db.CurrentSession m_session = ConvertFromNodeParser(nodeParser);

                    try
                    {
                        try
                        {
                            Cursor.Current = Cursors.WaitCursor;

                            // Helper's static session and calling-object values are set before the
                            // tool window is obtained, and CallingObjects is reset first. A
                            // previous node's values never carry over.
                            Helper.CSession = m_session;
                            Helper.CallingObjects = null;
                            Helper.ChangeVSMenu = false;
                            try
                            {
                                // For table
                                string[] tables = new String[] { "Table", "View" };
                                if (Array.IndexOf(tables, nodeParser.NodeType) >= 0)
                                {
                                    // Table and view nodes pass their type, schema and name. Other
                                    // types leave CallingObjects null unless the column branch
                                    // below sets it.
                                    Helper.CallingObjects = new object[] { nodeParser.NodeType, nodeParser.Schema, nodeParser.Name };
                                }
                                // For column
                                string[] columns = new string[] { "Column" };
                                if (Array.IndexOf(columns, nodeParser.NodeType) >= 0)
                                {
                                    string table = nodeParser.ExtractTableName();
                                    if (string.IsNullOrEmpty(table))
                                    {
                                        table = nodeParser.ExtactView();
                                    }
                                    // Column nodes pass type, schema, parent table (or view when
                                    // no table name was found) and column name, four values
                                    // instead of three.
                                    Helper.CallingObjects = new object[] { nodeParser.NodeType, nodeParser.Schema, table, nodeParser.ExtractColumnName() };
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException("Exc in IDS", ex);
                                throw;
                            }

                            //load user control into DB Text Search window
                            object instance = null;
                            Assembly assembly = Assembly.GetExecutingAssembly();
                            // The text search control is taken from the tool-window pool using
                            // this assembly's path and the wrapper type name. The window caption
                            // is "Database text search".
                            Utils.GetToolWindowControlFromPool(m_dte, m_addInInstance, assembly.Location, typeof(TextSearchWraper).FullName, "Database text search", ref instance, true);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException("Exc in SSMS:InvokeDatabaseTextSearch:InvokeDTS", ex);
                            throw;
                        }
                    }
                    finally
                    {
                        // The wait cursor is reset even when fetching the tool window throws.
                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                {
                    if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in SSMS:InvokeDatabaseTextSearch", ex);
                // Exceptions are logged here and then filtered through the same messages Exec
                // uses.
                HandleExceptionForRefactors(ex);
            }
        }
        #endregion Private Methods

        #region Delegates
        /// <summary>Delegate declaration for the method that closes the pop-up connect dialog</summary>
        public delegate void CloseConnectToDialogDialog();
        /// <summary>Delegate declaration for the method ConnectToServer</summary>
        internal delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string logOn, string password);
        /// <summary>Delegate declaration for the method LoadPropertiesDialog</summary>
        public delegate void LoadPropertiesDialog(string serverName, ISsmsObjectTypeInformation objectType);
        /// <summary>Timer delegate for automatic rename feature</summary>
        /// <param name="hWnd">Handler object</param>
        /// <param name="uMsg">Timer message</param>
        /// <param name="nIDEvent">Event identifer</param>
        /// <param name="dwTime">Timer interval</param>
        private delegate void TimerProc(
            IntPtr hWnd,
            uint uMsg,
            IntPtr nIDEvent,
            uint dwTime);
        #endregion Delegates

        #region Unmanaged Methods
        /// <summary>Create a timer with the specified time-out value</summary>
        /// <param name="hWnd">Handle to the window to be associated with the timer</param>
        /// <param name="nIDEvent">nonzero integer that identifies a timer.</param>
        /// <param name="uElapse">Time-out value, in milliseconds</param>
        /// <param name="lpTimerFunc">Pointer to the function to be notified when the time-out value elapses. for information about the function</param>
        /// <returns>The timer identifier of the new timer if successful</returns>
        [DllImport("user32.dll", EntryPoint = "SetTimer", ExactSpelling = true)]
        private static extern IntPtr SetTimer(
            IntPtr hWnd,
            IntPtr nIDEvent,
            uint uElapse,
            TimerProc lpTimerFunc);

        /// <summary>Destroy the specified timer</summary>
        /// <param name="hWnd">Handle to the window associated with the timer</param>
        /// <param name="uIDEvent">Identifier of the timer to be destroyed</param>
        /// <returns>True if successful; otherwise, false</returns>
        [DllImport("user32.dll", EntryPoint = "KillTimer", ExactSpelling = true)]
        private static extern bool KillTimer(
            IntPtr hWnd,
            IntPtr uIDEvent);
        #endregion Unmanaged Methods
    }
}
