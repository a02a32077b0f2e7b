/*
 * Reacts to Object Explorer selection changes by reading menu definitions from an XML resource
 * embedded in the assembly and attaching matching context menus to the selected node. It also
 * forwards selection and menu-click notifications to subscribers of two static events.
 * NodeSelected is the entry point: it records the node, skips restricted ones, builds an
 * SsmsNodeContext, calls AddToContextMenu, and raises OnNodeSelected with the shared root menu
 * list. The menu list and the per-hierarchy-object cache are static and grow as nodes are visited.
 * A separate group of helpers, guarded by one shared lock, toggles menu enabled state and opens
 * files or query windows through the DTE automation model.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    /// <summary>
    /// All members are static, so every caller in the process sees the same menu list, the same
    /// cache and the same selected node.
    /// </summary>
    public static class SsmsManager
    {
        #region Fields

        // Event handlers
        private static EventHandler<SsmsNodeSelectedEventArgs> m_onNodeSelected;
        private static EventHandler<SsmsMenuClickEventArgs> m_onMenuItemClicked;

        // Contains collection of root menu items
        private static List<KeyValuePair<string, SsmsMenu>> menuList = new List<KeyValuePair<string, SsmsMenu>>();

        // Contains menu items appropriate for each object explorer node
        private static Dictionary<HierarchyObject, MenuItem[]> HierarchyObjectMenuItems = new Dictionary<HierarchyObject, MenuItem[]>();
        private static INodeInformation selectedNodeInfo;

        /// <summary>
        /// Public lock object taken by the enabled-state and document-opening methods, so code
        /// outside this class can serialize with them as well.
        /// </summary>
        public static object Padlock = new object();
        #endregion

        #region Methods
        public static MenuItem[] GetMenuItems()
        {
            return null;           
        }
        #endregion

        #region Events
        #region OnNodeSelected
        /// <summary>
        /// Triggered when a node is selected in the ObjectExplorer
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected
        {

            // Lock-free add: it reads the current delegate, builds the combined one, and publishes
            // it only if no other thread changed the field in between. Otherwise it retries with
            // the fresh value, so concurrent subscriptions cannot overwrite each other.
            add
            {
                EventHandler<SsmsNodeSelectedEventArgs> oldHandler;
                EventHandler<SsmsNodeSelectedEventArgs> newHandler;
                do
                {
                    oldHandler = m_onNodeSelected;
                    newHandler = (EventHandler<SsmsNodeSelectedEventArgs>)
                       System.Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref m_onNodeSelected, newHandler, oldHandler) != oldHandler);
            }

            // Same retry loop as add, but with Delegate.Remove. Removing a handler that was never
            // added leaves the delegate unchanged, so the exchange succeeds on the first pass.
            remove
            {
                EventHandler<SsmsNodeSelectedEventArgs> oldHandler;
                EventHandler<SsmsNodeSelectedEventArgs> newHandler;
                do
                {
                    oldHandler = m_onNodeSelected;
                    newHandler = (EventHandler<SsmsNodeSelectedEventArgs>)
                        System.Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref m_onNodeSelected, newHandler, oldHandler) != oldHandler);
            }

        }

        /// <summary>
        /// Gets called when a new node is selected in the ObjectExplorer
        /// </summary>
        /// <param name="sender">Ignored</param>
        /// <param name="e">Contains information about selected nodes</param>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            // An empty change set carries no node, so nothing is recorded and no event fires.
            if (e.ChangedNodes.Length == 0)
            {
                return;
            }

            // Only the first changed node is used; any further changed nodes are ignored.
            INodeInformation node = e.ChangedNodes[0];
            // The selection is recorded before the restriction check, so CurrentNodeInfo follows
            // every selection, including nodes that end up with no menu.
            CurrentNodeInfo = node;

            if (null != node)
            {
                // Stored procedures in the sys schema get neither menus nor the OnNodeSelected
                // event.
                var result = IsContextMenuRestrictedOnNode(node);
                if (result)
                {
                    return;
                }

                var context = new SsmsNodeContext(node);
                AddToContextMenu(context, node);

                // Copying the delegate to a local keeps the null check and the call on the same
                // value even if a handler is removed concurrently. A handler removed after this
                // read is still called once.
                EventHandler<SsmsNodeSelectedEventArgs> handler = m_onNodeSelected;
                if (handler != null)
                {
                    var _menuList = SsmsMenus;
                    var eventArgs = new SsmsNodeSelectedEventArgs(context, _menuList);
                    // The node, not the original sender, is passed as the event's sender.
                    handler(node, eventArgs);
                }
            }
        }
        #endregion

        #region OnMenuClicked
        /// <summary>
        /// Triggered when a menu item is clicked
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked
        {
            add
            {
                EventHandler<SsmsMenuClickEventArgs> oldHandler;
                EventHandler<SsmsMenuClickEventArgs> newHandler;
                do
                {
                    oldHandler = m_onMenuItemClicked;
                    newHandler = (EventHandler<SsmsMenuClickEventArgs>)
                        System.Delegate.Combine(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref m_onMenuItemClicked, newHandler, oldHandler) != oldHandler);
            }

            remove
            {
                EventHandler<SsmsMenuClickEventArgs> oldHandler;
                EventHandler<SsmsMenuClickEventArgs> newHandler;
                do
                {
                    oldHandler = m_onMenuItemClicked;
                    newHandler = (EventHandler<SsmsMenuClickEventArgs>)
                        System.Delegate.Remove(oldHandler, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref m_onMenuItemClicked, newHandler, oldHandler) != oldHandler);
            }
        }

        /// <summary>
        /// Gets called when menu item is clicked
        /// </summary>
        /// <param name="sender">Ignored</param>
        /// <param name="e">Contains information about clicked menu item</param>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            // Uses a local copy for the same reason as NodeSelected. This method only relays an
            // already built click event to the subscribers.
            EventHandler<SsmsMenuClickEventArgs> handler = m_onMenuItemClicked;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
        #endregion

        #region Properties

        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get { return menuList; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds menus to the context menu of the selected ObjectExplorer node
        /// </summary>
        /// <param name="context">Selected node context</param>
        /// <param name="nodeInfo">ObjectExplorer node to add info to</param>
        public static void AddToContextMenu(SsmsNodeContext context,
          INodeInformation nodeInfo)
        {
            // The menu definitions come from an XML resource embedded in this assembly. The reader
            // is consumed only inside the try below.
            Stream install = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Search.Ssms.SsmsMenuConfig.xml");
            XmlTextReader reader = new XmlTextReader(install);
            XmlDocument document = new XmlDocument();

            XmlNodeList destinations;
            //Used to check which menu items are restricted for a given node
            string nodeType;
            // For node types not listed here, server-level nodes and objects under a system-object
            // folder return early, so they never receive menus.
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
                    nodeType = Helper.GetNodeType(nodeInfo.Context);
                    break;
                default:
                    if (SqlObjClass.SOC_Server == context.ObjectType || context.IsSystemObject)
                    {
                        return;
                    }
                    else
                    {
                        nodeType = "Object";
                    }
                    break;
            }

            try
            {
                // The XPath lookup below uses this type, read from the node's context string by
                // Helper.GetNodeType.
                nodeType = Helper.GetNodeType(nodeInfo.Context);

                document.Load(reader);
                // Selects every menu element anywhere in the document whose nodetype child equals
                // the node type. For example, node type Table yields each menu declared for
                // tables, in document order.
                destinations = document.SelectNodes(StringUtility.Format("//menu[nodetype = '{0}']", nodeType));

                List<SsmsMenuDescription> ssmsMenuDescriptions = new List<SsmsMenuDescription>();

                foreach (XmlNode node in destinations)
                {
                    SsmsMenuDescription description = new SsmsMenuDescription();
                    // name, text and nodetype are required. A missing element makes InnerText
                    // throw, which ends the whole method silently through the outer catch.
                    string name = node.SelectSingleNode("name").InnerText;
                    string text = node.SelectSingleNode("text").InnerText;
                    string nodeTypeForMenu = node.SelectSingleNode("nodetype").InnerText;

                    bool breaBefore;
                    // A missing breakbefore element throws on InnerText and is treated as false
                    // here instead of aborting the method.
                    try
                    {
                        breaBefore = StringUtility.Compare(node.SelectSingleNode("breakbefore").InnerText, "true", true) == 0;
                    }
                    catch
                    {
                        breaBefore = false;
                    }
                    XmlNode menuItemsNode = node.SelectSingleNode("menuitems");

                    description.Name = name;
                    description.Text = text;
                    description.NodeType = nodeTypeForMenu;
                    description.BreakBefore = breaBefore;
                    // Child items come from the optional menuitems element; an absent element
                    // gives an empty list.
                    description.MenuItemDescriptions = GetMenuItemDescriptions(menuItemsNode);
                    ssmsMenuDescriptions.Add(description);
                }

                reader.Close();
                install.Close();

                // The node's IMenuHandler service is cast to HierarchyObject. If the cast fails,
                // the method ends through the outer catch.
                HierarchyObject hierarchyObject = (HierarchyObject)((IMenuHandler)nodeInfo.GetService(typeof(IMenuHandler)));

                foreach (SsmsMenuDescription description in ssmsMenuDescriptions)
                {
                    // The key is added while handling the first description, so later descriptions
                    // for the same hierarchy object skip this block. At most one root menu is
                    // attached per hierarchy object, and a revisited node gets nothing new.
                    if (!HierarchyObjectMenuItems.ContainsKey(hierarchyObject))
                    {
                        HierarchyObjectMenuItems.Add(hierarchyObject, ((IWinformsMenuHandler)hierarchyObject).GetMenuItems());

                        // If the node already has a menu item with this name, the method stops.
                        // The hierarchy object stays cached, so it is not processed again later.
                        foreach (MenuItem item in ((IWinformsMenuHandler)hierarchyObject).GetMenuItems())
                        {
                            if (item.Name == description.Name)
                                return;
                        }

                        SsmsMenu rootMenu = new SsmsMenu(description.Name,
                            description.Text, description.NodeType, description.BreakBefore,
                            description.Image, description.Shortcut);
                        // Parent ties the root menu to the node it was built for.
                        rootMenu.Parent = nodeInfo;

                        foreach (SsmsMenuItemDescription menuItemDescription in description.MenuItemDescriptions)
                        {
                            rootMenu.AddNewMenuItem(menuItemDescription.Name, menuItemDescription.Text,
                             menuItemDescription.breakBefore, menuItemDescription.Image,
                             menuItemDescription.Shortcut);

                        }

                        // The menu is registered in the shared list before it is attached, so
                        // OnNodeSelected subscribers find it in SsmsMenus.
                        menuList.Add(new KeyValuePair<string, SsmsMenu>(description.Name, rootMenu));

                        hierarchyObject.AddChild(description.Name, rootMenu);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates menu item shortcuts (Edit, Find) with user defined shortcuts
        /// </summary>
        public static void UpdateShortcuts()
        {
            if (menuList != null && menuList.Count > 0)
            {
                // Only the first root menu's items are refreshed. Each item's shortcut is looked
                // up again with Helper.GetShortcutForContextCommandWithNoSP, using the item's key.
                for (int i = 0; i < menuList[0].Value.SubmenuItems.Count; i++)
                {
                    KeyValuePair<string, SsmsMenu> pair = menuList[0];
                    KeyValuePair<string, SsmsMenuItem> item1 = pair.Value.SubmenuItems[i];
                    item1.Value.Shortcut = Helper.GetShortcutForContextCommandWithNoSP(menuList[0].Value.SubmenuItems[i].Key);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected node in the ObjectExplorer
        /// </summary>
        internal static INodeInformation CurrentNodeInfo
        {
            get { return selectedNodeInfo; }
            set
            {
                selectedNodeInfo = value;
            }
        }

        /// <summary>
        /// Determines if the context menu is restricted on a node
        /// </summary>
        /// <param name="nodeInfo">ObjectExplorer node to check</param>
        /// <returns>True if the context menu is restricted on the node, false otherwise</returns>
        public static bool IsContextMenuRestrictedOnNode(INodeInformation nodeInfo)
        {
            // Only nodes typed StoredProcedure whose context names the sys schema are restricted,
            // for example a context containing @Schema='sys'. Every other node, including sys
            // views, is allowed.
            string nodeType = Helper.GetNodeType(nodeInfo.Context);
            string schema = GetNodeSchema(nodeInfo.Context);

            if (nodeType == "StoredProcedure" && schema == "sys")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the schema of given context info
        /// </summary>
        /// <param name="contextInfo">Context info to get the schema from</param>
        /// <returns>the schema</returns>
        internal static string GetNodeSchema(string contextInfo)
        {
            try
            {
                // The first pattern finds the attribute with its quoted value and no spaces around
                // the equals sign, e.g. @Schema='dbo'. The second pattern then takes the shortest
                // text between two quotes, giving dbo.
                Regex matchSchemaAttrRegex = new Regex(@"@Schema=['][^']+[']");
                Regex matchRegex = new Regex(@"(?<=')(.*?)(?=')");

                MatchCollection matchSchemaAttr = matchSchemaAttrRegex.Matches(contextInfo);
                if (matchSchemaAttr != null && matchSchemaAttr.Count > 0)
                {
                    string val = matchSchemaAttr[0].Value;
                    var schemaMatch = matchRegex.Matches(val);

                    if (matchSchemaAttr != null && matchSchemaAttr.Count > 0)
                    {
                        val = schemaMatch[0].Value.Replace("'", "");
                        return val;
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Any exception is logged, and the method falls through to the empty-string
                // result. That is the same value returned when no schema attribute is present.
                LogHelper.LogException(exc);
            }
            return "";
        }


        /// <summary>
        /// Builds one description per menuitem child, in document order. A null node gives an empty
        /// list, so menus without items are still created.
        /// </summary>
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            List<SsmsMenuItemDescription> menuItemDescriptons = new List<SsmsMenuItemDescription>();

            if (null != menuItemsNode)
            {

                foreach (XmlNode node in menuItemsNode.SelectNodes("menuitem"))
                {
                    SsmsMenuItemDescription description = new SsmsMenuItemDescription();
                    // name and text are required here too. A missing element throws into
                    // AddToContextMenu's catch and no menu is added.
                    string name = node.SelectSingleNode("name").InnerText;
                    string text = node.SelectSingleNode("text").InnerText;
                    bool breaBefore;
                    try
                    {
                        breaBefore = StringUtility.Compare(node.SelectSingleNode("breakbefore").InnerText, "true", true) == 0;
                    }
                    catch
                    {
                        breaBefore = false;
                    }

                    description.Name = name;
                    description.Text = text;
                    description.breakBefore = breaBefore;
                    // Image and shortcut are resolved from the item name, so the XML only has to
                    // carry name, text and breakbefore.
                    description.Image = Helper.GetImageForContextCommand(description.Name);
                    description.Shortcut = Helper.GetShortcutForContextCommandWithNoSP(description.Name);

                    menuItemDescriptons.Add(description);
                }
            }

            return menuItemDescriptons;
        }
        #endregion

        #region Public API

        /// <summary>
        /// Sets the enabled state for root menu
        /// </summary>
        /// <param name="menu">Instance of root menu</param>
        /// <param name="enabled">Set if true</param>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            lock (Padlock)
            {
                // A root menu's enabled state lives on its RootMenuItem. The change is made under
                // Padlock so it is ordered with the other API calls.
                SsmsMenuItem ssmsMenuItem = menu.RootMenuItem.Value;
                ssmsMenuItem.Enabled = enabled;
            }
        }
        /// <summary>
        /// Sets the enabled state for menu item
        /// </summary>
        /// <param name="menuItem">Instance of menu item</param>
        /// <param name="enabled">Set if true</param>
        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (Padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Opens the file for editing
        /// </summary>
        /// <param name="path">Path to the file to be opened</param>
        public static void OpenDocument(string path)
        {
            lock (Padlock)
            {
                DTE2 _dte2 = ServiceCache.ExtensibilityModel.DTE as DTE2;
                // Opens the file through the DTE automation object, which leaves the choice of
                // editor to the IDE.
                _dte2.ItemOperations.OpenFile(path);
            }
        }

        /// <summary>
        /// Creates a new empty query window or use active to paste the given SQL
        /// </summary>
        /// <param name="sql">SQL to be pasted in the query window</param>
        /// <param name="useExistingWindow">If true use existng window if it is present</param>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock(Padlock)
            {
                var dte2 = ServiceCache.ExtensibilityModel.DTE as DTE2;
                var newDoc = dte2.ActiveDocument;
                // A new blank SQL window is created when the caller asks for one, or when no
                // document is active even though useExistingWindow is true.
                if (!useExistingWindow || newDoc == null)
                {
                    var scriptFactory = ServiceCache.ScriptFactory;
                    // The new script gets the active window's connection when one is known;
                    // otherwise it is created without a connection.
                    if (scriptFactory.CurrentlyActiveWndConnectionInfo != null &&
                        scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo != null)
                    {
                        scriptFactory.CreateNewBlankScript(ScriptType.Sql, scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo, null);
                    }
                    else
                    {
                        scriptFactory.CreateNewBlankScript(ScriptType.Sql);
                    }
                    // The code relies on the new script becoming the active document, so
                    // ActiveDocument is read again here.
                    newDoc = dte2.ActiveDocument;
                }

                var textSelection = newDoc.Selection as TextSelection;
                // The SQL is inserted at the start of the current selection in the chosen window,
                // whether that window is new or existing.
                textSelection.Insert(sql, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
            }

        }
        #endregion
    }
}
