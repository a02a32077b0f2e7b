/*
 * Builds an Object Explorer context menu for one node type: a root SsmsMenuItem plus optional
 * child items under it. Each item is registered as a MenuCommand with a counted command ID and is
 * hooked once to SsmsManager.MenuItemClicked. The selected node or nodes are held in parents, and
 * Parent exposes only a single selection. When SSMS asks for the menu, GetMenuItems copies that
 * node onto the items and builds a WinForms ToolStripMenuItem tree with the visible children as
 * drop-down entries. FillMenuCommands adds a Refresh command only while an OnRefresh handler is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Refactor.Ssms;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    public class SsmsMenu : HierarchyObject, IMultiSelectMenuHandler, IMenuHandler, IWinformsMenuHandler
    {
        #region Fields

        /// <summary>
        /// Null until someone subscribes to OnRefresh. FillMenuCommands checks it before adding
        /// Refresh.
        /// </summary>
        private EventHandler m_onRefreshEventHandler;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The root item is registered through AddChild. It therefore takes the first command ID
        /// (nextCommandId starts at 0) unless its ItemId is nonzero.
        /// </summary>
        public SsmsMenu(string name, string text, string nodeType, bool breakBefore, Image image, string shortcut)
        {
            this.name = name;
            this.text = text;
            this.nodeType = nodeType;
            this.breakBefore = breakBefore;
            this.img = image;
            this.shortcut = shortcut;

            rootMenuItem = new SsmsMenuItem(text, BreakBefore, img, shortcut);
            rootMenuItem.NodeType = nodeType;

            // AttachClickEvent removes the handler before adding it, so repeated calls leave a
            // single subscription.
            AttachClickEvent(rootMenuItem);

            this.AddChild(name, rootMenuItem);
        }

        #endregion Constructors
        
        #region Properties

        /// <summary>
        /// A new pair is built on each read from the menu name and the root item.
        /// </summary>
        public KeyValuePair<string, SsmsMenuItem> RootMenuItem
        {
            get { return new KeyValuePair<string, SsmsMenuItem>(this.name, rootMenuItem); } 
        }

        /// <summary>
        /// Returns the live list, so changes made by callers change the menu itself.
        /// </summary>
        public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
        {
            get { return this.menuItems; }
        }

        public CommandID ContextMenuID
        {
            get { return new CommandID(SsmsObjectExplorerGuids.GuidGroup, 0x00000004); }
        }
        
        public bool BreakBefore
        {
            get { return this.breakBefore; }
        }

        public bool InvokeOnMultipleObjects
        {
            // True only when two or more nodes are selected. One node or none gives false.
            get { return this.parents != null && this.parents.Length > 1; }
        }

        /// <summary>
        /// Nodes parent 
        /// </summary>
        public new INodeInformation Parent
        {
            // Null for both an empty selection and a multiple one. For example, three parents give
            // Parent null, while InvokeOnMultipleObjects is true.
            get
            {
                if (this.parents != null && this.parents.Length == 1)
                    return this.parents[0];

                return null;
            }
            set
            {
                // Replaces the whole selection with a one-element array, or clears it on null.
                if (value != null)
                    this.parents = new INodeInformation[] { value };
                else
                    this.parents = null;
            }
        }

        #endregion Properties

        #region Methods

        public event EventHandler OnRefresh
        {
            add { m_onRefreshEventHandler += value; }
            remove { m_onRefreshEventHandler -= value; }
        }

        public void AddNewMenuItem(string name, string text, bool breakBefore, Image img, string shortcut)
        {
            SsmsMenuItem item = new SsmsMenuItem(text, breakBefore, img, shortcut);

            this.AddMenuItem(name, item);
        }

        public void AddMenuItem(string name, SsmsMenuItem menuItem)
        {
            // The item copies this menu's current Parent and node type, so items added before
            // Parent is set get a null parent until the menu is shown.
            menuItem.Parent = this.Parent;
            menuItem.NodeType = this.nodeType;

            AttachClickEvent(menuItem);

            KeyValuePair<string, SsmsMenuItem> pairMenuItem = new KeyValuePair<string,SsmsMenuItem>(name, menuItem);

            // Parent, NodeType and the click handler are applied before this check, even when the
            // same name and item pair is already listed.
            if (!this.menuItems.Contains(pairMenuItem))
            {
                this.menuItems.Add(pairMenuItem);
                this.AddChild(name, menuItem);
            }
        }

        /// <summary>
        /// Values that are not SsmsMenuItem are ignored. Each accepted item gets a MenuCommand
        /// whose ID is the current counter, so three items with ItemId 0 get IDs 0, 1 and 2. A
        /// nonzero ItemId resets the counter to that value before the increment, which moves the
        /// IDs of later items.
        /// </summary>
        public override void AddChild(string name, object value)
        {
            SsmsMenuItem menuItem = value as SsmsMenuItem;
            if (menuItem == null)
                return;

            MenuCommand menuCommand = new MenuCommand(menuItem.MenuHandler, new CommandID(menuItem.CommandGuid, this.nextCommandId));

            if (!menuCommands.Contains(menuCommand))
            {
                if (menuItem.ItemId != 0)
                    this.nextCommandId = menuItem.ItemId;

                menuCommands.Add(menuCommand);
                this.nextCommandId += 1;
            }
        }

        /// <summary>
        /// Forwards only commands this menu registered that also implement IMenuItem. Anything else
        /// is ignored.
        /// </summary>
        public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
        {
            if (menuCommands.Contains(menuCommand) && menuCommand is IMenuItem)
            {
                (menuCommand as IMenuItem).UpdateMenuCommandStatus(menuCommand);
            }
        }

        /// <summary>
        /// The click goes to the item's MenuHandler. The shortcut is only shown as text and is not
        /// bound to keys. Enabled and Image are copied once, when the menu item is created.
        /// </summary>
        private static ToolStripMenuItem CreateWinformsMenuItem(string name, SsmsMenuItem menuItem)
        {
            var winformsMenuItem = new ToolStripMenuItem(menuItem.Text, null, menuItem.MenuHandler)
            {
                Name = name,
                Enabled = menuItem.Enabled,
                Image = menuItem.Image,
                ShowShortcutKeys = true,
                ShortcutKeyDisplayString = menuItem.Shortcut
            };

            return winformsMenuItem;
        }

        private static void AttachClickEvent(SsmsMenuItem menuItem)
        {
            // Removing first makes the pair idempotent, so one item never gets two subscriptions
            // to this handler.
            menuItem.OnClick -= SsmsManager.MenuItemClicked;
            menuItem.OnClick += SsmsManager.MenuItemClicked;
        }

        /// <summary>
        /// Properties are not stored.
        /// </summary>
        public override void AddProperty(string name, object value)
        {
        }

        /// <summary>
        /// The copy gets a new root item and a fresh command ID counter, then re-adds each child
        /// name and item pair.
        /// </summary>
        public override object Clone()
        {
            // The copy shares the same SsmsMenuItem instances. AddMenuItem then sets their
            // Parent to the new menu's Parent, which already matches this menu's Parent.
            SsmsMenu newSsmsMenu = new SsmsMenu(this.name, this.text, this.nodeType, this.breakBefore, this.img, this.shortcut);
            newSsmsMenu.Parent = this.Parent;
            // The clone ends up holding this menu's parents array itself, replacing the
            // one-element array that setting Parent created.
            newSsmsMenu.Parents = this.Parents;

            foreach (KeyValuePair<string, SsmsMenuItem> itm in this.menuItems)
            {
                newSsmsMenu.AddMenuItem(itm.Key, itm.Value);
            }

            return newSsmsMenu;
        }

        /// <summary>
        /// Left empty, like InvokeProperties. Neither interface action does anything.
        /// </summary>
        public void DoDefaultAction()
        {
        }

        /// <summary>
        /// The parameter shadows the menuCommands field. Only the Refresh command is added to the
        /// service, and only when an OnRefresh handler exists.
        /// </summary>
        public void FillMenuCommands(IMenuCommandService menuCommands)
        {
            if(m_onRefreshEventHandler != null)
            {
                menuCommands.AddCommand(new MenuCommand(m_onRefreshEventHandler, new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, SsmsCommandIDs.Refresh))); 
            }
        }

        public void InvokeProperties()
        {
        }

        /// <summary>
        /// Exposes the selection array without copying. Parent is the single-node view of the same
        /// field.
        /// </summary>
        public INodeInformation[] Parents
        {
            get
            {
                return this.parents;
            }

            set
            {
                this.parents = value;
            }
        }

        #endregion Methods

        #region Private members

        private readonly string name = string.Empty;
        private readonly string text = string.Empty;
        private readonly string shortcut = string.Empty;
        private readonly string nodeType = string.Empty;
        private readonly Image img;
        private readonly bool breakBefore;
        private INodeInformation[] parents;
        private SsmsMenuItem rootMenuItem;
        /// <summary>
        /// Holds one MenuCommand for each item accepted by AddChild. UpdateMenuCommandsStatus
        /// checks membership here.
        /// </summary>
        private List<MenuCommand> menuCommands = new List<MenuCommand>();
        private List<KeyValuePair<string, SsmsMenuItem>> menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();
        /// <summary>
        /// The command ID the next registered item receives.
        /// </summary>
        private int nextCommandId;


        #endregion Private members

        /// <summary>
        /// When the root's ItemId is 0 or it has no parent yet, the root is re-synced with this
        /// menu's node type and Parent. Hidden children are skipped, but the root is always
        /// returned, as a one-element array.
        /// </summary>
        ToolStripItem[] IWinformsMenuHandler.GetMenuItems()
        {
            // No parent - root menu
            if (this.rootMenuItem.ItemId == 0 || this.rootMenuItem.Parent == null)
            {
                this.rootMenuItem.NodeType = this.nodeType;
                this.rootMenuItem.Parent = this.Parent;
                
                AttachClickEvent(this.rootMenuItem);
            }

            var rootWinFormsMenuItem = CreateWinformsMenuItem(this.name, this.rootMenuItem);

            foreach (var pair in this.menuItems)
            {
                string menuItemName = pair.Key;
                SsmsMenuItem menuItem = pair.Value;
                // Copies the node only when exactly one is selected. With several selected,
                // children keep whatever parent they had before.
                if (this.Parent != null)
                    menuItem.Parent = this.Parent;

                if (menuItem.Visible == false)
                    continue;

                var winFormsMenuItem = CreateWinformsMenuItem(menuItemName, menuItem);

                rootWinFormsMenuItem.DropDownItems.Add(winFormsMenuItem);
            }

            return new ToolStripItem[] { rootWinFormsMenuItem };
        }
    }
}
