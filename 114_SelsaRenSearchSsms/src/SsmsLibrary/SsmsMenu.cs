using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System.Drawing.Design;
  
    /// <summary>
    /// Represents an object explorer plugin menu for SSMS
    /// </summary>
    public class SsmsMenu : HierarchyObject, IMultiSelectMenuHandler, IWinformsMenuHandler
    {
        #region Attributes
        /// <summary>
        /// Raised when a Refresh is requested on the parent node.
        /// </summary>
        public event EventHandler OnRefresh;

        private readonly string name = string.Empty;
        private readonly string text = string.Empty;
        private readonly string shortcut = string.Empty;
        private readonly Image img = null;
        private readonly string nodeType = string.Empty;
        private readonly bool breakBefore = false;
        private INodeInformation[] parents = null;
        private readonly List<MenuCommand> menuCommands = new List<MenuCommand>();

        /// <summary>
        /// Root item of the submenu. It is built in the constructor and registered again in
        /// GetMenuItems if it has no item id or parent at that point.
        /// </summary>
        private SsmsMenuItem rootMenuItem = null;
        private readonly List<KeyValuePair<string, SsmsMenuItem>> menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();

        /// <summary>
        /// Command Ids are allowed from Ask for separator methods.
        /// Once a custom command id is inserted we need to get a new command id
        /// to keep the table as small as possible.
        /// </summary>
        private int nextCommandId = 0;
        #endregion

        #region Constructors
        /// <summary>
        /// Registers the root item straight away, so it takes the first command id, 0.
        /// </summary>
        public SsmsMenu(string name, string text, string nodeType, bool breakBefore, Image image, string shortcut)
        {
            this.name = name;
            this.text = text;
            this.nodeType = nodeType;
            this.breakBefore = breakBefore;
            this.img = image;
            this.shortcut = shortcut;

            this.rootMenuItem = new SsmsMenuItem(this.text, this.BreakBefore, img, shortcut);
            this.rootMenuItem.NodeType = this.nodeType;
            AttachClickEvent(this.rootMenuItem);
            this.AddChild(this.name, this.rootMenuItem);
        }
        #endregion

        #region Properties
        public KeyValuePair<string, SsmsMenuItem> RootMenuItem
        {
            get { return new KeyValuePair<string, SsmsMenuItem>(this.name, rootMenuItem); ; }
        }

        public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
        {
            get { return this.menuItems; }
        }

        /// <summary>
        /// Sets which VSCT command ID will be used to invoke this object's context menu handler.
        /// Object Explorer items are extensible through .vsct menu files.  This command ID must
        /// correspond a command ID defined in one of these .vsct menu files or else the context
        /// menu will not be displayed, even though the command will be registered with the Visual
        /// Studio shell.
        /// </summary>
        public CommandID ContextMenuID
        {
            // The id must match a command defined in the .vsct files, or the context menu will not
            // appear.
            get { return new CommandID(SsmsObjectExplorerGuids.GuidGroup, 4); }
        }

        /// <summary>
        /// Sets whether a vertical separator bar will be drawn above this object's context menu item.
        /// </summary>
        public bool BreakBefore
        {
            get { return breakBefore; }
        }

        public bool InvokeOnMultipleObjects
        {
            // True only when more than one parent node is set; a single parent is reached through
            // Parent instead.
            get { return parents != null && parents.Length > 1; }
        }

        public INodeInformation Parent
        {
            get
            {
                // Returns null when several parents are set, not the first of them.
                if (this.parents != null && this.parents.Length == 1)
                    return parents[0];

                return null;
            }
            set
            {
                if (value != null)
                    this.parents = new INodeInformation[] { value };
                else
                    this.parents = null;
            }
        }
        #endregion

        #region Methods
        public void AddNewMenuItem(string name, string text, bool breakBefore, System.Drawing.Image img, string shortcut)
        {
            SsmsMenuItem menuItem = new SsmsMenuItem(text, breakBefore, img, shortcut);
            this.AddMenuItem(name, menuItem);
        }

        /// <summary>
        /// Gives the item the menu's current parent and node type, and hooks up its click handler,
        /// before it is checked for duplicates.
        /// </summary>
        public void AddMenuItem(string name, SsmsMenuItem menuItem)
        {
            menuItem.Parent = this.Parent;
            menuItem.NodeType = this.nodeType;
            AttachClickEvent(menuItem);

            KeyValuePair<string, SsmsMenuItem> val = new KeyValuePair<string, SsmsMenuItem>(name, menuItem);
            // KeyValuePair compares by name and by item reference, so the same item under another
            // name is added a second time.
            if ((this.menuItems.Contains(val) == false))
            {                
                this.menuItems.Add(val);
                AddChild(name, menuItem);
            }
        }

        public override void AddChild(string name, object value)
        {
            SsmsMenuItem menuItem = value as SsmsMenuItem;
            if (menuItem == null)
                return;

            // The command uses the current nextCommandId, so the order in which items are added
            // decides their ids.
            MenuCommand cmd = new MenuCommand(menuItem.MenuHandler, new CommandID(menuItem.CommandGuid, nextCommandId));
            
            // A fresh MenuCommand has never been in the list, so this check does not keep
            // duplicates out.
            if ((menuItem != null) && !this.menuCommands.Contains(cmd))
            {                              
                // An item with its own non-zero ItemId moves the counter there, and the following
                // items carry on numbering from it plus one.
                if (menuItem.ItemId != 0)
                {
                    this.nextCommandId = menuItem.ItemId;
                }

                this.menuCommands.Add(cmd);
                this.nextCommandId++;
            }
        }

        public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
        {
            if (this.menuCommands.Contains(menuCommand))
            {
                IMenuItem searchMenu = menuCommand as IMenuItem;
                if (searchMenu != null)
                    searchMenu.UpdateMenuCommandStatus(menuCommand);
            }
        }

        private static ToolStripMenuItem CreateWinformsMenuItem(string name, SsmsMenuItem menuItem)
        {
            ToolStripMenuItem winformsMenu = new ToolStripMenuItem(menuItem.Text, null, menuItem.MenuHandler);
            winformsMenu.Name = name;
            winformsMenu.Enabled = menuItem.Enabled;
            winformsMenu.Image = menuItem.Image;

            // Only displays the shortcut text; the keys themselves are bound through the host.
            winformsMenu.ShowShortcutKeys = true;
            winformsMenu.ShortcutKeyDisplayString = menuItem.Shortcut;

            return winformsMenu;
        }

        #region OnClick event
        private static void AttachClickEvent(SsmsMenuItem menuItem)
        {
            menuItem.OnClick -= SsmsManager.MenuItemClicked;
            menuItem.OnClick += SsmsManager.MenuItemClicked;
        }
        #endregion
      
        public override void AddProperty(string name, object value)
        {
            
        }

        public override object Clone()
        {
            // Each item is re-added by reference, so the clone and the original share the same
            // item objects, each with a single click handler.
            SsmsMenu ssmsMenu = new SsmsMenu(this.name, this.text, this.nodeType, this.breakBefore, this.img, this.shortcut);
            ssmsMenu.Parent = this.Parent;
            // Parents is set after Parent, so the whole array replaces the single parent.
            ssmsMenu.Parents = this.Parents;
            foreach (KeyValuePair<string, SsmsMenuItem> item in this.menuItems)
            {
                ssmsMenu.AddMenuItem(item.Key, item.Value);
            }

            return ssmsMenu;
        }

        public void DoDefaultAction()
        {
            
        }

        public void FillMenuCommands(IMenuCommandService menuCommands)
        {
            // A Refresh command is registered only when something has subscribed to OnRefresh.
            if (this.OnRefresh != null)
                menuCommands.AddCommand(new MenuCommand(this.OnRefresh, new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, SsmsCommandIDs.Refresh)));
        }

        public void InvokeProperties()
        {
        }

        public INodeInformation[] Parents
        {            
            get { return this.parents; }
            set { this.parents = value; }
        }

        ToolStripItem[] IWinformsMenuHandler.GetMenuItems()
        {
            // Gives the root item its parent when it has no id or parent, for example before any
            // node has been selected; only a root item with an id is registered again.
            if (this.rootMenuItem.ItemId == 0 || this.rootMenuItem.Parent == null)
            {
                this.rootMenuItem.NodeType = this.nodeType;
                this.rootMenuItem.Parent = this.Parent;
                AttachClickEvent(this.rootMenuItem);
                if (this.rootMenuItem.ItemId != 0)
                    this.AddChild(this.name, this.rootMenuItem);
            }

            ToolStripMenuItem view = CreateWinformsMenuItem(this.name, this.rootMenuItem);

            foreach (KeyValuePair<string, SsmsMenuItem> item in this.menuItems)
            {
                string name = item.Key;
                SsmsMenuItem menuItem = item.Value;

                // Hidden items get no entry, and their separator is left out too.
                if (!menuItem.Visible)
                    continue;

                ToolStripMenuItem winformsMenu = CreateWinformsMenuItem(name, menuItem);

                // Add separator between groups of menu items
                if (menuItem.BreakBefore)
                {
                    ToolStripSeparator separator2 = new ToolStripSeparator();
                    view.DropDownItems.Add(separator2);
                }

                view.DropDownItems.Add(winformsMenu);
            }

            // A separator comes first, so the submenu stands apart from the host's own entries.
            return new ToolStripItem[] { new ToolStripSeparator(), view };
        }
        #endregion
    }
}
