/*
 * Connects a set of database search and refactoring commands to Visual Studio through the DTE
 * add-in interfaces. OnConnection stores the DTE and add-in objects, builds a top-level menu with
 * a search submenu and a Help submenu, adds Server Explorer context-menu commands and loads
 * options. Exec matches each command name against the add-in ProgID prefix. Help, activation and
 * update commands run directly. Server Explorer commands first wrap the current selection in an
 * MSVSObjectInformation and pass it to an Invoke method. That method gates on the trial notice,
 * checks the node, verifies the connection, builds a CurrentSession and hands off to a refactor
 * manager or tool window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Search.Msvs.MenuItems;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Data.Interop;
using Extensibility;
using Microsoft.VisualStudio.Shell;
using System.Collections;
using System.Linq;
using SelsaRen.Common.CommonLib;
using SelsaRen.Activation;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Search.Msvs
{
    /// <summary>
    /// The main class of the addin object SelsaRen Search.
    /// </summary>
    public partial class MsvsCommandTarget : IDTExtensibility2, IDTCommandTarget
    {        
        /// <summary>
        /// IsSqlDocument uses these two values: a document counts as SQL when its Language contains
        /// "SQL" or its full name ends with ".sql" in any letter case.
        /// </summary>
        internal const string SQL_LANGUAGE = "SQL";
        internal const string SQL_FILE_EXT = ".sql";
        /// <summary>
        /// The *_ID values are command bar names used to find or label menus, while the *_NAME
        /// values below are the captions the user sees. AddToMainMenu looks up MAIN_MENU_ID on the
        /// active menu bar so that a later connection reuses the existing top-level popup. MENU_ID
        /// is also the caption of both Server Explorer context popups.
        /// </summary>
        internal const string MAIN_MENU_ID = "SelsaRen";

        internal const string MENU_ID = "SelsaRen Search";
        internal const string HELP_SUBMENU_ID = "Help";
        private const string MAIN_MENU_NAME = "SelsaRen";
        /// <summary>
        /// The ampersand makes S the access key of this caption in the menu.
        /// </summary>
        private const string MENU_NAME = "SelsaRen &Search";
        private const string HELP_SUBMENU_NAME = "Help";

        /// <summary>
        /// These names are registered as command names by AttachToContextMenus, so each full
        /// command becomes "ProgID.&lt;name&gt;". Exec tests them with a prefix match next to the
        /// matching main-menu command name, so a context entry and its main-menu entry reach the
        /// same Invoke method. DeleteAllOldCommands looks up the same full names before they are
        /// registered again.
        /// </summary>
        private const string NAME_DATABASE_OBJECT_SEARCH_CONTEXT = "DatabaseObjectSearchContext";
        private const string NAME_DATABASE_TEXT_SEARCH_CONTEXT = "DatabaseTextSearchContext";
        private const string NAME_VISUAL_DEP_CONTEXT = "VisualDepContext";
        private const string NAME_SMART_RENAME_CONTEXT = "SmartRenameContext";
        private const string EDIT_EXTENDED_PROPERTIES_CONTEXT = "ExtendedPropertiesContext";

        internal const string DOCUMENT_KIND = "Document";

        /// <summary>
        /// IpcChannelName returns this value for every instance.
        /// </summary>
        private const string IPC_CHANNEL_NAME = "Visual Studio";

        /// <summary>
        /// Because this dictionary is static, all instances share it. AddToMainMenu clears it and
        /// then fills it under "ProgID.ShortName" keys; without the clear, a second build would
        /// fail on Dictionary.Add with duplicate keys. Exec and ShowEvaluationFormWrapper index it
        /// to delete the activation command. A missing key throws KeyNotFoundException, and both
        /// callers catch and log that.
        /// </summary>
        private static readonly Dictionary<string, AddInMenuItemBase> menus = new Dictionary<string, AddInMenuItemBase>();

        /// <summary>
        /// The constructor overwrites this field, so it refers to the most recently created
        /// instance; nothing shown here resets it.
        /// </summary>
        private static MsvsCommandTarget s_activeMsvsCommandTarget;
        /// <summary>
        /// Backs MarshallingControl and is only read or written through that property.
        /// </summary>
        private Control m_marshallingControl;


        #region Private data members

        /// <summary>
        /// Application default DTE object.
        /// </summary>
        private DTE2 m_dte;

        /// <summary>
        /// Current addin object.
        /// </summary>
        private AddIn m_addIn;

        /// <summary>
        /// Main menu for the current addin object.
        /// </summary>
        private CommandBarPopup m_addInMainMenu;

        /// <summary>
        /// Menu of the current addin object.
        /// </summary>
        private CommandBarPopup m_addInMenu;

        /// <summary>
        /// Submenu of the current addin object.
        /// </summary>
        private CommandBarPopup m_addInHelpSubMenu;

        /// <summary>
        /// Addin context menu for databases.
        /// </summary>
        private CommandBarPopup m_databaseContextMenu;

        /// <summary>
        /// Addin context menu for objects.
        /// </summary>
        private CommandBarPopup m_objectContextMenu;

        /// <summary>
        /// List if menus which have to be destroyed on ext_DisconnectMode == ext_dm_UserClosed 
        /// </summary>
        private readonly List<CommandBarControl> m_menusToDestroy = new List<CommandBarControl>();

        #region Object Search

        /// <summary>
        /// Each text/check pair holds one shortcut setting copied from ApplicationOptions by
        /// LoadShortcuts: the bool says whether the shortcut is on and the string is its key text.
        /// AddToMainMenu passes each pair to its menu item's constructor. UpdateShortcuts binds a
        /// key only when the flag is set and the text is not empty. Starting with String.Empty
        /// keeps those Length checks away from null before LoadShortcuts first runs.
        /// </summary>
        private string m_txtObject = String.Empty;
        private string m_txtText = String.Empty;
        private string m_txtRename = String.Empty;
        private string m_txtVisual = String.Empty;
        private string m_txtExtended = String.Empty;

        /// <summary>
        /// Set together with m_txtObject by LoadShortcuts, and tested before the object search
        /// command gets a key binding.
        /// </summary>
        private bool m_chkObject;

        /// <summary>
        /// Enables the text search shortcut stored in m_txtText.
        /// </summary>
        private bool m_chkText;

        /// <summary>
        /// Enables the rename shortcut stored in m_txtRename.
        /// </summary>
        private bool m_chkRename;

        /// <summary>
        /// Enables the dependency viewer shortcut stored in m_txtVisual.
        /// </summary>
        private bool m_chkVisual;

        /// <summary>
        /// Enables the extended properties shortcut stored in m_txtExtended; AddToMainMenu passes
        /// it to the editor's menu item.
        /// </summary>
        private bool m_chkExtended;

        #endregion

        /// <summary>
        /// Object search Tool window.
        /// </summary>
        private Window m_myToolWindowObjectSearch;

        /// <summary>
        /// Wraper for the Object Search toolHost user control.
        /// </summary>
        private ObjectSearchWraper m_objectSearchUserControl;

        /// <summary>
        /// Window visibility events for the Object Search dialog, visibility 
        /// events are needed for change in server explorers menu options.
        /// </summary>
        private WindowVisibilityEvents m_objectSearchVisibilityEvents;

        /// <summary>
        /// Counter for on-demand displaying evaluation form
        /// </summary>
        private static int s_countForEvaluationForm;

        #endregion


        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MsvsCommandTarget()
        {
            // Every construction replaces the static reference, so ActiveMsvsCommandTarget always
            // returns the latest instance.
            s_activeMsvsCommandTarget = this;
        }

        #endregion

        #region Class properties.

        /// <summary>
        /// Returns DTE object.
        /// </summary>
        public DTE2 GetDteObject
        {
            // Stays null until OnConnection has cast the host's application object to DTE2.
            get
            {
                return m_dte;
            }
        }

        #region Static Properties       
        /// <summary>
        /// The active command target.
        /// </summary>
        public static MsvsCommandTarget ActiveMsvsCommandTarget
        {
            get
            {
                // Returns null when no instance has been constructed yet.
                return s_activeMsvsCommandTarget;
            }
        }
        #endregion

        /// <summary>
        /// IPC channel name.
        /// </summary>
        public string IpcChannelName
        {
            get
            {
                // The channel name is a class constant, so every instance reports the same value.
                return IPC_CHANNEL_NAME;
            }
        }

        /// <summary>
        /// Gets or sets the control which should be used for marshalling.
        /// </summary>
        public Control MarshallingControl
        {
            // The accessors pass the value straight through, with no checks or events.
            get { return m_marshallingControl; }
            set { m_marshallingControl = value; }
        }
        #endregion

        #region IDTCommandTarget methods

        /// <summary>
        /// This is called when the user clicks on a menu item
        /// (more specifically when IDTCommand.Exec is called).
        /// </summary>
        /// <param name="CmdName">This is the internal name of the command.</param>
        /// <param name="ExecuteOption">This describes how the command was 
        /// executed.</param>
        /// <param name="VariantIn">This describes any input arguments 
        /// directly from the caller.</param>
        /// <param name="VariantOut">This can be used to return data back to the 
        /// caller.</param>
        /// <param name="Handled">This can be used to specify to Visual Studio 
        /// whether the command was handled by the add-in or not.</param>
        public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            // The whole command runs inside one try, so any exception is logged, handed to
            // HandleExceptionForRefactors and marked Handled. The finally block logs whether the
            // command was handled, and this also happens after each early return.
            try
            {
                // Sets the executing assembly as an entry assembly to the 
                // SelsaRen.Common.Misc.ProductInfo instance. This is needed for the crash reporter
                // functions (SelsaRen.Common.Misc.ProductInfo instance uses GetEntryAssembly method)
                ProductInfo.Instance.Initialize(SelsaRenProductId.Search, Assembly.GetExecutingAssembly().GetName().Version);
                LogHelper.LogInformation(string.Format("Executing command {0}", CmdName));                

                // Handled starts false and is set to true only by branches that finish a command.
                // The activation branch, when the product is already activated, leaves it false,
                // and so does the Options branch.
                Handled = false;

                #region Main add-in menu items
                // About is matched by exact equality, while the other commands use StartsWith. Any
                // command whose name starts with, for example, "ProgID.Help" also takes the Help
                // branch, so the order of these tests decides the outcome when one name is a
                // prefix of another.
                if (CmdName == (m_addIn.ProgID + "." + AboutMenu.COMMAND_NAME))
                {
                    RefactorManager.Instance.ShowAboutDialog(Utils.GetOwnerForm());
                    Handled = true;
                    return;
                }
                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + SupportForumMenu.COMMAND_NAME)))
                {
                    AddinWrapper.SupportCenter();
                    Handled = true;
                    return;
                }
                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + ActivateMenu.COMMAND_NAME)))
                {
                    // If the product is not yet activated, the activation dialog is shown. When
                    // activation succeeds, the command stored under the exact CmdName key is
                    // deleted from the menu. A failed lookup or delete is only logged, so Handled
                    // is still set. If the product is already activated, the branch returns
                    // without marking the command handled.
                    if (ActivationManager.Instance().State != ActivationState.Activated)
                    {
                        if (ActivationUI.ShowActivation(Utils.GetOwnerForm(), ActivationManager.Instance()))
                        {
                            LogHelper.LogInformation("Product activated");
                            try
                            {
                                menus[CmdName].DeleteCommand();
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogException("Error removing activation menu", ex);
                            }
                        }

                        Handled = true;
                        return;
                    }
                    return;
                }
                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + CheckForUpdatesMenu.COMMAND_NAME)))
                {
                    AddinWrapper.CheckForUpdates(Utils.GetOwnerForm(), false);
                    Handled = true;
                    return;
                }
                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + HelpMenu.COMMAND_NAME)))
                {
                    AddinWrapper.Help();
                    Handled = true;
                    return;
                }
                #endregion

                // From here on every command needs the Server Explorer. The window is fetched by
                // its kind constant and its Object is cast to UIHierarchy. With no selection the
                // user gets a warning and Handled stays false.
                EnvDTE.Window myServerExplorer = m_dte.Windows.Item(Constants.vsWindowKindServerExplorer);
                UIHierarchy serverExplorer = (UIHierarchy)myServerExplorer.Object;

                if (serverExplorer.SelectedItems == null)
                {
                    Messages.ShowWarning(Properties.GuiStrings.NONE_SELECTED_IN_SERVER_EXPLORER);
                    return;
                }
                MSVSObjectInformation objInfo;

                // One MSVSObjectInformation is built from the DTE and the hierarchy and shared by
                // all five Server Explorer handlers. Each handler accepts either its context-menu
                // name or its main-menu command name.
                objInfo = new MSVSObjectInformation(m_dte, serverExplorer);

                #region Server Explorer menu items

                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + NAME_SMART_RENAME_CONTEXT)) || StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + SmartRenameMenu.COMMAND_NAME)))
                {
                    InvokeSmartRename(objInfo);
                    Handled = true;
                    return;
                }
                else if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + EDIT_EXTENDED_PROPERTIES_CONTEXT)) || StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + ExtendedPropertyEditorMenu.COMMAND_NAME)))
                {
                    // This branch has no return statement, so control reaches the Options test
                    // below before Exec finishes.
                    InvokeEditExtendedProperties(objInfo);
                    Handled = true;
                }
                else if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + NAME_DATABASE_OBJECT_SEARCH_CONTEXT)) || StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + DatabaseObjectSearchMenu.COMMAND_NAME)))
                {
                    InvokeDatabaseObjectSearch(objInfo);
                    Handled = true;
                    return;
                }
                else if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + NAME_DATABASE_TEXT_SEARCH_CONTEXT)) || StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + DatabaseTextSearchMenu.COMMAND_NAME)))
                {
                    InvokeDatabaseTextSearch(objInfo);
                    Handled = true;
                    return;
                }
                else if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + NAME_VISUAL_DEP_CONTEXT)) || StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + ViewDependenciesMenu.COMMAND_NAME)))
                {
                    InvokeVisualDep(objInfo);
                    Handled = true;
                    return;
                }
                #endregion

                if (StringUtility.StartsWith(CmdName, (m_addIn.ProgID + "." + OptionsMenu.COMMAND_NAME)))
                {
                    // SearchOptionsForm gets CheckShortcuts as its callback. Only after OK does
                    // UpdateShortcuts reload the saved options and rebind the keys.
                    SearchOptionsForm f = new SearchOptionsForm();
                    f.SCCallback = CheckShortcuts;
                    if (f.ShowDialog() == DialogResult.OK)
                        UpdateShortcuts();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in EXEC", ex);
                // No selected node is available at this level, so the overload without a reconnect
                // attempt is used.
                HandleExceptionForRefactors(ex);
                Handled = true;
            }
            finally
            {
                LogHelper.LogInformation(string.Format("Command {0} {1}", CmdName, Handled ? "handled" : "not handled"));
            }
        }

        /// <summary>
        /// Callback for SearchOptionsForm: passes the shortcut text to
        /// RefactorManager.InvokeOptions and returns that method's string unchanged.
        /// </summary>
        private string CheckShortcuts(string shortcut)
        {
            return RefactorManager.Instance.InvokeOptions(shortcut);
        }

        #endregion

        #region IDTExtensibility2 methods

        /// <summary>
        /// OnAddInsUpdate has been implemented empty.
        /// </summary>
        /// <param name="custom">Array of parameters that are 
        /// host application specific.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>
        /// OnBeginShutdown has been implemented empty.
        /// </summary>
        /// <param name="custom">Array of parameters that are 
        /// host application specific.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// This method with the code is invoked when the Visual Studio get loaded
        /// or the addin is connected.
        /// </summary>
        /// <param name="application"> Main host application object.</param>
        /// <param name="connectMode">Describes how the Add-in is being loaded.</param>
        /// <param name="addInInst">Object representing this Add-in.</param>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The product info is initialised here and again in Exec. The "as" cast leaves m_addIn
            // null without an error, but a null DTE raises an exception, which the catch below
            // sends to the exception reporter. Menus are built only for the Startup and
            // AfterStartup connect modes; any other mode only stores the two fields.
            try
            {
                LogHelper.LogInformation("MsvsCommandTarget OnConnection invoked.");
                ProductInfo.Instance.Initialize(SelsaRenProductId.Search, Assembly.GetExecutingAssembly().GetName().Version);

                m_addIn = addInInst as AddIn;

                m_dte = application as DTE2;
                if (m_dte == null)
                {
                    throw new Exception("DTE not created.");
                }

                // If the add-in is loaded after or at the startup of Visual Studio,
                // creates the menus, context menus and loads the options
                if ((ext_ConnectMode.ext_cm_AfterStartup == connectMode) || (ext_ConnectMode.ext_cm_Startup == connectMode))
                {
                    // AddToMainMenu initialises RefactorManager and ServerExplorerManager and
                    // loads shortcuts before it creates menu items. If it fails it rethrows, so
                    // AddToContextMenu and the options Load are skipped. AddToContextMenu logs its
                    // own errors and never throws.
                    AddToMainMenu();
                    AddToContextMenu();
                    ApplicationOptions.Instance.Load();
                }
            }
            catch (Exception ex)
            {
                // If the reporter itself fails, both the reporter error and the original exception
                // are logged, so the first cause is kept. No exception escapes OnConnection to the
                // host.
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

        /// <summary>
        /// Occurs after the IDE is fully loaded and UIContexts are populated 
        /// with their proper values according to the solution's contents.
        /// </summary>
        /// <param name="custom">Custom</param>
        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>
        /// Supplies the ability to determine the availability 
        /// and text of the command.
        /// </summary>
        /// <param name="cmdName">Internal name of the command</param>
        /// <param name="neededText">Type of text needed</param>
        /// <param name="statusOption">Command status option</param>
        /// <param name="CommandText">Command text</param>
        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object CommandText)
        {
        }
        #endregion

        #region Add to existing VS menu


        /// <summary>
        /// Fetch selected connection's PPW
        /// </summary>
        private void GetSelectedDataConnectionString(string connectionName)
        {
            // Gets the data connection services through a ServiceProvider that wraps the DTE COM
            // object. It then scans the connections by index for the first name that matches,
            // opens that connection through the connection manager and shows the string from
            // GetConnectionString in a message box. The method returns without output when no name
            // matches.
            ServiceProvider serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)m_dte);
            IVsDataConnectionsService dataConnectionService = (IVsDataConnectionsService)serviceProvider.GetService(typeof(IVsDataConnectionsService));
            IVsDataConnectionManager dataConnectionManager = (IVsDataConnectionManager)serviceProvider.GetService(typeof(IVsDataConnectionManager));
            IVsDataProviderManager dataProviderManager = (IVsDataProviderManager)serviceProvider.GetService(typeof(IVsDataProviderManager));

            string connName, connString;
            Guid providerGuid;
            IVsDataConnection conn;

            for (int nId = 0; nId < dataConnectionService.Count; nId++)
            {
                connName = dataConnectionService.GetConnectionName(nId);

                // Passing true to String.Compare ignores case, so "MyConn" matches "myconn", and
                // the loop stops at the first match.
                if (String.Compare(connectionName, connName, true) == 0)
                {
                    providerGuid = dataConnectionService.GetProvider(nId);
                    connString = dataConnectionService.GetConnectionString(nId);
                    conn = dataConnectionManager.GetDataConnection(ref providerGuid, connString, true);
                    Messages.ShowMessage(GetConnectionString(conn), "");
                    return;
                }
            }
        }

        /// <summary>
        /// Follows a chain of members by reflection: ObjectStore, then Connection, then
        /// ConnectionSupport, then ConnectionString. Each member may be a field or a property,
        /// public or not. A missing member or a null link throws; the exception is logged and null
        /// is returned.
        /// </summary>
        private string GetConnectionString(IVsDataConnection objIVsDataConnection)
        {
            string connString = null;

            try
            {
                Type t = objIVsDataConnection.GetType();
                Object obj = objIVsDataConnection;
                Object objOS = t.InvokeMember("ObjectStore", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);

                t = objOS.GetType();
                obj = objOS;
                Object objConn = t.InvokeMember("Connection", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);

                t = objConn.GetType();
                obj = objConn;
                Object objConnSupport = t.InvokeMember("ConnectionSupport", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);

                t = objConnSupport.GetType();
                obj = objConnSupport;
                connString = (string)t.InvokeMember("ConnectionString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in GetConnectionString", ex);
            }
            return connString;
        }
        
        /// <summary>
        /// Method returns true if message should be displayed and
        /// display evaluation browser if needed.
        /// </summary>
        /// <returns></returns>
        private bool ShowEvaluationFormWrapper()
        {
            // Returns true when the caller may go on. If the product is no longer runnable, the
            // trial notice always appears. If it is runnable but not activated, the notice appears
            // when the counter is a multiple of 25: counter values 0, 25 and 50 match, which are
            // the 1st, 26th and 51st calls. The counter rises after the test. An activated,
            // runnable product never sees the notice.
            bool proceed = false;

            // Check if evaluation expired
            if (!ActivationManager.Instance().IsRunnable)
            {
                proceed = true;
            }
            // Evaluation form should be shown interval of 25 times
            else if (ActivationManager.Instance().State != ActivationState.Activated)
            {
                proceed = (s_countForEvaluationForm % 25 == 0);
                ++s_countForEvaluationForm;
            }

            if (!proceed)
            {
                return true;
            }

            if (ActivationUI.ShowTrialNotice(Utils.GetOwnerForm(), ActivationManager.Instance()))
            {
                LogHelper.LogInformation("Product activated");
                try
                {
                    // After the notice returns true, the Activate command is removed only if the
                    // state is now Activated. Its key is ProgID + ".Activate". A missing key or a
                    // failed delete is logged, and the method still returns true.
                    if (ActivationManager.Instance().State == ActivationState.Activated)
                        menus[$@"{m_addIn.ProgID}{".Activate"}"].DeleteCommand();
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error removing activation menu", ex);
                }

                return true;
            }
            else
            {
                // False means the notice was dismissed without approval, and every Invoke method
                // then returns at once.
                return false;
            }
        }

        /// <summary>
        /// Invokes Visual Dependencies refactor on the selected object or database
        /// </summary>
        /// <param name="obj">Holds the information on the selected object in the server explorer.</param>
        private void InvokeVisualDep(MSVSObjectInformation obj)
        {
            // Visual dependencies run on a database node or on an applicable object. The session
            // uses integrated security when Username is null. For a database node selectedItems
            // stays null. Otherwise it holds one four-part name: server "srv", database "Sales",
            // schema "dbo" and object "Orders" give "srv.Sales.dbo.Orders".
            LogHelper.LogInformation("InvokeVisualDep is called.");

            // Displaying evaluation form on-demand, it is also displayed for each 25th connection
            if (!ShowEvaluationFormWrapper())
            {
                return;
            }

            if (!obj.IsDatabaseNode && !obj.IsApplicable)
            {
                Messages.ShowWarning(Properties.GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER);
                return;
            }

            // A connection check with false gates the work. The exception handler later calls the
            // same check with true to re-establish the connection after a permission error.
            if (Utils.CheckConnectionForSelectedNode(false, obj))
            {
                try
                {
                    // Setting current session using the object information
                    CurrentSession currentSession = new CurrentSession(obj.Server, obj.Database, obj.Username == null, obj.Username, obj.Password);
                    // Selected nodes
                    string[] selectedItems = null;

                    if (!obj.IsDatabaseNode)
                    {
                        selectedItems = new[] { $@"{obj.Server}.{obj.Database}.{obj.ObjectSchema}.{obj.ObjectName}" };
                    }

                    // Invoking visual dependencies refactor on the given session with the selected nodes
                    RefactorManager.Instance.InvokeVisualDependencies(currentSession, selectedItems);
                }
                catch (Exception ex)
                {
                    HandleExceptionForRefactors(ex, obj);
                }
            }
        }

        /// <summary>
        /// Invokes Database Text Search refactor.
        /// </summary>
        /// <param name="obj">Holds the information on the selected object in the server explorer.</param>
        private void InvokeDatabaseTextSearch(MSVSObjectInformation obj)
        {
            // Text search needs only a server name and a database name, so it works from any node
            // that carries both, unlike the object-based commands.
            LogHelper.LogInformation("InvokeDatabaseTextSearch is called.");

            // Displaying evaluation form on demand, it is also displayed for each 25th connection
            if (!ShowEvaluationFormWrapper())
            {
                return;
            }

            if (String.IsNullOrEmpty(obj.Server) || String.IsNullOrEmpty(obj.Database))
            {
                Messages.ShowWarning(Properties.GuiStrings.GUI_CANNOT_PERFORM_OBJECT_DATABASE_SEARCH);
                return;
            }

            if (Utils.CheckConnectionForSelectedNode(false, obj))
            {
                try
                {
                    // The splash screen is shown before the slower steps start; the arguments are
                    // passed as given.
                    ProgressSplashScreen.ShowSplashScreen(null, false, 100);

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // This session takes IntegratedSecurity from obj, while the other Invoke
                        // methods infer it from a null Username.
                        CurrentSession currentSession = new CurrentSession(obj.Server, obj.Database, obj.IntegratedSecurity, obj.Username, obj.Password);
                        
                        // These static Helper values are set before the tool window is requested.
                        // CallingObjects is cleared first so that an earlier command's selection
                        // does not carry over.
                        Helper.CSession = currentSession;
                        Helper.CallingObjects = null;
                        Helper.ChangeVSMenu = true;
                        
                        try
                        {
                            // Only Table and View selections fill in CallingObjects. A sub-object
                            // gives [class, parent schema, parent name, name]: column "Id" under
                            // dbo.Orders gives {"Table","dbo","Orders","Id"}. A table gives
                            // [class, schema, name]. A failure here only clears the array, and the
                            // search window still opens.
                            string[] arrIDSObjectClasses = new string[] { "Table", "View" };
                            if (Array.IndexOf(arrIDSObjectClasses, obj.ObjectClass.ToString()) >= 0)
                            {
                                if (obj.IsSubObject)
                                {
                                    Helper.CallingObjects = new object[] { obj.ObjectClass.ToString(), obj.ParentSchema,
                                        obj.ParentName, obj.ObjectName };
                                }
                                else
                                {
                                    Helper.CallingObjects = new object[] { obj.ObjectClass.ToString(), obj.ObjectSchema, obj.ObjectName };
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException("Exc in MSVS:IDS", ex);
                            Helper.CallingObjects = null;
                        }

                        //show database text search
                        object controlParent = null;
                        // Asks Utils for a tool window hosting the TextSearchWraper type from this
                        // assembly, captioned "Database text search". The hosted control comes
                        // back through controlParent.
                        Utils.GetToolWindowControlFromPool(m_dte, m_addIn, Assembly.GetExecutingAssembly().Location, typeof(TextSearchWraper).FullName, "Database text search", ref controlParent, true);                            
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The cursor is reset whether or not the window opened. The bare rethrow
                        // above passes errors to the outer catch, which logs and handles them.
                        Cursor.Current = Cursors.Default;
                    }                    
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Exception in MSVS:InvokeDatabaseTextSearch", ex);
                    HandleExceptionForRefactors(ex, obj);
                }
            }
        }

        /// <summary>
        /// Invoked when Object Search object window is beeing shown
        /// </summary>
        /// <param name="window"></param>
        private void objectSearch_WindowShowing(Window window)
        {
            vsWindowType windowType = window.Type;
        }

        /// <summary>
        /// Invoked when Object Search object window is being hiden
        /// </summary>
        /// <param name="window"></param>
        private void objectSearch_WindowHiding(Window window)
        {
            vsWindowType windowType = window.Type;
        }

        /// <summary>
        /// Invokes Extended Properties editor with optionally opened object if it is an object node
        /// </summary>
        /// <param name="obj">Holds the information on the selected object in the server explorer.</param>
        private void InvokeEditExtendedProperties(MSVSObjectInformation obj)
        {
            // Extended properties run on a database node or on an applicable object. The session
            // again uses integrated security when Username is null.
            LogHelper.LogInformation("InvokeEditExtendedProperties is called.");

            // Displaying evaluation form on-demand, it is also displayed for each 25th connection
            if (!ShowEvaluationFormWrapper())
            {
                return;
            }

            if (!obj.IsDatabaseNode && !obj.IsApplicable)
            {
                Messages.ShowWarning(Properties.GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES);
                return;
            }

            if (Utils.CheckConnectionForSelectedNode(false, obj))
            {
                try
                {
                    CurrentSession currentSession = new CurrentSession(obj.Server, obj.Database, obj.Username == null, obj.Username, obj.Password);
                    // A Database is built from the session, and its DatabaseInfo goes to the
                    // editor with "MS_Description" as the property name argument. The dialog is
                    // shown modally over the owner form, and the using block disposes the editor
                    // when it closes.
                    Database database = new Database(currentSession);

                    Form parentForm = new Form();

                    using (ExtendedPropertiesEditorForm extendedPropertiesEditorForm = new ExtendedPropertiesEditorForm(
                                            parentForm,
                                            database.DatabaseInfo, "MS_Description"))
                    {
                        extendedPropertiesEditorForm.ShowDialog(Utils.GetOwnerForm());
                    }

                }
                catch (Exception ex)
                {
                    HandleExceptionForRefactors(ex, obj);
                }
            }
        }

        /// <summary>
        /// Invokes Smart Rename refactor with optionally selected object if it is an object node
        /// </summary>
        /// <param name="obj">Holds the information on the selected object in the server explorer.</param>
        private void InvokeSmartRename(MSVSObjectInformation obj)
        {
            // Only applicable procedures, functions, views and tables can be renamed; every other
            // selection falls through to the warning at the end.
            LogHelper.LogInformation("Search InvokeSmartRename is called.");

            // Displaying evaluation form on-demand, it is also displayed for each 25th connection
            if (!ShowEvaluationFormWrapper())
            {
                return;
            }

            if (obj.IsApplicable)
            {
                if (obj.ObjectClass == SqlObjClass.Procedure ||
                    obj.ObjectClass == SqlObjClass.Function ||
                    obj.ObjectClass == SqlObjClass.View ||
                    obj.ObjectClass == SqlObjClass.Table)
                {
                    try
                    {
                        if (Utils.CheckConnectionForSelectedNode(false, obj))
                        {
                            string sqlObjectClass = obj.ObjectClass.ToString();
                            CurrentSession currentSession;

                            // On a sub-object the class becomes "Column" for tables and views and
                            // "Parameter" for procedures and functions. The rename then gets the
                            // parent's schema and name: column "Id" in dbo.Orders passes
                            // ("Column","dbo","Id","Orders"), while table dbo.Orders passes
                            // ("Table","dbo","Orders",null).
                            if (obj.IsSubObject)
                            {
                                switch (obj.ObjectClass)
                                {
                                    case SqlObjClass.Table:
                                    case SqlObjClass.View:
                                        sqlObjectClass = "Column";
                                        break;
                                    case SqlObjClass.Procedure:
                                    case SqlObjClass.Function:
                                        sqlObjectClass = "Parameter";
                                        break;
                                }
                            }

                            // Currect session for the selected object
                            currentSession = new CurrentSession(obj.Server, obj.Database, obj.Username == null, obj.Username, obj.Password);
                            // Invoking smart rename on the given session with object information
                            RefactorManager.Instance.InvokeSmartRenameRefactor(currentSession, sqlObjectClass, obj.IsSubObject ? obj.ParentSchema : obj.ObjectSchema, obj.ObjectName, obj.IsSubObject ? obj.ParentName : null);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Exception in InvokeSmartRename", ex);
                        HandleExceptionForRefactors(ex, obj);
                    }

                    // This return skips the warning whether the rename ran, failed, or the
                    // connection check declined.
                    return;
                }
            }

            Messages.ShowWarning(Properties.GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
        }

        /// <summary>
        /// Handle refactors exceptions.
        /// </summary>
        /// <param name="ex">The exception thrown.</param>
        private void HandleExceptionForRefactors(Exception ex)
        {
            // We are creating new exception here with new message so that it is called without the Stack trace
            if (AddinWrapper.IsServerDisabled(ex.Message) || AddinWrapper.IsInsufficientPermission(ex.Message))
            {
                string message = ex.Message;
                try
                {
                    if (message.Contains("password="))
                    {
                        // If ";initial catalog" is absent, or comes before the password, the text
                        // from "password=" to the next ';' or the end is replaced. For example,
                        // "user id=sa;password=abc;timeout=5" becomes "user
                        // id=sa;password=****;timeout=5". Otherwise the span up to the catalog
                        // marker is replaced by String.Replace.
                        int passwordStart = message.IndexOf("password=");
                        int passwordEnd = message.IndexOf(";initial catalog");
                        if (passwordEnd < passwordStart)
                        {
                            // Without the catalog marker, the text up to the next ';' is masked.
                            passwordEnd = message.IndexOf(';', passwordStart);
                            if (passwordEnd < 0) passwordEnd = message.Length;
                            message = message.Substring(0, passwordStart) + "password=****" + message.Substring(passwordEnd);
                        }
                        else
                        {
                            message = message.Replace(message.Substring(passwordStart, (passwordEnd - passwordStart)), "password=****;initial catalog");
                        }
                    }
                }
                catch
                {
                }
                Messages.ShowException(new Exception(message), "");
            }
            else if (SelsaRen.Refactor.Helper.AreInputParameterIncorrect(ex.Message))
            {
                string message = ex.Message;
                try
                {
                    // In this branch masking uses only the catalog marker, and any failure is
                    // ignored by the empty catch.
                    if (message.Contains("password="))
                    {
                        int passwordStart = message.IndexOf("password=");
                        int passwordEnd = message.IndexOf(";initial catalog");
                        message = message.Replace(message.Substring(passwordStart, (passwordEnd - passwordStart)), "password=****;initial catalog");
                    }
                }
                catch
                {
                }
                Messages.ShowException(new Exception(message), "");
            }
            else
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>
        /// Handle refactors exceptions.
        /// </summary>
        /// <param name="ex">The exception to be handled.</param>
        /// <param name="obj">The information about the selected node.</param>
        private void HandleExceptionForRefactors(Exception ex, MSVSObjectInformation obj)
        {
            // This overload only handles insufficient permission. After the masked message, it
            // calls the connection check with true to reconnect the selected node. Every other
            // error, including a disabled server, goes to the single-argument overload.
            if (AddinWrapper.IsInsufficientPermission(ex.Message))
            {
                string message = ex.Message;
                try
                {
                    if (message.Contains("password="))
                    {
                        // Same masking as the single-argument overload: for example, "user
                        // id=sa;password=abc" with no catalog marker becomes "user
                        // id=sa;password=****".
                        int passwordStart = message.IndexOf("password=");
                        int passwordEnd = message.IndexOf(";initial catalog");
                        if (passwordEnd < passwordStart)
                        {
                            // Without the catalog marker, the text up to the next ';' is masked.
                            passwordEnd = message.IndexOf(';', passwordStart);
                            if (passwordEnd < 0) passwordEnd = message.Length;
                            message = message.Substring(0, passwordStart) + "password=****" + message.Substring(passwordEnd);
                        }
                        else
                            message = message.Replace(message.Substring(passwordStart, (passwordEnd - passwordStart)), "password=****;initial catalog");
                    }
                }
                catch
                {
                }

                Messages.ShowException(new Exception(message), "");
                // Reestablish connection to the server
                Utils.CheckConnectionForSelectedNode(true, obj);
            }
            else
            {
                HandleExceptionForRefactors(ex);
            }
        }
        #endregion

        #region Invoke object search methods

        /// <summary>
        /// Loads keyboard shortcuts from registry
        /// </summary>
        private void LoadShortcuts()
        {
            // Options are reloaded on every call, so the UpdateShortcuts call after the Options
            // dialog picks up the values just saved.
            ApplicationOptions.Instance.Load();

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

        /// <summary>
        /// Updates keyboard shortcuts for particular commands
        /// </summary>
        private void UpdateShortcuts()
        {
            // Four commands are looked up by their full names and rebound. Each gets either
            // ["Global::" + text] or an empty array, which removes its bindings. Enabled text
            // "Ctrl+Shift+F" becomes "Global::Ctrl+Shift+F". A lookup or binding failure is logged
            // and rethrown to Exec's handler.
            try
            {
                // Load current shortcuts
                LoadShortcuts();

                // Apply new shortcuts
                Command cmd = m_dte.Commands.Item(m_addIn.ProgID + ".DatabaseObjectSearchMenu", -1);
                if (m_chkObject && m_txtObject.Length > 0)
                    cmd.Bindings = new object[] { "Global::" + m_txtObject };
                else
                    cmd.Bindings = new object[] { };

                cmd = m_dte.Commands.Item(m_addIn.ProgID + ".DatabaseTextSearchMenu", -1);
                if (m_chkText && m_txtText.Length > 0)
                    cmd.Bindings = new object[] { "Global::" + m_txtText };
                else
                    cmd.Bindings = new object[] { };

                cmd = m_dte.Commands.Item(m_addIn.ProgID + ".ViewDependencies", -1);
                if (m_chkVisual && m_txtVisual.Length > 0)
                    cmd.Bindings = new object[] { "Global::" + m_txtVisual };
                else
                    cmd.Bindings = new object[] { };

                cmd = m_dte.Commands.Item(m_addIn.ProgID + ".SmartRename", -1);
                if (m_chkRename && m_txtRename.Length > 0)
                    cmd.Bindings = new object[] { "Global::" + m_txtRename };
                else
                    cmd.Bindings = new object[] { };
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in UpdateShortcuts", ex);
                throw;
            }
        }

        #endregion

        #region Addin menu handling

        /// <summary>
        /// Creates the main add-in menu, its submenus and commands
        /// </summary>
        private void AddToMainMenu()
        {
            LogHelper.LogInformation("Creating main menu commands.");

            try
            {
                // These initialisations and LoadShortcuts run first, because the menu items below
                // take the shortcut fields as constructor arguments.
                RefactorManager.Instance.Initialize(m_dte);
                ServerExplorerManager.Initialize();
                LoadShortcuts();

                CommandBars commandBars = m_dte.CommandBars as CommandBars;
                if (commandBars == null)
                {
                    throw new Exception("DTE.CommandBars object is unavailable.");
                }

                CommandBar menuBar = commandBars.ActiveMenuBar;
                if (menuBar == null)
                {
                    throw new Exception("MenuBar CommandBar object is unavailable.");
                }

                try
                {
                    // The indexer throws when no control has this name, and the catch then creates
                    // the menu. The new popup goes at the index of the popup whose command bar is
                    // "Tools", so Tools moves one place right; the last match wins, and position 1
                    // is used when none is found. The menu is temporary.
                    m_addInMainMenu = menuBar.Controls[MAIN_MENU_ID] as CommandBarPopup;
                }
                catch (Exception)
                {
                    // Main menu doesn't exist yet, place it at the position of the Tools menu
                    int position = 1;
                    foreach (CommandBarControl control in menuBar.Controls)
                    {
                        if (control.Type == MsoControlType.msoControlPopup)
                        {
                            CommandBarPopup popup = (CommandBarPopup)control;
                            if (popup.CommandBar.Name == "Tools")
                            {
                                position = control.Index;
                            }
                        }
                    }

                    m_addInMainMenu = menuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true) as CommandBarPopup;
                    if (m_addInMainMenu == null)
                    {
                        throw new Exception("addInMainMenu CommandBar object couldn't be created.");
                    }

                    try
                    {
                        // A failure to set the bar name is only logged, and the caption is still
                        // set.
                        m_addInMainMenu.CommandBar.Name = MAIN_MENU_ID;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(ex);
                    }
                    m_addInMainMenu.Caption = MAIN_MENU_NAME;
                }

                // The search popup is added at position 1 of the main menu on every build, even
                // when the main menu already existed. The Help popup is then added at position 1
                // inside it, so commands added later come after Help.
                m_addInMenu = m_addInMainMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
                if (m_addInMenu == null)
                {
                    throw new Exception("AddInMenu CommandBar object couldn't be created.");
                }

                try
                {
                    m_addInMenu.CommandBar.Name = MENU_ID;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ex);
                }
                m_addInMenu.Caption = MENU_NAME;

                m_addInHelpSubMenu = m_addInMenu.CommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true) as CommandBarPopup;
                if (m_addInHelpSubMenu == null)
                {
                    throw new Exception("AddInMenu CommandBar object couldn't be created.");
                }

                try
                {
                    m_addInHelpSubMenu.CommandBar.Name = HELP_SUBMENU_ID;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(ex);
                }
                m_addInHelpSubMenu.Caption = HELP_SUBMENU_NAME;

                // Clearing here lets the Add calls below run again on a rebuild without
                // duplicate-key errors.
                menus.Clear();

                // Help submenu commands
                AboutMenu aboutMenu = new AboutMenu(m_dte, m_addIn);
                aboutMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, aboutMenu.ShortName), aboutMenu);

                HelpMenu helpMenu = new HelpMenu(m_dte, m_addIn);
                helpMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, helpMenu.ShortName), helpMenu);

                SupportForumMenu supportForumMenu = new SupportForumMenu(m_dte, m_addIn);
                supportForumMenu.AddCommand(m_addInHelpSubMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, supportForumMenu.ShortName), supportForumMenu);

                // Main add-in menu commands
                CheckForUpdatesMenu checkForUpdatesMenu = new CheckForUpdatesMenu(m_dte, m_addIn);
                // When the product is activated, Check for updates starts a group. Otherwise the
                // Activate item is added after it, and it is the only item whose presence depends
                // on the activation state.
                if (ActivationManager.Instance().State == ActivationState.Activated)
                {
                    checkForUpdatesMenu.SeparatorMenu = true;
                }
                checkForUpdatesMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, checkForUpdatesMenu.ShortName), checkForUpdatesMenu);

                if (ActivationManager.Instance().State != ActivationState.Activated)
                {
                    ActivateMenu activateMenu = new ActivateMenu(m_dte, m_addIn);
                    activateMenu.AddCommand(m_addInMenu.CommandBar);
                    menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, activateMenu.ShortName), activateMenu);
                }

                OptionsMenu optionsMenu = new OptionsMenu(m_dte, m_addIn);
                optionsMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, optionsMenu.ShortName), optionsMenu);

                ExtendedPropertyEditorMenu extendedPropertyEditorMenu = new ExtendedPropertyEditorMenu(m_dte, m_addIn, m_chkExtended, m_txtExtended);
                extendedPropertyEditorMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, extendedPropertyEditorMenu.ShortName), extendedPropertyEditorMenu);

                SmartRenameMenu smartRenameMenu = new SmartRenameMenu(m_dte, m_addIn, m_chkRename, m_txtRename);
                smartRenameMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, smartRenameMenu.ShortName), smartRenameMenu);

                ViewDependenciesMenu viewDependenciesMenu = new ViewDependenciesMenu(m_dte, m_addIn, m_chkVisual, m_txtVisual);
                viewDependenciesMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, viewDependenciesMenu.ShortName), viewDependenciesMenu);

                DatabaseTextSearchMenu databaseTextSearchMenu = new DatabaseTextSearchMenu(m_dte, m_addIn, m_chkText, m_txtText);
                databaseTextSearchMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, databaseTextSearchMenu.ShortName), databaseTextSearchMenu);

                DatabaseObjectSearchMenu databaseObjectSearchMenu = new DatabaseObjectSearchMenu(m_dte, m_addIn, m_chkObject, m_txtObject);
                databaseObjectSearchMenu.AddCommand(m_addInMenu.CommandBar);
                menus.Add(string.Format("{0}.{1}", m_addIn.ProgID, databaseObjectSearchMenu.ShortName), databaseObjectSearchMenu);

                // Set separators for the menu items and their subitems
                foreach (CommandBarControl control in m_addInMenu.Controls)
                {
                    control.BeginGroup = DoesCommandBeginGroup(control.Caption, menus);

                    CommandBarPopup popup = control as CommandBarPopup;
                    if (popup != null)
                    {
                        foreach (CommandBarControl subControl in popup.Controls)
                        {
                            subControl.BeginGroup = DoesCommandBeginGroup(subControl.Caption, menus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error creating main menu commands", ex);
                throw;
            }
        }

        /// <summary>
        /// Scans the dictionary in order and returns SeparatorMenu from the first item whose
        /// ButtonText equals the caption, ignoring case. With no match the result is false.
        /// </summary>
        private bool DoesCommandBeginGroup(string commandCaption, Dictionary<string, AddInMenuItemBase> dict)
        {
            bool beginGroup = false;
            foreach (KeyValuePair<string, AddInMenuItemBase> pair in dict)
            {
                if (String.Compare(pair.Value.ButtonText, commandCaption, true) == 0)
                {
                    beginGroup = pair.Value.SeparatorMenu;
                    break;
                }
            }
            return beginGroup;
        }

        /// <summary>
        /// From the string Name Of ToolBar.
        /// Test if there is a reference file (.resx)associated with the current CultureInfo 
        /// language, if so ,fetchs its from from the reference file.
        /// Otherwise, returns the Name Of ToolBar given as parameter.
        /// </summary>

        private string GetToolBarName(string name)
        {
            // The resource key is built from the DTE locale. Chinese locales use the parent
            // culture's name plus "Tools"; other languages use the two-letter code, so LocaleID
            // 1033 (en-US) gives "enTools". Only the four caught exceptions fall back to the name
            // argument.
            try
            {
                ResourceManager rm = new ResourceManager("iucon.msvs.ObjectFinder.CommandBar", Assembly.GetExecutingAssembly());
                CultureInfo currCult = new CultureInfo(m_dte.LocaleID);
                string toolBarName;

                if (currCult.TwoLetterISOLanguageName == "zh")
                {
                    //Saving the culture info by name
                    CultureInfo currCultAsia = currCult.Parent;
                    toolBarName = currCultAsia.Name + "Tools";
                }
                else
                {
                    toolBarName = currCult.TwoLetterISOLanguageName + "Tools";
                }

                string commandBarName = rm.GetString(toolBarName);

                return commandBarName;
            }
            catch (ArgumentException)
            {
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
                return name;
            }
        }

        /// <summary>
        /// Deletes any command already registered under each entry's full name, so the
        /// AddNamedCommand2 calls in AttachToContextMenus do not collide. Each item has its own
        /// catch, so one missing command does not stop the rest.
        /// </summary>
        private void DeleteAllOldCommands(List<ApexMSVSMenu> menusToDelete)
        { 
            Command cmd;

            foreach (ApexMSVSMenu menu in menusToDelete)
            {
                try
                {
                    cmd = m_dte.Commands.Item(m_addIn.ProgID + "." + menu.Name, -1);
                    if (cmd != null)
                    {
                        cmd.Delete();
                    }
                }
                catch { }
            }
        }

        #region Context menu
        /// <summary>
        /// Adds addin to the context menus for the full width grid
        /// </summary>
        private void AddToContextMenu()
        {
            try
            {
                LogHelper.LogInformation("AddToContextMenu invoked.");

                // The same list drives both the deletion of old commands and the registration of
                // new ones, so the two steps always cover the same names.
                List<ApexMSVSMenu> contextMenusToAdd = PrepareContextMenuItems();

                // Delete all commands
                DeleteAllOldCommands(contextMenusToAdd);

                //create addin context menus
                CommandBarControl tmpDatabaseContextCommandBarControl = null;
                CommandBarControl tmpObjectContextCommandBarControl = null;

                // The database popup goes into "Server Explorer" in both cases; IsMsvs2005 only
                // chooses which command bar receives the object popup.
                if (Utils.IsMsvs2005(m_dte))
                {
                    tmpDatabaseContextCommandBarControl = ((CommandBars) m_dte.CommandBars)["Server Explorer"].Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    tmpObjectContextCommandBarControl = ((CommandBars) m_dte.CommandBars)["Single objet"].Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                else
                {
                    tmpDatabaseContextCommandBarControl = ((CommandBars) m_dte.CommandBars)["Server Explorer"].Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    tmpObjectContextCommandBarControl = ((CommandBars) m_dte.CommandBars)["Object Node"].Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                // The casts work because both controls were added as msoControlPopup. Both popups
                // get the MENU_ID caption and start a new group.
                m_databaseContextMenu = (CommandBarPopup) tmpDatabaseContextCommandBarControl;
                m_databaseContextMenu.Caption = MENU_ID;
                m_databaseContextMenu.BeginGroup = true;

                m_objectContextMenu = (CommandBarPopup) tmpObjectContextCommandBarControl;
                m_objectContextMenu.Caption = MENU_ID;
                m_objectContextMenu.BeginGroup = true;

                AttachToContextMenus(contextMenusToAdd);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in AddToContextMenu", ex);
            }
        }

        /// <summary>
        /// Prepares context menu items to be added
        /// </summary>
        /// <returns>List of ApexMSVSMenu instances</returns>
        private List<ApexMSVSMenu> PrepareContextMenuItems()
        {
            // Builds five entries. Object search, text search and view dependencies go into both
            // popups; Safe rename goes only into the object popup, and Extended properties only
            // into the database popup. A separator comes before view dependencies and before
            // extended properties, and only the two search entries have icons.
            List<ApexMSVSMenu> contextMenusToAdd = new List<ApexMSVSMenu>();

            ApexMSVSMenu apexMenu = new ApexMSVSMenu()
            {
                Name = NAME_DATABASE_OBJECT_SEARCH_CONTEXT,
                Label = "Database object search...",
                Description = "Open database object search dialog",
                Icon = ResourcesHelper.ObjectSearchIcon,
                IsInDatabaseContextMenu = true,
                IsInObjectContextMenu = true,
                HasSeparatorBeforeIt = false
            };

            contextMenusToAdd.Add(apexMenu);

            apexMenu = new ApexMSVSMenu()
            {
                Name = NAME_DATABASE_TEXT_SEARCH_CONTEXT,
                Label = "Database text search...",
                Description = "Open database text search dialog",
                Icon = ResourcesHelper.TextSearchIcon,
                IsInDatabaseContextMenu = true,
                IsInObjectContextMenu = true,
                HasSeparatorBeforeIt = false
            };

            contextMenusToAdd.Add(apexMenu);

            apexMenu = new ApexMSVSMenu()
            {
                Name = NAME_VISUAL_DEP_CONTEXT,
                Label = "View dependencies...",
                Description = "Open dependency viewer",
                IsInDatabaseContextMenu = true,
                IsInObjectContextMenu = true,
                HasSeparatorBeforeIt = true
            };

            contextMenusToAdd.Add(apexMenu);

            apexMenu = new ApexMSVSMenu()
            {
                Name = NAME_SMART_RENAME_CONTEXT,
                Label = "Safe rename...",
                Description = "Safe rename",
                IsInDatabaseContextMenu = false,
                IsInObjectContextMenu = true,
                HasSeparatorBeforeIt = false
            };

            contextMenusToAdd.Add(apexMenu);

            apexMenu = new ApexMSVSMenu()
            {
                Name = EDIT_EXTENDED_PROPERTIES_CONTEXT,
                Label = "Extended properties...",
                Description = "Extended properties",
                IsInDatabaseContextMenu = true,
                IsInObjectContextMenu = false,
                HasSeparatorBeforeIt = true
            };

            contextMenusToAdd.Add(apexMenu);

            return contextMenusToAdd;
        }

        /// <summary>
        /// Attaches commands to context menus
        /// </summary>
        /// <param name="contextMenusToAdd">List of ApexMSVSMenu instances</param>
        private void AttachToContextMenus(List<ApexMSVSMenu> contextMenusToAdd)
        {
            // Registers one named command per entry, enabled and supported, with picture-and-text
            // style. It then appends a button to each target popup at Count + 1, and records every
            // button in m_menusToDestroy. contextVars is reset before each call because it is
            // passed by ref.
            Commands2 commands = (Commands2)m_dte.Commands;
            Command command;
            CommandBarButton button;
            object[] contextVars;

            foreach (ApexMSVSMenu menu in contextMenusToAdd)
            {
                contextVars = null;
                command = commands.AddNamedCommand2(m_addIn, menu.Name, menu.Label, menu.Description, true, Missing.Value, ref contextVars, (int)vsCommandStatus.vsCommandStatusEnabled | (int)vsCommandStatus.vsCommandStatusSupported, (int)EnvDTE80.vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);

                if (menu.IsInDatabaseContextMenu)
                {
                    button = (CommandBarButton)command.AddControl(m_databaseContextMenu.CommandBar, m_databaseContextMenu.Controls.Count + 1);
                    if (menu.HasSeparatorBeforeIt)
                        button.BeginGroup = true;
                    if (menu.Icon != null)
                        button.Picture = (stdole.StdPicture)IconConverter.GetIPictureDispFromImage(menu.Icon);
                    m_menusToDestroy.Add(button);
                }

                if (menu.IsInObjectContextMenu)
                {
                    button = (CommandBarButton)command.AddControl(m_objectContextMenu.CommandBar, m_objectContextMenu.Controls.Count + 1);
                    if (menu.HasSeparatorBeforeIt)
                        button.BeginGroup = true;
                    if (menu.Icon != null)
                        button.Picture = (stdole.StdPicture)IconConverter.GetIPictureDispFromImage(menu.Icon);
                    m_menusToDestroy.Add(button);
                }
            }
        }
        #endregion
        #endregion

        #region IconConverter

        /// <summary>
        /// Helper class for the conversion of Icons into Pictures
        /// </summary>
        public class IconConverter : AxHost
        {
            /// <summary>
            /// constructor of the AxHost class
            /// </summary>
            private IconConverter() : base(string.Empty)
            {
            }

            /// <summary>
            /// Serializes a Icon image into a Picture
            /// </summary>
            /// <param name="image"></param>
            /// <returns></returns>
            public static stdole.IPictureDisp GetIPictureDispFromImage(Image image)
            {
                // AxHost.GetIPictureDispFromPicture is protected static, and deriving from AxHost
                // lets this helper call it. The private constructor means no instance is ever
                // created.
                return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
            }
        }
        #endregion

        /// <summary>
        /// Extension checks ignore case, so "Proc.SQL" counts as SQL. An exception while reading
        /// the document's properties is logged and the document is treated as not SQL.
        /// </summary>
        private static bool IsSqlDocument(Document document)
        {
            if (document != null)
            {
                try
                {
                    return (document.Language != null && document.Language.Contains(SQL_LANGUAGE)) || (document.FullName != null && document.FullName.EndsWith(SQL_FILE_EXT, StringComparison.OrdinalIgnoreCase));
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Error in MsvsCommandTarget::IsSqlDocument {0}", ex);
                }
            }

            return false;
        }

        #region UI Related

        /// <summary>
        /// Uses the same Server Explorer lookup and cast as Exec, so it needs OnConnection to have
        /// set m_dte.
        /// </summary>
        internal UIHierarchy GetUIHierarchy()
        {
            return (UIHierarchy)m_dte.Windows.Item(Constants.vsWindowKindServerExplorer).Object;
        }

        internal void ActivateServerExplorerWindow()
        {
            // Brings the Server Explorer tool window to the front by activating the window found
            // by its kind constant.
            m_dte.Windows.Item(Constants.vsWindowKindServerExplorer).Activate();
        }

        #endregion
    }
}
