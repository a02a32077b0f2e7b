using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    /// <summary>
    /// Puts the add-in's menus on the Object Explorer's context menu, tells which apply to the selected node, reports their clicks,
    /// and opens the add-in's controls in tool windows
    /// </summary>
    public static class SsmsManager
    {
        private static readonly Dictionary<string, SsmsMenu> s_menus = new Dictionary<string, SsmsMenu>();
        private static SsmsNodeContext s_selectedContext;

        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;
        public static event EventHandler<SsmsMenuClickEventArgs> MenuItemClicked;

        /// <summary>
        /// Adds the menus to the Object Explorer tree's context menu and follows the tree's selection
        /// </summary>
        public static void AddMenus(TreeView explorerTree, IEnumerable<SsmsMenuDescription> descriptions)
        {
            if (explorerTree.ContextMenuStrip == null)
                explorerTree.ContextMenuStrip = new ContextMenuStrip();
            explorerTree.AfterSelect += ExplorerTreeAfterSelect;

            foreach (SsmsMenuDescription description in descriptions)
            {
                var menu = new SsmsMenu(description);
                s_menus[menu.Name] = menu;
                if (description.BreakBefore)
                    explorerTree.ContextMenuStrip.Items.Add(new ToolStripSeparator());
                explorerTree.ContextMenuStrip.Items.Add(menu.Menu);
                foreach (SsmsMenuItem item in menu.Items)
                {
                    SsmsMenuItem clicked = item;
                    item.Item.Click += (sender, e) =>
                    {
                        if (MenuItemClicked != null && s_selectedContext != null)
                            MenuItemClicked(clicked, new SsmsMenuClickEventArgs(s_selectedContext));
                    };
                }
            }
        }

        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            menu.Menu.Visible = enabled;
            menu.Menu.Enabled = enabled;
        }

        /// <summary>
        /// The type of the last node of an Object Explorer context, e.g. "StoredProcedure" for
        /// "Server[@Name='s']/Database[@Name='d']/StoredProcedure[@Name='p' and @Schema='dbo']"
        /// </summary>
        public static string GetNodeType(string context)
        {
            if (string.IsNullOrEmpty(context))
                return string.Empty;

            int start = 0;
            bool inBrackets = false, inQuotes = false;
            for (int i = 0; i < context.Length; i++)
            {
                char c = context[i];
                if (c == '\'' && inBrackets)
                    inQuotes = !inQuotes;
                else if (!inQuotes && c == '[')
                    inBrackets = true;
                else if (!inQuotes && c == ']')
                    inBrackets = false;
                else if (!inBrackets && c == '/')
                    start = i + 1;
            }
            int end = context.IndexOf('[', start);
            return end < 0 ? context.Substring(start) : context.Substring(start, end - start);
        }

        public static Window2 OpenControl(AddIn addIn, string assemblyLocation, string className, string caption, Guid guid, ref object control, bool visible)
        {
            Windows2 windows = (Windows2)addIn.DTE.Windows;
            Window2 window = (Window2)windows.CreateToolWindow2(addIn, assemblyLocation, className, caption, guid.ToString("B"), ref control);
            window.Visible = visible;
            return window;
        }

        public static Window2 OpenControl2(AddIn addIn, string assemblyLocation, string className, string caption, Guid guid, ref object control)
        {
            return OpenControl(addIn, assemblyLocation, className, caption, guid, ref control, true);
        }

        private static void ExplorerTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            INodeInformation nodeInfo = GetNodeInformation(e.Node);
            if (nodeInfo == null || nodeInfo.Connection == null)
                return;

            s_selectedContext = new SsmsNodeContext(nodeInfo.Context, nodeInfo.Connection);
            var compatible = new Dictionary<string, SsmsMenu>();
            var incompatible = new Dictionary<string, SsmsMenu>();
            foreach (KeyValuePair<string, SsmsMenu> menu in s_menus)
            {
                if (menu.Value.NodeType == s_selectedContext.NodeType)
                    compatible.Add(menu.Key, menu.Value);
                else
                    incompatible.Add(menu.Key, menu.Value);
            }
            if (OnNodeSelected != null)
                OnNodeSelected(nodeInfo, new SsmsNodeSelectedEventArgs(s_selectedContext, compatible, incompatible));
        }

        private static INodeInformation GetNodeInformation(TreeNode node)
        {
            if (node == null)
                return null;
            MethodInfo getService = node.GetType().GetMethod("GetService", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(Type) }, null);
            return getService == null ? null : getService.Invoke(node, new object[] { typeof(INodeInformation) }) as INodeInformation;
        }
    }
}
