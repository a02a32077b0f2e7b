/*
 * Builds a source-control context menu for SQL Server Management Studio's Object Explorer from
 * SsmsMenuItem entries and exposes it through the Object Explorer menu handler interfaces. The
 * constructor registers a root item. AddMenuItem adds named child items, and each one gets the
 * menu's node type, its current Parent and a click subscription to SsmsManager.MenuItemClicked,
 * while AddChild numbers a MenuCommand for each. GetMenuItems turns the root and its visible
 * children into WinForms ToolStrip items and hooks DropDownOpening. When the drop-down opens, a
 * node context is built for the selected node and kept in m_context only while UpdateCommands
 * walks the items and sets each one's visibility, enabled state or text by its Name.
 * SsmsMenuClickEventArgs carries the node context and the clicked item to click handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControlTool;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using VS = Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsMenu : VS.ObjectExplorer.HierarchyObject, IMultiSelectMenuHandler, IMenuHandler, IWinformsMenuHandler
    {
        /// <summary>
        /// Used as the handler of the refresh command that FillMenuCommands registers; while
        /// nothing subscribes, no refresh command is added.
        /// </summary>
        public event EventHandler OnRefresh;

        private readonly string m_name = string.Empty;
        private readonly string m_text = string.Empty;
        private readonly string m_shortcut = string.Empty;
        private readonly string m_nodeType = string.Empty;
        private readonly Image m_img;
        private readonly bool m_breakBefore;
        /// <summary>
        /// Top entry of the menu; GetMenuItems turns it into the ToolStrip item whose drop-down
        /// holds every child item.
        /// </summary>
        private readonly SsmsMenuItem m_rootMenuItem;
        /// <summary>
        /// Commands registered by AddChild; GetMenuItems passes each one to
        /// UpdateMenuCommandsStatus.
        /// </summary>
        private readonly List<MenuCommand> m_menuCommands = new List<MenuCommand>();
        /// <summary>
        /// Named child items in insertion order; the names become ToolStrip item names, which the
        /// Update methods switch on.
        /// </summary>
        private readonly List<KeyValuePair<string, SsmsMenuItem>> m_menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();
        /// <summary>
        /// Counter for the next command ID; it starts at 0, and AddChild can move it to an item's
        /// own ItemId.
        /// </summary>
        private int m_nextCommandId;
        private readonly bool m_isEnabled = true;

        /// <summary>
        /// Selected Object Explorer nodes; one entry means a single selection, and more than one
        /// means the menu is invoked on several objects.
        /// </summary>
        private INodeInformation[] m_parents;
        /// <summary>
        /// Context of the node whose drop-down is opening; it is set only during
        /// topWinformsMenuItem_DropDownOpening and is null otherwise, so the Update methods must
        /// run inside that handler.
        /// </summary>
        private SsmsNodeContext m_context;

        public SsmsMenu(string name, string text, string nodeType, bool breakBefore, Image image, string shortcut, bool isEnabled)
        {
            m_name = name;
            m_text = text;
            m_nodeType = nodeType;
            m_breakBefore = breakBefore;
            m_img = image;
            m_shortcut = shortcut;
            m_isEnabled = isEnabled;

            // The root is never a popup and uses the menu's own text, image, shortcut and enabled
            // flag; it is registered before any Parent exists, and GetMenuItems repeats the
            // registration while the root's ItemId is 0 or its Parent is null.
            m_rootMenuItem = new SsmsMenuItem(text, BreakBefore, image, shortcut, false, null, isEnabled);
            m_rootMenuItem.NodeType = nodeType;
            AttachClickEvent(m_rootMenuItem);
            AddChild(name, m_rootMenuItem);
        }

        public KeyValuePair<string, SsmsMenuItem> RootMenuItem
        {
            // A new pair is built on each call from the stored name and the root item.
            get { return new KeyValuePair<string, SsmsMenuItem>(m_name, m_rootMenuItem); }
        }

        public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
        {
            get { return m_menuItems; }
        }

        #region IMultiSelectMenuHandler

        /// <summary>
        /// The ID for the ContextMenu. Object explorer uses this guid to find the correct context to use. 
        /// </summary>
        public CommandID ContextMenuID
        {
            get { return new CommandID(SsmsObjectExplorerGuids.GuidGroup, 4); }
        }

        /// <summary>
        /// Whether a separator precedes the menu
        /// </summary>
        public bool BreakBefore
        {
            get { return m_breakBefore; }
        }

        public bool InvokeOnMultipleObjects
        {
            // False when no node or a single node is set; true from two selected nodes up.
            get { return ((m_parents != null) && (m_parents.Length > 1)); }
        }

        /// <summary>
        /// Parent to this menu command, the node the context menu has been invoked for
        /// </summary>
        public INodeInformation Parent
        {
            get
            {
                if ((m_parents != null) && (m_parents.Length == 1))
                    return m_parents[0];

                return null;
            }
            // Setting one node replaces any multi-node selection; null clears the selection, so
            // both Parent and Parents then read null.
            set { m_parents = (value != null ? new[] { value } : null); }
        }

        #endregion

        /// <summary>
        /// Builds an SsmsMenuItem, with child items converted from the descriptions when isPopup is
        /// true, and hands it to AddMenuItem.
        /// </summary>
        public void AddNewMenuItem(string name, string text, bool breakBefore, Image img, string shortcut, bool isPopup, List<SsmsMenuItemDescription> children, bool isEnabled)
        {
            var menuItem = new SsmsMenuItem(text, breakBefore, img, shortcut, isPopup, children, isEnabled);
            AddMenuItem(name, menuItem);
        }

        public void AddMenuItem(string name, SsmsMenuItem menuItem)
        {
            // The item captures the menu's Parent as it stands now, and that is null while several
            // nodes are selected; while it is null, SsmsMenuItem.Invoke raises no click for this
            // item.
            menuItem.Parent = Parent;
            menuItem.NodeType = m_nodeType;
            AttachClickEvent(menuItem);

            var pair = new KeyValuePair<string, SsmsMenuItem>(name, menuItem);
            // The same item under the same name is not stored or registered twice, but the Parent,
            // node type and click subscription set above are still refreshed.
            if (m_menuItems.Contains(pair) == false)
            {
                m_menuItems.Add(pair);
                AddChild(name, menuItem);
            }
        }

        #region HierarchyObject implementation

        /// <summary>
        /// Registers a menu command for the child item
        /// </summary>
        public override void AddChild(string name, object value)
        {
            // value must be an SsmsMenuItem, and the name argument is not used; the command is
            // built from the item's handler and command GUID with the counter's current value.
            SsmsMenuItem menuItem = value as SsmsMenuItem;
            var command = new MenuCommand(menuItem.MenuHandler, new CommandID(menuItem.CommandGuid, m_nextCommandId));
            if (m_menuCommands.Contains(command) == false)
            {
                // A nonzero ItemId moves the counter after this command is built, so the next
                // command gets that ItemId plus one; e.g. a counter of 1 and an ItemId of 5 give
                // this command ID 1 and the next one ID 6.
                if (menuItem.ItemId != 0)
                    m_nextCommandId = menuItem.ItemId;
                
                m_menuCommands.Add(command);
                m_nextCommandId++;
            }
        }

        public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
        {
        }

        public override void AddProperty(string name, object value)
        { }

        /// <summary>
        /// Makes a copy of the menu
        /// </summary>
        public override object Clone()
        {
            // The copy gets a new root item built from the stored fields, but its child items are
            // the same instances as in this menu, and OnRefresh subscribers are not carried over.
            SsmsMenu clone = new SsmsMenu(m_name, m_text, m_nodeType, m_breakBefore, m_img, m_shortcut, m_isEnabled);
            // Set before the items are added, so each shared item keeps this menu's parent and
            // the selection is kept even when there are no submenu items.
            clone.Parent = Parent;
            clone.Parents = Parents;
            foreach (var menuItem in m_menuItems)
            {
                clone.AddMenuItem(menuItem.Key, menuItem.Value);
            }

            return clone;
        }

        #endregion

        #region IMenuHandler implementations

        public void DoDefaultAction()
        { }

        /// <summary>
        /// Adds the refresh command when a refresh handler is attached
        /// </summary>
        /// <param name="menuCommands"></param>
        public void FillMenuCommands(IMenuCommandService menuCommands)
        {
            if (OnRefresh != null)
            {
                // The OnRefresh delegate itself becomes the handler, bound to the standard Refresh
                // command ID, so invoking Refresh through the command service calls its
                // subscribers.
                MenuCommand command = new MenuCommand(OnRefresh, new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, SsmsCommandIDs.Refresh));
                menuCommands.AddCommand(command);
            }
        }
        #endregion

        #region IWinformsMenuHandler implementations

        public void InvokeProperties()
        { }

        /// <summary>
        /// Unlike Parent, this keeps the array as given, including multi-node selections.
        /// </summary>
        public INodeInformation[] Parents
        {
            get { return m_parents; }
            set { m_parents = value; }
        }

        ToolStripItem[] VS.ObjectExplorer.IWinformsMenuHandler.GetMenuItems()
        {
            // Re-registers the root when it has no ItemId or no Parent, so that it picks up the
            // node type and the menu's current Parent before it is shown; each such pass adds one
            // more command through AddChild.
            if ((m_rootMenuItem.ItemId == 0) || m_rootMenuItem.Parent == null)
            {
                m_rootMenuItem.NodeType = m_nodeType;
                m_rootMenuItem.Parent = Parent;
                AttachClickEvent(m_rootMenuItem);
                AddChild(m_name, m_rootMenuItem);
            }

            // If the selected object is in an unlinked database, this hidden root is the only item
            // returned, with no children and no DropDownOpening handler.
            var menu = CreateWinformsMenuItem(m_name, m_rootMenuItem);
            menu.Visible = false;
            if (!SsmsManager.IsObjectIsInUnlinkedDb)
            {
                foreach (var pair in m_menuItems)
                {
                    string name = pair.Key;
                    var menuItem = pair.Value;
                    // Only items whose own Visible flag is set are built; the Update methods later
                    // change the ToolStrip items, not these flags.
                    if (menuItem.Visible)
                    {
                        var childMenu = CreateWinformsMenuItem(name, menuItem);
                        // The separator is placed before the child, and UpdateCommands later hides
                        // it when no available item precedes it.
                        if (menuItem.BreakBefore)
                        {
                            var separator = new ToolStripSeparator();
                            menu.DropDownItems.Add(separator);
                        }

                        // Popup children become a nested drop-down whose ToolStrip items are named
                        // by their text, so the Update methods see that text as the Name; cases
                        // such as "Show labels" match those names.
                        if (menuItem.IsPopup)
                        {
                            foreach (var sub in menuItem.Children)
                            {
                                var subMenu = CreateWinformsMenuItem(sub.Text, sub);
                                childMenu.DropDownItems.Add(subMenu);
                            }
                        }

                        menu.DropDownItems.Add(childMenu);
                    }
                }

                // Visibility and enabled state are set each time the drop-down opens, using the
                // node selected at that moment.
                menu.DropDownOpening += topWinformsMenuItem_DropDownOpening;

                foreach (MenuCommand menuCommand in m_menuCommands)
                {
                    UpdateMenuCommandsStatus(menuCommand);
                }

                menu.Visible = true;
                // A root with BreakBefore is returned after its own separator.
                if (m_rootMenuItem.BreakBefore)
                    return new ToolStripItem[] { new ToolStripSeparator(), menu };
            }

            return new ToolStripItem[] { menu };
        }
        #endregion

        #region Auxiliary
        /// <summary>
        /// Crates a WinForms menu item from the SSMS menu item given
        /// </summary>
        /// <param name="name">Name of the item. This is the ID of the item too, and the ID must be unique or SSMS will break</param>
        /// <param name="menuItem">SSMS menu item</param>
        /// <returns>A ToolStripMenuItem serving as item in a ToolStrip</returns>
        private static ToolStripMenuItem CreateWinformsMenuItem(string name, SsmsMenuItem menuItem)
        {
            // The image argument is passed as null and set afterwards from the item; the ToolStrip
            // click is wired straight to the item's MenuHandler.
            return new ToolStripMenuItem(menuItem.Text, null, menuItem.MenuHandler)
            {
                Name = name,
                Enabled = menuItem.Enabled,
                Image = menuItem.Image,
                ShowShortcutKeys = true,
                ShortcutKeyDisplayString = menuItem.Shortcut
            };
        }

        /// <summary>
        /// Attaches the event handler which route the click to appropriate handler in shell
        /// </summary>
        /// <param name="menuItem"></param>
        private static void AttachClickEvent(SsmsMenuItem menuItem)
        {
            // A popup item gets no click handler of its own; its children take the popup's Parent
            // and are handled recursively, so every leaf under a popup ends up subscribed.
            if (menuItem.IsPopup)
            {
                foreach (var childMenu in menuItem.Children)
                {
                    childMenu.Parent = menuItem.Parent;
                    AttachClickEvent(childMenu);
                }
            }
            else
            {
                // Removing the handler before adding it keeps exactly one subscription, since this
                // runs again for the same item from AddMenuItem, Clone and GetMenuItems.
                menuItem.OnClick -= SsmsManager.MenuItemClicked;
                menuItem.OnClick += SsmsManager.MenuItemClicked;
            }
        }

        private void topWinformsMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Only a ToolStripMenuItem sender is processed; anything else leaves the drop-down
                // as it was built.
                ToolStripMenuItem topMenu = sender as ToolStripMenuItem;
                if (topMenu == null)
                    return;

                // Built from SsmsManager's current node, so every item in this pass is judged
                // against the same node.
                m_context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);

                // For a node that is not a database, in a mapped database with the shared model,
                // object data and policies are loaded before UpdateCommands, whose shared-model
                // rules read SsmsHelper's check-out, lock and policy state.
                if (m_context.NodeType != "Database")
                {
                    if (SsmsHelper.IsDatabaseMapped(m_context) && SsmsHelper.IsDatabaseModelShared(m_context))
                    {
                        SsmsHelper.GetAllObjectData(m_context);
                        SsmsHelper.GetDatabasePolicies(m_context);
                    }
                }

                UpdateCommands(topMenu);
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown, so the drop-down still opens with whatever
                // state was set before the error.
                LogHelper.LogException("topWinformsMenuItem_DropDownOpening failed with exception:", exception);
            }
            finally
            {
                // Clearing the context in finally means no later call sees a stale node, even
                // after an exception.
                m_context = null;
            }
        }

        private void UpdateCommands(ToolStripItem item)
        {
            // A separator is not judged by name; its visibility is set by the parent's loop below.
            if (item is ToolStripSeparator)
                return;

            ToolStripDropDownItem dd = item as ToolStripDropDownItem;
            if (dd == null)
            {
                UpdateCommandState(item);
                return;
            }

            // A drop-down item is updated itself first, and then each of its children in order.
            UpdateCommandState(item);
            // count holds the available items since the last separator, and a separator stays
            // available only if that count is above 0; e.g. with children [hidden A, separator,
            // B], the separator is hidden because count is 0 when it is reached.
            int count = 0;
            foreach (ToolStripItem childItem in dd.DropDownItems)
            {
                if (childItem is ToolStripSeparator)
                {
                    childItem.Available = (count > 0);
                    count = 0;
                    continue;
                }

                UpdateCommands(childItem);
                // Available is read rather than Visible, because Visible reports false while the
                // drop-down is not yet shown, whereas Available reflects the value just set.
                if (childItem.Available)
                    count++;
            }
        }

        private void UpdateCommandState(ToolStripItem item)
        {
            try
            {
                // There are three paths: a mapped database with the shared model, a mapped
                // database with the dedicated model, or an unmapped database.
                if (SsmsHelper.IsDatabaseMapped(m_context))
                {
                    if (SsmsHelper.IsDatabaseModelShared(m_context))
                        UpdateCommandsShared(item);
                    else
                        UpdateCommandsDedicated(item);
                }
                else // Database is not mapped
                {
                    // In an unmapped database only these two entry points can appear, and only on
                    // a database node; every other item is hidden and disabled.
                    switch (item.Name)
                    {
                        case "menuSourceControlDatabase":
                            item.Visible = SsmsHelper.IsDatabase(m_context);
                            break;

                        case "menuLinkDatabaseToSourceControl":
                            item.Visible = SsmsHelper.IsDatabase(m_context);
                            break;

                        default:
                            item.Visible = false;
                            item.Enabled = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are caught per item, so one failing item does not stop UpdateCommands
                // from handling its siblings.
                LogHelper.LogException(StringUtility.Format("Error with menu item  {0}", item.Name), ex);
            }
        }

        private void UpdateCommandsShared(ToolStripItem item)
        {
            // When the addin is disabled, every item is disabled and the warning dialog opens
            // once per drop-down, for the root item.
            if (SsmsManager.IsAddinDisable)
            {
                item.Enabled = false;
                if (item.Name == m_name)
                    Messages.ShowWarning(ServiceCache.MainShellWindow, "Failed to update the framework. You won't be able to use SourceControl addin. Please relink your databases", Properties.GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                return;
            }
            // Cases match an item's name or, for nested popup items, its display text; each case
            // sets only the properties it names and leaves the others unchanged.
            switch (item.Name)
            {
                case "menuActionCenter":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuRemoveLinkToSourceControl":
                    item.Visible = SsmsHelper.IsDatabase(m_context);
                    break;

                case "menuCheckIn":
                    // Enabled only when IsEdited, IsTheSameUser() and either IsCheckedOut or
                    // IsLocked all hold.
                    item.Enabled = SsmsHelper.IsEdited && SsmsHelper.IsTheSameUser() && (SsmsHelper.IsCheckedOut || SsmsHelper.IsLocked);
                    item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
                    break;

                case "menuCheckOut":
                    // Never enabled under ForceCheckOutAndCheckIn; otherwise enabled when the
                    // object is neither checked out nor locked, or when it is checked out, not
                    // locked and IsTheSameUser() is false; e.g. IsCheckedOut true, IsLocked false
                    // and IsTheSameUser() true give false.
                    item.Enabled = SsmsHelper.DatabasePolicy != DatabasePolicies.ForceCheckOutAndCheckIn && (
                                        (!SsmsHelper.IsCheckedOut && !SsmsHelper.IsLocked) ||
                                        (!SsmsHelper.IsLocked && SsmsHelper.IsCheckedOut && !SsmsHelper.IsTheSameUser()));

                    item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
                    break;

                case "menuLock":
                    item.Enabled = !SsmsHelper.IsLocked;
                    item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
                    break;

                case "menuUndoCheckOut":
                    item.Enabled = SsmsHelper.IsTheSameUser() && (SsmsHelper.IsCheckedOut || SsmsHelper.IsLocked);
                    item.Visible = SsmsHelper.IsObject(m_context) && !m_context.IsSystemObject;
                    break;

                case "Label":
                case "menuLabel":
                    // Hidden and disabled for FileTable objects in a mapped database; otherwise
                    // visibility also needs label support and a node that is neither a system
                    // object nor a folder and that either can be a source-control folder or is not
                    // an object.
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
                    item.Visible = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && SsmsHelper.IsSCSupportsLabels(m_context) && (SsmsHelper.CanBeScFolder(m_context) || !SsmsHelper.IsObject(m_context)) && !SsmsHelper.IsFolder(m_context) && !m_context.IsSystemObject;
                    break;

                case "menuShowLabels":
                case "Show labels":
                        item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
                        item.Visible = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && SsmsHelper.IsSCSupportsLabels(m_context) && (SsmsHelper.CanBeScFolder(m_context) || !SsmsHelper.IsObject(m_context)) && !SsmsHelper.IsFolder(m_context) && !m_context.IsSystemObject;
                    break;

                case "menuOnlineStatus":
                    item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
                    // The text switches between "Go offline" and "Go online" according to the
                    // repository connection, so one item serves both actions.
                    string text = SsmsHelper.IsConnectedToRepo(m_context) ? "Go offline" : "Go online";
                    item.Text = text;
                    break;

                case "View history":
                case "menuViewHistory":
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
                    item.Visible = SsmsHelper.IsObject(m_context);
                    break;

                case "menuViewAllHistory":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuStaticData":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuStaticDataSingle":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && (SsmsHelper.IsTable(m_context));
                    string staticDataText = SsmsHelper.IsStaticDataLinked(m_context) ? "Unmap static data" : "Map static data";
                    item.Text = staticDataText;
                    break;

                case "Refresh":
                case "menuRefresh":
                    item.Enabled = SsmsHelper.IsDatabaseMapped(m_context);
                    // Refresh gets an enabled state but is hidden in this model; the same holds
                    // for Get latest version below.
                    item.Visible = false;
                    break;

                case "menuStatus":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "Get latest version":
                case "menuGetLatestVersion":
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabaseOrFolder(m_context) || SsmsHelper.IsObjectMapped(m_context));
                    item.Visible = false;
                    break;

                case "menuViewLogging":
                    item.Enabled = SsmsHelper.IsDatabaseModelShared(m_context);
                    item.Visible = SsmsHelper.IsObjectMapped(m_context) || SsmsHelper.IsDatabase(m_context);
                    break;

                // The menu's own top-level names keep the visibility set when the menu was built.
                case "menuSourceControlDatabase":
                case "menuSourceControlFolder":
                case "menuSourceControlObject":
                case "SelsaRen Source Control":
                    break;
                // Any other name is hidden, disabled and logged as a warning.
                default:
                    item.Visible = false;
                    item.Enabled = false;
                    LogHelper.LogWarning("Unhandled context menu item 2: " + item.Text + " (" + item.Name + ")");
                    break;
            }
        }
        
        private void UpdateCommandsDedicated(ToolStripItem item)
        {
            // The dedicated model handles a different set of names; e.g. menuCheckIn has no case
            // here, so it falls to the default and is hidden.
            switch (item.Name)
            {
                case "Label":
                case "menuLabel":
                    // With && binding tighter than ||, the item is enabled for a database node
                    // that is not a FileTable object in a mapped database, or for any mapped
                    // object.
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && SsmsHelper.IsDatabase(m_context) || SsmsHelper.IsObjectMapped(m_context);
                    item.Visible = SsmsHelper.IsDatabase(m_context);
                    break;

                case "menuOnlineStatus":
                    item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
                    string text = SsmsHelper.IsConnectedToRepo(m_context) ? "Go offline" : "Go online";
                    item.Text = text;
                    break;

                case "menuShowLabels":
                case "Show labels":
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (SsmsHelper.IsDatabase(m_context) || SsmsHelper.IsObjectMapped(m_context));
                    item.Visible = SsmsHelper.IsDatabase(m_context);
                    break;

                case "View history":
                case "menuViewHistory":
                    // Enabled for nodes that are not FileTable objects in a mapped database and
                    // that either are not databases or can be source-control folders; shown only
                    // for objects.
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && (!SsmsHelper.IsDatabase(m_context) || SsmsHelper.CanBeScFolder(m_context));
                    item.Visible = SsmsHelper.IsObject(m_context);
                    break;

                case "menuViewAllHistory":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuRemoveLinkToSourceControl":
                    item.Visible = SsmsHelper.IsDatabase(m_context) && SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "Apply all from source control":
                case "menuApplyAllFromSc":
                    // Enabled for a database or folder in a mapped database, or for a mapped
                    // object, unless the node is a FileTable object in a mapped database.
                    item.Enabled = !SsmsHelper.IsObjectFileTableInMappedDb(m_context) && ((SsmsHelper.IsDatabaseOrFolder(m_context) && SsmsHelper.IsDatabaseMapped(m_context)) || SsmsHelper.IsObjectMapped(m_context));
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuActionCenter":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuStaticData":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context);
                    break;

                case "menuStaticDataSingle":
                    item.Visible = SsmsHelper.IsDatabaseMapped(m_context) && (SsmsHelper.IsTable(m_context));
                    string staticDataText = SsmsHelper.IsStaticDataLinked(m_context) ? "Unmap static data" : "Map static data";
                    item.Text = staticDataText;
                    break;

                // menuSourceControlFolder has no case here, so in the dedicated model it falls to
                // the default and is hidden.
                case "menuSourceControlDatabase":
                case "menuSourceControlObject":
                case "SelsaRen Source Control":
                    break;

                default:
                    item.Visible = false;
                    item.Enabled = false;
                    LogHelper.LogWarning("Unhandled context menu item 2: " + item.Text + " (" + item.Name + ")");
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// The data passed as a param when a menu item is clicked
    /// </summary>
    internal class SsmsMenuClickEventArgs : EventArgs
    {
        #region Private members
        private readonly SsmsNodeContext m_nodeContext;
        private readonly SsmsMenuItem m_menuItem;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="nodeContext">Current node context</param>
        /// <param name="menuItem">The clicked item</param>
        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
        {
            // Both values are stored as given; SsmsMenuItem.Invoke builds the context from the
            // node that is current at click time.
            m_nodeContext = nodeContext;
            m_menuItem = menuItem;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Returns node context the click happen on
        /// </summary>
        public SsmsNodeContext NodeContext
        {
            get { return m_nodeContext; }
        }

        /// <summary>
        /// The clicked item
        /// </summary>
        public SsmsMenuItem MenuItem
        {
            get { return m_menuItem; }
        } 
        #endregion
    }
}
