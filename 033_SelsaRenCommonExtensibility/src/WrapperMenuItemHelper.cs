/*
 * Builds, numbers and maintains the add-in menu items that a wrapper holds. genComandsIds assigns
 * priorities, item types and sequential command IDs starting at 256 across all menus, then rejects
 * duplicates. GenerateMenuItems creates the host menus, toolbars and context menus, and
 * WaitForMainWindow uses a UI timer to notify items and raise the main-window event. The recursive
 * helpers walk each item's Items children to find items, delete commands or clear shortcuts. The
 * context-menu steps do nothing until initFinished is true.
 */
using SelsaRen.Common.Extensibility;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Represents a class for wrapper menu item.
    /// </summary>
    public static class WrapperMenuItemHelper
    {
        internal static void GenerateMenuItems(Wrapper wrapper, bool initFinished)
        {
            try
            {
                foreach (var menuIAddinItem in wrapper.MenuInternal)
                {
                    // For SSMS at version 2014 or below, each main menu item is flagged IsMainRoot
                    // before creation; other hosts create the items as they are.
                    if (wrapper.IDE == Extensibility.Enums.IDE.SSMS &&
                        wrapper.Version <= 2014)
                    {
                        menuIAddinItem.IsMainRoot = true;
                    }

                    menuIAddinItem.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                }

                foreach (var menuIAddinItem in wrapper.Toolbars)
                {
                    // Toolbar entries receive the toolbar item type before creation, so
                    // CreateMenuItems sees that type.
                    menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_TOOLBAR;

                    menuIAddinItem.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                }

                // The three context-menu helpers return at once when initFinished is false, so a
                // pass made before initialization builds only main menus and toolbars.
                updateContextQueryMenu(wrapper, initFinished);

                updateContextQueryPlanMenu(wrapper, initFinished);

                updateContextNodesMenu(wrapper, initFinished);

                // Solution menus get their type even before initialization, while their creation
                // waits for initFinished.
                if (wrapper.SolutionMenus.Count > 0)
                {
                    foreach (var menuIAddinItem in wrapper.SolutionMenus)
                    {
                        menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_SOLUTION;
                    }

                    if (initFinished)
                    {
                        foreach (var item in wrapper.SolutionMenus)
                        {
                            item.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any item stops the remaining creation and is logged rather
                // than passed to the host.
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }
        private static void updateContextQueryMenu(Wrapper wrapper, bool initFinished)
        {
            if (!initFinished)
            {
                return;
            }

            foreach (var menuIAddinItem in wrapper.QueryMenus)
            {
                menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_QUERY;
                menuIAddinItem.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
            }
            // Result menus are created after the query menus, each typed as a result context item.
            if (wrapper.ResultMenu.Count > 0)
            {
                foreach (var menuIAddinItem in wrapper.ResultMenu)
                {
                    menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_RESULT;
                    menuIAddinItem.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                }
            }
        }

        private static void updateContextQueryPlanMenu(Wrapper wrapper, bool initFinished)
        {
            if (!initFinished)
            {
                return;
            }

            if (wrapper.QueryPlanMenus.Count > 0)
            {
                foreach (var menuIAddinItem in wrapper.QueryPlanMenus)
                {
                    menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_QUERY_PLAN;
                    menuIAddinItem.CreateMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                }
            }
        }

        private static void updateContextNodesMenu(Wrapper wrapper, bool initFinished, bool isSecondPass = false)
        {
            if (!initFinished)
            {
                return;
            }

            if (wrapper.NodeMenu.Count > 0)
            {
                foreach (var menuIAddinItem in wrapper.NodeMenu)
                {
                    menuIAddinItem.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_NODE;
                    // Node items go through CreateContextMenuItems rather than CreateMenuItems.
                    menuIAddinItem.CreateContextMenuItems(wrapper.Dte, wrapper.LocalServiceProvider, wrapper);
                }
                // IsLast is set on the final node item only after all node items have been
                // created, so CreateContextMenuItems has already run on that item before the flag
                // is set.
                var lastIdx = wrapper.NodeMenu.Count - 1;
                if (lastIdx >= 0)
                {
                    wrapper.NodeMenu[lastIdx].IsLast = true;
                }
            }
        }

        internal static Item FirstOrDefaultItem(List<Item> menu, string CmdName)
        {
            // Checks the whole current level first, then descends item by item into Items and then
            // MultiItems, returning the first match. For a menu of [A with child B, B], the
            // top-level B wins. A match means string.CompareTo returns zero, and null comes back
            // when nothing matches at any depth.
            var r = menu.FirstOrDefault(ii => CmdName.CompareTo(ii.CommandName) == 0);

            if (r != null)
            {
                return r;
            }

            foreach (var item in menu)
            {
                r = FirstOrDefaultItem(item.Items, CmdName);
                if (r != null)
                {
                    return r;
                }

                r = FirstOrDefaultItem(item.MultiItems, CmdName);
                if (r != null)
                {
                    return r;
                }
            }

            return null;
        }

        internal static void DeleteCommands(Item menuItem)
        {
            // Deletes the parent's command before its children's, recursing through Items only.
            menuItem.DeleteCommand();

            foreach (var it in menuItem.Items)
            {
                DeleteCommands(it);
            }
        }

        internal static void genComandsIds(Wrapper wrapper)
        {
            // Resets the shared counter so that every run numbers from 256. Priorities are then
            // filled only where they are still zero: 1536 for query menus and 65535 for result,
            // node and solution menus.
            Item.UniqueId = 256;

            foreach (Item item in wrapper.QueryMenus)
            {
                if (item.Priority == 0)
                {
                    item.Priority = 1536;
                }
            }
            foreach (var item in wrapper.ResultMenu)
            {
                if (item.Priority == 0)
                {
                    item.Priority = 65535;
                }
            }
            foreach (var item in wrapper.NodeMenu)
            {
                if (item.Priority == 0)
                {
                    item.Priority = 65535;
                }
                item.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_NODE;
            }
            foreach (var item in wrapper.SolutionMenus)
            {
                if (item.Priority == 0)
                {
                    item.Priority = 65535;
                }
                item.ItemType = Item.MenuItemType.MENU_TYPE_CONTEXT_SOLUTION;
            }
            foreach (var lst in wrapper.AllMenus)
            {
                foreach (var menuItem in lst)
                {

                    // Item.UniqueId is passed by ref, so numbering continues across lists and
                    // nested items, and each item takes the next free range.
                    genComandsId(menuItem, ref Item.UniqueId, menuItem.IsNodeContext);
                }
            }

            // Runs after numbering, so a duplicate item instance or ID, including one preset
            // before this call, throws.
            checkUniquiness(wrapper.AllMenus);
        }
        internal static void genComandsId(Item x, ref int cmd, bool isSqlObjContext = false)
        {
            // A preset nonzero CommandID is kept, yet the counter below still advances as if the
            // new ID had been used.
            if (x.CommandID == 0)
                x.CommandID = cmd;
            
            // Each item reserves max(count, 1) IDs: count - 1 here plus the increment below. With
            // cmd at 256 and ItemCommandCount 3, the item gets 256 and its first child gets 259.
            int count = x.ItemCommandCount;
            if ( count > 0 )
            {
                cmd += ( count - 1 );
            }
            if (!x.IsToolbar && string.IsNullOrEmpty(x.CommandName))
            {
                // The generated name ends with the command ID, so two items with the same text
                // still get distinct names when their IDs differ.
                x.CommandName = $"{Item.TextToCmd(x.Text)}_{x.CommandID}";
            }
            cmd++;
            foreach (var it in x.Items)
            {
                genComandsId(it, ref cmd, isSqlObjContext);
            }
        }
        private static void checkUniquiness(List<List<Item>> allMenus)
        {
            var items = new List<Item>();
            var ids = new List<int>();

            foreach (var lst in allMenus)
            {
                foreach (var menuItem in lst)
                {
                    checkUniquiness(menuItem, items, ids);
                }
            }
        }
        private static void checkUniquiness(Item x, List<Item> items, List<int> ids)
        {
            // The item and ID lists are shared across the whole walk, so the same Item instance
            // reached through two lists or parents throws before its ID is checked.
            if (items.Contains(x))
            {
                throw new Exception($"Not unique menu item: {x.Text} / {x.CommandID}");
            }

            if (ids.Contains(x.CommandID))
            {
                throw new Exception($"Not unique menu item command ID: {x.Text} / {x.CommandID}");
            }

            items.Add(x);
            ids.Add(x.CommandID);

            foreach (var it in x.Items)
            {
                checkUniquiness(it, items, ids);
            }
        }
        internal static void SetWrapperForMenu(Wrapper wrapper)
        {

            foreach (var lst in wrapper.AllMenus)
            {
                foreach (var menuItem in lst)
                {
                    // Only the top-level items of each list are visited here.
                    menuItem.SetWrapper(wrapper);

                }
            }
        }

        internal static void WaitForMainWindow(Wrapper wrapper, bool needRaiseMainWindowShow, bool initFinished)
        {
            System.Windows.Forms.Timer tmpTimew = new System.Windows.Forms.Timer();
            // A Windows Forms timer raises Tick through the message loop of the thread that
            // created it, so the handler runs on that thread every 200 ms until it is stopped.
            tmpTimew.Interval = 200;
            tmpTimew.Tick += new EventHandler(delegate (object s, EventArgs e)
            {
                // mainWindowInited is fixed at true, so the stop-and-notify path depends on
                // needRaiseMainWindowShow alone.
                bool mainWindowInited = true;
                IntPtr handle = wrapper.MainWindowHandle;
                if (mainWindowInited && needRaiseMainWindowShow)
                {
                    // Stopping first keeps another tick from repeating the notifications while
                    // they run.
                    tmpTimew.Stop();
                    // Only VS with Version 10 generates its menus at this point.
                    if (wrapper.IDE == Extensibility.Enums.IDE.VS && wrapper.Version == 10)//VS2010
                    {
                        GenerateMenuItems(wrapper, initFinished);
                    }
                    wrapper.ObjectExplorer.OnMainWindowActivated();

                    foreach (var item in wrapper.MenuInternal)
                    {
                        item.OnMainWindowActivated();
                    }

                    foreach (var item in wrapper.QueryMenus)
                    {
                        item.OnMainWindowActivated();
                    }

                    wrapper.RaiseOnMainWindowShow();
                    // Disposing after the event has been raised releases the timer once its single
                    // pass is done.
                    tmpTimew.Dispose();
                }
            });
            tmpTimew.Start();
        }

        internal static bool removeKeystrokeInternal(Item item, string keystroke)
        {
            bool r = false;
            // An exact match through CompareTo clears the item's shortcut to null.
            if (keystroke.CompareTo(item.Shortcut) == 0)
            {
                item.Shortcut = null;
                r = true;
            }
            foreach (var it in item.Items)
            {
                // The |= operator always evaluates the recursive call, so every matching
                // descendant is cleared, and the result is true if any item in the subtree
                // matched.
                r |= removeKeystrokeInternal(it, keystroke);
            }
            return r;
        }
    }
}
