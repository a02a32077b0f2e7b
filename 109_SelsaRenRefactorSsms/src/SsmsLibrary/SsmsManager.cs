/*
 * Connects the add-in to the SSMS Object Explorer. The first NodeSelected call uses reflection to
 * reach the explorer's WinForms tree and subscribes to its AfterSelect event. Each selection then
 * loads the context menus configured in an embedded XML resource for that node type, attaches them
 * to the node's menu handler, and raises OnNodeSelected. All state is static and shared: the
 * accumulated menu list, the current node, the system-object flag and a lock. That lock serializes
 * menu enabling and the opening of documents and queries.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    public static class SsmsManager
    {
        #region Fields
        /// <summary>
        /// Guards menu Enabled changes and DTE document operations, so two callers do not act on
        /// the editor at the same time.
        /// </summary>
        private static readonly object s_padlock = new object();
        /// <summary>
        /// Gets an entry each time LoadContextMenus attaches a new menu. The key is the menu name
        /// from the XML. SsmsMenus exposes this same list, not a copy.
        /// </summary>
        private static readonly List<KeyValuePair<string, SsmsMenu>> s_menuList = new List<KeyValuePair<string, SsmsMenu>>();
        /// <summary>
        /// Becomes true only after AfterSelect has been hooked. If hooking throws, it stays false,
        /// so the next NodeSelected call tries again.
        /// </summary>
        private static bool s_synchronousEventAdded = false;
        #endregion

        #region Events
        /// <summary>
        /// Event that will raise after a node is selected in SQL Server Management Studio
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;

        /// <summary>
        /// Event that will raise after a menu item is clicked in SQL Server Management Studio
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked;
        #endregion

        #region Properties
        /// <summary>
        /// Indicates whether selected node in SSMS is a system object
        /// </summary>
        public static bool IsSystemObject { get; set; }

        /// <summary>
        /// Contains context menus for selected object in SSMS
        /// </summary>
        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get
            {
                return s_menuList;
            }
        }

        /// <summary>
        /// The first selected Object Explorer node as of the most recent AfterSelect. It stays
        /// unchanged when an event finds no selection.
        /// </summary>
        internal static INodeInformation CurrentNodeInfo
        {
            get;
            set;
        }

        #endregion

        #region Public methods

        public static MenuItem[] GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Raise, when a new node is selected in SQL Server Management Studio
        /// </summary>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            if (s_synchronousEventAdded)
            {
                return; // only do any of this once
            }

            try
            {
                // The tree control is not exposed publicly, so it is read from a private instance
                // field. The field name is tried as "tree" and then as "objectExplorerTree".
                IObjectExplorerService svc = ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService)) as IObjectExplorerService;

                FieldInfo field = svc.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
                if (field == null)
                {
                    field = svc.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
                }

                // If neither field exists, field is null and this line throws. The catch logs the
                // error and the flag is left unset.
                var tree = (TreeView)field.GetValue(svc);
                tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);

                s_synchronousEventAdded = true;
            }
            catch (Exception exc)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", exc);
            }
        }

        /// <summary>
        /// Raise, when a SSMS context menu item is clicked by user
        /// </summary>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null to invoke.
            var menuClickHandler = OnMenuItemClicked;
            if (menuClickHandler != null)
            {
                menuClickHandler(sender, e);
            }
        }

        /// <summary>
        /// Update shortcuts of the SSMS context menu items
        /// </summary>
        public static void UpdateShortcuts()
        {
            if (s_menuList == null)
            {
                return;
            }

            if (s_menuList.Count > 0)
            {
                // Only the first menu in the list is refreshed. Each of its submenu items gets its
                // shortcut looked up again from Helper by the item's key. An empty list changes
                // nothing.
                for (int i = 0; i < s_menuList[0].Value.SubmenuItems.Count; i++)
                {
                    var menu = s_menuList[0];
                    var subMenu = menu.Value.SubmenuItems[i];
                    subMenu.Value.Shortcut = Helper.GetShortcutForContextCommandWithSP(s_menuList[0].Value.SubmenuItems[i].Key);
                }
            }
        }

        /// <summary>
        /// Enabled/disable SSMS context menu item
        /// </summary>
        /// <param name="menu">SSMS context menu</param>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            // Changes only the root item of the menu. The submenu items keep their own Enabled
            // values.
            lock (s_padlock)
            {
                SsmsMenuItem rootMenuItem = menu.RootMenuItem.Value;
                rootMenuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Enable/disable a certain SSMS context menu item
        /// </summary>
        /// <param name="menuItem">SSMS context menu item</param>
        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (s_padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Open existing query
        /// </summary>
        /// <param name="path">File path</param>
        public static void OpenDocument(string path)
        {
            lock (s_padlock)
            {
                var dte = (DTE2)ServiceCache.ExtensibilityModel.DTE;
                dte.ItemOperations.OpenFile(path, "{00000000-0000-0000-0000-000000000000}");
            }
        }

        /// <summary>
        /// Open query in SQL Server Management Studio query window
        /// </summary>
        /// <param name="sql">SQL text</param>
        /// <param name="useExistingWindow">Use existing or create a new query window</param>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock (s_padlock)
            {
                var dte = (DTE2)ServiceCache.ExtensibilityModel.DTE;
                var activeDoc = dte.ActiveDocument;
                // A new blank SQL script is created when the caller asks for one or when no
                // document is active. ActiveDocument is then read again, because creating the
                // script makes it the active document.
                if (!useExistingWindow || activeDoc == null)
                {
                    IScriptFactory scriptFactory = ServiceCache.ScriptFactory;
                    scriptFactory.CreateNewBlankScript(ScriptType.Sql);
                    activeDoc = dte.ActiveDocument;
                }
                var selection = activeDoc.Selection as TextSelection;
                // The text goes into the active document's current selection using the
                // InsertAtStart flag. The existing text is not replaced.
                selection.Insert(sql, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
            }
        }

        internal static string GetNodeSchema(string contextInfo)
        {
            return NodeInformationParser.ExtractNodeSchema(contextInfo);
        }
        #endregion

        #region Private methods
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            // Returns an empty list when menuItemsNode is null. Each menuitem element must have
            // name and text children, because SelectSingleNode returns null for a missing child
            // and reading InnerText then throws.
            List<SsmsMenuItemDescription> menuItems = new List<SsmsMenuItemDescription>();

            if (menuItemsNode != null)
            {
                foreach (XmlNode menuItemNode in menuItemsNode.SelectNodes("menuitem"))
                {
                    SsmsMenuItemDescription menuItem = new SsmsMenuItemDescription();
                    var name = menuItemNode.SelectSingleNode("name").InnerText;
                    var text = menuItemNode.SelectSingleNode("text").InnerText;
                    // BreakBefore is true when the element has no breakbefore child, and false
                    // when one is present.
                    var breakBefore = menuItemNode.SelectSingleNode("breakbefore") == null;

                    menuItem.Name = name;
                    menuItem.Text = text;
                    menuItem.BreakBefore = breakBefore;
                    // The image and shortcut are looked up by the item's name, so the XML itself
                    // carries neither.
                    menuItem.Image = Helper.GetImageForContextCommand(menuItem.Name);
                    menuItem.Shortcut = Helper.GetShortcutForContextCommandWithSP(menuItem.Name);

                    menuItems.Add(menuItem);
                }
            }
            return menuItems;
        }

        private static void LoadContextMenus(INodeInformation nodeInfo)
        {
            // The menu layout comes from an XML file embedded in this assembly. A missing resource
            // gives a null stream, and the reader then fails when the document is loaded inside
            // the try.
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.Refactor.Ssms.SsmsMenuConfig.xml");
            XmlTextReader reader = new XmlTextReader(xmlStream);
            // With no resolver set, external references in the XML are not fetched while loading.
            reader.XmlResolver = null;
            XmlDocument xd = new XmlDocument();

            try
            {
                var nodeType = NodeInformationParser.GetNodeType(nodeInfo.Context);
                xd.Load(reader);
                // Builds an XPath filter on the node type. For a node type of Table, the query is
                // //menu[nodetype = 'Table'], which returns every menu element configured for
                // tables.
                XmlNodeList contextMenus = xd.SelectNodes(
                    String.Format("//menu[nodetype = '{0}']", nodeType));

                List<SsmsMenuDescription> menuDescriptions = new List<SsmsMenuDescription>();

                foreach (XmlNode cm in contextMenus)
                {
                    SsmsMenuDescription md = new SsmsMenuDescription();
                    var name = cm.SelectSingleNode("name").InnerText;
                    var text = cm.SelectSingleNode("text").InnerText;
                    var nType = cm.SelectSingleNode("nodetype").InnerText;
                    var breakBefore = cm.SelectSingleNode("breakbefore") == null;
                    var menuItems = cm.SelectSingleNode("menuitems");

                    md.Name = name;
                    md.Text = text;
                    md.NodeType = nType;
                    md.BreakBefore = breakBefore;
                    md.Image = ResourcesHelper.ContextMenuIcon;
                    md.MenuItemDescriptions = GetMenuItemDescriptions(menuItems);

                    menuDescriptions.Add(md);
                }
                reader.Close();
                xmlStream.Close();

                // The node's menu handler is cast both to HierarchyObject, to add children, and to
                // IWinformsMenuHandler, to list the items already present.
                var handler = (HierarchyObject)nodeInfo.GetService(typeof(IMenuHandler));

                foreach (var menuDescription in menuDescriptions)
                {
                    // Skip duplicates
                    foreach (var item in ((IWinformsMenuHandler)handler).GetMenuItems())
                    {
                        if (item.Name == menuDescription.Name)
                        {
                            // Because AfterSelect fires on every selection, a node can already
                            // carry these menus. Finding any item with the same name ends the
                            // whole load, so no further descriptions are attached for this node.
                            return;
                        }
                    }

                    LogHelper.LogInformation(String.Format("Loaded menu: name = {0}, text = {1}, nodeType = {2}",
                        menuDescription.Name, menuDescription.Text, menuDescription.NodeType));

                    var menu = new SsmsMenu(
                        menuDescription.Name,
                        menuDescription.Text,
                        menuDescription.NodeType,
                        menuDescription.BreakBefore,
                        menuDescription.Image,
                        menuDescription.Shortcut);

                    // Links the menu to the node it was built for.
                    menu.Parent = nodeInfo;

                    foreach (var menuItemDescription in menuDescription.MenuItemDescriptions)
                    {
                        LogHelper.LogInformation(String.Format("Loaded sub-menu: name = {0}, text = {1}", menuItemDescription.Name, menuItemDescription.Text));

                        menu.AddNewMenuItem(
                            menuItemDescription.Name,
                            menuItemDescription.Text,
                            menuItemDescription.BreakBefore,
                            menuItemDescription.Image,
                            menuItemDescription.Shortcut);
                    }

                    // The menu is recorded in the shared list before it is handed to the node's
                    // handler. Both use the same menu name as the key.
                    s_menuList.Add(new KeyValuePair<string, SsmsMenu>(menuDescription.Name, menu));
                    handler.AddChild(menuDescription.Name, menu);
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException(String.Format("Error loading SSMS Object Explorer context menus."), exc);
            }
        }

        /// <summary>
        /// Handles every selection change in the Object Explorer tree. Any exception is logged here
        /// and not passed back to the tree.
        /// </summary>
        private static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                IObjectExplorerService objectExplorerService = (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));
                int selectedCount = 0;
                INodeInformation[] selections;
                INodeInformation selection = null;

                // Reset on every selection. Nothing in this class sets it back to true.
                IsSystemObject = false;
                objectExplorerService.GetSelectedNodes(out selectedCount, out selections);
                if (selectedCount > 0)
                {
                    // With several nodes selected, only the first is used, both for
                    // CurrentNodeInfo and for menu loading.
                    selection = selections[0];
                    CurrentNodeInfo = selection;
                }

                if (selection == null)
                {
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                LoadContextMenus(selection);

                var handler = OnNodeSelected;
                if (handler != null)
                {
                    // Subscribers get the node's context and connection, together with the full
                    // shared menu list. The sender argument is the selected node, not the tree.
                    SsmsNodeContext nodeContext = new SsmsNodeContext(
                        selection.Context,
                        selection.Connection);

                    var menus = SsmsMenus;
                    SsmsNodeSelectedEventArgs args = new SsmsNodeSelectedEventArgs(nodeContext, menus);

                    handler(selection, args);
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", exc);
            }
        }
        #endregion
    }
}
