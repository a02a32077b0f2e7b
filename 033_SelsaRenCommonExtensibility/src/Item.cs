/*
 * Models one menu entry and its subtree, and builds and keeps that entry in step with the host's
 * menus. The host is Visual Studio or SQL Server Management Studio, as chosen by Wrapper.IDE.
 * CreateContextMenuItems and CreateMenuItems walk the Items tree recursively, giving each child
 * its parent, wrapper and DTE before creating host objects. Visual Studio, and SSMS newer than
 * 2014, take CreateMenuItemVSPackage, which registers OleMenuCommands and finds command bar
 * controls. SSMS 2014 and earlier take CreateMenuItemAddin, which builds popups, named commands
 * and buttons through DTE. State setters push cached values into whatever commands or buttons
 * exist, and clicks from either path end in RaiseOnClick or, for the hidden dynamic stub, in the
 * parent's DynamicClick.
 */
namespace SelsaRen.Common.Extensibility
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Enums;
    using Helpers;
    using Microsoft.VisualStudio.CommandBars;
    using Microsoft.VisualStudio.Shell;
    using Properties;
    using MenuItem = System.Windows.Forms.MenuItem;

    #endregion

    /// <summary>
    ///     Represents single menu item
    /// </summary>
    public partial class Item
    {
        #region Constructors

        /// <summary>
        /// Used by SEPARATOR, Copy and the dynamic stub; Text stays null, and the field
        /// initializers leave the item enabled, visible and unchecked.
        /// </summary>
        public Item()
        {
        }

        /// <summary>
        /// Field initializers run before this body, so m_oleCommands is already an empty list when
        /// the Checked and Enabled setters below iterate it; no host objects exist yet, so those
        /// setters only cache the values.
        /// </summary>
        public Item(
            string text, Bitmap icon = null, Action<Item> onClick = null, string shortcut = "", bool isDynamic = false,
            bool isChecked = false, bool enabled = true)
        {
            Text = text;
            Icon = icon;
            Shortcut = shortcut;
            IsDynamicItem = isDynamic;
            Checked = isChecked;
            Enabled = enabled;

            // A null callback is simply not subscribed; more handlers can still be attached later
            // through the OnClick event.
            if (onClick != null)
            {
                OnClick += onClick;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets submenu items.
        /// </summary>
        public List<Item> Items { get; } = new List<Item>();
        /// <summary>
        /// Holds the extra copies that CreateMenuItems makes for a top-level solution context item
        /// under SSMS 2014 or earlier, one for each m_solutionContexMenuIdx from 1 to
        /// ItemCommandCount - 1.
        /// </summary>
        internal List<Item> MultiItems { get; } = new List<Item>();

        /// <summary>
        ///     Gets or sets caption.
        /// </summary>
        public string Caption
        {
            // Reads straight from the command bar button, so it can only be used after
            // CreateMenuItemAddin or CreateCommandDynamic has created that button.
            get
            {
                return m_commandBarButton.Caption;
            }
            // Writes straight to the button; unlike Text, this changes the caption the host shows
            // without rebuilding anything.
            set
            {
                m_commandBarButton.Caption = value;
            }
        }

        /// <summary>
        ///     Gets or sets checked value.
        /// </summary>
        public bool Checked
        {
            get
            {
                return m_checked;
            }
            // The value is cached in m_checked so that it survives before any command exists.
            // CreateMenuItemVSPackage and OleCommandBeforeQueryStatus reapply it later.
            set
            {
                m_checked = value;
                // Each registered OLE command of this item gets the new state, including the extra
                // IDs of node and solution context items.
                foreach (OleMenuCommand c in m_oleCommands)
                {
                    if (c != null)
                    {
                        c.Checked = m_checked;
                    }
                }
            }
        }

        /// <summary>
        /// Set either by CreateMenuItemAddin through AddNamedCommand2, or by
        /// CreateMenuItemVSPackage for leaf items by looking up the package command; DeleteCommand
        /// removes it from the host.
        /// </summary>
        internal Command Command { get; set; }

        /// <summary>
        ///     Gets or sets command ID.
        /// </summary>
        public int CommandID { get; set; }

        /// <summary>
        ///     Gets command name.
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// Name of the top-level menu, with ampersands removed, before which CreateMenuItemAddin
        /// inserts a main root popup. If it is null or empty, the index stays -1 and the popup is
        /// appended at the end.
        /// </summary>
        public string BeforeSSMS { get; set; } = "Tools";

        /// <summary>
        ///     Gets or sets enabled state.
        /// </summary>
        /// <value>Boolean value indocating item state.</value>
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            // Both targets are null-checked, so this setter works at any stage of creation and
            // caches the value for commands and buttons created later.
            set
            {
                m_enabled = value;
                if (m_oleCommands != null)
                {
                    foreach (OleMenuCommand c in m_oleCommands)
                    {
                        if (c != null)
                        {
                            c.Enabled = m_enabled;
                        }
                    }
                }

                // Only a button created by CreateMenuItemAddin or CreateCommandDynamic is updated;
                // container popups keep their own state.
                if (m_commandBarButton != null)
                {
                    m_commandBarButton.Enabled = m_enabled;
                }
            }
        }

        /// <summary>
        ///     Gets full name of the menu item if there is any parent item
        ///     combining current and parent menu item text.
        /// </summary>
        internal string FullName
        {
            get
            {
                // A top-level item uses its own Text. Otherwise, only the direct parent is
                // prefixed: parent "Tools" and child "Find" give "Tools.Find", whatever lies above
                // the parent.
                if (ParentItem == null)
                {
                    return Text;
                }

                // CreateMenuItemAddin uses this string both to look up an existing popup and to
                // name a new popup's command bar, so two children with the same Text under parents
                // of the same Text would collide.
                return ParentItem.Text + "." + Text;
            }
        }

        /// <summary>
        ///     Gets or sets menu item image.
        /// </summary>
        public Bitmap Icon
        {
            get
            {
                return m_icon;
            }
            // The picture is reapplied only once a wrapper has been stored, that is, after one of
            // the creation or copy steps has set m_wrapper.
            set
            {
                m_icon = value;
                if (m_wrapper != null)
                {
                    ItemImageHelper.SetControlPicture(m_wrapper, m_commandBarButton, m_icon);
                }
            }
        }

        /// <summary>
        ///     Indicates if item is context item.
        /// </summary>
        internal bool IsContext => ItemType == MenuItemType.MENU_TYPE_CONTEXT_QUERY
                                   || ItemType == MenuItemType.MENU_TYPE_CONTEXT_NODE
                                   || ItemType == MenuItemType.MENU_TYPE_CONTEXT_RESULT
                                   || ItemType == MenuItemType.MENU_TYPE_CONTEXT_QUERY_PLAN
                                   || ItemType == MenuItemType.MENU_TYPE_CONTEXT_SOLUTION;

        /// <summary>
        ///     Indicates if item is dynamic.
        /// </summary>
        public bool IsDynamicItem { get; set; }

        /// <summary>
        ///     Indicates if item is last.
        /// </summary>
        internal bool IsLast { get; set; }

        /// <summary>
        /// The main root differs in two ways. CreateMenuItemVSPackage registers its first command
        /// under Wrapper.StubCommandGroupdGuid instead of the wrapper's CmdSetGuid.
        /// CreateMenuItemAddin positions its popup before BeforeSSMS, and positions its direct
        /// children by comparing their Text.
        /// </summary>
        internal bool IsMainRoot { get; set; }

        /// <summary>
        ///     Indicates if item is node context.
        /// </summary>
        internal bool IsNodeContext => ItemType == MenuItemType.MENU_TYPE_CONTEXT_NODE;

        /// <summary>
        ///     Indicates if item is query plan context.
        /// </summary>
        internal bool IsQueryPlanContext => ItemType == MenuItemType.MENU_TYPE_CONTEXT_QUERY_PLAN;

        /// <summary>
        ///     Indicates if item is result context.
        /// </summary>
        internal bool IsResultContext => ItemType == MenuItemType.MENU_TYPE_CONTEXT_RESULT;

        /// <summary>
        /// Separators create no host commands, since CreateMenuItems returns early for them. Their
        /// following sibling gets BeginGroup in the add-in and dynamic paths, and in context menus
        /// they become a ToolStripSeparator.
        /// </summary>
        public bool IsSeparator { get; set; }

        /// <summary>
        ///     Indicates if item is toolbar.
        /// </summary>
        internal bool IsToolbar => ItemType == MenuItemType.MENU_TYPE_TOOLBAR;

        /// <summary>
        /// Number of command IDs one item occupies: 3 for node context, 5 for solution context,
        /// otherwise 1. CreateMenuItemVSPackage registers this many consecutive IDs, and
        /// CreateMenuItems makes one fewer extra copies for the solution context.
        /// </summary>
        public int ItemCommandCount
        {
            get
            {
                // Example: a node context item with CommandID 300 registers IDs 300, 301 and 302;
                // a solution context item with CommandID 500 registers 500 to 504.
                if (IsNodeContext)
                {
                    return 3;
                }

                if (ItemType == MenuItemType.MENU_TYPE_CONTEXT_SOLUTION)
                {
                    return 5;
                }

                return 1;
            }
        }

        /// <summary>
        ///     Gets or sets menu item type.
        /// </summary>
        internal MenuItemType ItemType
        {
            get
            {
                return m_itemType;
            }
            // The type is pushed recursively into all current children, so setting it on a root
            // types the whole tree. Children added later get it only when CreateContextMenuItem,
            // RefreshDynamicMenu or CreateMenuItems copy it down.
            set
            {
                m_itemType = value;
                foreach (Item item in Items)
                {
                    item.ItemType = m_itemType;
                }
            }
        }

        /// <summary>
        ///     Get menu id.
        /// </summary>
        public string MenuId { get; set; }

        /// <summary>
        ///     Gets context menu item.
        /// </summary>
        public ToolStripItem MenuItem { get; private set; }

        /// <summary>
        ///     Gets context menu item.
        /// </summary>
        public ToolStripItem[] MenuItemContext
        {
            get
            {
                // Every read rebuilds a fresh ToolStrip tree, with a new Click subscription, and
                // returns it in a one-element array.
                CreateContextMenuItem();
                return new ToolStripItem[]
                {
                    MenuItem
                };
            }
        }

        /// <summary>
        ///     Gets context menu item.
        /// </summary>
        public MenuItem[] MenuItemContextOld
        {
            get
            {
                // Runs the same rebuild as MenuItemContext, then wraps m_MenuItemOld in a
                // one-element array.
                CreateContextMenuItem();
#pragma warning disable CA1416 // Validate platform compatibility
                return new MenuItem[]
                {
                    m_MenuItemOld
                };
#pragma warning restore CA1416 // Validate platform compatibility
            }
        }

        internal ServerObjectType ServerObjectType { get; set; } = ServerObjectType.Unknown;

        /// <summary>
        ///     Gets or sets parent item.
        /// </summary>
        internal Item ParentItem { get; set; }

        /// <summary>
        ///     Gets or sets priority.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Each read returns a new instance, so separators placed in different menus never share
        /// ParentItem, wrapper or host state.
        /// </summary>
        public static Item SEPARATOR
        {
            get
            {
                return new Item { IsSeparator = true };
            }
        }

        /// <summary>
        ///     Gets or sets shortcut.
        /// </summary>
        public string Shortcut
        {
            get
            {
                return m_shortcut;
            }
            set
            {
                // The value is stored first because the shortcut helper reads it back from this
                // item. SetDynamicShortcut writes m_shortcut directly so that it does not trigger
                // this helper call.
                m_shortcut = value;
                ItemShortcutHelper.SetShorcutForCommand(m_isDynamicSubitem, m_wrapper, this);
            }
        }

        /// <summary>
        ///     Gets or sets menu item caption.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        ///     Gets or sets visible state.
        /// </summary>
        /// <value>Boolean value indocating item state.</value>
        public bool Visible
        {
            get
            {
                // For a toolbar item whose command bar has been located, the bar's real visibility
                // is reported instead of the cached flag.
                if (m_controlParent != null && m_controlParent.Parent != null && IsToolbar)
                {
                    return m_controlParent.Parent.Visible;
                }

                return m_visible;
            }
            set
            {
                m_visible = value;
                foreach (OleMenuCommand c in m_oleCommands)
                {
                    if (c != null)
                    {
                        c.Visible = m_visible;
                    }
                }

                // A created button takes precedence. Only when no button exists is a toolbar
                // item's whole command bar shown or hidden.
                if (m_commandBarButton != null)
                {
                    m_commandBarButton.Visible = m_visible;
                }
                else
                {
                    if (m_controlParent != null && m_controlParent.Parent != null && IsToolbar)
                    {
                        m_controlParent.Parent.Visible = m_visible;
                    }
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        ///     Clears dynamic items from menu.
        /// </summary>
        public void ClearDynamicMenu()
        {
            // Each child's button and event handler are deleted before the list is cleared, so no
            // stale buttons stay in the host menu. Call RefreshDynamicMenu after adding new
            // children to create theirs.
            foreach (Item item in Items)
            {
                item.DeleteDynamicCommand();
            }

            Items.Clear();

            // The hidden stub's shortcut is reset through its setter, so the shortcut helper
            // rebinds it as empty.
            if (m_dynamicSubitem != null)
            {
                m_dynamicSubitem.Shortcut = "";
            }
        }

        /// <summary>
        ///     Makes copy of a context menu item
        /// </summary>
        public Item Copy()
        {
            // Deep-copies the subtree with fresh command IDs from the static UniqueId counter.
            // ParentItem, ItemType, m_controlParent and any host commands are not copied;
            // CreateMenuItems sets ItemType on the copy afterwards.
            Item item = new Item
            {
                IsDynamicItem = IsDynamicItem
            };

            // A zero CommandID stays zero. Otherwise, the copy takes the next counter value, for
            // example 256, after which UniqueId is 257.
            if (CommandID != 0)
            {
                item.CommandID = UniqueId++;
            }
            else
            {
                item.CommandID = 0;
            }

            // A node context item reserves two more IDs for its extra commands. Starting at
            // UniqueId 256, the copy gets 256 and the counter ends at 259, so 257 and 258 stay
            // free. This happens even when CommandID is zero.
            if (IsNodeContext)
            {
                UniqueId++;
                UniqueId++;
            }

            // The command name combines the cleaned Text and the new ID: Text "Run Query (All)"
            // with ID 256 gives "RunQueryAll_256", so copies never clash with the original's
            // command.
            item.CommandName = $"{TextToCmd(Text)}_{item.CommandID}";
            item.IsSeparator = IsSeparator;
            item.Text = Text;
            item.MenuId = MenuId;
            item.Icon = Icon;
            // Visible is read through the getter, so a toolbar copy takes the containing bar's
            // current visibility.
            item.Visible = Visible;
            item.Shortcut = Shortcut;
            item.Enabled = Enabled;
            item.Checked = Checked;
            // Delegates are immutable, so the copy starts with the same handlers but does not
            // receive handlers subscribed to the original later.
            item.OnClick = OnClick;
            item.m_wrapper = m_wrapper;
            item.m_dte = m_dte;
            if (Items.Count > 0)
            {
                foreach (Item i in Items)
                {
                    item.Items.Add(i.Copy());
                }
            }

            return item;
        }

        /// <summary>
        ///     Handles click event.
        /// </summary>
        public event Action<Item> OnClick;

        /// <summary>
        ///     Handles before query status event.
        /// </summary>
        public event Action<object, EventArgs> OnQueryStatus;

        /// <summary>
        ///     Refreshes dynamic menu items.
        /// </summary>
        public void RefreshDynamicMenu()
        {
            // Only dynamic items rebuild here. Under SSMS 2014 or earlier, node context dynamic
            // items are skipped entirely.
            if (!IsDynamicItem)
            {
                return;
            }

            if (m_wrapper.IDE == IDE.SSMS && m_wrapper.Version <= 2014 && IsNodeContext)
            {
                return;
            }

            // Each call adds new buttons; ClearDynamicMenu or RemoveDynamicItem deletes the ones
            // created here.
            Item lastItem = null;
            foreach (Item item in Items)
            {
                // The child needs its parent link, services and type before CreateCommandDynamic,
                // which adds the button into the parent's m_controlParent.
                item.ParentItem = this;
                item.m_isDynamicSubitem = true;
                item.m_dte = m_dte;
                item.m_wrapper = m_wrapper;
                item.m_mcs = m_mcs;
                item.ItemType = ItemType;
                item.CreateCommandDynamic();

                if (lastItem != null)
                {
                    // A separator child creates no button of its own; the next child's button
                    // starts a new group instead. For the children [A, separator, B], B gets
                    // BeginGroup.
                    if (lastItem.IsSeparator && item.m_commandBarButton != null)
                    {
                        item.m_commandBarButton.BeginGroup = true;
                    }
                }

                lastItem = item;
            }
        }

        /// <summary>
        ///     Use it to remove only dynamic subitems.
        /// </summary>
        /// <param name="toDel">Item to remove.</param>
        public void RemoveDynamicItem(Item toDel)
        {
            // Does nothing unless the item is a direct child. The child's button is deleted from
            // the host before the child leaves the list.
            if (Items.Contains(toDel))
            {
                toDel.DeleteDynamicCommand();
                Items.Remove(toDel);
            }
        }

        #endregion

        #region Menu item creation

        /// <summary>
        ///     Create menu item to be showed in modifed context menus.
        /// </summary>
        internal void CreateContextMenuItem()
        {
            // Builds the WinForms ToolStrip tree that is shown in modified context menus. It is
            // independent of the host command bars, and each call creates new controls.
            if (IsSeparator)
            {
                MenuItem = new ToolStripSeparator();
                return;
            }

            ToolStripMenuItem item = new ToolStripMenuItem
            {
                Text = Text,
                Visible = Visible,
                Checked = Checked,
                Enabled = Enabled,
                Image = Icon
            };

            if (!string.IsNullOrEmpty(Shortcut))
            {
                // The shortcut text is converted by the helper and cast to Keys; an empty or null
                // shortcut leaves ShortcutKeys unset.
                object key = ItemShortcutHelper.ConvertKey(Shortcut);
                item.ShortcutKeys = (Keys) key;
            }

            MenuItem = item;
            item.Click += ItemClick;
            // Every child gets wrapper, DTE and type, and then a query status event with itself as
            // sender and null arguments. This pass runs before the visibility check, so
            // OnQueryStatus handlers can hide or change children before they are built.
            foreach (Item subitem in Items)
            {
                subitem.m_wrapper = m_wrapper;
                subitem.m_dte = m_dte;
                subitem.ItemType = ItemType;
                subitem.RaiseOnQueryStatus(subitem, null);
            }

            // Hidden children are left out of the dropdown entirely instead of being added as
            // invisible entries.
            foreach (Item subitem in Items)
            {
                if (subitem.Visible)
                {
                    subitem.CreateContextMenuItem();
                    item.DropDownItems.Add(subitem.MenuItem);
                }
            }

            // A dynamic item with no children is shown disabled instead of opening an empty
            // submenu.
            if (IsDynamicItem && Items.Count == 0)
            {
                MenuItem.Enabled = false;
            }
        }

        /// <summary>
        ///     Creates single context menu item.
        /// </summary>
        /// <param name="dte">DTE</param>
        /// <param name="serviceProvider">Service provider</param>
        /// <param name="wrapper">Wrapper object</param>
        /// <param name="parent">Parent menu item</param>
        internal void CreateContextMenuItems(DTE dte, ILocalServiceProvider serviceProvider, Wrapper wrapper, Item parent = null)
        {
            // For Visual Studio, the full host command tree is created. For SSMS, only the links
            // needed later by CreateContextMenuItem are stored, and no host commands are made.
            // Other IDE values do nothing.
            switch (wrapper.IDE)
            {
                case IDE.VS:
                    CreateMenuItems(dte, serviceProvider, wrapper, parent);
                    break;
                case IDE.SSMS:
                    m_wrapper = wrapper;
                    m_dte = dte;
                    ParentItem = parent;
                    break;
            }
        }

        /// <summary>
        ///     Creates menu items.
        /// </summary>
        /// <param name="dte">DTE passed from start of the add-in.</param>
        /// <param name="serviceProvider">Service provider.</param>
        /// <param name="wrapper">Wrapper instance.</param>
        /// <param name="parent">Parent item <see cref="Item" />.</param>
        internal void CreateMenuItems(
            DTE dte, ILocalServiceProvider serviceProvider, Wrapper wrapper, Item parent = null, CommandBarControls nodeOwner = null)
        {
            // The links are stored before the separator check, so separators also know their
            // parent, wrapper and DTE.
            m_wrapper = wrapper;
            m_dte = dte;
            ParentItem = parent;

            if (IsSeparator)
            {
                return;
            }

            try
            {
                // Visual Studio, or SSMS newer than 2014, uses package commands. SSMS 2014 uses
                // the add-in path, while SSMS 2016 takes this branch.
                if (m_wrapper.IDE == IDE.VS || m_wrapper.Version > 2014)
                {
                    CreateMenuItemVSPackage(serviceProvider, wrapper, parent);
                }

                if (wrapper.IDE == IDE.SSMS && wrapper.Version <= 2014)
                {
                    // A top-level solution context item is added once for its own bar and then
                    // once per copy, with m_solutionContexMenuIdx values 1 to 4 selecting entries
                    // of SOLUION_CONTEXT_MENU_IDS.
                    if ((ItemType == MenuItemType.MENU_TYPE_CONTEXT_SOLUTION) && ParentItem == null)
                    {
                        CreateMenuItemAddin(dte, serviceProvider, wrapper, parent);
                        // With ItemCommandCount 5, this loop makes four copies with indices 1 to
                        // 4, each creating its own popup or button in a different solution context
                        // bar.
                        for (int i = 0; i < ItemCommandCount - 1; i++)
                        {
                            Item newItem = Copy();
                            // The index starts at 1, so the copy loop uses entries 1 to 4 of
                            // SOLUION_CONTEXT_MENU_IDS. The original item keeps
                            // index 0.
                            newItem.m_solutionContexMenuIdx = i + 1;
                            newItem.ItemType = ItemType;
                            newItem.CreateMenuItemAddin(dte, serviceProvider, wrapper, parent);
                            MultiItems.Add(newItem);
                        }
                    }
                    else
                    {
                        CreateMenuItemAddin(dte, serviceProvider, wrapper, parent);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so one item failing does not stop its
                // siblings from being created by the caller's loop.
                ExtensibilityLogger.Instance.Exception(e);
            }

        }

        /// <summary>
        ///     Delete command from IDE.
        /// </summary>
        internal void DeleteCommand()
        {
            // Only removes a command that was stored by one of the creation paths; an item with no
            // command is left alone.
            if (Command != null)
            {
                Command.Delete();
            }
        }

        /// <summary>
        ///     Adds the button of a dynamic subitem to its parent's menu.
        /// </summary>
        internal void CreateCommandDynamic()
        {
            // Needs the parent's controls collection; without it, or for separators, nothing is
            // created. The final true argument of Add makes the button temporary.
            if (IsSeparator || ParentItem == null || ParentItem.m_controlParent == null)
            {
                return;
            }

            try
            {
                m_commandBarButton = (CommandBarButton)ParentItem.m_controlParent.Add(
                    MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                m_commandBarButton.Caption = Text;
                m_commandBarButton.Visible = Visible;
                m_commandBarButton.Enabled = Enabled;
                // A null shortcut is shown as empty text.
                m_commandBarButton.ShortcutText = Shortcut ?? "";
                if (Icon != null)
                {
                    ItemImageHelper.SetControlPicture(m_wrapper, m_commandBarButton, Icon);
                }

                // SSMS 2012 and earlier receive the click through a DTE CommandBarEvents object.
                // Other hosts subscribe to the button's own Click event.
                if (m_wrapper.IDE == IDE.SSMS && m_wrapper.Version <= 2012)
                {
                    m_buttonMenuItemHandler = (CommandBarEvents)m_dte.Events.get_CommandBarEvents(m_commandBarButton);
                    m_buttonMenuItemHandler.Click += ButtonMenuItemHandlerClick;
                }
                else
                {
                    m_commandBarButton.Click += ButtonClick;
                }
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        ///     Removes the button of a dynamic subitem from its parent's menu.
        /// </summary>
        internal void DeleteDynamicCommand()
        {
            try
            {
                // Handlers are removed before the button is deleted, and the fields are nulled, so
                // a second call does nothing.
                if (m_buttonMenuItemHandler != null)
                {
                    m_buttonMenuItemHandler.Click -= ButtonMenuItemHandlerClick;
                    m_buttonMenuItemHandler = null;
                }

                if (m_commandBarButton != null)
                {
                    m_commandBarButton.Click -= ButtonClick;
                    m_commandBarButton.Delete();
                    m_commandBarButton = null;
                }
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }
        }

        #endregion

        #region Menu item event handling

        /// <summary>
        /// Only the package path rebinds controls here. Toolbars do nothing, and a top-level item
        /// that already has a control collection returns early. Child items are reached only
        /// through the parent's SetParentControl.
        /// </summary>
        internal void OnMainWindowActivated()
        {
            if (m_wrapper.IDE == IDE.VS || m_wrapper.Version > 2014)
            {
                if (IsToolbar)
                {
                }
                else if (ParentItem == null && m_controlParent != null)
                {
                    return;
                }
                else if (ParentItem == null)
                {
                    CommandBars commandBars = m_dte.CommandBars as CommandBars;
                    CommandBar menu = null;
                    try
                    {
                        // The active menu bar may be unavailable; a failure leaves menu null, so
                        // the lookup below is skipped.
                        menu = commandBars.ActiveMenuBar;
                    }
                    catch (Exception)
                    {
                    }

                    if (menu != null)
                    {
                        try
                        {
                            // The top-level popup is found by Text in the menu bar. When the
                            // indexer rejects the name, a command bar named Text is tried instead,
                            // and failures are ignored.
                            m_controlParent =
                                ((CommandBarPopup) menu.Controls[Text]).Controls;
                        }
                        catch (ArgumentException)
                        {
                            try
                            {
                                CommandBar bar = commandBars[Text];
                                m_controlParent = bar.Controls;
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Runs even if the lookup failed, so children resolve their popups from
                    // whatever m_controlParent now holds.
                    SetParentControl();
                }
            }
        }

        /// <summary>
        ///     Raises click event.
        /// </summary>
        internal void RaiseOnClick()
        {
            if (OnClick != null)
            {
                try
                {
                    // The session is read by reflection from a LastSession property on the target
                    // of the OnClick delegate, which is the last subscribed handler. A missing
                    // property, a static handler or a wrong type throws, and the exception is
                    // logged without running the click.
                    EFCurrentSession session = (EFCurrentSession) OnClick.Target.GetType()
                        .GetProperty("LastSession")
                        .GetValue(OnClick.Target);
                    // The click runs when the parent's Text is "Resources", when this item's Text
                    // is "Options", or when MvoCheck accepts the session. Otherwise, the click is
                    // silently ignored.
                    if ((ParentItem == null ? 0 : (ParentItem.Text.Equals("Resources") ? 1 : 0)) != 0
                        || (Text == "Options")
                        || MvoCheck.Instance.IsSeverSupported(session, true))
                    {
                        OnClick(this);
                    }
                }
                catch (Exception e)
                {
                    // This also catches exceptions thrown by the OnClick handlers themselves, so a
                    // failing handler only produces a log entry.
                    ExtensibilityLogger.Instance.Exception(e);
                }
            }
        }

        /// <summary>
        ///     Raises on query status event.
        /// </summary>
        /// <param name="sender">Sender instance.</param>
        /// <param name="e">Event arguments.</param>
        internal void RaiseOnQueryStatus(object sender, EventArgs e)
        {
            if (OnQueryStatus != null)
            {
                // Called from CreateContextMenuItem and OleCommandBeforeQueryStatus, so handlers
                // run both for ToolStrip menus and whenever the host queries an OLE command's
                // status.
                OnQueryStatus(sender, e);
            }
        }

        internal void SetDynamicShortcut(string shurtcut, Item toSet)
        {
            // Every child first loses its shortcut text and stored shortcut, so afterwards at most
            // one child carries a shortcut. DynamicClick relies on this.
            foreach (Item item in Items)
            {
                if (item.m_commandBarButton != null)
                {
                    item.m_commandBarButton.ShortcutText = "";
                }

                item.m_shortcut = "";
            }

            // toSet must already have a button, and this item must own a dynamic stub, which only
            // CreateMenuItemVSPackage creates for dynamic items. The stub's setter then binds the
            // shortcut to the stub's command.
            toSet.m_commandBarButton.ShortcutText = shurtcut;
            toSet.m_shortcut = shurtcut;
            m_dynamicSubitem.Shortcut = shurtcut;
        }

        /// <summary>
        /// Sets wrapper.
        /// </summary>
        internal void SetWrapper(Wrapper wrapper)
        {
            // Pushes the wrapper recursively down the whole current subtree; no host objects are
            // rebuilt.
            m_wrapper = wrapper;
            foreach (Item item in Items)
            {
                item.SetWrapper(wrapper);
            }
        }

        /// <summary>
        ///     Modifies text and removes wrong characters to be adequate for
        ///     command name.
        /// </summary>
        /// <param name="text">Text from menu item.</param>
        /// <returns>String applicable for using as command name.</returns>
        internal static string TextToCmd(string text)
        {
            // Null returns null. Otherwise, spaces and the listed punctuation are removed and all
            // other characters, such as letters, digits, underscores and ampersands, are kept:
            // "Find (All) - SQL" becomes "FindAllSQL".
            if (text == null)
            {
                return null;
            }

            return text.Replace(" ", "").
                        Replace("-", "").Replace("=", "").Replace(";", "").
                        Replace(",", "").Replace("(", "").Replace(")", "").
                        Replace("+", "").Replace(".", "").Replace("#", "").
                        Replace("+", "")
                        .Replace("/", "");
        }

        /// <summary>
        ///     Event handler for button click.
        /// </summary>
        /// <param name="Ctrl">Control</param>
        /// <param name="CancelDefault">Indicator if button should do default action</param>
        private void ButtonClick(
            CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The hidden stub forwards its click to the parent, which picks the real child by
            // shortcut; every other item raises its own click. The control argument is ignored.
            if (m_isDynamicStubSubitem)
            {
                ParentItem.DynamicClick(this);
            }
            else
            {
                RaiseOnClick();
            }
        }

        /// <summary>
        ///     Event handler for Sql Server Management Studio 2008 and 2012 button click.
        /// </summary>
        /// <param name="CommandBarControl">Control</param>
        /// <param name="Handled">Handled flag</param>
        /// <param name="CancelDefault">Indicator if button should do default action</param>
        private void ButtonMenuItemHandlerClick(
            object CommandBarControl, ref bool Handled, ref bool CancelDefault)
        {
            // Adapts the CommandBarEvents signature to ButtonClick with a null control; Handled is
            // left unchanged.
            ButtonClick(null, ref CancelDefault);
        }

        /// <summary>
        ///     Creates menu item in Management Studio.
        /// </summary>
        /// <param name="dte">DTE</param>
        /// <param name="serviceProvider">Service provider for command registering</param>
        /// <param name="wrapper">Wrapper instance</param>
        /// <param name="parent">Parent Item</param>
        private void CreateMenuItemAddin(
            DTE dte, ILocalServiceProvider serviceProvider, Wrapper wrapper, Item parent)
        {
            // Container items, meaning those with children or marked dynamic, get a popup whose
            // controls host their children. Leaf items get a named DTE command and a button on the
            // parent's bar.
            CommandBars commandBars = m_dte.CommandBars as CommandBars;
            if (Items.Count > 0 || IsDynamicItem)
            {
                CommandBarControls controls = null;
                // A top-level toolbar reuses the command bar named Text, or adds a temporary one
                // when the lookup throws. A top-level context item picks one of the context bars,
                // and any other top-level item uses the active menu bar. A child uses its parent's
                // controls.
                if (parent == null)
                {
                    if (IsToolbar)
                    {
                        try
                        {
                            m_controlParent = commandBars[Text].Controls;
                        }
                        catch
                        {
                        }

                        if (m_controlParent == null)
                        {
                            m_controlParent = commandBars.Add(
                                Text, Type.Missing, Type.Missing, true).Controls;
                        }
                    }
                    else if (IsContext)
                    {
                        CommandBar barMenu;
                        if (IsResultContext)
                        {
                            barMenu = commandBars[GetToolbarName(Resource.RESULTS_CONTEXT_MENU_ID)];
                        }
                        else if (IsQueryPlanContext)
                        {
                            barMenu = commandBars[GetToolbarName(Resource.QUERYPLAN_CONTEXT_MENU_ID)];
                        }
                        else if (ItemType == MenuItemType.MENU_TYPE_CONTEXT_SOLUTION)
                        {
                            // Indices 1 and 2 both name the same table entry. Index 1 takes the
                            // bar one position after that entry's bar, and index 2 takes the bar
                            // two positions after it: if the named bar is at index 40, they take
                            // 41 and 42. Indices 0, 3 and 4 take the named bar directly.
                            if (m_solutionContexMenuIdx == 1)
                            {
                                CommandBar solCtx =
                                    commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];

                                barMenu = commandBars[solCtx.Index + 1];
                            }
                            else if (m_solutionContexMenuIdx == 2)
                            {
                                CommandBar solCtx =
                                    commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];

                                barMenu = commandBars[solCtx.Index + 2];
                            }
                            else
                            {
                                barMenu =
                                    commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];
                            }
                        }
                        else
                        {
                            barMenu = commandBars[GetToolbarName(Resource.CONTEXT_MENU_ID)];
                        }

                        controls = barMenu.Controls;
                    }
                    else
                    {
                        controls = commandBars.ActiveMenuBar.Controls;
                    }
                }
                else
                {
                    controls = ParentItem.m_controlParent;
                }

                // -1 means append at the end. Otherwise, the value is used as the Before position
                // of the new popup.
                int index = -1;
                if (IsMainRoot)
                {
                    var targetMenu = BeforeSSMS;
                    if (!string.IsNullOrEmpty(targetMenu))
                    {
                        // Every control is checked, so a later match overwrites an earlier one,
                        // and the root popup goes before the last control whose name matches
                        // BeforeSSMS.
                        foreach (CommandBarControl comControl in controls)
                        {
                            if (comControl.Type == MsoControlType.msoControlPopup)
                            {
                                var popup = (CommandBarPopup) comControl;
                                if (popup.CommandBar.Name.Replace("&", string.Empty) == targetMenu)
                                {
                                    index = (int) comControl.Index;
                                }
                            }
                            else if (comControl.Type == MsoControlType.msoControlButton)
                            {
                                var button = comControl as CommandBarButton;
                                if (button.Caption.Replace("&", string.Empty) == targetMenu)
                                {
                                    index = (int) comControl.Index;
                                }
                            }
                        }
                    }
                }
                else if (parent != null && parent.IsMainRoot)
                {
                    // Direct children of the main root end up before the last control whose name
                    // sorts after Text. With controls "Alpha", "Zeta", "Beta" and Text "Gamma",
                    // only "Zeta" compares greater, so the child goes before it.
                    foreach (CommandBarControl comControl in controls)
                    {
                        string name = null;
                        if (comControl.Type == MsoControlType.msoControlPopup)
                        {
                            var popup = (CommandBarPopup) comControl;
                            name = popup.CommandBar.Name.Replace("&", string.Empty);
                        }
                        else if (comControl.Type == MsoControlType.msoControlButton)
                        {
                            var button = comControl as CommandBarButton;
                            name = button.Caption.Replace("&", string.Empty);
                        }

                        if (name != null && name.CompareTo(Text) > 0)
                        {
                            index = (int) comControl.Index;
                        }
                    }
                }

                if (!IsToolbar)
                {
                    try
                    {
                        // An existing popup is reused when the lookup by FullName succeeds. When
                        // the indexer throws, a temporary popup is added at the computed index and
                        // its bar is named FullName, so later lookups find it.
                        m_barPopup = controls[FullName] as CommandBarPopup;
                    }
                    catch (Exception)
                    {
                        m_barPopup = controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing,
                                index == -1 ? Type.Missing : (object) index, true) as
                            CommandBarPopup;

                        m_barPopup.Visible = Visible;
                        m_barPopup.CommandBar.Name = FullName;
                        m_barPopup.Caption = Text;
                        // Top-level context popups start a new group, which separates them from
                        // the host's own entries.
                        if (parent == null && IsContext)
                        {
                            m_barPopup.BeginGroup = true;
                        }
                    }

                    m_controlParent = m_barPopup.Controls;
                }

                // Children are created recursively with this item as parent, so they use the
                // m_controlParent set above. After a separator, the next non-separator child's
                // popup or button starts a group.
                bool begin = false;
                foreach (Item item in Items)
                {
                    item.CreateMenuItems(dte, serviceProvider, wrapper, this);
                    if (begin && !item.IsSeparator)
                    {
                        if (item.m_barPopup != null)
                        {
                            item.m_barPopup.BeginGroup = true;
                        }
                        else if (item.m_commandBarButton != null)
                        {
                            item.m_commandBarButton.BeginGroup = true;
                        }
                    }

                    begin = item.IsSeparator;
                }
            }
            else
            {
                CommandBarButton button = null;

                CommandBarControls controls = null;
                // Top-level context leaves go straight into the chosen context bar, using the same
                // bar selection as the container branch. Every other leaf needs a parent whose
                // m_controlParent is already set.
                if (IsContext == true && ParentItem == null)
                {
                    CommandBar barMenu;
                    if (IsResultContext)
                    {
                        barMenu = commandBars[GetToolbarName(Resource.RESULTS_CONTEXT_MENU_ID)];
                    }
                    else if (IsQueryPlanContext)
                    {
                        barMenu = commandBars[GetToolbarName(Resource.QUERYPLAN_CONTEXT_MENU_ID)];
                    }
                    else if (ItemType == MenuItemType.MENU_TYPE_CONTEXT_SOLUTION)
                    {
                        if (m_solutionContexMenuIdx == 1)
                        {
                            CommandBar solCtx =
                                commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];

                            barMenu = commandBars[solCtx.Index + 1];
                        }
                        else if (m_solutionContexMenuIdx == 2)
                        {
                            CommandBar solCtx =
                                commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];

                            barMenu = commandBars[solCtx.Index + 2];
                        }
                        else
                        {
                            barMenu = commandBars[GetToolbarName(SOLUION_CONTEXT_MENU_IDS[m_solutionContexMenuIdx])];
                        }
                    }
                    else
                    {
                        barMenu = commandBars[GetToolbarName(Resource.CONTEXT_MENU_ID)];
                    }

                    controls = barMenu.Controls;
                }
                else
                {
                    controls = ParentItem.m_controlParent;
                }

                // Passed as the command style argument of AddNamedCommand2: 3 when the item has an
                // icon, otherwise 2.
                int cmdctx = Icon == null ? 2 : 3;

                object[] contextUIGuids = new object[] { };
                // The full command name is the add-in's ProgID, a dot and CommandName. A leftover
                // command with that name is deleted first; an ArgumentException means none exists
                // and is ignored, and any other failure is logged.
                string cmdname = string.Format("{0}.{1}", m_wrapper.AddInInstance.ProgID, CommandName);
                try
                {
                    m_dte.Commands.Item(cmdname, -1).Delete();
                }
                catch (ArgumentException)
                {
                }
                catch (Exception e)
                {
                    ExtensibilityLogger.Instance.Error(String.Format(CultureInfo.InvariantCulture,
                        "MenuItems {0}: Exception thrown deleting old command versions", cmdname), e);
                }

                try
                {
                    // If registration still fails, the existing command of the same full name is
                    // fetched instead, so Command is set either way unless that lookup also
                    // throws.
                    Command = ((Commands2)  m_dte.Commands).AddNamedCommand2(
                        wrapper.AddInInstance,
                        CommandName,
                        Text,
                        "",
                        true,
                        0,
                        ref contextUIGuids,
                        (int)vsCommandStatus.vsCommandStatusSupported | (int)vsCommandStatus.vsCommandStatusEnabled,
                        cmdctx,
                        vsCommandControlType.vsCommandControlTypeButton);
                }
                catch (Exception)
                {
                    Command = m_dte.Commands.Item(cmdname, -1);
                }

                // controls.Parent is the bar that owns the collection, and Count + 1 places the
                // new button after all existing controls.
                button = Command.AddControl(controls.Parent, controls.Parent.Controls.Count + 1) as CommandBarButton;
                ItemShortcutHelper.SetShorcutForCommand(m_isDynamicSubitem, m_wrapper, this);
                button.Caption = Text;
                button.Visible = Visible;
                button.Enabled = Enabled;
                m_commandBarButton = button;
                if (Icon != null)
                {
                    ItemImageHelper.SetControlPicture(m_wrapper, m_commandBarButton, Icon);
                }
            }
        }

        /// <summary>
        ///     Creates single menu item.
        /// </summary>
        /// <param name="serviceProvider">Service provider for menu items events.</param>
        /// <param name="wrapper">Wrapper.</param>
        /// <param name="parent">Parent item.</param>
        private void CreateMenuItemVSPackage(
            ILocalServiceProvider serviceProvider, Wrapper wrapper, Item parent)
        {
            // Without the menu command service, no OLE commands are registered, but the command
            // bar lookups below still run.
            IMenuCommandService mcs =
                (IMenuCommandService) serviceProvider.GetServiceLocal(typeof(IMenuCommandService));
            m_mcs = mcs;
            if (mcs != null)
            {
                CommandID commandId;
                if (IsMainRoot)
                {
                    commandId = new CommandID(Wrapper.StubCommandGroupdGuid, CommandID);
                }
                else
                {
                    commandId = new CommandID(wrapper.CmdSetGuid, CommandID);
                }

                // Registers ItemCommandCount consecutive commands. The first uses the main root's
                // stub group or the wrapper's command set with CommandID, and the extras use
                // CommandID + i in the command set and take Text. CommandID 500 for a solution
                // context item gives 500 to 504.
                for (int i = 0, total = ItemCommandCount; i < total; i++)
                {
                    OleMenuCommand command = null;
                    if (i == 0)
                    {
                        command = new OleMenuCommand(ItemClick, commandId);
                    }
                    else
                    {
                        CommandID commandId1 = new CommandID(wrapper.CmdSetGuid, CommandID + i);
                        command = new OleMenuCommand(ItemClick, commandId1);
                    }

                    if (command != null)
                    {
                        command.Checked = m_checked;
                        command.Enabled = m_enabled;
                        command.Visible = m_visible;
                        if (i > 0)
                        {
                            command.Text = Text;
                        }

                        command.BeforeQueryStatus += OleCommandBeforeQueryStatus;
                        mcs.AddCommand(command);
                    }

                    // Kept in ID order so that the Checked, Enabled and Visible setters can reach
                    // every command of this item.
                    m_oleCommands.Add(command);
                }
            }

            // Leaf, non-dynamic items look up their DTE command by the command set GUID in
            // uppercase braced form together with CommandID. They then apply the shortcut to it;
            // separators skip the lookup.
            if (Items.Count == 0 && !IsDynamicItem)
            {
                string commandGuidString = $"{{{wrapper.CmdSetGuid.ToString().ToUpper()}}}";
                if (!IsSeparator)
                {
                    try
                    {
                        Command command = m_dte.Commands.Item(commandGuidString, CommandID);
                        Command = command;
                        ItemShortcutHelper.SetShorcutForCommand(m_isDynamicSubitem, m_wrapper, this);
                    }
                    catch (Exception e1)
                    {
                        ExtensibilityLogger.Instance.Exception(e1);
                    }
                }
            }
            else
            {
                // Container and dynamic items locate the host control collection that their
                // children are placed in, and failures leave m_controlParent null.
                if (parent == null)
                {
                    CommandBars commandBars = m_dte.CommandBars as CommandBars;
                    if (IsContext)
                    {
                        // Among top-level context items, only one whose Text equals this literal
                        // and that is not a node context item looks up its popup. It searches the
                        // Visual Studio or SSMS context menu bar first, then a command bar named
                        // Text.
                        if ("Format SQL by profile".CompareTo(Text) == 0 && !IsNodeContext)
                        {
                            try
                            {
                                CommandBar contextMenu = null;
                                if (wrapper.IDE == IDE.VS)
                                {
                                    contextMenu = commandBars[Resource.VS_CONTEXT_MENU_ID];
                                }
                                else
                                {
                                    contextMenu = commandBars[Resource.SSMS_CONTEXT_MENU_ID];
                                }

                                CommandBarPopup cm = contextMenu.Controls[Text] as CommandBarPopup;
                                if (cm != null)
                                {
                                    m_controlParent = cm.Controls;
                                }
                            }
                            catch (Exception ex)
                            {
                                ExtensibilityLogger.Instance.Exception(ex);
                            }

                            if (m_controlParent == null)
                            {
                                try
                                {
                                    CommandBar w = commandBars[Text];
                                    m_controlParent = w.Controls;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    else
                    {
                        CommandBar barMenu = null;
                        try
                        {
                            // The active menu bar may be unavailable, in which case the lookups
                            // below are skipped and m_controlParent stays as it was.
                            barMenu = commandBars.ActiveMenuBar;
                        }
                        catch (Exception)
                        {
                        }

                        if (barMenu != null)
                        {
                            try
                            {
                                m_controlParent =
                                    ((CommandBarPopup)barMenu.Controls[Text]).Controls;
                            }
                            catch (ArgumentException)
                            {
                                try
                                {
                                    CommandBar bar = commandBars[Text];
                                    m_controlParent = bar.Controls;
                                }
                                catch (Exception ex)
                                {
                                    ExtensibilityLogger.Instance.Exception(ex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // A child container's popup is found by Text in its parent's controls. If
                        // that fails, the error is logged and m_controlParent stays unset, so
                        // CreateCommandDynamic later returns early for this item's children.
                        m_controlParent = ( (CommandBarPopup)parent.m_controlParent[Text]).Controls;
                    }
                    catch (Exception ex)
                    {
                        ExtensibilityLogger.Instance.Exception(ex);
                    }
                }

                // A dynamic item gets a hidden stub child, marked as stub and given the wrapper's
                // dynamic item ID. Its clicks go to DynamicClick, and its Shortcut carries
                // whatever shortcut SetDynamicShortcut assigned.
                if (IsDynamicItem)
                {
                    m_dynamicSubitem = new Item()
                    {
                        m_isDynamicStubSubitem = true
                    };

                    m_dynamicSubitem.CommandID = wrapper.DinamicItemId;
                    m_dynamicSubitem.CreateMenuItems(m_dte, serviceProvider, wrapper, this);
                    m_dynamicSubitem.Visible = false;
                }

                foreach (Item subitem in Items)
                {
                    subitem.CreateMenuItems(m_dte, serviceProvider, wrapper, this);
                }
            }
        }

        private void DynamicClick(Item item)
        {
            // The first child whose Shortcut equals the stub's is clicked. If the stub's shortcut
            // is empty, the first child whose shortcut is also empty matches; if none matches,
            // nothing happens.
            Item itemfromSender = Items.FirstOrDefault(i => i.Shortcut == item.Shortcut);
            if (itemfromSender != null)
            {
                bool cancelDefault = false;
                itemfromSender.ButtonClick(null, ref cancelDefault);
            }
        }

        private string GetToolbarName(string name)
        {
            try
            {
                ResourceManager rm = new ResourceManager("iucon.ssms.ObjectFinder.CommandBar",
                    Assembly.GetExecutingAssembly());
                // The resource key is the DTE locale's two-letter language name followed by
                // "Tools". For Chinese cultures, the parent culture's name is used instead,
                // because "zh" alone does not tell the scripts apart.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(m_dte.LocaleID);
                string text = (ci.TwoLetterISOLanguageName == "zh" ? ci.Parent.Name : ci.TwoLetterISOLanguageName) + "Tools";

                // ResourceManager.GetString returns null when the resource set exists but has no
                // entry for the key.
                return rm.GetString(text);
            }
            catch (MissingManifestResourceException)
            {
                // A missing resource set falls back to the given name. Any other failure is logged
                // and also falls back.
                return name;
            }
            catch (Exception e)
            {
                ExtensibilityLogger.Instance.Exception(e);
            }

            return name;
        }

        /// <summary>
        ///     Item click handler.
        /// </summary>
        /// <param name="sender">Sender instance.</param>
        /// <param name="e">Event arguments.</param>
        private void ItemClick(object sender, EventArgs e)
        {
            // Click handler for the OLE commands; it routes the same way as ButtonClick, so both
            // creation paths share one dispatch rule.
            if (m_isDynamicStubSubitem)
            {
                ParentItem.DynamicClick(this);
            }
            else
            {
                RaiseOnClick();
            }
        }

        /// <summary>
        ///     Handles before query status of created OLE commands.
        /// </summary>
        /// <param name="sender">Sender instance.</param>
        /// <param name="e">Event arguments.</param>
        private void OleCommandBeforeQueryStatus(object sender, EventArgs e)
        {
            (sender as OleMenuCommand).Checked = m_checked;
            (sender as OleMenuCommand).Text = Text;
            (sender as OleMenuCommand).Enabled = m_enabled;
            // Checked, Text and Enabled are restored from the cache on every status query, but
            // Visible is not. An OnQueryStatus handler can therefore set Visible, which reaches
            // every OLE command of this item. The sender passed on is this Item, not the
            // OleMenuCommand.
            RaiseOnQueryStatus(this, e);
        }

        /// <summary>
        /// Resolves, recursively, each child's popup controls from its parent's controls. Errors,
        /// including a parent without controls, are swallowed, and a child whose entry is not a
        /// popup keeps its previous m_controlParent.
        /// </summary>
        private void SetParentControl()
        {
            if (ParentItem != null)
            {
#pragma warning disable CA1416 // Validate platform compatibility
                try
                {
                    if (ParentItem.m_controlParent[Text] is CommandBarPopup)
                    {
                        m_controlParent = ((CommandBarPopup) ParentItem.m_controlParent[Text])
                            .Controls;
                    }
                }
                catch
                {
                }
#pragma warning restore CA1416 // Validate platform compatibility
            }

            foreach (Item item in Items)
            {
                item.SetParentControl();
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// The popup created or found by CreateMenuItemAddin for a container item; the parent uses
        /// it to set BeginGroup after a separator.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarPopup m_barPopup;
        /// <summary>
        /// Kept so that the SSMS 2012-and-earlier click subscription can be removed in
        /// DeleteDynamicCommand.
        /// </summary>
        private EnvDTE.CommandBarEvents m_buttonMenuItemHandler;
        private bool m_checked;
        /// <summary>
        /// The button of an add-in leaf or a dynamic child; it stays null for containers and
        /// package-path leaves.
        /// </summary>
        private Microsoft.VisualStudio.CommandBars.CommandBarButton m_commandBarButton;
        /// <summary>
        /// The controls collection that this item's children are added into; it is set by the
        /// lookups or popups of either creation path, or by SetParentControl.
        /// </summary>
        protected Microsoft.VisualStudio.CommandBars.CommandBarControls m_controlParent;
        private bool m_enabled = true;
        private EnvDTE.DTE m_dte;
        /// <summary>
        /// The hidden stub created for dynamic items in the package path; SetDynamicShortcut and
        /// ClearDynamicMenu update its shortcut.
        /// </summary>
        private Item m_dynamicSubitem;
        private System.Drawing.Bitmap m_icon;
        /// <summary>
        /// True only on the stub; clicks on it are forwarded to the parent's DynamicClick.
        /// </summary>
        private bool m_isDynamicStubSubitem;
        /// <summary>
        /// Set by RefreshDynamicMenu on children of a dynamic item and passed to the shortcut
        /// helper.
        /// </summary>
        private bool m_isDynamicSubitem;
        private MenuItemType m_itemType;
        private System.ComponentModel.Design.IMenuCommandService m_mcs;

        /// <summary>
        /// Every OLE command registered by CreateMenuItemVSPackage, in ascending ID order; the
        /// state setters iterate it.
        /// </summary>
        private List<OleMenuCommand> m_oleCommands = new List<OleMenuCommand>();
#pragma warning disable CA1416 // Validate platform compatibility
        private System.Windows.Forms.MenuItem m_MenuItemOld;
#pragma warning restore CA1416 // Validate platform compatibility
        private string m_shortcut;
        /// <summary>
        /// 0 on the original solution context item, and 1 to 4 on its copies, as an index into
        /// SOLUION_CONTEXT_MENU_IDS.
        /// </summary>
        private int m_solutionContexMenuIdx;
        private bool m_visible = true;
        private Wrapper m_wrapper;
        /// <summary>
        /// Five entries, matching a solution context item's ItemCommandCount of 5. Indices 1 and 2
        /// share a name and differ only in the bar offset applied in CreateMenuItemAddin.
        /// </summary>
        internal static string[] SOLUION_CONTEXT_MENU_IDS =
        {
            "Solution",
            "SQL Server script project folder node",
            "SQL Server script project folder node",
            "SQL Server script project query node",
            "Cross Project Multi Item",
        };
        /// <summary>
        /// Shared by all items in the process and advanced only by Copy, so each copy's command ID
        /// and command name come from one increasing sequence.
        /// </summary>
        public static int UniqueId = 256;

        /// <summary>
        /// New items default to MENU_TYPE_MENUITEM. IsContext covers every CONTEXT value except
        /// MENU_TYPE_CONTEXT_SQL_OBJECT.
        /// </summary>
        internal enum MenuItemType
        {
            MENU_TYPE_MENUITEM,
            MENU_TYPE_TOOLBAR,
            MENU_TYPE_CONTEXT_QUERY,
            MENU_TYPE_CONTEXT_NODE,
            MENU_TYPE_CONTEXT_SQL_OBJECT,
            MENU_TYPE_CONTEXT_RESULT,
            MENU_TYPE_CONTEXT_QUERY_PLAN,
            MENU_TYPE_CONTEXT_SOLUTION,
        }

        public const int BASE_DYNAMICITEM_ID = 32768;
        public const int BASE_SEPARATOR_ID = 8192;

        #endregion
    }
}
