using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.UI;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI;
using SelsaRen.UnitTest.Utility;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Windows.Forms;
using System.Drawing;

using IMenuCommandService = System.ComponentModel.Design.IMenuCommandService;
using MenuCommand = System.ComponentModel.Design.MenuCommand;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// SSMS context menu manager class
    /// </summary>
    internal static class SsmsManager
    {
        /// <summary>
        /// SSMS menu configuration resource path
        /// </summary>
        private const string MENU_RESOURCE_PATH = "SelsaRen.UnitTest.Ssms.SsmsMenuConfig.xml";

        /// <summary>
        /// Lock object
        /// </summary>
        static readonly object s_padlock = new object();

        /// <summary>
        /// List of context menu objects
        /// </summary>
        static readonly List<KeyValuePair<string, SsmsMenu>> s_contextMenuList = new List<KeyValuePair<string, SsmsMenu>>();

        /// <summary>
        /// Event handler flag
        /// </summary>
        private static bool s_synchronousEventAdded = false;

        /// <summary>
        /// SSMS object explorer tree view object
        /// </summary>
        private static TreeView s_objectExplorerTreeView;

        /// <summary>
        /// Gets true when the selected node is in system databases
        /// </summary>
        public static bool IsSystemObject { get; private set; }

        /// <summary>
        /// SSMS last clicked node context menu options
        /// </summary>
        static readonly Dictionary<HierarchyObject, ToolStripItem[]> m_hierarchyObjectMenuItems = new Dictionary<HierarchyObject, ToolStripItem[]>();

        /// <summary>
        /// Gets tree object selected object explorer node
        /// </summary>
        internal static INodeInformation CurrentNodeInfo { get; private set; }

        /// <summary>
        /// Gets or sets context menu selected tree node's information
        /// </summary>
        public static SsmsNodeContext CurrentSelectedNode { get; set; }

        /// <summary>
        /// Menu items clicked event handler
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked;

        /// <summary>
        /// Tree object selected event handler
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;

        /// <summary>
        /// Fires on context menu item clicked
        /// </summary>
        /// <param name="sender">SSMS object explorer tree</param>
        /// <param name="e">Context menu item click event arguments</param>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            if (OnMenuItemClicked != null)
            {
                OnMenuItemClicked(sender, e);
            }
        }

        /// <summary>
        /// Gets context menu items
        /// </summary>
        /// <returns>Array of all menu items</returns>
        public static MenuItem[] GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Fires on object explorer tree item selected
        /// </summary>
        /// <param name="sender">SSMS shell object</param>
        /// <param name="e">Node changede event arguments</param>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            // This is a one-time hook. Once the tree's AfterSelect and ContextMenuStripChanged
            // handlers are attached, later calls return here so the handlers are not subscribed a
            // second time.
            if (s_synchronousEventAdded)
                return;

            try
            {
                var hostControl = ObjectExplorerHelper.GetObjectExplorerService();
                // The object explorer service keeps its tree in a private field, so it is read by
                // reflection: first "tree", then "objectExplorerTree". If neither exists, GetValue
                // throws on null, the exception is logged, and the flag stays false, so the next
                // NodeSelected call tries again.
                var objectExplorerControl = hostControl.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);
                if (objectExplorerControl == null)
                    objectExplorerControl = hostControl.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);

                s_objectExplorerTreeView = (TreeView)objectExplorerControl.GetValue(hostControl);
                s_objectExplorerTreeView.AfterSelect += tree_AfterSelect;
                s_objectExplorerTreeView.ShowNodeToolTips = true;

                s_objectExplorerTreeView.ContextMenuStripChanged += ObjectExplorerTreeViewContextMenuStripChanged;

                // This is set only after every subscription above has succeeded. A failure part
                // way through leaves it false, and the whole attach runs again on the next call.
                s_synchronousEventAdded = true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", ex);
            }
        }
        
        /// <summary>
        /// Sets enabled status for a menu object
        /// </summary>
        /// <param name="menu">Menu object</param>
        /// <param name="enabled">If true - menu item is enabled, disabled otherwise</param>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            lock (s_padlock)
            {
                menu.RootMenuItem.Value.Enabled = enabled;
            }
        }

        /// <summary>
        /// Sets enabled status for a menu item
        /// </summary>
        /// <param name="menuItem">Menu item object</param>
        /// <param name="enabled">If true - menu item is enabled, disabled otherwise</param>
        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (s_padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Fires on object explorer tree item AfterSelect
        /// </summary>
        /// <param name="sender">Tree object</param>
        /// <param name="e">Tree view event arguments</param>
        private static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var hostControl = ObjectExplorerHelper.GetObjectExplorerService();

                int noNodes;
                INodeInformation[] nodes;

                INodeInformation current = null;
                IsSystemObject = false;

                hostControl.GetSelectedNodes(out noNodes, out nodes);
                
                if (noNodes > 0)
                {
                    current = nodes[0];
                    CurrentNodeInfo = current;
                }

                if (current == null)
                {
                    CurrentSelectedNode = null;
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                CurrentSelectedNode = new SsmsNodeContext(current);

                var menus = LoadContextMenus(CurrentSelectedNode, current);
                if (OnNodeSelected != null)
                {
                    var eventArguments = new SsmsNodeSelectedEventArgs(CurrentSelectedNode, menus);
                    OnNodeSelected(current, eventArguments);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", ex);
            }
        }

        /// <summary>
        /// Fires on object explorer tree view context menu opening
        /// </summary>
        /// <param name="sender">Tree object explorer</param>
        /// <param name="e">Tree context menu event arguments</param>
        static void ObjectExplorerTreeViewContextMenuStripChanged(object sender, EventArgs e)
        {
            if (s_objectExplorerTreeView == null)
                return;

            var cms = s_objectExplorerTreeView.ContextMenuStrip;
            
            if (cms != null)
            {
                // A new Opening handler is attached each time the tree's ContextMenuStrip is
                // replaced. The handler is bound to the strip that was current at that moment.
                cms.Opening += (o, e1) =>
                {
                    //reorder unit test menu items
                    var items = new List<ToolStripItem>();
                    // This holds the index of the first unit-test item in the strip, or -1 while
                    // none has been found. The sorted items are reinserted starting at this index.
                    int pos = -1;

                    foreach (System.Windows.Forms.ToolStripItem item in cms.Items)
                    {
                        // Unit-test entries are recognised only by "selsaren" appearing anywhere
                        // in their text, compared in lower case.
                        if (item.Text.ToLower().Contains("selsaren"))
                        {
                            var index = cms.Items.IndexOf(item);
                            if (pos == -1)
                                pos = index;

                            items.Add(item);
                            // This stops the look-ahead below from reading past the end of the
                            // strip. For example, with 10 items and index 7, 7 + 2 >= 9, so the
                            // pair check is skipped.
                            if (index + 2 >= cms.Items.Count - 1)
                                continue;

                            // A separator is collected only when it sits directly between two
                            // unit-test entries, so that it is removed together with them.
                            if (cms.Items[index + 2].Text.ToLower().Contains("selsaren") && cms.Items[index + 1] is ToolStripSeparator)
                                items.Add(cms.Items[index + 1]);
                        }
                    }

                    // OrderBy is lazy, so it is evaluated again by each of the two loops below.
                    // Both passes see the same collected items, because the items list itself is
                    // not changed.
                    var newOrder = items.OrderBy(item => item.Text);
                    if (pos > -1)
                    {
                        // All collected items are removed first, so that Insert below is not
                        // working against their old positions.
                        foreach (ToolStripItem item in newOrder)
                            cms.Items.Remove(item);

                        foreach (ToolStripItem item in newOrder)
                        {
                            // Collected separators are not put back. After reordering, the
                            // unit-test entries sit next to each other with no separators between
                            // them.
                            if (item is ToolStripSeparator)
                                continue;

                            // Each item goes in at the next slot. For example, if pos is 3, the
                            // sorted items land at indexes 3, 4, 5 and so on, in alphabetical
                            // order of their text.
                            cms.Items.Insert(pos, item);
                            pos++;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Loads context menus
        /// </summary>
        /// <param name="context">Selected node context</param>
        /// <param name="nodeInfo">Selected node information</param>
        private static List<SsmsMenuItemDescription> LoadContextMenus(SsmsNodeContext context, INodeInformation nodeInfo)
        {
            var nodetype = ObjectType.Unknown;
            var ctxType = context.NodeType;

            // Only database, test class and test nodes keep their type. Every other node is looked
            // up as Unknown, and the configuration then decides whether Unknown has a menu at all.
            if (ctxType == ObjectType.SqlDatabase || ctxType == ObjectType.TestsClass || ctxType == ObjectType.Test)
                nodetype = context.NodeType;

            try
            {
                var menus = new List<SsmsMenuDescription>();
                ParsingMenu(context, nodetype, menus);

                // A node type with no menu entry in the configuration gets no unit-test menu, and
                // callers receive null.
                if (menus.Count == 0)
                    return null;
                // The configuration may define at most one root menu per node type. A second one
                // is treated as an error, which is logged by the catch below, and null is
                // returned.
                if (menus.Count > 1)
                    throw new Exception(String.Format("'{0}' object menu can have only one root item", nodetype));

                //last clicked node context menu
                var lastClickedNodeMenusService = (HierarchyObject)context.ServiceProvider.GetService(typeof(IMenuHandler));
                var menu = menus.First();

                //will initialize context menu object which adds custom commands with appropriate references in services
                //main issue is that we are adding commands to other object explorer objects through IMenuHandlers, so every selected node will read custom commands
                //we are creating the menu, then making sure only unit test nodes have the unit test commands, last clicked node contexts
                //condition (m_hierarchyObjectMenuItems.ContainsKey(lastClickedNodeMenusService)) prevents tree from build another unit test specific commands for a same node
                if (m_hierarchyObjectMenuItems.ContainsKey(lastClickedNodeMenusService))
                    return menu.MenuItemDescriptions;

                // The node's existing WinForms items are read and cached before the unit-test menu
                // is attached. The check below uses this snapshot.
                var menuItems = ((IWinformsMenuHandler)lastClickedNodeMenusService).GetMenuItems();
                m_hierarchyObjectMenuItems.Add(lastClickedNodeMenusService, menuItems);

                //hide selected database node unit test options
                foreach (ToolStripItem menuItem in m_hierarchyObjectMenuItems[lastClickedNodeMenusService])
                {
                    // If the node already shows an item with this menu's name, that item is hidden
                    // and nothing new is attached. This keeps the same unit-test menu from
                    // appearing twice on one node.
                    if (menuItem.Name == menu.Name)
                    {
                        menuItem.Visible = false;
                        return null;
                    }
                }

                // The visible root text is always "Unit tests". The text given in the
                // configuration is not used for the root.
                var hierarchyObject = new SsmsMenu(menu.Name, "Unit tests", menu.NodeType, menu.BreakBefore, menu.Image, menu.Shortcut, menu.IsEnabled) { Parent = nodeInfo };

                //create menu items
                foreach (var menuItem in menu.MenuItemDescriptions)
                {
                    //Contains custom menu items
                    hierarchyObject.AddNewMenuItem(menuItem.Name, menuItem.Text, menuItem.BreakBefore, menuItem.Image, menuItem.Shortcut, menuItem.IsPopup, menuItem.Children, menu.IsEnabled);
                }

                //I'm keeping track of the menus in this list
                //not really usefull as is right now but it could later on
                s_contextMenuList.Add(new KeyValuePair<string, SsmsMenu>(menu.Name, hierarchyObject));

                //last clicked node add children (create accessibility service for menu items) as new menu item
                //this is important, we are getting the selected node and adding child - so unit test menu items will be read only when clicked on the node
                lastClickedNodeMenusService.AddChild(menu.Name, hierarchyObject);

                return menu.MenuItemDescriptions;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error loading SSMS Object Explorer context menus.", ex);
                return null;
            }			
        }

		/// <summary>
		/// Parses menu resource file
		/// </summary>
		/// <param name="context">Selected node context</param>
        /// <param name="nodetype">Object type</param>
        /// <param name="menus">Object type's menu</param>
        private static void ParsingMenu(SsmsNodeContext context, ObjectType nodetype, List<SsmsMenuDescription> menus)
        {
            using (Stream resourceReadStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(MENU_RESOURCE_PATH))
            using (XmlTextReader textReader = new XmlTextReader(resourceReadStream))
            {
                var xdoc = new XmlDocument();
                xdoc.Load(textReader);

                // This selects the menu elements whose nodetype child matches the enum name, for
                // example "//menu[nodetype = 'SqlDatabase']".
                XmlNodeList nodes = xdoc.SelectNodes(StringUtility.Format("//menu[nodetype = '{0}']", nodetype));
                foreach (XmlNode node in nodes)
                {
                    var menu = new SsmsMenuDescription();
                    bool breakBefore;

                    // A missing name or text element throws NullReferenceException here. That
                    // exception propagates to LoadContextMenus, which logs it and returns null.
                    string name = node.SelectSingleNode("name").InnerText;
                    string text = node.SelectSingleNode("text").InnerText;

                    // When the breakbefore element is missing, the resulting exception is caught
                    // and the value falls back to false. Any case of "true" enables the break.
                    try { breakBefore = StringUtility.Compare(node.SelectSingleNode("breakbefore").InnerText, "true", true) == 0; }
                    catch { breakBefore = false; }

                    var menuitems = node.SelectSingleNode("menuitems");

					menu.Name = name;
					menu.Text = text;
					// NodeType is taken from the context rather than from the queried type. The
					// two differ when the query used Unknown.
					menu.NodeType = context.NodeType;
					menu.BreakBefore = breakBefore;
                    menu.Image = Icons.UnitTest.Small();
                    menu.MenuItemDescriptions = GetMenuItemDescriptions(menuitems);

                    menus.Add(menu);
                }

                textReader.Close();
                resourceReadStream.Close();
            }
        }
        
        /// <summary>
        /// Converts menu icon from an icon to a bitmap
        /// </summary>
        /// <param name="icon">Menu icon to be converted</param>
        /// <returns>bitmap representing the menu icon</returns>
        private static Bitmap FromIconToBitmap(Icon icon)
        {
            Bitmap bitmap = new Bitmap(icon.Width, icon.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Clearing to Transparent before drawing keeps the icon's transparent pixels
                // transparent in the bitmap.
                g.Clear(Color.Transparent);
                g.DrawIcon(icon, new Rectangle(0, 0, icon.Width, icon.Height));
            }

            return bitmap;
        }

        /// <summary>
        /// Get the image that should be used in a context menu command
        /// </summary>
        /// <param name="commandName">The internal name of a context menu command</param>
        /// <returns>An image if one is provided otherwise null</returns>
        static System.Drawing.Image GetImageForContextCommand(string commandName)
        {
            // Commands not listed here get no image. Any new command name added to the
            // configuration needs a case here if it should show an icon.
            switch (commandName)
            {
                #region Add command images
                case "menuCreateNewTest":
                case "menuCreateNewClassTest":
                    return ResourceHelper.Add;
                #endregion
                #region Run command images
                case "menuRunClassTests":
                case "menuRunDatabaseTests":
                case "menuRunTest":
                    return ResourceHelper.RunAll;
                #endregion
                #region Edit command images
                case "menuEditClass":
                case "menuEditTest":
                    return ResourceHelper.Edit;
                #endregion
                #region Delete command images
                case "menuDeleteClass":
                case "menuDeleteTest":
                    return ResourceHelper.StopRunning;
                #endregion
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the list of menu item descriptions.
        /// </summary>
        /// <param name="menuItemsNode">The menuitems node.</param>
        /// <returns>
        /// Returns a list of <see cref="SsmsMenuItemDescription"/> based on the given node.
        /// </returns>
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            List<SsmsMenuItemDescription> menuItemDescriptions = new List<SsmsMenuItemDescription>();

            // A menu with no menuitems element yields an empty list, not null.
            if (menuItemsNode != null)
            {
                XmlNodeList menuitemNodes = menuItemsNode.SelectNodes("menuitem");
                foreach (XmlNode menuitem in menuitemNodes)
                {
                    var menuItemDescription = new SsmsMenuItemDescription();
                    bool breakBefore;
                    bool popup;

                    string name = menuitem.SelectSingleNode("name").InnerText;
                    string text = menuitem.SelectSingleNode("text").InnerText;

                    try { breakBefore = StringUtility.Compare(menuitem.SelectSingleNode("breakbefore").InnerText, "true", true) == 0; }
                    catch { breakBefore = false; }

                    // A missing popup element counts as "false". Unlike breakbefore, this case is
                    // handled explicitly, without relying on an exception.
                    try { popup = StringUtility.Compare(menuitem.SelectSingleNode("popup") == null ? "false" : menuitem.SelectSingleNode("popup").InnerText, "true", true) == 0; }
                    catch { popup = false; }

                    menuItemDescription.Name = name;
                    menuItemDescription.Text = text;
                    menuItemDescription.BreakBefore = breakBefore;
                    menuItemDescription.IsPopup = popup;
                    menuItemDescription.Image = GetImageForContextCommand(menuItemDescription.Name);
                    menuItemDescription.Shortcut = GetShortcutForContextCommand(menuItemDescription.Name);

                    // Popup items recurse on their own element, so nested menuitem entries become
                    // Children. Non-popup items leave Children unset.
                    if (popup)
                        menuItemDescription.Children = GetMenuItemDescriptions(menuitem);

                    menuItemDescriptions.Add(menuItemDescription);
                }
            }

            return menuItemDescriptions;
        }

        /// <summary>
        /// Returns shortcut (currently not implemented)
        /// </summary>
        /// <param name="commandName">SSMS context menu command</param>
        /// <returns>Shortcut to context menu command in string format</returns>
        static string GetShortcutForContextCommand(string commandName)
        {
            return null;
        }
    }

    /// <summary>
    /// SSMS Object Explorer menu object
    /// </summary>
    class SsmsMenu : HierarchyObject, 
        IMultiSelectMenuHandler, IMenuHandler, IWinformsMenuHandler
    {
        /// <summary>
        /// Root menu command name
        /// </summary>
        private readonly string m_name = string.Empty;

        /// <summary>
        /// Root menu command text
        /// </summary>
        private readonly string m_text = string.Empty;
        
        /// <summary>
        /// Menu item command shortcut
        /// </summary>
        private readonly string m_shortcut = string.Empty;
        
        /// <summary>
        /// Menu item image reference
        /// </summary>
        private readonly Image m_img;

        /// <summary>
        /// Tooltip object type
        /// </summary>
        private readonly ObjectType m_nodeType;
        
        /// <summary>
        /// Flag for menu that draws the seperator line above the item
        /// </summary>
        private readonly bool m_breakBefore;

        /// <summary>
        /// Flag for menu item enabled/available state
        /// </summary>
        private readonly bool m_isEnabled = true;

        /// <summary>
        /// Root menu item object
        /// </summary>
        private readonly SsmsMenuItem m_rootMenuItem;

        /// <summary>
        /// List of all menu commands
        /// </summary>
        private readonly List<MenuCommand> m_menuCommands = new List<MenuCommand>();
        
        /// <summary>
        /// List of all menu objects
        /// </summary>
        private readonly List<KeyValuePair<string, SsmsMenuItem>> m_menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();

        /// <summary>
        /// Menu item command id
        /// </summary>
        private int m_nextCommandId;

        /// <summary>
        /// Selected nodes information
        /// </summary>
        INodeInformation[] m_parents;

        /// <summary>
        /// Selected node's information
        /// </summary>
        private SsmsNodeContext m_context;

        /// <summary>
        /// Refresh command event handler
        /// </summary>
        public event EventHandler OnRefresh;

        /// <summary>
        /// Initialize a new instance of the <see cref="SsmsMenu"/> class.
        /// </summary>
        /// <param name="name">Menu item's name</param>
        /// <param name="text">Menu item's text</param>
        /// <param name="nodeType">Object type</param>
        /// <param name="breakBefore">Break</param>
        /// <param name="image">Menu item's image</param>
        /// <param name="shortcut">Menu item's shortcut</param>
        /// <param name="isEnabled">If true - menu item enabled</param>
        public SsmsMenu(string name, string text, ObjectType nodeType, bool breakBefore, Image image, string shortcut, bool isEnabled)
        {
            m_name = name;
            m_text = text;
            m_nodeType = nodeType;
            m_breakBefore = breakBefore;
            m_img = image;
            m_shortcut = shortcut;
            m_isEnabled = isEnabled;

            // The root item is built with text and enabled state only. It receives no children
            // here; submenu items are added later through AddMenuItem.
            m_rootMenuItem = new SsmsMenuItem(text, BreakBefore, image, shortcut, false, null, isEnabled) { NodeType = nodeType };
            AttachClickEvent(m_rootMenuItem);

            //Important!
            AddChild(name, m_rootMenuItem);
        }

        #region Properties

        /// <summary>
        /// Gets menu item object
        /// </summary>
        public KeyValuePair<string, SsmsMenuItem> RootMenuItem
        {
            get { return new KeyValuePair<string, SsmsMenuItem>(m_name, m_rootMenuItem); }
        }

        /// <summary>
        /// Gets all menu items within this menu
        /// </summary>
        public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
        {
            get { return m_menuItems; }
        }

        /// <summary>
        /// Gets/sets menu item ID
        /// </summary>
        public CommandID ContextMenuID
        {
            get { return new CommandID(SsmsObjectExplorerGuids.GuidGroup, 4); }
		}

        public bool BreakBefore
        {
            get { return m_breakBefore; }
        }

        #endregion
      
        #region Public

        #region IMultiSelectMenuHandler Members

        public bool InvokeOnMultipleObjects
        {
            // This is true only when more than one node was assigned through Parents. Setting
            // Parent always stores at most one node.
            get { return m_parents != null && m_parents.Length > 1; }
        }

        public INodeInformation Parent
        {
            // Parent yields a node only when exactly one is stored. With two or more parents it
            // returns null, even though nodes exist.
            get {  return (m_parents != null && m_parents.Length == 1) ? m_parents[0] : null; }
            set { m_parents = value != null ? new[] { value } : null; }
        }

        #endregion

        /// <summary>
        /// Adds new menu item
        /// </summary>
        /// <param name="name">Menu item name</param>
        /// <param name="text">Menu item text</param>
        /// <param name="breakBefore">Break</param>
        /// <param name="img">Menu item image</param>
        /// <param name="shortcut">Menu item shortcut</param>
        /// <param name="isPopup">Popup menu</param>
        /// <param name="children">Children menu items (popup menu)</param>
        /// <param name="isEnabled">Menu item is enabled</param>
        public void AddNewMenuItem(string name, string text, bool breakBefore, Image img, string shortcut, bool isPopup, List<SsmsMenuItemDescription> children, bool isEnabled)
        {
            var itemMenu = new SsmsMenuItem(text, breakBefore, img, shortcut, isPopup, children, isEnabled);
            AddMenuItem(name, itemMenu);
        }

        /// <summary>
        /// Adds menu object new item
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="menuItem">New item object</param>
        public void AddMenuItem(string name, SsmsMenuItem menuItem)
        {
            // The item takes the Parent current at the time it is added. A Parent set later is not
            // copied to items that are already in the menu.
            menuItem.Parent = Parent;
            menuItem.NodeType = m_nodeType;
            
            AttachClickEvent(menuItem);

            var newMenuItem =new KeyValuePair<string, SsmsMenuItem>(name, menuItem);
            // KeyValuePair compares both the name and the item reference. The same item added
            // again under the same name is skipped and gets no second command.
            if (!m_menuItems.Contains(newMenuItem))
            {
                m_menuItems.Add(newMenuItem);

                //Important!
                AddChild(name, menuItem);
            }
        }

        /// <summary>
        /// Add a child for enhanced support of IAccessible.
        /// </summary>
        /// <param name="name">The name of the new child.</param>
        /// <param name="value">A new child object.</param>
        /// <remarks>
        /// Parameter value is always expected to implement IHierarchyObject, and for efficiency reasons it is not 
        /// verified dynamically by casting it to IHierarchyObject.
        /// </remarks>
        public override void AddChild(string name, object value)
        {
            var itemMenu = value as SsmsMenuItem;
            // The command id uses the current counter value before any ItemId override. The
            // override below affects only the ids that come after this one.
            var menuCommand = new MenuCommand(itemMenu.MenuHandler, new CommandID(itemMenu.CommandGuid, m_nextCommandId));
            
            // MenuCommand equality decides whether this command is already registered. A match
            // returns before the counter advances.
            if (m_menuCommands.Contains(menuCommand))
                return;

            // A nonzero ItemId restarts numbering, so the next command gets ItemId + 1. For
            // example, ItemId 100 makes the following command id 101.
            if (itemMenu.ItemId != 0)
                m_nextCommandId = itemMenu.ItemId;

            m_menuCommands.Add(menuCommand);
            m_nextCommandId += 1;
        }

        /// <summary>
        /// Evaluates the delegates defined through BeforeQueryStatus and 
        /// based on the evaluation result sets updated values for Text, Enabled and Visible properties.
        /// </summary>
        /// <param name="menuCommand">Menu command whose properties should be evaluated and updated. </param>
        public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
        {
            m_menuCommands.Contains(menuCommand);
        }

        public override void AddProperty(string name, object value)
        {
        }

        /// <summary>
        /// Clones/copies this instance and all its properties and children.
        /// </summary>
        /// <returns>Clone of current instance.</returns>
        public override object Clone()
        {
            // The clone gets a fresh root item and command list. The submenu item objects
            // themselves are shared with the original.
            var clone = new SsmsMenu(m_name, m_text, m_nodeType, m_breakBefore, m_img, m_shortcut, m_isEnabled);

            foreach (var item in m_menuItems)
            {
                clone.AddMenuItem(item.Key, item.Value);
                clone.Parent = Parent;
                clone.Parents = Parents;
            }

            return clone;
        }

        /// <summary>
        /// Executes default menu action.
        /// </summary>
        /// <remarks>
        /// It is raised when a user selects a menu action. Depending on the client might happen on double click 
        /// (e.g. VSTS Query Editor), or select and Enter (e.g. VSTS Object Explorer).
        /// </remarks>
        public void DoDefaultAction()
        {
        }

        /// <summary>
        /// Fills the menu commands for a context menu.
        /// </summary>
        /// <param name="menuCommands">A component service that can be used to add commands to this menu. </param>
        public void FillMenuCommands(IMenuCommandService menuCommands)
        {
            if (OnRefresh != null)
            {
                // A Refresh command is offered only while something is subscribed to OnRefresh.
                menuCommands.AddCommand(new MenuCommand(OnRefresh, new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, SsmsCommandIDs.Refresh)));
            }
        }

        /// <summary>
        /// Invokes properties for selected node.
        /// </summary>
        public void InvokeProperties()
        {
        }

        public INodeInformation[] Parents
        {
            get
            {
                return m_parents;
            }
            set
            {
                m_parents = value;
            }
        }
        #endregion

        #region Implementation of IWinformsMenuHandler methods

        /// <summary>
        /// Gets the Winows Forms menu items that will be added to the Object Explorer context menu.
        /// </summary>
        /// <returns>An array of Winows Forms menu items</returns>
        ToolStripItem[] IWinformsMenuHandler.GetMenuItems()
        {
            // The root is registered again when it has no item id or no parent. This covers the
            // case where Parent was assigned after construction.
            if (m_rootMenuItem.ItemId == 0 || m_rootMenuItem.Parent == null)
            {
                m_rootMenuItem.NodeType = m_nodeType;
                m_rootMenuItem.Parent = Parent;
                
                AttachClickEvent(m_rootMenuItem);

                AddChild(m_name, m_rootMenuItem);
            }

            var topMenuItem = CreateWinformsMenuItem(m_name, m_rootMenuItem);
            // The top item starts hidden, and it is shown only by one of the two branches below.
            // Any other node gets an invisible entry.
            topMenuItem.Visible = false;

            if (IsUnitTestsObject())
            {
                foreach (var winformsMenu in m_menuItems)
                {
                    var name = winformsMenu.Key;
                    var menu = winformsMenu.Value;

                    // Items marked invisible are left out of the dropdown completely, not merely
                    // hidden.
                    if (!menu.Visible)
                        continue;

                    var menuItem = CreateWinformsMenuItem(name, menu);

                    // The separator is placed before the item it belongs to, so the break appears
                    // above that item.
                    if(menu.BreakBefore)
                    {
                        var separator = new ToolStripSeparator();
                        topMenuItem.DropDownItems.Add(separator);
                    }

                    if (menu.IsPopup)
                        foreach (var child in menu.Children)
                        {
                            var childMenu = CreateWinformsMenuItem(child.Text, child);
                            menuItem.DropDownItems.Add(childMenu);
                        }

                    topMenuItem.DropDownItems.Add(menuItem);
                }

                //update menu commands
                topMenuItem.DropDownOpening += topWinformsMenuItem_DropDownOpening;
                foreach (var mc in m_menuCommands)
                    UpdateMenuCommandsStatus(mc);

                //hide/show context menus
                if (m_rootMenuItem.BreakBefore)
                    return new ToolStripItem[] { new ToolStripSeparator(), topMenuItem };

                topMenuItem.Visible = true;
            }
            else if(new SsmsNodeContext(SsmsManager.CurrentNodeInfo).NodeType == ObjectType.SqlDatabase)
            {
                // First throws if the configuration defines no "menuInstalltSQLt" item. That
                // exception reaches the caller of GetMenuItems.
                var installtSQLt = m_menuItems.Where(m => m.Key.Equals(MENU_INSTALL_TSQLT)).First();
                var automationInstall = CreateWinformsMenuItem(installtSQLt.Value.Text, installtSQLt.Value);
                topMenuItem.DropDownItems.Add(automationInstall);
                topMenuItem.Visible = true;
            }

            return new ToolStripItem[] { topMenuItem };
        }

        /// <summary>
        /// Check to see if the selected object is a unit test database or class object
        /// </summary>
        /// <returns>True if it's a unit test object, false otherwise</returns>
        private bool IsUnitTestsObject()
        {
            return CachedProperties.CacheIfNotCached(SsmsManager.CurrentSelectedNode);   
        }

        /// <summary>
        /// Creates WinForm's type menu object
        /// </summary>
        /// <param name="name">Menu name</param>
        /// <param name="menuItem">SSMS type menu object</param>
        /// <returns>WinForm's type menu object</returns>
        private static ToolStripMenuItem CreateWinformsMenuItem(string name, SsmsMenuItem menuItem)
        {
            return new ToolStripMenuItem(menuItem.Text, null, menuItem.MenuHandler) { Name = name, Enabled = menuItem.Enabled, 
                Image = menuItem.Image, ShowShortcutKeys = true, ShortcutKeyDisplayString = menuItem.Shortcut };
        }

        /// <summary>
        /// Attaches click event to a menu
        /// </summary>
        /// <param name="menuItem">Menu object</param>
        private static void AttachClickEvent(SsmsMenuItem menuItem)
        {
            // Popup items do not raise clicks themselves. Their children inherit the popup's
            // Parent and are wired up recursively.
            if (menuItem.IsPopup)
            {
                foreach (var item in menuItem.Children)
                {
                    item.Parent = menuItem.Parent;
                    AttachClickEvent(item);
                }
            }
            else
            {
                // Removing the handler before adding it means repeated calls leave exactly one
                // subscription.
                menuItem.OnClick -= SsmsManager.MenuItemClicked;
                menuItem.OnClick += SsmsManager.MenuItemClicked;
            }
        }

        /// <summary>
        /// Fires on dropdown menu opening 
        /// </summary>
        /// <param name="sender">Menu object that has dropped down</param>
        /// <param name="e">Event arguments</param>
        private void topWinformsMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            var topMenu = sender as ToolStripMenuItem;
            if (topMenu == null)
                return;

            // The context is rebuilt from the current node on every opening. It is cleared in
            // finally so that no stale node is kept between openings.
            m_context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            try
            {
                UpdateCommands(topMenu);
            }
            finally
            {
                m_context = null;
            }
        }

        /// <summary>
        /// Update context menu (Menu items Enabled delegate executes here)
        /// </summary>
        /// <param name="item">Menu item</param>
        private void UpdateCommands(ToolStripItem item)
        {
            if (item is ToolStripSeparator)
                return;

            // Enabled and Visible are both set from the same result, so a hidden item is never
            // left enabled.
            item.Enabled = item.Visible = EvalItemVisibility(m_context, item.Name);

            var dropdownItem = item as ToolStripDropDownItem;
            if (dropdownItem == null)
                return;

            // This counts the available items since the last separator. A separator is shown only
            // if at least one item before it, back to the previous separator, is available. For
            // example, the sequence A(hidden) | B marks the separator as unavailable.
            int available = 0;
            foreach (ToolStripItem subItem in dropdownItem.DropDownItems)
            {
                if (subItem is ToolStripSeparator)
                {
                    subItem.Available = available > 0;
                    available = 0;
                }
                else
                {
                    // Subitems are evaluated before they are counted, because their own Available
                    // state depends on this evaluation.
                    UpdateCommands(subItem);
                    if (subItem.Available) available++;
                }
            }
        }

        /// <summary>
        /// Evaluate and set context menu items visibility
        /// </summary>
        /// <param name="context">Selected node context</param>
        /// <param name="itemName">Menu item name</param>
        /// <returns>True if menu item visible, false otherwise</returns>
        internal static bool EvalItemVisibility(SsmsNodeContext context, string itemName)
        {
            try
            {
                bool isTestsDatabase = (context.NodeType == ObjectType.SqlDatabase);
                // The database's state is cached before the framework check below reads from that
                // cache.
                CachedProperties.CacheDatabaseIfNotCached(context.ConnectionString, context.Server, context.Database);

                // Once the framework is installed, visibility depends on the node type. Before
                // installation, only the root database menu and the install command can be shown.
                if (CachedProperties.IsFrameworkInstalled(context.Server, context.Database))
                {
                    switch (context.NodeType)
                    {
                        case ObjectType.SqlDatabase: return EvalDatabaseMenuVisibility(itemName, isTestsDatabase);
                        case ObjectType.TestsClass: return EvalClassMenuVisibility(context, itemName);
                        case ObjectType.Test: return EvalTestMenuVisibility(context, itemName);
                        // Node types other than these three get no items while the framework is
                        // installed.
                        default: return false;
                    }
                }

                switch (itemName)
                {
                    case MENU_UNITTESTS_DATABASE: return isTestsDatabase;
                    // The install command is shown only for database nodes, and only while the
                    // evaluation period has not expired.
                    case MENU_INSTALL_TSQLT: return EvaluateMenu(isTestsDatabase);
                    default: return false;
                }                    
            }
            catch (Exception ex)
            {
                // Any failure hides the item instead of breaking the menu.
                LogHelper.LogException(StringUtility.Format("Error with menu item  {0}", itemName), ex);
                return false;
            }
        }

        /// <summary>
        /// Evaluates database menu visibility
        /// </summary>
        /// <param name="itemName">Menu item name</param>
        /// <param name="isDatabase">Database</param>
        /// <returns>True if menu item visible, false otherwise</returns>
        private static bool EvalDatabaseMenuVisibility(string itemName, bool isDatabase)
        {
            switch (itemName)
            {
                case MENU_UNITTESTS_DATABASE: return isDatabase;
                case "menuRenstallUpdatetSQLt": return EvaluateMenu(isDatabase);
                case "menuCreateNewTest": return EvaluateMenu(isDatabase);
                case "menuRunDatabaseTests": return EvaluateMenu(isDatabase);
                // Uninstall, like the root and delete items, ignores evaluation expiry. Only
                // commands routed through EvaluateMenu are hidden after expiry.
                case MENU_UNINSTALL_TSQLT: return isDatabase;
                default: return false;
            }
        }
     
        /// <summary>
        /// Evaluates class menu visibility
        /// </summary>
        /// <param name="context">Selected tree node context</param>
        /// <param name="itemName">Menu item name</param>
        /// <returns>True if menu item visible, false otherwise</returns>
        private static bool EvalClassMenuVisibility(SsmsNodeContext context, string itemName)
        {
            // This checks against the cache whether the node really is a test class. A class node
            // that is not a test class shows nothing.
            var isClass = CachedProperties.IsTestClass(context);

            switch (itemName)
            {
                case MENU_UNITTESTS_CLASS: return isClass;
                case "menuCreateNewClassTest": return EvaluateMenu(isClass);
                case "menuRunClassTests": return EvaluateMenu(isClass);
                case "menuEditClass": return EvaluateMenu(isClass);
                case "menuDeleteClass": return isClass;
                default: return false;
            }
        }

        /// <summary>
        /// Evaluates test menu visibility
        /// </summary>
        /// <param name="context">Selected tree node context</param>
        /// <param name="itemName">Menu item name</param>
        /// <returns>True if menu item visible, false otherwise</returns>
        private static bool EvalTestMenuVisibility(SsmsNodeContext context, string itemName)
        {
            var isTest = CachedProperties.IsTest(context);

            switch (itemName)
            {
                case MENU_UNITTESTS_TEST: return isTest;
                case "menuRunTest": return EvaluateMenu(isTest);
                case "menuEditTest": return EvaluateMenu(isTest);
                case "menuDeleteTest": return isTest;
                default: return false;
            }
        }

        /// <summary>
        /// Evaluates given menu 
        /// </summary>
        /// <param name="isTestObject">Menu item can be shown if the node is test database or class</param>
        /// <returns>True if menu item visible, false otherwise</returns>
        static bool EvaluateMenu(bool isTestObject)
        {
            // Both conditions must hold. After the evaluation expires, these commands are hidden
            // even on valid test objects.
            return !ActivationHelper.IsEvaluationExpired() && isTestObject;
        }
        #endregion

        #region Menu Structure

        /// <summary>
        /// These names must match the name elements in the embedded menu configuration, because
        /// visibility is looked up by item name.
        /// </summary>
        private const string MENU_UNITTESTS_DATABASE = "menuUnitTestDatabase"; // menu items
        private const string MENU_UNITTESTS_CLASS = "menuUnitTestClass"; // menu items
        private const string MENU_UNITTESTS_TEST = "menuUnitTestTest"; // menu items
        private const string MENU_INSTALL_TSQLT = "menuInstalltSQLt";
        private const string MENU_UNINSTALL_TSQLT = "menuUninstalltSQLt";

        #endregion
    }

    /// <summary>
    /// SSMS context menu clicked event arguments
    /// </summary>
    class SsmsMenuClickEventArgs : EventArgs
    {
        /// <summary>
        /// Selected node refernce
        /// </summary>
        private readonly SsmsNodeContext m_nodeContext;

        /// <summary>
        /// Menu item reference
        /// </summary>
        private readonly SsmsMenuItem m_menuItem;

        /// <summary>
        /// Initialize a new instance of the <see cref="SsmsMenuClickEventArgs"/> class.
        /// </summary>
        /// <param name="nodeContext">Selected node context</param>
        /// <param name="menuItem">SSMS menu item</param>
        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
        {
            m_nodeContext = nodeContext;
            m_menuItem = menuItem;
        }

        /// <summary>
        /// Gets node context object
        /// </summary>
        public SsmsNodeContext NodeContext
        {
            get
            {
                return m_nodeContext;
            }
        }

        /// <summary>
        /// Gets menu item object
        /// </summary>
        public SsmsMenuItem MenuItem
        {
            get
            {
                return m_menuItem;
            }
        }
    }

    /// <summary>
    /// Context menu description parser class
    /// </summary>
    public class SsmsMenuDescription
    {
        /// <summary>
        /// If true - menu item is enabled
        /// </summary>
        private bool m_isEnabled = true;

        /// <summary>
        /// Initialize a new instance of the <see cref="SsmsMenuDescription"/> class.
        /// </summary>
        public SsmsMenuDescription()
        {

        }

        /// <summary>
        /// Gets or sets menu item name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets menu item text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets menu item image
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets menu item's break before property
        /// </summary>
        public bool BreakBefore { get; set; }

        /// <summary>
        /// Gets or sets menu item's shortcut value
        /// </summary>
        public string Shortcut { get; set; }
        
        /// <summary>
        /// Gets or sets node's type (Database, Class, Object)
        /// </summary>
        public ObjectType NodeType { get; set; }

        /// <summary>
        /// Gets or sets all menu item descriptions
        /// </summary>
        public List<SsmsMenuItemDescription> MenuItemDescriptions { get; set; }

        /// <summary>
        /// Gets or sets if the menuitem is enabled
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return m_isEnabled;
            }
            set
            {
                m_isEnabled = value;
            }
        }
    }
}
