/*
 * Hooks into the SSMS Object Explorer tree and adds configured context menus to the nodes the user
 * selects. NodeSelected runs first and uses reflection to attach tree_AfterSelect to the
 * explorer's private TreeView, once. Every later selection goes through tree_AfterSelect, which
 * builds an SsmsNodeContext, lets AddToContextMenu build menus from an embedded XML resource, and
 * raises OnNodeSelected. Static fields keep state between calls: the built menus, a snapshot of
 * each hierarchy object's existing menu items, the current node and a system-object flag. Editor
 * actions (enabling menu items, opening files or query text) run under one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// Class that contains logic and functions needed for integration with SSMS.
    /// </summary>
    public static partial class SsmsManager
    {
        /// <summary>
        /// Shared lock for SetEnabledStatus, OpenDocument and OpenQuery, so these calls run one at
        /// a time.
        /// </summary>
        private static object Padlock = new object();

        //collection of context (right-click) menus added to SSMS
        static List<KeyValuePair<string, SsmsMenu>> menuList = new List<KeyValuePair<string, SsmsMenu>>();

        //dictionary for keeping track of original top level SSMS context menu items
        static Dictionary<HierarchyObject, ToolStripItem[]> HierarchyObjectMenuItems = new Dictionary<HierarchyObject, ToolStripItem[]>();

        //used to make sure only one event is triggered by Object Explorer when a node is selected
        static bool synchronousEventAdded = false;

        public static MenuItem[] GetMenuItems()
        {
            return null;
        }
        
        /// <summary>
        /// Event fired from TreeView.AfterSelect event handler
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;

        /// <summary>
        /// Method called by SsmsToolbarCommand class when SSMS Object Explorer sends change signal.
        /// This method is only called once. Result is stored in a private member.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            // Returns early once the AfterSelect handler is attached, so repeated change signals
            // never subscribe it twice.
            if (synchronousEventAdded)
                return;

            try
            {
                IObjectExplorerService objectExplorerService = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                //get private member of Object Explorer dialog. It's different name in SSMS2008 and SSMS2008R2
                FieldInfo tree = objectExplorerService.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
                // If neither private field exists, tree stays null and GetValue throws. The catch
                // below logs it and synchronousEventAdded stays false.
                if (tree == null)
                    tree = objectExplorerService.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
                TreeView treeView = (TreeView)tree.GetValue(objectExplorerService);

                //add selected object change handler
                treeView.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
                // Set only after the subscription succeeds, so a failure in the reflection steps
                // lets the next NodeSelected call try again.
                synchronousEventAdded = true;  //prevent calling this method again
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", ex);
            }
        }

        /// <summary>
        /// Handles each selection in the Object Explorer tree. It records the first selected node,
        /// adds any configured context menus for it, then raises OnNodeSelected with the node as
        /// sender and the full menu list. Exceptions are logged and not rethrown, so a failing step
        /// does not reach the SSMS tree event.
        /// </summary>
        static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                IObjectExplorerService objectExplorerService = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                int selectedNodesCount = 0;
                INodeInformation[] selectedNodes;
                INodeInformation nodeInfo = null;

                // Cleared on every selection before anything else. Only the IsSystemObject setter
                // sets it again.
                it_is_system_object = false;

                objectExplorerService.GetSelectedNodes(out selectedNodesCount, out selectedNodes);

                // With a multi-selection, only the first node is used.
                if (selectedNodesCount > 0)
                {
                    nodeInfo = selectedNodes[0];
                    CurrentNodeInfo = nodeInfo;
                }

                // No node means no context, no menus and no event for this selection.
                if (nodeInfo == null)
                {
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                SsmsNodeContext context = new SsmsNodeContext(nodeInfo);

                // Menus are added before the event is raised, so subscribers already see this
                // node's new menus in SsmsMenus.
                AddToContextMenu(context, nodeInfo);

                // Copied to a local so that an unsubscribe between the null check and the call
                // cannot leave a null delegate to invoke.
                EventHandler<SsmsNodeSelectedEventArgs> handler = OnNodeSelected;
                if (handler != null)
                {
                    List<KeyValuePair<string, SsmsMenu>> contextMenus = SsmsMenus;
                    SsmsNodeSelectedEventArgs args = new SsmsNodeSelectedEventArgs(context, contextMenus);
                    handler(nodeInfo, args);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", ex);
            }
        }

        /// <summary>
        /// Event fired from menu item on one of the SSMS context menus.
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked;

        /// <summary>
        /// Forwards the sender and arguments unchanged to OnMenuItemClicked subscribers, and does
        /// nothing if there are none.
        /// </summary>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            EventHandler<SsmsMenuClickEventArgs> handler = OnMenuItemClicked;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Loaded context menus and menu items
        /// </summary>
        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get { return menuList; }
        }

        /// <summary>
        /// Picks a menu node type for the selected node, loads the embedded menu configuration and
        /// attaches the matching menus to the node's hierarchy object. Database nodes keep their
        /// type. The listed object types are resolved from the node's context string. Any other
        /// node is treated as a generic "Object", unless its object class is Unknown or it is a
        /// system object; then no menu is added.
        /// </summary>
        private static void AddToContextMenu(SsmsNodeContext context, INodeInformation nodeInfo)
        {
            string nodeType = null;

            switch (context.NodeType)
            {
                case "Database":
                    nodeType = context.NodeType;
                    break;

                case "Table":
                case "View":
                case "Function":
                case "Procedure":
                case "StoredProcedure":
                case "UserDefinedFunction":
                case "UserDefinedAggregate":
                case "Column":
                case "Param":
                    nodeType = NodeInformationParser.GetNodeType(nodeInfo.Context);
                    break;

                default:
                    if (SqlObjClass.Unknown == context.ObjectType || context.IsSystemObject)
                        return;
                    nodeType = "Object";
                    break;
            }

            // The configuration is an XML resource in this assembly, and menus are chosen by their
            // nodetype element. For example, a Database node matches //menu[nodetype =
            // 'Database'].
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Search.Ssms.SsmsMenuConfig.xml");
            XmlTextReader reader = new XmlTextReader(stream);
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(reader);

                XmlNodeList menusList = xmlDoc.SelectNodes(StringUtility.Format("//menu[nodetype = '{0}']",nodeType));
                List<SsmsMenuDescription> menuDescriptions = new List<SsmsMenuDescription>();

                //iterate menus the appropriate menu definition list for this NodeKind
                foreach (XmlNode menu in menusList)
                {
                    SsmsMenuDescription menuDescription = new SsmsMenuDescription();
                    // name, text and nodetype are required. If one is missing, the call throws,
                    // the outer catch logs the error, and no menus are added on this call.
                    string name = menu.SelectSingleNode("name").InnerText;
                    string text = menu.SelectSingleNode("text").InnerText;
                    string nt = menu.SelectSingleNode("nodetype").InnerText;
                    bool breakBefore;
                    // breakbefore is optional. A missing element throws inside this try and yields
                    // false, and so does any value that does not compare equal to "true".
                    try
                    {
                        breakBefore = StringUtility.Compare(menu.SelectSingleNode("breakbefore").InnerText, "true", true) == 0;
                    }
                    catch { breakBefore = false; }

                    XmlNode menuItemsNode = menu.SelectSingleNode("menuitems");
                    menuDescription.Name = name;
                    menuDescription.Text = text;
                    menuDescription.NodeType = nt;
                    menuDescription.BreakBefore = breakBefore;
                    menuDescription.MenuItemDescriptions = GetMenuItemDescriptions(menuItemsNode);

                    menuDescriptions.Add(menuDescription);
                }
                reader.Close();
                stream.Close();

                // The node's IMenuHandler service is cast to HierarchyObject, which serves both as
                // the dictionary key and as the place new menus are attached.
                HierarchyObject hierarchyObject = (HierarchyObject)(IMenuHandler)nodeInfo.GetService(typeof(IMenuHandler));
                
                foreach (SsmsMenuDescription menuDescription in menuDescriptions)
                {
                    // The key is added while handling the first description, so within one call
                    // only that first description can create a menu. Later selections of the same
                    // hierarchy object add nothing.
                    if (!HierarchyObjectMenuItems.ContainsKey(hierarchyObject))
                    {
                        HierarchyObjectMenuItems.Add(hierarchyObject, ((IWinformsMenuHandler)hierarchyObject).GetMenuItems());

                        //if context menu already exists, hide it. This happens when Object Explorer is reopened after being previously closed
                        foreach (ToolStripItem item in HierarchyObjectMenuItems[hierarchyObject])
                        {
                            // If a same-named item is already among the recorded items, it is
                            // hidden and the whole method returns, skipping the remaining
                            // descriptions.
                            if (item.Name == menuDescription.Name)
                            {
                                item.Visible = false;
                                return;
                            }
                        }

                        // Parent is the node that was selected when the menu was first built.
                        SsmsMenu menu = new SsmsMenu(menuDescription.Name, menuDescription.Text, menuDescription.NodeType, menuDescription.BreakBefore, menuDescription.Image, menuDescription.Shortcut);
                        menu.Parent = nodeInfo;

                        foreach (SsmsMenuItemDescription menuItemDescription in menuDescription.MenuItemDescriptions)
                        {
                            menu.AddNewMenuItem(menuItemDescription.Name, menuItemDescription.Text, menuItemDescription.BreakBefore, menuItemDescription.Image, menuItemDescription.Shortcut);
                        }

                        // Registered in menuList before being attached, so SsmsMenus and
                        // UpdateShortcuts see it.
                        menuList.Add(new KeyValuePair<string,SsmsMenu>(menuDescription.Name, menu));
                        hierarchyObject.AddChild(menuDescription.Name, menu);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error loading SSMS Object Explorer context menus.", ex);
            }
        }

        /// <summary>
        /// Refreshes the shortcut of every submenu item of the first registered menu, looking each
        /// one up by its item key. Does nothing while no menu has been built.
        /// </summary>
        public static void UpdateShortcuts()
        {
            if (menuList != null && menuList.Count > 0)
            {
                for (int i = 0; i < menuList[0].Value.SubmenuItems.Count; i++)
                {
                    KeyValuePair<string, SsmsMenu> menu = menuList[0];
                    var item = menu.Value.SubmenuItems[i];
                    item.Value.Shortcut = GetShortcutForContextCommandWithSP(menuList[0].Value.SubmenuItems[i].Key);
                }
            }
        }

        /// <summary>
        /// Return value indicating whether node is a system object
        /// </summary>
        public static bool IsSystemObject
        {
            // Backed by it_is_system_object, which tree_AfterSelect resets to false on every
            // selection.
            get { return it_is_system_object; }
            set { it_is_system_object = value; }
        }

        /// <summary>
        /// Return currently selected node in Object Explorer
        /// </summary>
        internal static INodeInformation CurrentNodeInfo
        {
            // tree_AfterSelect writes the first selected node here.
            get { return selectedNodeInfo; }
            set { selectedNodeInfo = value; }
        }

        /// <summary>
        /// Returns node schema
        /// </summary>
        /// <param name="contextInfo"></param>
        /// <returns></returns>
        internal static string GetNodeSchema(string contextInfo)
        {
            return NodeInformationParser.ExtractNodeSchema(contextInfo);            
        }

        /// <summary>
        /// Builds item descriptions from the menuitem children of a menu's menuitems element; a
        /// null element yields an empty list. Each item's image and shortcut are looked up by its
        /// name. A missing name or text element throws to the caller.
        /// </summary>
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            List<SsmsMenuItemDescription> descriptions = new List<SsmsMenuItemDescription>();
            if (menuItemsNode != null)
            {
                foreach (XmlNode menuItemsNodes in menuItemsNode.SelectNodes("menuitem"))
                {
                    SsmsMenuItemDescription description = new SsmsMenuItemDescription();
                    string name = menuItemsNodes.SelectSingleNode("name").InnerText;
                    string text = menuItemsNodes.SelectSingleNode("text").InnerText;
                    bool breakBefore;
                    try
                    {
                        breakBefore = StringUtility.Compare(menuItemsNodes.SelectSingleNode("breakbefore").InnerText, "true", true) == 0;
                    }
                    catch { breakBefore = false; }

                    description.Name = name;
                    description.Text = text;
                    description.BreakBefore = breakBefore;
                    description.Image = GetImageForContextCommand(description.Name);
                    description.Shortcut = GetShortcutForContextCommandWithSP(description.Name);

                    descriptions.Add(description);
                }
            }
            return descriptions;
        }

        /// <summary>
        /// Enables or disables the whole menu by setting the root item's value.
        /// </summary>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            lock (Padlock)
            {
                SsmsMenuItem rootItem = (SsmsMenuItem)menu.RootMenuItem.Value;
                rootItem.Enabled = enabled;
            }
        }

        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (Padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        public static void OpenDocument(string path)
        {
            lock (Padlock)
            {
                EnvDTE80.DTE2 dte = ServiceCache.ExtensibilityModel.DTE as EnvDTE80.DTE2;
                dte.ItemOperations.OpenFile(path, "{00000000-0000-0000-0000-000000000000}");
            }
        }

        /// <summary>
        /// Puts SQL text into an editor. If useExistingWindow is false, or there is no active
        /// document, a new blank SQL script is opened and becomes the target. The text is inserted
        /// at the start of that document's current selection.
        /// </summary>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock (Padlock)
            {
                EnvDTE80.DTE2 dte = ServiceCache.ExtensibilityModel.DTE as EnvDTE80.DTE2;
                EnvDTE.Document document = dte.ActiveDocument;
                if (!useExistingWindow || document == null)
                {
                    IScriptFactory scriptFactory = ServiceCache.ScriptFactory;
                    scriptFactory.CreateNewBlankScript(ScriptType.Sql);
                    // Read again after creating the script, because the new script is now the
                    // active document.
                    document = dte.ActiveDocument;
                }

                EnvDTE.TextSelection textSelection = document.Selection as EnvDTE.TextSelection;
                textSelection.Insert(sql, (int)EnvDTE.vsInsertFlags.vsInsertFlagsInsertAtStart);

            }
        }


        /// <summary>
        /// Shared static state, set from tree_AfterSelect and through the CurrentNodeInfo and
        /// IsSystemObject properties.
        /// </summary>
        static INodeInformation selectedNodeInfo = null;
        static bool it_is_system_object = false;
    }
}
