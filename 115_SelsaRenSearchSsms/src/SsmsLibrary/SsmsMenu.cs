namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Text;

    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

    /// <summary>
    /// Represents specified menu of Object Explorer in SQL ServerManagement Studio
    /// </summary>
    public class SsmsMenu : HierarchyObject, IMultiSelectMenuHandler, IWinformsMenuHandler
    {
        public event EventHandler OnRefresh;

        private readonly string name = string.Empty;
        private readonly string text = string.Empty;
        private readonly string nodeType = string.Empty;
        private readonly Image img;
        private readonly Shortcut shortcut;
        private readonly bool breakBefore;

        private List<MenuCommand> menuCommands = new List<MenuCommand>();
        private List<KeyValuePair<string, SsmsMenuItem>> menuItems = new List<KeyValuePair<string, SsmsMenuItem>>();
        private INodeInformation[] parents;
        private SsmsMenuItem rootMenuItem;
        private int nextCommandId = 0;
        private bool rootCommandAdded = false;

        /// <summary>
        /// Constructor for menu item on selected nodetype in Object Explorer
        /// </summary>
        /// <param name="name">Name of menu item</param>
        /// <param name="text">Text that menu item will show</param>
        /// <param name="nodeType">Type of node it belongs to</param>
        /// <param name="breakBefore">Separator bar before the menu item</param>
        /// <param name="img">Image in menu item</param>
        /// <param name="shortcut">Keyboard shortcut for this menu item</param>
        public SsmsMenu
        (
            string name,
            string text,
            string nodeType,
            bool breakBefore,
            Image img,
            System.Windows.Forms.Shortcut shortcut
        )
        {
            this.name = name;
            this.text = text;
            this.nodeType = nodeType;
            this.breakBefore = breakBefore;
            this.img = img;
            this.shortcut = shortcut;

            // The root item is built and registered here so it gets a command id at construction;
            // GetMenuItems repeats this once when the id is still 0 or no parent was set.
            rootMenuItem = new SsmsMenuItem(text, BreakBefore, img, shortcut);
            rootMenuItem.NodeType = nodeType;
            AttachClickEvent(rootMenuItem);
            AddChild(name, rootMenuItem);
        }

        /// <summary>
        /// Root menu item under which to show other selected menu items
        /// </summary>
        public KeyValuePair<string, SsmsMenuItem> RootMenuItem
        {
            get { return new KeyValuePair<string, SsmsMenuItem>(name, rootMenuItem); }
        }

        /// <summary>
        /// List of all submenu items under the root menu item
        /// </summary>
        public List<KeyValuePair<string, SsmsMenuItem>> SubmenuItems
        {
            get { return menuItems; }
        }

        public global::System.ComponentModel.Design.CommandID ContextMenuID
        {
            // Every menu reports the same context menu id, group plus 4, so all instances attach
            // to one Object Explorer group.
            get { return new CommandID(SsmsObjectExplorerGuids.guidGroup, 4); }
        }

        public bool BreakBefore
        {
            get { return breakBefore; }
        }

        public bool InvokeOnMultipleObjects
        {
            // True only for two or more selected nodes; a single node goes through Parent instead.
            get { return parents != null && parents.Length > 1; }
        }

        public INodeInformation Parent
        {
            get
            {
                // Parent is non-null only when exactly one node is held, so a multi-select yields
                // null here even though Parents still holds all nodes.
                if (parents != null && parents.Length == 1)
                    return parents[0];

                return null;
            }

            set
            {
                if (value != null)
                {
                    parents = new INodeInformation[] {value};
                }
                else
                    parents = null;
            }
        }

        /// <summary>
        /// Method for creating and adding a new menu item
        /// </summary>
        /// <param name="name">Name of new menu item</param>
        /// <param name="text">Text that new menu item will show</param>
        /// <param name="breakBefore">Separator bar before the menu item</param>
        /// <param name="img">Image in menu item</param>
        /// <param name="shortcut">Keyboard shortcut for this menu item</param>
        public void AddNewMenuItem(string name, string text, bool breakBefore, Image img, System.Windows.Forms.Shortcut shortcut)
        {
            SsmsMenuItem NewMenuItem = new SsmsMenuItem(text, breakBefore, img, shortcut);
            AddMenuItem(name, NewMenuItem);
        }

        /// <summary>
        /// Method for setting handler for an already created menu item
        /// </summary>
        /// <param name="name">Name of new menu item</param>
        /// <param name="menuItem">Menu item to add</param>
        public void AddMenuItem(string name, SsmsMenuItem menuItem)
        {
            // The parent is copied when the item is added, so items added before Parent is set
            // keep a null parent, and Invoke then does nothing for them.
            menuItem.Parent = Parent; // if parent was set on the menu
            menuItem.NodeType = nodeType;
            AttachClickEvent(menuItem);
            KeyValuePair<string, SsmsMenuItem> newMenu = new KeyValuePair<string, SsmsMenuItem>(name, menuItem);

            // KeyValuePair compares by key and item reference, so adding the same name with the
            // same item twice is skipped, while the same name with a different item is still
            // added.
            if (!menuItems.Contains(newMenu))
            {
                menuItems.Add(newMenu);
                AddChild(name, menuItem);
            }
        }

        /// <summary>
        /// Registers a menu command for the given child menu item
        /// </summary>
        public override void AddChild(string name, object value)
        {
            SsmsMenuItem NewMenuItem = value as SsmsMenuItem;
            if (NewMenuItem == null)
                return;

            // The command takes the current counter value before any ItemId override, so an item
            // with a nonzero ItemId gets the old counter as its id, and the counter becomes ItemId
            // + 1 for the next item.
            MenuCommand NewMenuCommand = new MenuCommand(NewMenuItem.MenuHandler,
                                                         new CommandID(NewMenuItem.CommandGuid, nextCommandId));
            // MenuCommand does not override equality, so this check compares references and a
            // freshly built command is never found; every call adds a new command.
            if (!menuCommands.Contains(NewMenuCommand)) {
                if (NewMenuItem.ItemId != 0)
                    nextCommandId = NewMenuItem.ItemId;

                menuCommands.Add(NewMenuCommand);
                nextCommandId++;
            }
        }

        /// <summary>
        /// Updates status for specified menu command
        /// </summary>
        /// <param name="menuCommand">Menu command to update</param>
        public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
        {
            if (menuCommands.Contains(menuCommand) && menuCommand is IMenuItem)
                (menuCommand as IMenuItem).UpdateMenuCommandStatus(menuCommand);
        }

        /// <summary>
        /// Creates old IMenuHandler winforms temporary view item
        /// </summary>
        /// <param name="name">Menu item name</param>
        /// <param name="menuItem">Menu item object to create winform menu</param>
        private System.Windows.Forms.MenuItem CreateWinformsMenuItemOld(string name, SsmsMenuItem menuItem)
        {
            // The item's own handler and shortcut are wired straight into the WinForms item, and
            // Tag keeps the source item so the draw handler can fetch its image.
            System.Windows.Forms.MenuItem WinformsMenuItem =
                new System.Windows.Forms.MenuItem(menuItem.Text, menuItem.MenuHandler, menuItem.Shortcut);
            WinformsMenuItem.Name = name;
            WinformsMenuItem.Enabled = menuItem.Enabled;
			WinformsMenuItem.ShowShortcut = true;
			WinformsMenuItem.Tag = menuItem;
            return WinformsMenuItem;
        }

        private void AttachClickEvent(SsmsMenuItem menuItem)
        {
            menuItem.OnClick -= SsmsManager.MenuItemClicked;
            menuItem.OnClick += SsmsManager.MenuItemClicked;
        }

        /// <summary>
        /// Draw handler for creating custom and natives looking menu item
        /// </summary>
        private void MenuSubItemDrawItem(object sender, DrawItemEventArgs e)
        {
            System.Windows.Forms.MenuItem MenuItem = (System.Windows.Forms.MenuItem)sender;
            SsmsMenuItem MenuTag = MenuItem.Tag as SsmsMenuItem;
            // Layout: the icon sits 1 pixel from the left edge, and text starts 10 pixels after
            // the icon width, so a 16 pixel icon puts text at 26.
            int Offset = 1;
            int Height = System.Windows.Forms.SystemInformation.SmallIconSize.Height;
            int IconSize = System.Windows.Forms.SystemInformation.SmallIconSize.Width;
            int ImgTextOffset = IconSize + 10;
            // Centres the text line vertically; for a 22 pixel row and a 15 pixel font the offset
            // is 3.
            int VerticalCenter = ((e.Bounds.Height - e.Font.Height) / 2);
            int ShortcutTextOffset= 15;
            SolidBrush FontBrush = new SolidBrush(e.ForeColor);

            // The background is drawn first so the highlight colour lies under the icon and text.
            e.DrawBackground();

            if (MenuTag != null)
            {
                System.Drawing.Image Img = MenuTag.Image;
                if (Img != null)
                    e.Graphics.DrawImage(Img, e.Bounds.Left + Offset, e.Bounds.Top + VerticalCenter, IconSize, Height);
            }

            StringFormat StringFormat = new StringFormat();
            StringFormat.HotkeyPrefix = HotkeyPrefix.Show;
            e.Graphics.DrawString(MenuItem.Text, e.Font, FontBrush, e.Bounds.Left + ImgTextOffset, e.Bounds.Top + VerticalCenter, StringFormat);

            StringFormat ShortcutStringFormat = new StringFormat();
            ShortcutStringFormat.HotkeyPrefix = HotkeyPrefix.Show;
            // Right-to-left layout makes the shortcut text end at this x, 15 pixels from the right
            // edge, and grow leftwards, so it stays right-aligned.
            ShortcutStringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            e.Graphics.DrawString(ShortcutToString(MenuItem), e.Font, FontBrush, e.Bounds.Width - ShortcutTextOffset, e.Bounds.Top + VerticalCenter, ShortcutStringFormat);
        }

        /// <summary>
        /// Resize handler for text and for image
        /// </summary>
        private void MenuSubItemMeasureItem(object sender, MeasureItemEventArgs e)
        {
            System.Windows.Forms.MenuItem MenuItem = (System.Windows.Forms.MenuItem)sender;
            int IconSize = System.Windows.Forms.SystemInformation.SmallIconSize.Width;
            int ImgTextOffset = IconSize + 10;
            // Width must cover the icon offset, the text and the shortcut, or the owner-drawn text
            // would be clipped; height adds 5 pixels of padding.
            e.ItemHeight = (int)e.Graphics.MeasureString(MenuItem.Text, SystemInformation.MenuFont).Height + 5;
            e.ItemWidth = ImgTextOffset +
                          (int)e.Graphics.MeasureString(MenuItem.Text, SystemInformation.MenuFont).Width +
                          (int)e.Graphics.MeasureString(ShortcutToString(MenuItem), SystemInformation.MenuFont).Width;
        }

        /// <summary>
        /// Shortcut as string when drawing themed menu items
        /// </summary>
        /// <param name="menuItem">Menu item to check the shortcut</param>
        private string ShortcutToString(System.Windows.Forms.MenuItem menuItem)
        {
            if (menuItem.Shortcut != Shortcut.None)
            {
                // Shortcut values use the same bit layout as Keys, so the cast lets the Keys
                // converter build readable text such as "Ctrl+F".
                Keys Keys = (Keys)menuItem.Shortcut;

                return TypeDescriptor.GetConverter(Keys.GetType()).ConvertToString(Keys);
            }
            else
                return string.Empty;
        }

        #region Adding properties
        /// <summary>
        /// Properties are ignored; this menu keeps no property bag.
        /// </summary>
        public override void AddProperty(string name, object property)
        {
        }
        #endregion

        /// <summary>
        /// Method for cloning the menu. Used for multi-select of objects
        /// </summary>
        /// <returns>Exact copy clone of current menu</returns>
        public override object Clone()
        {
            // The clone shares the same SsmsMenuItem instances with the source, so changes to an
            // item show in both menus.
            SsmsMenu ClonedMenu = new SsmsMenu(name, text, nodeType, breakBefore, img, shortcut);
            ClonedMenu.Parent = Parent;
            ClonedMenu.Parents = Parents;

            foreach (KeyValuePair<string, SsmsMenuItem> menuItem in menuItems)
            {
                ClonedMenu.AddMenuItem(menuItem.Key, menuItem.Value);
            }

            return ClonedMenu;
        }

        /// <summary>
        /// From the IMenuHandler interface
        /// </summary>
        public void DoDefaultAction()
        {
        }

        /// <summary>
        /// From the IMenuHandler interface
        /// </summary>
        public void FillMenuCommands(IMenuCommandService menuCommands)
        {
            // A refresh command is added only when a handler is subscribed.
            if(OnRefresh != null)
                menuCommands.AddCommand(new MenuCommand(OnRefresh, new CommandID(SsmsObjectExplorerGuids.StandardCommandSet97, (int)SsmsCommandIDs.Refresh)));
        }

        /// <summary>
        /// From the IMenuHandler interface, used when invoking a node.
        /// </summary>
        public void InvokeProperties()
        {
        }

        /// <summary>
        /// Parent of node
        /// </summary>
        public INodeInformation[] Parents
        {
            get { return parents; }
            set { parents = value; }
        }

        /// <summary>
        /// Gets menu items to show in the right-click menu
        /// </summary>
        public System.Windows.Forms.MenuItem[] GetMenuItems()
        {
            // because this root menu sometimes doesn't get a CommandID it needs to be set from submenu
            if (rootMenuItem.ItemId == 0 || rootMenuItem.Parent == null)
            {
                rootMenuItem.NodeType = nodeType;
                rootMenuItem.Parent = Parent;
                AttachClickEvent(rootMenuItem);
                if (!rootCommandAdded)
                {
                    AddChild(name, rootMenuItem);
                    rootCommandAdded = true;
                }
            }

            System.Windows.Forms.MenuItem WinformsMenuItem = CreateWinformsMenuItemOld(name, rootMenuItem);

            foreach (KeyValuePair<string, SsmsMenuItem> menuItem in menuItems)
            {
                string Name = menuItem.Key;
                SsmsMenuItem Item = menuItem.Value;
                
                // Hidden items are left out entirely rather than shown disabled.
                if (Item.Visible)
                {
                    System.Windows.Forms.MenuItem CreatedItem = CreateWinformsMenuItemOld(Name, Item);
                    CreatedItem.OwnerDraw = true;
                    CreatedItem.MeasureItem += new MeasureItemEventHandler(MenuSubItemMeasureItem);
                    CreatedItem.DrawItem += new DrawItemEventHandler(MenuSubItemDrawItem);
                    if (Item.BreakBefore)
                    {
                        // A "-" caption turns a WinForms menu item into a separator bar.
                        System.Windows.Forms.MenuItem dash = new System.Windows.Forms.MenuItem();
                        dash.Text = "-";
                        WinformsMenuItem.MenuItems.Add(dash);
                    }
                    WinformsMenuItem.MenuItems.Add(CreatedItem);
                }
            }

            // All items are returned as children of a single root entry, so the right-click menu
            // shows one submenu.
            return new System.Windows.Forms.MenuItem[] { WinformsMenuItem };
        }
    }
}
