/*
 * Acts as the SSMS add-in entry point: it implements the host's add-in and command-target
 * interfaces, records itself in a static field so other code can reach the running instance, and
 * reacts to host window, exit and Object Explorer events. At startup it takes the Object Explorer
 * tree view as its marshalling control, creates a named mutex, removes a menu entry, applies the
 * saved toolbar visibility and then runs the update check. Object Explorer selection is hooked by
 * reflection, using one of two strategies chosen by which host types resolve. Handlers for node
 * selection and menu clicks refresh the action center or run source-control operations against the
 * node's database mapping. Linking a database installs monitoring objects by running a named set
 * of SQL statements, and the link is aborted if any of them fail.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel.Design;
using System.Net.Mail;
using System.Security.Authentication;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using Extensibility;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.MenuItems;
using SelsaRen.SourceControl.Ssms.MonitorObjects;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool;
using Application = System.Windows.Forms.Application;
using EnvDTE;
using EnvDTE80;
using Process = System.Diagnostics.Process;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlUI.UI.Controls;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.UpdaterService;
using SelsaRen.SourceControlUI.Helpers.DatabaseLink.XML.ObjectTreeList;
using SourceControl = SelsaRen.SourceControl.SC.SourceControl;
using SelsaRen.Diff;
using SelsaRen.Common.UpdaterService.Helpers;
using SelsaRen.Common.UpdaterService.UI;
using SelsaRen.SourceControl.ObjectEditor;


namespace SelsaRen.SourceControl.Ssms
{
    public sealed partial class SsmsCommandTarget : IDTExtensibility2, IDTCommandTarget, IDisposable
    {
        #region Fields

        /// <summary>
        /// The menu click handler exempts an item from the evaluation check when its text equals
        /// this value, and also when its text is empty.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Source Control";
        internal const string TOOLBAR_MENU_ID = "SelsaRen Toolbar";
        private const string RESOURCES_SUBMENU_NAME = "Resources";
        private const string MAIN_MENU_NAME = "SelsaRen";

        private const string SSMS_COMMAND_TARGET_NAMESPACE = "SelsaRen.SourceControl.Ssms.SsmsCommandTarget";
        private const int propertiesCommandID = 525;
        private const string TAG_FOR_STATUS_BAR = "SelsaRen";
        private const string MUTEX_NAME = "SsmsRemoteControl";
        private const string MAIN_MENU_ID = "SelsaRen";
        private const string SQL_LANGUAGE = "SQL";

        private const string DATA_FOLDER = "Data";
        private const string BUGS_EMAIL = "bugs@support.example";
        
        /// <summary>
        /// Also matched as a menu caption in the click handler, where it opens the action center
        /// page for the node's mapping.
        /// </summary>
        private const string ACTION_CENTER = "Action center";
        private const string TRIGGER2012 = "Trigger2012";
        private const string DATABASELOGTABLE = "DatabaseLogTable";
        private const string USE_STATEMENT = "USE statement";
        private const string TRIGGER2008_R2 = "Trigger2008R2";        
        private const string TRIGGER2008 = "Trigger2008";
        private const string TRIGGER2005 = "Trigger2005";        
        private const string DISABLE_DEDICATEDTRIGGER = "Disable DedicatedTrigger";        
        private const string POLICIES_TABLE = "Policies Table";
        private const string OBJECTS_TABLE = "Objects Table";
        private const string LOG_TABLE = "Log Table";
        private const string STORED_PROCEDURE_SHARED = "Stored Procedure Shared";
        private const string EXTENDED_PROPERTY = "Extended Property";
        private const string USERS_MAPPING_TABLE = "Users Mapping Table";
        private const string SHARED_RESET_DBOWNER = "Shared Reset DbOwner";
        private const string EXTENDED_PROP_DESC_TRIGGER = "SelsaRen Description";
        
        private readonly System.Timers.Timer m_timer = new System.Timers.Timer();

        private readonly NodeTracker2005 m_nt = new NodeTracker2005();
        private readonly Model.WindowTracker m_tracker = new Model.WindowTracker();

        private CommandBarPopup m_addInMainMenu;
        private CommandBarPopup m_addInMenu;
        private CommandBarPopup m_addInResourcesSubMenu;
        /// <summary>
        /// Holds the most recently constructed instance; the constructor overwrites it, so with
        /// several instances only the last one is reachable through ActiveSsmsCommandTarget.
        /// </summary>
        private static SsmsCommandTarget s_activeSsmsCommandTarget;
        private static DedicatedMonitor s_monitorObjects;
        private AddIn m_addInInst;
        private DTE2 m_dte;

        private WindowEvents m_windowsEvents;

        private WindowVisibilityEvents m_windowVisibilityEvents;
        /// <summary>
        /// Set in OnStartupComplete to the Object Explorer tree view returned by GetTreeView; the
        /// public setter lets other code replace it.
        /// </summary>
        private Control m_marshallingControl;
        private SsmsCommands m_commands;
        private Mutex m_isReadyMutex;
        /// <summary>
        /// Backs CommitPageWindow; the node-selection handler updates the action center's refresh
        /// banner only while this window is set and visible.
        /// </summary>
        private Window m_actionCenterWindow;

        private ActionCenter m_actionCenter;        
        /// <summary>
        /// Cancelled by WindowHiding when the window being hidden hosts an ActionCenter, so work
        /// tied to this token stops when the page is hidden.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        private CommandBar m_addinToolbar;

        //used to disconnect the add-in from SSMS
        private CommandEvents m_disconnectOE;        
        private CommandEvents m_commandFileExit;

        #endregion
        private SsmsNodeContext m_objName;

        private MainWindowSubClass m_mainWindowSubclass;

        /// <summary>
        /// Initializes a new instance and registers it as the active command target.
        /// </summary>
        public SsmsCommandTarget()
        {
            s_activeSsmsCommandTarget = this;
        }

        #region Properties

        /// <summary>
        /// Gets the active command target.
        /// </summary>
        /// <value>The active command target.</value>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            // Returns null until the first instance has been constructed.
            get { return s_activeSsmsCommandTarget; }
        }

        /// <summary>
        /// Exposes the window that hosts the action center page, stored in the same field the
        /// node-selection handler checks for visibility.
        /// </summary>
        public Window CommitPageWindow
        {
            get { return m_actionCenterWindow; }
            set { m_actionCenterWindow = value; }
        }


        /// <summary>
        /// Gets the DTE object.
        /// </summary>
        /// <value>The dte object.</value>
        public DTE2 DteObject
        {
            get { return m_dte; }
        }

        /// <summary>
        /// Gets the add in object.
        /// </summary>
        /// <value>The get add in object.</value>
        public AddIn GetAddInObject
        {
            get { return m_addInInst; }
        }


        /// <summary>
        /// Gets or sets the marshalling control.
        /// </summary>
        /// <value>The marshalling control.</value>
        public Control MarshallingControl
        {
            get { return m_marshallingControl;}
            set { m_marshallingControl = value; }
        }

        internal static DedicatedMonitor MonitorObjects
        {
            get { return s_monitorObjects; }
        }

        #endregion

        #region Event handlers


        /// <summary>
        /// Handles the WindowEvents.WindowActivated event.
        /// </summary>
        /// <param name="gotFocus">The got focus.</param>
        /// <param name="lostFocus">The lost focus.</param>
        private void WindowActivated(Window gotFocus, Window lostFocus)
        {
            try
            {
                // Any exception is logged and swallowed, so a failing status bar refresh never
                // escapes into the host's window event dispatch.
                UpdateSCStatusBar();
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error in SsmsCT::WindowActivated {0}", e);
            }
        }


        /// <summary>
        /// Handles the WindowVisibilityEvents.WindowHiding event.
        /// </summary>
        /// <param name="window">The window.</param>
        private void WindowHiding(Window window)
        {
            // Windows holding SQL documents are ignored, as are windows with no document; only a
            // hidden window whose Object is an ActionCenter leads to cancellation.
            if (IsSqlDocument(window.Document))
                return;

            if (window.Document == null)
                return;

            if ((window.Object is ActionCenter) && m_cancellationTokenSource != null)
                m_cancellationTokenSource.Cancel();

        }


        #endregion
        #region Private methods


        /// <summary>
        /// Implementation of the OnAddInsUpdate method
        /// Receives notification when the collection of Add-ins has changed.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        public void OnAddInsUpdate(ref Array custom)
        {
        }


        /// <summary>
        /// Implementation of the OnBeginShutdown method
        /// Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param name="custom">Array of custom parameters.</param>
        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Implementation of the OnStartupComplete method
        /// Notification that the host application has completed loading
        /// </summary>
        /// <param name="custom">Array of custom parameters</param>       
        public void OnStartupComplete(ref Array custom)
        {                     
            try
            {               
                LogHelper.LogInformation("SsmsCT OnStartupComplete invoked.");                                
                // The Object Explorer service comes from the shared service provider, and its tree
                // view becomes the control exposed through MarshallingControl.
                var service = (IObjectExplorerService) ServiceCache.ServiceProvider.GetService(typeof (IObjectExplorerService));                
                var trv = GetTreeView(service);
                m_marshallingControl = trv;
                bool newApp;
                // With initiallyOwned set, this thread owns the mutex only if this call creates
                // it; the name makes it visible to other processes, and the instance keeps the
                // reference.
                m_isReadyMutex = new Mutex(true, MUTEX_NAME, out newApp);                
            
                // Deletes every control in the main add-in menu whose caption is "SQL Test". If
                // the menu or toolbar field is null, the resulting exception lands in the catch
                // below and the rest of this block is skipped.
                foreach (CommandBarControl commandBarControl in m_addInMainMenu.Controls)
                {
                    if (commandBarControl.Caption == "SQL Test")
                    {
                        commandBarControl.Delete(System.Reflection.Missing.Value);
                    }
                }

                // Toolbar visibility follows the persisted internal option.
                m_addinToolbar.Visible = ApplicationOptions.Instance.Internal.SourceControlInternal.ToolbarVisibilitySsms;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::OnStartupComplete {0}", ex);               
            }

            //auto update            
            try
            {
                // The update check sits in its own try so that it still runs when the setup above
                // failed. Both product-info holders are first pointed at this assembly. Failures
                // are logged and also shown to the user.
                ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                AutoUpdateWizard.CheckForUpdatesForAddinsAtStart(null, Properties.Resource.SourceControl, new SourceControlnInfo());
            }
            catch (Exception ex)
            {
                LogHelper.LogException(ex);
                Messages.ShowException(ex, string.Empty);
            }            
        }

        /// <summary>
        /// 
        /// This function is responsible for handling the BeforeExecute event.
        /// </summary>
        /// <param name="guid">ID of the event.</param>
        /// <param name="id">Command ID.</param>
        /// <param name="customIn">Parameters sent to the event.</param>
        /// <param name="customOut">Parameters being sent from the event.</param>
        /// <param name="cancelDefault">T: No futher event handling.</param>      
        private void CommandFileExitOnBeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
            // Setting cancelDefault to true stops the host from exiting. That happens only when
            // the helper returns false, which means the user answered No to the pending-changes
            // prompt.
            cancelDefault = !CheckPendingChangesAndPromptUserForExit();
        }      

        /// <summary>
        /// Returns false if the user cancels exit.
        /// </summary>
        /// <returns></returns>
        private bool CheckPendingChangesAndPromptUserForExit()
        {
            try 
            {
                // The check runs only when the warn-about-pending-changes option is on; otherwise
                // exit is allowed at once.
                if (ApplicationOptions.Instance.Public.SourceControlPublic.WarnAboutPendChanges)
                {
                    var service = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                    var trv = GetTreeView(service);
                    // Without the Object Explorer tree, there is nothing to check, so exit is
                    // allowed.
                    if (trv == null)
                        return true;
                    // The first top-level node with pending changes prompts the user once. No
                    // cancels exit, and Yes breaks out so later nodes are not checked. For
                    // example, with nodes A (no changes) and B (changes), the prompt appears for
                    // B, and Yes returns true.
                    foreach (TreeNode serverNode in trv.Nodes)
                    {
                        var nodeInfo = Utility.GetService<INodeInformation>(serverNode);
                        var ctx = new SsmsNodeContext(nodeInfo);
                
                        if (SsmsHelper.PendChangesExist(ctx))
                        {
                            DialogResult dr = Messages.ShowQuestion(ServiceCache.MainShellWindow,
                                                                    GuiStrings.WARNING_CHANGES_PENDING,
                                                                    MessageBoxButtons.YesNo);
                            if (dr == DialogResult.No)
                                return false;// don't exit
                            break;
                        }
                    }
                }
                return true;//it's ok to exit                
            }
            catch(Exception ex)
            {
                // Any exception is logged and exit is allowed, so a failing check cannot block
                // closing the host.
                LogHelper.LogException("CheckPendingChangesAndPromptUserForExit failed with exception:", ex);       
            }
            return true; //in doubt, exit
        }

        /// <summary>
        /// Chooses how to subscribe to Object Explorer selection changes. If the event-provider
        /// interface type resolves from SqlWorkbench.Interfaces, the pre-R2 path is used;
        /// Assembly.GetType returns null when the type is absent, which selects the R2 path. A null
        /// service means no subscription is made.
        /// </summary>
        private void SetObjectExplorerEventProvider(IObjectExplorerService objectExplorer)
        {
            if (objectExplorer == null)
                return;

            LogHelper.LogInformation("Initializing Object Explorer event handlers.");
            Type objectExplorerEventProviderType = Assembly.Load("SqlWorkbench.Interfaces").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerEventProvider");
            if (objectExplorerEventProviderType != null)
            {
                InitializeObjectExplorerEventProviderPreR2(objectExplorer, objectExplorerEventProviderType);
            }
            else
            {
                InitializeObjectExplorerEventProviderR2(objectExplorer);
            }
        }

        /// <summary>
        /// Binds the public static SsmsManager.NodeSelected method to the interface's
        /// SelectionChanged event through reflection. CreateDelegate requires NodeSelected's
        /// signature to match the event's handler type. Any failure is logged and rethrown to the
        /// caller.
        /// </summary>
        private static void InitializeObjectExplorerEventProviderPreR2(IObjectExplorerService objectExplorer, Type type)
        {
            try
            {
                LogHelper.LogInformation("SSMS prior to 2008 R2 found.");
                MethodInfo objectExplorerViewSelect = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Static | BindingFlags.Public);
                EventInfo objectExplorerSelectionChanged = type.GetEvent("SelectionChanged", BindingFlags.Instance | BindingFlags.Public);
                Delegate handler = Delegate.CreateDelegate(objectExplorerSelectionChanged.EventHandlerType, objectExplorerViewSelect);
                objectExplorerSelectionChanged.AddEventHandler(objectExplorer, handler);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsCT) Error initializing object explorer event provider, Pre-2008 R2", ex);
                throw;
            }
        }

        /// <summary>
        /// Walks host internals by reflection: the service's Container, its Components, the first
        /// component whose type name contains "ContextService", that component's
        /// ObjectExplorerContext, and finally its CurrentContextChanged event, to which
        /// SsmsManager.NodeSelected is attached. A missing property yields null and the next call
        /// on it throws; every failure is logged and rethrown.
        /// </summary>
        private static void InitializeObjectExplorerEventProviderR2(IObjectExplorerService objectExplorer)
        {
            try
            {
                LogHelper.LogInformation("SSMS 2008 R2 or newer found.");
                var objectExplorerServiceType = Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer").GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");
                var eh = typeof(SsmsManager).GetMethod("NodeSelected", BindingFlags.Static | BindingFlags.Public);

                // HACK: Initialize the tracker, so it picks-up the initial selection event
                INodeInformation[] nodesInformation;
                int count;
                objectExplorer.GetSelectedNodes(out count, out nodesInformation);

                // HACK: Get Selected Node Information from OE
                PropertyInfo pi_container = objectExplorerServiceType.GetProperty("Container", BindingFlags.Instance | BindingFlags.Public);
                object container = pi_container.GetValue(objectExplorer, null);

                PropertyInfo pi_components = container.GetType().GetProperty("Components", BindingFlags.Instance | BindingFlags.Public);
                System.ComponentModel.ComponentCollection components = pi_components.GetValue(container, null) as System.ComponentModel.ComponentCollection;
                object contextService = null;

                // HACK: Iterate over the components, get the ContextService for the tree we want info for
                foreach (System.ComponentModel.Component c in components)
                {
                    // The match is a substring test on the full type name, and the loop stops at
                    // the first match.
                    if (c.GetType().FullName.Contains("ContextService"))
                    {
                        contextService = c;
                        break;
                    }
                }

                // When no component matches, this exception goes to the catch below, which logs
                // and rethrows it, so no selection handler is attached.
                if (contextService == null)
                    throw new Exception("Can't find ObjectExplorer ContextService.");

                // Finally, get the event we want, set up a handler and attach it to the event
                PropertyInfo pi_objectExplorerContext = contextService.GetType().GetProperty("ObjectExplorerContext", BindingFlags.Instance | BindingFlags.Public);
                object objectExplorerContext = pi_objectExplorerContext.GetValue(contextService, null);

                EventInfo currentContextChanged = objectExplorerContext.GetType().GetEvent("CurrentContextChanged", BindingFlags.Instance | BindingFlags.Public);
                Delegate handler = Delegate.CreateDelegate(currentContextChanged.EventHandlerType, eh);
                currentContextChanged.AddEventHandler(objectExplorerContext, handler);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsCT) Error initializing object explorer event provider, 2008 R2", ex);
                throw;
            }
        }


        /// <summary>
        /// Handles the MenuClick event of the SsmsManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelsaRen.SourceControl.Ssms.SsmsLibrary.SsmsMenuClickEventArgs"/> instance containing the event data.</param>
        private void SsmsManagerMenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            // The outer try/finally resumes the cache thread on every exit path, including the
            // early return after the evaluation check and exceptions thrown by any handler.
            try
            {
                try
                {
                    SelsaRen.Common.Misc.ProductInfo.SetApplicationAssembly(System.Reflection.Assembly.GetExecutingAssembly());
                    SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(System.Reflection.Assembly.GetExecutingAssembly());
                    DatabaseMappingInfo dmi;
                    // The mapping is looked up before dispatch because the apply-all, action
                    // center and online status items take it instead of the node context.
                    dmi = WrapperContainer.GetDatabaseMapping(e.NodeContext.Server, e.NodeContext.Database);

                    var item = sender as SsmsMenuItem;
                    // The evaluation gate applies only to items with non-empty text other than
                    // MENU_ID; when ShowEvaluationFormWrapper returns false, the click is dropped.
                    if (!string.IsNullOrEmpty(item.Text) && !item.Text.Equals(MENU_ID) && !ShowEvaluationFormWrapper())
                        return;

                    // The cache thread stays suspended while the chosen operation runs and is
                    // resumed in the outer finally.
                    Utility.CacheCore.SuspendCacheThread();
                    // Dispatch matches the exact caption text, so a caption with no matching case
                    // label falls to the default branch, which only logs a warning.
                    switch (item.Text)
                    {
                        case ("Link database to source control"):
                            {
                                InvokeLinkDatabaseToSourceControl(e.NodeContext);
                                // After linking or unlinking, the connection list held by
                                // SourceControlExtHelper is copied into the application options so
                                // the options reflect the change.
                                ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections;
                                break;
                            }
                        case ("Remove link to source control"):
                            {
                                InvokeRemoveLinkToSourceControl(e.NodeContext);
                                ApplicationOptions.Instance.ScConnections = SourceControlExtHelper.ScConnections;
                                break;
                            }
                        case ("Check in"):
                            {
                                InvokeCheckIn(e.NodeContext);
                                break;
                            }
                        case ("Check out"):
                            {
                                InvokeCheckOut(e.NodeContext);
                                break;
                            }
                        case ("Check out and lock"):
                            {
                                InvokeLock(e.NodeContext);
                                break;
                            }
                        case ("Undo check out/lock"):
                            {
                                InvokeUndoCheckOut(e.NodeContext);
                                break;
                            }
                        case ("Label"):
                            {
                                InvokeLabel(e.NodeContext);
                                break;
                            }
                        case ("Show labels"):
                            {
                                InvokeShowLabels(e.NodeContext);
                                break;
                            }
                        case ("View history"):
                            {
                                InvokeViewHistory(e.NodeContext);
                                break;
                            }
                        case ("View all history"):
                            {
                                InvokeViewAllHistory(e.NodeContext);
                                break;
                            }
                        case ("Objects status"):
                            {
                                InvokeDatabaseReport(e.NodeContext);
                                break;
                            }
                        case ("Apply all from source control"):
                            {
                                InvokeApplyAllFromSc(dmi);
                                break;
                            }
                        case (ACTION_CENTER):
                            PrepareAndShowCommitPage(dmi, false, false, false, false);
                            break;
                        // Toggles the mapping between online and offline. When online with a
                        // distributed source control system, it marks the repository unavailable,
                        // turns on the offline backup of last changes at the mapping's path and
                        // reopens the action center. A non-distributed system cannot go offline,
                        // and the user is told so. When already offline, it tries to reconnect.
                        case ("Online status"):
                            {
                                if (dmi.RepoConnectionChecker.RepositoryConnectionAvailable)
                                {
                                    if (Utility.IsCurrentSCSystemDistributed(dmi))
                                    {
                                        dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                                        SourceControlExtHelper.SetLastChangesOfflineBackup(true, dmi.LastChangesPath);
                                        PrepareAndShowCommitPage(dmi, false, false, false, false);
                                    }
                                    else
                                    {
                                        Messages.ShowMessage(ServiceCache.MainShellWindow,
                                                             GuiStrings.CANNOT_GO_OFFLINE_WITH_NONDISTRIBUTED_SC,
                                                             GuiStrings.ADDIN_NAME,
                                                             MessageBoxButtons.OK);                                        
                                    }                                    
                                }
                                else
                                {
                                    TryToReconnectToRepository(dmi);
                                }
                            }
                            break;
                        case("View logging"):
                            InvokeViewLogging(e.NodeContext);
                            break;
                        // Both static-data captions run the same handler.
                        case("Manage static data"):
                        case ("Map static data"):
                            InvokeManageStaticData(e.NodeContext);
                            break;
                        default:
                            LogHelper.LogWarning(StringUtility.Format("Unhandled context menu item 1: {0}: {1}", item.Name, item.Text));
                            break;
                    }
                }
                catch (SourceControlOperationFailedException ex)
                {
                    Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }
                catch (Exception ex)
                {
                    Utility.DisplayExceptionReporter(ex);                    
                }
            }
            finally
            {

                Utility.CacheCore.ResumeThread();
            }
        }

        /// <summary>
        /// On each selection, records the node's user as the current user and enables or disables
        /// the action center toolbar according to whether the database is mapped. If the action
        /// center is visible, it shows a refresh banner when the selected server or database
        /// differs from the one displayed, and hides it otherwise.
        /// </summary>
        private void SsmsManagerOnNodeSelected(object sender, SsmsNodeSelectedEventArgs ssmsNodeSelectedEventArgs)
        {
            try
            {
                SsmsNodeContext ctx = ssmsNodeSelectedEventArgs.NodeContext;
                SsmsHelper.CurrentUser = ctx.UserName;
                var dmi = WrapperContainer.GetDatabaseMapping(ctx.Server, ctx.Database);

                ManageActionCenterToolbar(SsmsHelper.IsDatabaseMapped(ctx));
                if (CommitPageWindow != null && m_actionCenter != null && CommitPageWindow.Visible)
                {
                    if (ctx.Server != m_actionCenter.ActiveServer || ctx.Database != m_actionCenter.ActiveDatabase)
                        m_actionCenter.ShowRefreshInfo(true, GuiStrings.ACTIVE_DATABASE_DIFFERENT_REFRESH_AC);
                    else
                        m_actionCenter.ShowRefreshInfo(false, null);
                }

                // Unmapped databases stop here.
                if (dmi == null)
                    return;

                // Pumps Windows messages so the UI keeps responding while the handler waits; the
                // loop ends only when the mapping reports its objects as loaded.
                while (!dmi.IsObjectsLoaded)
                    Application.DoEvents();
            }
            catch(Exception ex)
            {
                // Errors are only logged, so a failed update never propagates back into the
                // selection event.
                LogHelper.LogException("SsmsManagerOnNodeSelected:", ex);
            }
        }
        /// <summary>
        /// Attempts to go back online: clears the mapping's stored source control system, marks the
        /// repository connection available and reopens the action center page for the mapping.
        /// </summary>
        private void TryToReconnectToRepository(DatabaseMappingInfo dmi)
        {
            dmi.SourceControlSystemForDB = null;
            dmi.RepoConnectionChecker.RepositoryConnectionAvailable = true;
            PrepareAndShowCommitPage(dmi, false, false, false, false);
        }

        


        /// <summary>
        /// Creates the trigger monitor on database.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dbModel">The db model.</param>
        /// <param name="targetDatabase">The target database.</param>
        private void CreateTriggerMonitorOnDatabase(SsmsNodeContext context, DatabaseModel dbModel, string targetDatabase)
        {
            // Installs monitoring objects for a database being linked. It builds the named
            // statements, checks whether the monitor trigger already exists, and runs every
            // statement when it does not. Any failure aborts the link with InternalException. The
            // shared model also records all objects and writes a user mapping.
            var dmi = WrapperContainer.GetDatabaseMapping(context);
            Scripting sg;
            try
            {
                // A null mapping makes this call throw NullReferenceException, which is logged and
                // rethrown, aborting the caller.
                sg = dmi.GetScripter();
            }
            catch(NullReferenceException ex)
            {
                LogHelper.LogException("Dmi is null. ", ex);
                throw;                
            }
            // Both connections below use this session's connection string, built from the node's
            // server, database and credentials.
            var cs = new CurrentSession(context.Server, context.Database, context.IntegratedSecurity, context.UserName, context.Password);
            // Each key names a statement and each value holds its SQL; the keys appear in log
            // entries and in the failure list.
            Dictionary<string, string> statementsDictionary = ExtractTriggerQuery(sg, context, dbModel, targetDatabase);
            // A null dictionary means the statements could not be built, so the user is warned and
            // linking is aborted by the exception.
            if(statementsDictionary == null)
            {
                Messages.ShowWarning(ServiceCache.MainShellWindow, GuiStrings.FRAMEWORK_FAILED, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                throw new InternalException("Linking aborted");                
            }
            bool existsTrigger = false;
            using (var connection = new System.Data.SqlClient.SqlConnection(cs.ConnectionString))
            {
                // Selects -1 only when no trigger of type TR has the monitor trigger's name. If
                // that trigger exists, there is no row, ExecuteScalar yields null and
                // Convert.ToInt32 turns it into 0. So result is -1 for a missing trigger and 0 for
                // an existing one.
                string sqlCmd = @"IF NOT EXISTS 
                                                (SELECT * FROM sys.triggers 
                                                WHERE [type] = 'TR' AND [name] = @triggerName) 
                                                select -1";

                using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sqlCmd,
                                                                                                       connection))
                {                    
                    command.Parameters.AddWithValue("@triggerName", Common.SC.Properties.Resource.DB_MONITOR_TRIGGER);
                    try
                    {                        
                        if (connection.State == System.Data.ConnectionState.Closed)
                            connection.Open();
                        int result = Convert.ToInt32(command.ExecuteScalar());
                        // existsTrigger is set to true when the query returned -1, meaning the
                        // trigger is missing, and that flag gates the installation below.
                        if (result < 0)
                        {                            
                            //create trigger if it doesn't exist
                            existsTrigger = true;                            
                        }                                       
                    }
                    catch(System.Data.SqlClient.SqlException ex)
                    {
                        // A SQL error here is only logged; existsTrigger stays false, so no
                        // statements run.
                        LogHelper.LogException("SsmsCT::CTMOnD: ", ex);
                    }
                }
            }
            // Every statement runs on one open connection. A failing statement is logged and its
            // key is recorded, and the remaining statements still run.
            if (existsTrigger)
            {
                var failedExecutingStatement = new List<string>();
                using (var connection = new System.Data.SqlClient.SqlConnection(cs.ConnectionString))
                {
                    connection.Open();
                    foreach (var s in statementsDictionary)
                    {
                        using (var cmd = new System.Data.SqlClient.SqlCommand(s.Value, connection))
                        {
                            try
                            {                                
                                cmd.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                LogHelper.LogException(string.Format("SsmsCT::CTMOnD: {0}", s.Key), ex);
                                failedExecutingStatement.Add(s.Key);
                            }                            
                        }                        
                    }                    
                }
                // Once all statements have run, any failure warns the user and aborts linking. On
                // success, the shared model saves info on all objects, passing true when the
                // scripter targets SQL Server 2005 compatibility, and the trigger state is
                // recorded as on for this mapping.
                if (failedExecutingStatement.Any())
                {
                    Messages.ShowWarning(ServiceCache.MainShellWindow, GuiStrings.FRAMEWORK_FAILED, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    throw new InternalException("Linking aborted");
                }                
                if (dbModel == DatabaseModel.DatabaseShared)
                {
                    SaveInfoOnAllObjectsFromDb(cs, targetDatabase, dmi, sg.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlServer2005);
                }
                SetTriggerStateForCurrentDatabase(true, dmi);
            }
            // Runs for the shared model whether or not the trigger was just installed.
            if (dbModel == DatabaseModel.DatabaseShared)
            {
                WriteUserForDbMapping(context, cs, dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects);
            }

            // The connection string from the first linked context is kept; later calls leave it
            // unchanged.
            if (string.IsNullOrEmpty(SsmsManager.InitialConnection))            
                SsmsManager.InitialConnection = context.ConnectionString;
            
        }

        #endregion
    }
}
