/*
 * Hooks debugger, profiler and "lazy debug" tool windows into the host shell's add-in model and
 * drives its Object Explorer tree from code. When startup completes, it reads the explorer
 * service's private tree view by reflection and stores it as the marshalling control. It then
 * marks itself ready and takes a named mutex; disconnection deletes the registered menu commands
 * and closes that mutex. Menu clicks are routed by item text and node type to ShowUIDebugger or
 * ShowProfilerAndLazyDebug, which collect input through a modal dialog before opening a tool
 * window. The public Open* methods find server, job-server, folder and object nodes by context
 * string, index or text, expanding lazy nodes on the way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Debug.Ssms.SsmsLibrary;
using SelsaRen.Debug.Interfaces;
using SelsaRen.Common;
using System.Reflection;
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.ComponentModel.Design;
using SelsaRen.Debug.Ssms;



namespace SelsaRen.Debug.Ssms
{
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='IDTExtensibility2' />
    public partial class SsmsCommandTarget : MarshalByRefObject, Extensibility.IDTExtensibility2, EnvDTE.IDTCommandTarget
    {
        /// <summary>
        /// Passed to InvokeMenuCommand by OpenNewObject on the folder node it finds; paired with
        /// newCommandID.
        /// </summary>
        private static readonly Guid newCommandGuid = new Guid("c5bbab7b-c802-400e-bc12-aeee514739db");
        private static readonly int newCommandID = 1;
        /// <summary>
        /// Passed to InvokeMenuCommand by OpenAgentProperties, OpenObjectProperties and the
        /// node-selected handler; paired with propertiesCommandID.
        /// </summary>
        private static readonly Guid propertiesCommandGuid = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");
        private static readonly int propertiesCommandID = 525;
        /// <summary>
        /// Assigned to UIConnectionInfo.ServerType in ConnectToServer for every connection built
        /// there.
        /// </summary>
        private static readonly Guid serverTypeGuid = new Guid("8c91a03d-f9b4-46c0-a305-b5dcc79ff907");

        /// <summary>
        /// Set by the constructor, so whichever instance was constructed last is what
        /// ActiveSsmsCommandTarget and the static GetIsServerConnected work against.
        /// </summary>
        private static SsmsCommandTarget activeSsmsCommandTarget;
        /// <summary>
        /// Compared with Form.Name, not the window caption, in CloseConnectToDialog.
        /// </summary>
        private readonly string connectionDialogFormName = "ConnectionDialog";
        private readonly string ipcChannelName = "SelsaRen SSMS";
        private readonly string jobServerContextPattern = "Server[@Name='{0}']/JobServer";
        /// <summary>
        /// Name of the mutex created in OnStartupComplete and closed in OnDisconnection.
        /// </summary>
        private readonly string mutexName = "SsmsRemoteControl";
        private readonly string serverContextPattern = "Server[@Name='{0}']";

        private EnvDTE.AddIn addInInst;
        private EnvDTE80.DTE2 dte;
        private EnvDTE80.WindowVisibilityEvents windowsVisEvents;
        private EnvDTE.WindowEvents windowEvents;
        /// <summary>
        /// Becomes true only in OnStartupComplete, once the explorer tree is stored.
        /// </summary>
        private bool isReady;
        /// <summary>
        /// Created in OnStartupComplete with a request for initial ownership; stays null until
        /// then, which OnDisconnection checks.
        /// </summary>
        private System.Threading.Mutex isReadyMutex;
        /// <summary>
        /// Each entry's command is deleted in OnDisconnection.
        /// </summary>
        private Dictionary<string, AddInMenuItemBase> menus = new Dictionary<string, AddInMenuItemBase>();
        /// <summary>
        /// Holds the explorer's TreeView once startup completes; GetChildNodeByContext casts it to
        /// TreeView when searching root nodes, so it must be set first.
        /// </summary>
        private Control marshallingControl;
        private static object syncRoot = new Object();
        /// <summary>
        /// A debugger left from an earlier session; ShowUIDebugger finishes it and clears this
        /// field before starting a new one.
        /// </summary>
        private ucDebugger hiddenDebugger;

        /// <summary>
        /// Exec compares the incoming command name with this prefix followed by ".DebuggerAbout".
        /// </summary>
        public static string SsmsCommandTargetNameSpace = "SelsaRen.Debug.Ssms.SsmsCommandTarget";
        /// <summary>
        /// Holds the Service Broker viewer control; while it exists and is not disposed, another
        /// click on that menu item returns before opening a second viewer.
        /// </summary>
        private UserControl keepCtl;

        /// <summary>Implements the constructor for the Add-in object. Place your initialization code within this method.</summary>
        public SsmsCommandTarget()
        {
            // Set the public static method
            activeSsmsCommandTarget = this;
        }

        /// <summary>
        /// Returns the instance recorded by the most recent constructor call, or null if none has
        /// been constructed.
        /// </summary>
        public static SsmsCommandTarget ActiveSsmsCommandTarget
        {
            get
            {
                return activeSsmsCommandTarget;
            }
        }

        public string IpcChannelName
        {
            get
            {
                return ipcChannelName;
            }
        }

        /// <summary>
        /// False until OnStartupComplete has captured the explorer tree.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return isReady;
            }
        }

        /// <summary>
        /// Public setter lets other code replace the tree used for root-node lookups; anything
        /// other than a TreeView breaks GetChildNodeByContext for root searches.
        /// </summary>
        public Control MarshallingControl
        {
            get { return marshallingControl; }
            set { marshallingControl = value; }
        }

        /// <summary>
        /// Closes every open form named as the connection dialog, pumping messages after each close
        /// so its Close handling finishes before the next form is handled.
        /// </summary>
        public void CloseConnectToDialog()
        {
            // OpenForms is copied into a list first because closing a form removes it from
            // OpenForms, and changing a collection while enumerating it throws
            // InvalidOperationException.
            List<Form> forms = new List<Form>();

            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                forms.Add(form);
            }

            foreach (Form form in forms)
            {
                if (form.Name == connectionDialogFormName)
                {
                    form.Close();

                    // Let the Close event to be processed
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

       

        /// <summary>
        /// Builds a UIConnectionInfo and passes it to the Object Explorer service; login and
        /// password are set only for non-integrated authentication, with the password marked not to
        /// be persisted.
        /// </summary>
        public void ConnectToServer(string serverName, bool integratedAuth, string login, string password)
        {
            IObjectExplorerService oes = ServiceCache.GetObjectExplorer();
            Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connInfo = new Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo();

            connInfo.ServerName = serverName;
            connInfo.ServerType = serverTypeGuid;

            if (!integratedAuth)
            {
                // SQL Server authentication
                connInfo.AuthenticationType = 1;
                connInfo.UserName = login;
                connInfo.Password = password;
                connInfo.PersistPassword = false;
            }
            else
            {
                // Windows authentication
                connInfo.AuthenticationType = 0;
            }

            oes.ConnectToServer(connInfo);
        }

        /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
        /// <param term='commandName'>The name of the command to execute.</param>
        /// <param term='executeOption'>Describes how the command should be run.</param>
        /// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string commandName, EnvDTE.vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            // Only this one command is handled; any other name leaves handled false so the host
            // can route it elsewhere.
            if (commandName == SsmsCommandTargetNameSpace + ".DebuggerAbout")
            {
                Register.ShowAbout(ServiceCache.MainShellWindow);

                handled = true;
                return;
            }

            handled = false;
        }

        /// <summary>
        /// The overloads chain down with defaults: no child expansion, an empty index list (meaning
        /// all children), children inherit menu population, and grandchildren are not expanded.
        /// </summary>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, false);
        }

        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, new List<int>());
        }

        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<int> childIndices)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, childIndices, /*inheritPopulateMenu:*/true);
        }

        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<int> childIndices, bool inheritPopulateMenu)
        {
            return ExpandObjectExplorerTreeNode(objectExplorerTreeNode, populateMenu, expandChildren, childIndices, inheritPopulateMenu, /*inheritExpandChildren:*/false);
        }

        /// <summary>
        /// Expands a lazy node, waits until it has finished, optionally recurses into the selected
        /// children, and populates the node's menu if asked and the expansion reported success.
        /// Returns false for nodes that are not LazyNode or not expandable, and the menu is then
        /// left alone. For example, expandChildren true, childIndices [2] and inheritExpandChildren
        /// false expand the node and then only the child at index 2, one level deep; the result is
        /// that child's result (true). When several children are visited, the last one's result
        /// wins; when none match, the result stays false.
        /// </summary>
        private bool ExpandObjectExplorerTreeNode(TreeNode objectExplorerTreeNode, bool populateMenu, bool expandChildren, List<int> childIndices, bool inheritPopulateMenu, bool inheritExpandChildren)
        {
            LazyNode lazyNode = objectExplorerTreeNode as LazyNode;

            bool returnValue = false;

            if (lazyNode != null)
            {
                if (lazyNode.Expandable)
                {
                    // Expansion runs asynchronously, so the loop pumps Windows messages until
                    // Expanding clears; without it, Nodes would be read before the children exist.
                    lazyNode.Expand();

                    while (lazyNode.Expanding)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    if (expandChildren)
                    {
                        foreach (LazyNode childNode in lazyNode.Nodes)
                        {
                            // An empty index list selects every child; otherwise only children
                            // whose Index is listed are visited.
                            if (childIndices.Count == 0 || childIndices.Contains(childNode.Index))
                            {
                                // A child populates its menu only if this node does and
                                // inheritance is on. A child expands its own children only if
                                // inheritExpandChildren is true.
                                bool childPopulateMenu = populateMenu ? inheritPopulateMenu : false;
                                bool childExpandChildren = expandChildren ? inheritExpandChildren : false;

                                // Each child gets a fresh empty index list, so index filtering
                                // applies to the top level only. With inheritExpandChildren true
                                // the recursion expands the whole subtree.
                                returnValue = ExpandObjectExplorerTreeNode(childNode, childPopulateMenu, childExpandChildren, new List<int>(), inheritPopulateMenu, inheritExpandChildren);
                            }
                        }
                    }
                    else
                    {
                        returnValue = true;
                    }
                }

                if (populateMenu)
                {
                    if (returnValue)
                    {
                        PopulateObjectExplorerTreeNodeMenu(lazyNode);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// With a null parent, searches the explorer tree's roots for the server context; with a
        /// parent, expands it first and searches its children for the job-server context built from
        /// the same name. Returns null and traces a warning when nothing matches.
        /// </summary>
        private TreeNode GetChildNodeByContext(TreeNode parentNode, string objectName)
        {
            TreeNodeCollection nodeCollection = null;

            TreeNode childNode = null;

            List<int> childIndices = new List<int>();

            INodeInformation nodeInfo = null;

            string node;

            if (parentNode == null)
            {
                TreeView explorerTree = this.MarshallingControl as TreeView;

                nodeCollection = explorerTree.Nodes;

                node = string.Format(serverContextPattern, objectName);
            }
            else
            {
                ExpandObjectExplorerTreeNode(parentNode, false);

                nodeCollection = parentNode.Nodes;
                node = string.Format(jobServerContextPattern, objectName);
            }

            foreach (TreeNode explorerNode in nodeCollection)
            {
                // Each node's public GetService method is called by reflection to get its
                // INodeInformation, whose Context string is what gets matched.
                nodeInfo = (INodeInformation)explorerNode.GetType().InvokeMember("GetService", System.Reflection.BindingFlags.InvokeMethod, null, explorerNode, new object[1] { typeof(INodeInformation) });

                // Comparison ignores case and the loop does not stop at a match, so if several
                // nodes match, the last one is returned.
                if (string.Compare(nodeInfo.Context, node, true) == 0)
                {
                    childNode = explorerNode;
                }
            }

            if (childNode == null)
            {
                Trace.TraceWarning("GetChildNodeByContext: Explorer node with context '{0}' for object named '{1}' was not found.", node, objectName);
            }

            return childNode;
        }

        /// <summary>
        /// Expands the parent one level with menu population, then returns the child at that
        /// position. For example, with three children an index of 3 fails the Count check, returns
        /// null and traces a warning.
        /// </summary>
        private TreeNode GetChildNodeByIndex(TreeNode parentNode, int nodeIndex)
        {
            TreeNode childNode = null;

            List<int> childIndices = new List<int>();

            childIndices.Add(nodeIndex);

            ExpandObjectExplorerTreeNode(parentNode, /*populateMenu*/true, /*expandChildren*/false);

            if (parentNode.Nodes.Count > nodeIndex)
            {
                childNode = parentNode.Nodes[nodeIndex];
            }

            if (childNode == null)
            {
                Trace.TraceWarning("Explorer node with index '{0}' was not found.", nodeIndex);
            }

            return childNode;
        }

        /// <summary>
        /// Does not expand the parent, so callers expand it first. Text comparison ignores case,
        /// and the last matching child is returned.
        /// </summary>
        private TreeNode GetChildNodeByText(TreeNode parentNode, string nodeText)
        {
            TreeNode childNode = null;

            foreach (TreeNode explorerNode in parentNode.Nodes)
            {
                if (string.Compare(explorerNode.Text, nodeText, true) == 0)
                {
                    childNode = explorerNode;
                }
            }

            if (childNode == null)
            {
                Trace.TraceWarning("Explorer node with text '{0}' was not found.", nodeText);
            }

            return childNode;
        }

        /// <summary>
        /// A server counts as connected when a root node of the explorer tree has that server's
        /// context; this relies on ActiveSsmsCommandTarget having captured the tree.
        /// </summary>
        public static bool GetIsServerConnected(string serverName)
        {
            if (SsmsCommandTarget.ActiveSsmsCommandTarget.GetChildNodeByContext(null, serverName) == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets up the node's menu handler first, then obtains the INodeInformation service and its
        /// IMenuHandler, and reads the handler's private "actions" ListDictionary by reflection.
        /// The command GUID and ID appear only in the warning traced when that field is absent.
        /// </summary>
        private void InvokeMenuCommand(TreeNode objectNode, Guid commandGuid, int commandID)
        {
            PopulateObjectExplorerTreeNodeMenu(objectNode);

            INodeInformation nodeInfo = (INodeInformation)objectNode.GetType().InvokeMember("GetService", System.Reflection.BindingFlags.InvokeMethod, null, objectNode, new object[1] { typeof(INodeInformation) });

            IMenuHandler menuHandler = (IMenuHandler)nodeInfo.GetService(typeof(IMenuHandler));

            // "actions" is a non-public instance field, so the lookup depends on the handler's
            // internal layout; a null FieldInfo leads to the warning branch.
            System.Reflection.FieldInfo fi = menuHandler.GetType().GetField("actions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            if (fi != null)
            {
                ListDictionary actions = fi.GetValue(menuHandler) as ListDictionary;

                if (actions != null)
                {
                    foreach (object action in actions.Keys)
                    {
                        MenuCommand menuCommand = (MenuCommand)action;
                    }
                }
            }
            else
            {
                Trace.TraceWarning("InvokeMenuCommand: Unable to get commands collection from the menuhandler\r\ncommandGuid:'{0}' commandID:'{1}'", commandGuid, commandID);
            }
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom)
        {
        }

        public void SetupHelpLinks()
        {
            Globals.HelpFile = "http://docs.example/help/debugger/HTML/debug.htm";
        }

        public void TestMethod(object application, Extensibility.ext_ConnectMode mode, object addininst, ref Array custom)
        {
            MessageBox.Show("DONE");
        }

        /// <summary>
        /// Closing a debugger tool window ends its debugging session; other window types are
        /// ignored.
        /// </summary>
        void windowEvents_WindowClosing(EnvDTE.Window Window)
        {
            ucDebugger debugger = Window.Object as ucDebugger;
            if (debugger != null)
            {
                debugger.FinishDebugging(true);
            }
        }

        /// <summary>
        /// Hands exceptions from the UI thread to the exception reporter; events carrying no
        /// exception are ignored.
        /// </summary>
        void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            System.Exception exception = e.Exception;

            if (exception != null)
            {
                Utils.DisplayExceptionReporter(exception);
            }
        }

        void windowsVisEvents_WindowHiding(EnvDTE.Window window)
        {
            // Acts only once the window is actually hidden; a hidden debugger window finishes its
            // session as when it is closed.
            if (window.Visible == false)
            {
                ucDebugger debuggerWin = window.Object as ucDebugger;

                if (debuggerWin != null)
                {
                    debuggerWin.FinishDebugging(true);
                }
                else
                {
                    ucProfiler profilerWin = window.Object as ucProfiler;
                    if (profilerWin != null)
                    {

                    }
                    else
                    {
                        ucLazyDebugger lazyDebuggerWin = window.Object as ucLazyDebugger;

                        if (lazyDebuggerWin != null)
                        {

                        }
                    }
                }
            }
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // Exceptions from command deletion or remote-control teardown are swallowed so that
            // the mutex below is still closed.
            try
            {
                foreach (AddInMenuItemBase menuItem in menus.Values)
                {
                    menuItem.DeleteCommand();
                }

                SsmsRemoteControl.Unconfigure();
            }
            catch (Exception)
            {
                // Don't do anything here!
            }

            // Close the mutex
            if (isReadyMutex != null)
            {
                isReadyMutex.Close();
            }
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom)
        {
            // Get a tree view of the explorer
            bool createdNew;
            IObjectExplorerService oes = ServiceCache.GetObjectExplorer();
            // "tree" is a private field of the Object Explorer service, read by reflection to get
            // the TreeView that every context lookup searches.
            FieldInfo fi = oes.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
            TreeView tv = fi.GetValue(oes) as TreeView;

            this.MarshallingControl = tv;
            // IsReady is set before the mutex is created.
            this.isReady = true;

            // Create a mutex
            this.isReadyMutex = new Mutex(true, mutexName, out createdNew);
        }

        /// <summary>
        /// Runs the properties menu command on the tree's selected node, then enables each menu in
        /// CompatibleMenus and disables each in IncompatibleMenus. Any exception skips the
        /// remaining steps silently, leaving menu states as they were.
        /// </summary>
        private void SsmsManager_OnNodeSelected(object sender, SsmsNodeSelectedEventArgs e)

        {
            try
            {
                string context = sender.GetType().GetProperty("Context").GetValue(sender, null) as string;

                TreeView tv = this.MarshallingControl as TreeView;

                TreeNode selectedNode = tv.SelectedNode;

                InvokeMenuCommand(selectedNode, propertiesCommandGuid, propertiesCommandID);

                foreach (KeyValuePair<string, SsmsMenu> compatibleMenu in e.CompatibleMenus)
                {
                    SsmsManager.SetEnabledStatus(compatibleMenu.Value, true);
                }

                foreach (KeyValuePair<string, SsmsMenu> incompatibleMenu in e.IncompatibleMenus)
                {
                    SsmsManager.SetEnabledStatus(incompatibleMenu.Value, false);
                }
            }
            catch (Exception)
            {
                // No need to let the user know of this
                // just disable the menu options
            }
        }

        /// <summary>
        /// Dispatches a clicked menu item by its text and the clicked node's type. A Database node
        /// lets the user pick the object in the dialog, while StoredProcedure and
        /// UserDefinedFunction nodes use the node's own schema and name. "Profile" items pass true
        /// as defaultProfiler and "Lazy Debug" items pass false. Any exception goes to the
        /// exception reporter.
        /// </summary>
        private void SsmsManager_MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            try
            {
                SsmsMenuItem mi = sender as SsmsMenuItem;

                if (mi.Text == "Show Visual Service Broker...")
                {
                    // Get a tree view of the explorer
                    IObjectExplorerService oes = ServiceCache.GetObjectExplorer();
                    Type t = oes.GetType();
                    FieldInfo fi = t.GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
                    TreeView tv = fi.GetValue(oes) as TreeView;
                    tv.AfterExpand += new TreeViewEventHandler(lazyTreeView_AfterExpand);

                    MessageBox.Show("image list is null : " + (tv.ImageList == null ? "true" : "false"));

                    if (tv.ImageList != null)
                    {
                        tv.ImageList.Images.Add(tv.ImageList.Images[0]);
                        MessageBox.Show("images in list : " + tv.ImageList.Images.Count.ToString());
                    }

                    // Only one Service Broker viewer is kept at a time; if the stored control
                    // still exists and is not disposed, nothing new is opened.
                    if (keepCtl != null && !keepCtl.IsDisposed)
                    {
                        return;
                    }

                    object objClass = null;
                    SelsaRen.Debug.Ssms.SsmsLibrary.SsmsManager.OpenControl2
                        (addInInst, this.GetType().Assembly.Location, "TempServiceBrokerTester.ucBrokerViewer", "Service Broker Viewer", Guid.NewGuid(), ref objClass);

                    TempServiceBrokerTester.ucBrokerViewer bv = objClass as TempServiceBrokerTester.ucBrokerViewer;

                    // The control is stored only when OpenControl2 produced a viewer of the
                    // expected type.
                    if (bv != null)
                    {
                        keepCtl = bv;
                        bv.ShowBroker(e.NodeContext.Server, e.NodeContext.Database
                            , null, null, null, null);
                    }
                }
                else if (e.NodeContext.NodeType == "Database")
                {
                    if (mi.Text == "Debug Stored Procedure...")
                    {
                        ShowUIDebugger(e, /*userSelectsObject*/true, DebugObjectType.StoredProcedure);
                    }
                    else if (mi.Text == "Profile Stored Procedure...")
                    {
                        ShowProfilerAndLazyDebug(e, true, true, DebugObjectType.StoredProcedure);
                    }
                    else if (mi.Text == "\"Lazy Debug\" Stored Procedure...")
                    {
                        ShowProfilerAndLazyDebug(e, false, true, DebugObjectType.StoredProcedure);
                    }
                }
                else if (e.NodeContext.NodeType == "StoredProcedure")
                {
                    if (mi.Text == "Debug Stored Procedure...")
                    {
                        ShowUIDebugger(e, /*userSelectsObject*/false, DebugObjectType.StoredProcedure);
                    }
                    else if (mi.Text == "Profile Stored Procedure...")
                    {
                        ShowProfilerAndLazyDebug(e, true, false, DebugObjectType.StoredProcedure);
                    }
                    else if (mi.Text == "\"Lazy Debug\" Stored Procedure...")
                    {
                        ShowProfilerAndLazyDebug(e, false, false, DebugObjectType.StoredProcedure);
                    }
                }
                else if (e.NodeContext.NodeType == "UserDefinedFunction")
                {
                    if (mi.Text == "Debug User Defined Function...")
                    {
                        ShowUIDebugger(e, /*userSelectsObject*/false, DebugObjectType.UserDefinedFunction);
                    }
                    else if (mi.Text == "Profile User Defined Function...")
                    {
                        ShowProfilerAndLazyDebug(e, true, false, DebugObjectType.UserDefinedFunction);
                    }
                    else if (mi.Text == "\"Lazy Debug\" User Defined Function...")
                    {
                        ShowProfilerAndLazyDebug(e, false, false, DebugObjectType.UserDefinedFunction);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        void lazyTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {

        }



        /// <summary>
        /// Ends any leftover hidden debugger and refuses to start while another session is active.
        /// It then builds connection info from the node context, runs the modal dialog in UI-debug
        /// mode and, unless it is cancelled, opens a debugger tool window and starts it with the
        /// dialog's parameters and startup code.
        /// </summary>
        private void ShowUIDebugger(SsmsMenuClickEventArgs e, bool userObjectSelect, DebugObjectType debugObjType)
        {
            // hide the debugger which was started by a previous "Step Into" if there is any
            if (hiddenDebugger != null)
            {
                // This happens before the IsDebugging check, so a leftover hidden session does not
                // count as one already in progress.
                hiddenDebugger.FinishDebugging(true);
                hiddenDebugger = null;
            }

            if (DefaultDebugger.IsDebugging)
            {
                MessageBox.Show(ServiceCache.MainShellWindow
                    , "There is already a current debug session in progress.  Please finish that session before starting a new debugging session.", "SelsaRen Debug", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DebugConnectionInfo debugConnectionInfo = null;
            // Integrated security uses only server and database; otherwise the node context's user
            // name and password are passed along.
            if (e.NodeContext.IntegratedSecurity == true)
            {
                debugConnectionInfo = new DebugConnectionInfo(e.NodeContext.Server, e.NodeContext.Database);
            }
            else
            {
                debugConnectionInfo = new DebugConnectionInfo(e.NodeContext.Server, e.NodeContext.Database, e.NodeContext.UserName, e.NodeContext.Password);
            }

            Debug.Forms.frmDebugProcedure frmDebugProc = null;

            try
            {
                // With user selection the dialog starts without a preset object; otherwise it is
                // seeded with the node's schema and name.
                if (userObjectSelect)
                {
                    frmDebugProc = new Debug.Forms.frmDebugProcedure(debugConnectionInfo, false, debugObjType);
                }
                else
                {
                    frmDebugProc = new SelsaRen.Debug.Forms.frmDebugProcedure(debugConnectionInfo, false, e.NodeContext.Schema, e.NodeContext.NodeName, debugObjType);
                }

                frmDebugProc.SetUIDebug();

                DialogResult dlgResult = frmDebugProc.ShowDialog(ServiceCache.MainShellWindow);

                if (dlgResult == DialogResult.Cancel) return;


                string schema = e.NodeContext.Schema;
                string spName = e.NodeContext.NodeName;

                // When the user picked the object, the dialog's Schema and Procedure replace the
                // node's values used for the window title and debugger.
                if (userObjectSelect)
                {
                    schema = frmDebugProc.Schema;
                    spName = frmDebugProc.Procedure;
                }

                // Create the debugger window
                object control = null;
                // The title puts schema and name in brackets, e.g. schema "dbo" and name
                // "GetOrders" give "Debug: [dbo].[GetOrders]".
                SsmsLibrary.SsmsManager.OpenControl
                    (addInInst, this.GetType().Assembly.Location, "SelsaRen.Debug.Ssms.ucDebugger", string.Format("Debug: [{0}].[{1}]", schema, spName), Guid.NewGuid(), ref control, true);
                ucDebugger debuggerWin = control as ucDebugger;

                // If the opened control is not a ucDebugger, nothing is started and no error is
                // shown.
                if (debuggerWin != null)
                {
                    // Run UI Debugger
                    debuggerWin.ShowUiDebugger(frmDebugProc.Parameters, e.NodeContext, e.NodeContext.Server, e.NodeContext.Database, schema, spName, frmDebugProc.StartupCode, debugObjType);
                }
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>
        /// Shares ShowUIDebugger's guard and connection setup, but runs the dialog in profile mode
        /// and can open a profiler window, a lazy-debug report window, or both. defaultProfiler
        /// only preselects which one; the form is disposed in the finally block even when the
        /// dialog is cancelled.
        /// </summary>
        private void ShowProfilerAndLazyDebug(SsmsMenuClickEventArgs e, bool defaultProfiler, bool userObjectSelect, DebugObjectType debugObjType)
        {
            if (DefaultDebugger.IsDebugging)
            {
                MessageBox.Show(ServiceCache.MainShellWindow
                    , "There is already a current debug session in progress.  Please finish that session before starting a new debugging session.", "SelsaRen Debug", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DebugConnectionInfo debugConnectionInfo = null;
            if (e.NodeContext.IntegratedSecurity == true)
            {
                debugConnectionInfo = new DebugConnectionInfo(e.NodeContext.Server, e.NodeContext.Database);
            }
            else
            {
                debugConnectionInfo = new DebugConnectionInfo(e.NodeContext.Server, e.NodeContext.Database, e.NodeContext.UserName, e.NodeContext.Password);
            }

            Debug.Forms.frmDebugProcedure frmDebugProc = null;

            try
            {

                if (userObjectSelect)
                {
                    frmDebugProc = new Debug.Forms.frmDebugProcedure(debugConnectionInfo, false, debugObjType);
                }
                else
                {
                    frmDebugProc = new SelsaRen.Debug.Forms.frmDebugProcedure(debugConnectionInfo, false, e.NodeContext.Schema, e.NodeContext.NodeName, debugObjType);
                }

                frmDebugProc.SetUIProfile();

                // These flags are set before the dialog and read back after it, so what opens
                // follows their values once the dialog closes, not defaultProfiler itself.
                frmDebugProc.ShowLazy = !defaultProfiler;
                frmDebugProc.ShowProfiler = defaultProfiler;

                DialogResult dlgResult = frmDebugProc.ShowDialog(ServiceCache.MainShellWindow);

                if (dlgResult == DialogResult.Cancel) return;


                string schema = e.NodeContext.Schema;
                string spName = e.NodeContext.NodeName;

                if (userObjectSelect)
                {
                    schema = frmDebugProc.Schema;
                    spName = frmDebugProc.Procedure;
                }

                if (frmDebugProc.ShowProfiler)
                {
                    // Create the profiler window
                    object control = null;

                    // The last OpenControl argument is false here, and the window is made visible
                    // and activated explicitly below, only when the control has the expected type.
                    EnvDTE80.Window2 window = SsmsLibrary.SsmsManager.OpenControl(addInInst, this.GetType().Assembly.Location, "SelsaRen.Debug.Ssms.ucProfiler", string.Format("Profile: {0}.{1}", schema, spName), Guid.NewGuid(), ref control, false);

                    ucProfiler profilerCtrl = control as ucProfiler;

                    if (profilerCtrl != null)
                    {
                        foreach (Debug.DebugStep ds in frmDebugProc.DebugControl.DebuggingSteps)
                        {
                        }

                        // Profiler
                        profilerCtrl.ShowProfilerResults(debugConnectionInfo.Server, debugConnectionInfo.Database, schema, spName, frmDebugProc.DebugControl.Scripts, frmDebugProc.DebugControl.DebuggingSteps);

                        window.Visible = true;
                        window.Activate();
                    }
                }

                if (frmDebugProc.ShowLazy)
                {
                    // Create the lazy debugger window
                    object control = null;
                    // Title has no brackets, e.g. "Debug Report: dbo.GetOrders"; the report
                    // receives the detailed steps and the dialog's ShowOnlyInitialObject choice.
                    EnvDTE80.Window2 window = SsmsLibrary.SsmsManager.OpenControl(addInInst, this.GetType().Assembly.Location, "SelsaRen.Debug.Ssms.ucLazyDebugger", string.Format("Debug Report: {0}.{1}", schema, spName), Guid.NewGuid(), ref control, false);
                    ucLazyDebugger lazyCtrl = control as ucLazyDebugger;

                    if (lazyCtrl != null)
                    {
                        // Lazy Debug
                        lazyCtrl.ShowProfilerResults(e.NodeContext.Server, e.NodeContext.Database, schema, spName, frmDebugProc.ShowOnlyInitialObject, frmDebugProc.DebugControl.DebuggingStepsDetail);

                        window.Visible = true;
                        window.Activate();
                    }
                }
            }
            finally
            {
                if (frmDebugProc != null)
                {
                    frmDebugProc.Dispose();
                }
            }
        }


        /// <summary>
        /// Finds the connected server's root node, expands it, finds its job-server child, then
        /// runs the properties command on that node. Each step stops silently when its node is not
        /// found.
        /// </summary>
        public void OpenAgentProperties(string serverName, ISsmsObjectTypeInformation objectType)
        {
            TreeNode serverNode = GetChildNodeByContext(null, serverName);

            if (serverNode != null)
            {
                // Expanding the server first makes its children available to the job-server
                // context search that follows.
                ExpandObjectExplorerTreeNode(serverNode, false, /*expandChildren*/false);

                TreeNode agentNode = GetChildNodeByContext(serverNode, serverName);

                if (agentNode != null)
                {
                    InvokeMenuCommand(agentNode, propertiesCommandGuid, propertiesCommandID);
                }
            }
        }

        /// <summary>
        /// Same server and job-server lookup as OpenAgentProperties, then expands only the folder
        /// at objectType.FolderIndex and runs the "new" command on that folder node.
        /// </summary>
        public void OpenNewObject(string serverName, ISsmsObjectTypeInformation objectType)
        {
            TreeNode serverNode = GetChildNodeByContext(null, serverName);

            if (serverNode != null)
            {
                ExpandObjectExplorerTreeNode(serverNode, false, /*expandChildren*/false);

                TreeNode agentNode = GetChildNodeByContext(serverNode, serverName);

                if (agentNode != null)
                {
                    List<int> folderIndices = new List<int>();
                    folderIndices.Add(objectType.FolderIndex);

                    // The one-element index list limits child expansion to the target folder
                    // instead of every folder under the job server.
                    ExpandObjectExplorerTreeNode(agentNode, false, /*expandChildren*/true, folderIndices);

                    TreeNode folderNode = GetChildNodeByIndex(agentNode, objectType.FolderIndex);

                    if (folderNode != null)
                    {
                        InvokeMenuCommand(folderNode, newCommandGuid, newCommandID);
                    }
                }
            }
        }

        /// <summary>
        /// Walks server, job-server and folder nodes, then finds the object by its display text,
        /// through a subfolder when SubFolderIndex is 0 or more, and runs the properties command on
        /// it.
        /// </summary>
        public void OpenObjectProperties(string serverName, ISsmsObjectTypeInformation objectType)
        {
            TreeNode serverNode = GetChildNodeByContext(null, serverName);

            if (serverNode != null)
            {
                ExpandObjectExplorerTreeNode(serverNode, false, /*expandChildren*/false);

                TreeNode agentNode = GetChildNodeByContext(serverNode, serverName);

                if (agentNode != null)
                {
                    List<int> folderIndices = new List<int>();
                    folderIndices.Add(objectType.FolderIndex);

                    ExpandObjectExplorerTreeNode(agentNode, false, /*expandChildren*/true, folderIndices);

                    TreeNode folderNode = GetChildNodeByIndex(agentNode, objectType.FolderIndex);

                    if (folderNode != null)
                    {
                        TreeNode childNode = null;

                        // A SubFolderIndex of -1 or lower means the object sits directly in the
                        // folder; otherwise the folder's whole subtree is expanded so the
                        // subfolder's children exist before the text search.
                        if (objectType.SubFolderIndex > -1)
                        {
                            ExpandObjectExplorerTreeNode(folderNode, false, /*expandChildren*/true, new List<int>(), /*inheritPopulateMenu*/true, /*inheritExpandChildren*/true);

                            TreeNode childFolderNode = GetChildNodeByIndex(folderNode, objectType.SubFolderIndex);

                            if (childFolderNode != null)
                            {
                                childNode = GetChildNodeByText(childFolderNode, objectType.ObjectName);
                            }
                        }
                        else
                        {
                            ExpandObjectExplorerTreeNode(folderNode, false);

                            childNode = GetChildNodeByText(folderNode, objectType.ObjectName);
                        }

                        if (childNode != null)
                        {
                            InvokeMenuCommand(childNode, propertiesCommandGuid, propertiesCommandID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the node's IMenuHandler through its public GetService and passes it to the
        /// node's non-public SetupMenuParent by reflection, so the menu exists before
        /// InvokeMenuCommand reads the handler.
        /// </summary>
        private void PopulateObjectExplorerTreeNodeMenu(TreeNode objectExplorerTreeNode)
        {
            IMenuHandler menuHandler = (IMenuHandler)objectExplorerTreeNode.GetType().InvokeMember("GetService", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, objectExplorerTreeNode, new object[1] { typeof(IMenuHandler) }); ;

            objectExplorerTreeNode.GetType().InvokeMember("SetupMenuParent", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, objectExplorerTreeNode, new object[] { menuHandler });
        }

        /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
        /// <param term='commandName'>The name of the command to determine state for.</param>
        /// <param term='neededText'>Text that is needed for the command.</param>
        /// <param term='status'>The state of the command in the user interface.</param>
        /// <param term='commandText'>Text requested by the neededText parameter.</param>
        /// <seealso class='Exec' />
        public void QueryStatus(string commandName, EnvDTE.vsCommandStatusTextWanted neededText, ref EnvDTE.vsCommandStatus status, ref object commandText)
        {
            // Reports every command as supported and enabled, whatever its name or the text
            // requested.
            status = EnvDTE.vsCommandStatus.vsCommandStatusSupported | EnvDTE.vsCommandStatus.vsCommandStatusEnabled;
        }

        #region Delegates

        /// <summary>Closes the Connect dialog</summary>
        public delegate void CloseConnectToDialogDialogDelegate();

        /// <summary>Connect to a SQL Server</summary>
        /// <param name="serverName">Name of SQL Server</param>
        /// <param name="integratedAuth">Use integrated authentication</param>
        /// <param name="login">Login</param>
        /// <param name="password">Password</param>
        public delegate void ConnectToServerDelegate(string serverName, bool integratedAuth, string login, string password);

        /// <summary>Load a properties dialog</summary>
        /// <param name="serverName">Name of SQL Server</param>
        /// <param name="objectType">Type information of the object</param>
        public delegate void LoadPropertiesDialog(string serverName, ISsmsObjectTypeInformation objectType);



        #endregion
    }
}
