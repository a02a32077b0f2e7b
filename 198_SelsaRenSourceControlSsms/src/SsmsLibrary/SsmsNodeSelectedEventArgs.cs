/*
 * Sorts named menus into those that fit the selected node's type and those that do not, and
 * carries both lists with the node context as event data.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsNodeSelectedEventArgs : EventArgs
    {
        private readonly SsmsNodeContext m_nodeContext;
        private readonly List<KeyValuePair<string, SsmsMenu>> m_compatibleMenus;
        private readonly List<KeyValuePair<string, SsmsMenu>> m_incompatibleMenus;

        /// <summary>
        /// Each menu's root item NodeType is compared by exact string match with the context's
        /// NodeType. A match goes to CompatibleMenus and anything else to IncompatibleMenus, with
        /// the aggregate exception below. Input order is kept, and nodeContext must not be null.
        /// </summary>
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, IEnumerable<KeyValuePair<string, SsmsMenu>> allMenuItems)
        {
            m_nodeContext = nodeContext;
            m_compatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();
            m_incompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();

            foreach (KeyValuePair<string, SsmsMenu> pair in allMenuItems)
            {
                SsmsMenu menu = pair.Value;
                // Pairs whose menu is null are left out of both lists.
                if (menu != null)
                {
                    //Compare menu root node type with the current node type
                    if (menu.RootMenuItem.Value.NodeType != NodeContext.NodeType)
                    {
                        // Utility function is applicable to UserDefinedAggregate too.
                        if ((menu.RootMenuItem.Value.NodeType == "UserDefinedFunction") &&
                             (NodeContext.NodeType == "UserDefinedAggregate"))
                            this.CompatibleMenus.Add(pair);
                        else    // Incompatible menus
                            this.IncompatibleMenus.Add(pair);
                    }
                    else // Compatible menu
                        this.CompatibleMenus.Add(pair);
                }
            }
        }

        public SsmsNodeContext NodeContext
        {
            get { return m_nodeContext; }
        }

        public List<KeyValuePair<string, SsmsMenu>> CompatibleMenus
        {
            get { return m_compatibleMenus; }
        }

        public List<KeyValuePair<string, SsmsMenu>> IncompatibleMenus
        {
            get { return m_incompatibleMenus; }
        }
    }
}
