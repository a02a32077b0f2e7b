/*
 * Holds the event argument and description types used by the SSMS menu library.
 * SsmsMenuClickEventArgs carries the clicked SsmsMenuItem and the node context it was invoked for;
 * SsmsMenuItem.Invoke creates one when it raises OnClick. SsmsNodeSelectedEventArgs takes a list
 * of named menus and sorts each non-null menu into a compatible or an incompatible list, by
 * comparing its root item's node type with the selected node's type. The two description structs
 * are plain property bags, one for a menu with its node type and item list, one for a single item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    public class SsmsMenuClickEventArgs : EventArgs
    {
        private SsmsNodeContext m_NodeContext;
        private SsmsMenuItem m_MenuItem;

        public SsmsNodeContext NodeContext
        {
            get { return this.m_NodeContext; }
            // Private setters: both values are fixed by the constructor.
            private set { this.m_NodeContext = value; }
        }

        public SsmsMenuItem MenuItem
        {
            get { return this.m_MenuItem; }
            private set { this.m_MenuItem = value; }
        }

        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
        {
            this.NodeContext = nodeContext;
            this.MenuItem = menuItem;
        }
    }

    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        private SsmsNodeContext m_NodeContext;
        /// <summary>
        /// Both lists are filled once by the constructor. The getters return the lists themselves,
        /// so a change made by one caller is seen by every other holder of these args.
        /// </summary>
        private List<KeyValuePair<string, SsmsMenu>> m_CompatibleMenus;
        private List<KeyValuePair<string, SsmsMenu>> m_IncompatibleMenus;

        public SsmsNodeContext NodeContext
        {
            get { return m_NodeContext; }
        }

        public List<KeyValuePair<string, SsmsMenu>> CompatibleMenus
        {
            get { return m_CompatibleMenus; }
        }

        public List<KeyValuePair<string, SsmsMenu>> IncompatibleMenus
        {
            get { return m_IncompatibleMenus; }
        }

        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, List<KeyValuePair<string, SsmsMenu>> allMenuItems)
        {
            // Must be set before the loop, which compares each menu against
            // this.NodeContext.NodeType.
            m_NodeContext = nodeContext;
            m_CompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();
            m_IncompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();

            SsmsMenu ssmsMenu;
            foreach (KeyValuePair<string, SsmsMenu> item in allMenuItems)
            {
                ssmsMenu = item.Value;
                // A pair with a null menu goes into neither list, so the two counts can add up to
                // less than allMenuItems.Count.
                if (ssmsMenu != null)
                {
                    // This comparison is exact and case-sensitive, so a "database" root lands in
                    // the incompatible list against a "Database" node.
                    if(ssmsMenu.RootMenuItem.Value.NodeType != this.NodeContext.NodeType)
                    {
                        // Exception: a menu for user-defined functions also fits a
                        // user-defined aggregate node.
                        if ((ssmsMenu.RootMenuItem.Value.NodeType == "UserDefinedFunction") && (this.NodeContext.NodeType == "UserDefinedAggregate"))
                            this.CompatibleMenus.Add(item);
                        else
                            this.IncompatibleMenus.Add(item);
                    }
                    else
                    {
                        // The node types are equal; for example, a menu whose root item has
                        // NodeType "Table" is compatible with a "Table" node.
                        this.CompatibleMenus.Add(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Value type: copying it copies the fields, but the Image and the MenuItemDescriptions list
    /// are references shared by both copies, and the list stays null until assigned.
    /// </summary>
    public struct SsmsMenuDescription
    {
        private string m_Name;
        private string m_Text;
        private Image m_Image;
        private bool m_BreakBefore;
        private string m_Shortcut;
        private string m_NodeType;
        List<SsmsMenuItemDescription> m_MenuItemDescriptions;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }
        public bool BreakBefore
        {
            get { return m_BreakBefore; }
            set { m_BreakBefore = value; }
        }
        public string Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }
        public string NodeType
        {
            get { return m_NodeType; }
            set { m_NodeType = value; }
        }
        public List<SsmsMenuItemDescription> MenuItemDescriptions
        {
            get { return m_MenuItemDescriptions; }
            set { m_MenuItemDescriptions = value; }
        }
    }

    /// <summary>
    /// Same shape as SsmsMenuDescription, but for a single item, with no node type and no child
    /// items.
    /// </summary>
    public struct SsmsMenuItemDescription
    {
        private string m_Name;
        private string m_Text;
        private Image m_Image;
        private bool m_BreakBefore;
        private string m_Shortcut;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }
        public bool BreakBefore
        {
            get { return m_BreakBefore; }
            set { m_BreakBefore = value; }
        }
        public string Shortcut
        {
            get { return m_Shortcut; }
            set { m_Shortcut = value; }
        }
    }
}
