/*
 * Event data for a selected node. It carries the node's context and sorts the supplied menus into
 * those whose root item targets the node's type and those that do not. Null menus go into neither
 * list, and each list keeps the input order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    using System;
    using Extensibility;

    using Microsoft.VisualStudio.CommandBars;

    using VSConstants = EnvDTE.Constants;
    #region SsmsNodeSelectedEventArgs Class

    internal class SsmsNodeSelectedEventArgs : EventArgs
    {
        readonly SsmsNodeContext m_nodeContext;
        readonly List<KeyValuePair<string, SsmsMenu>> m_compatibleMenus;
        readonly List<KeyValuePair<string, SsmsMenu>> m_incompatibleMenus;

        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, IEnumerable<KeyValuePair<string, SsmsMenu>> allMenuItems)
        {
            // Must be assigned before the loop, which reads the node type through the NodeContext
            // property.
            m_nodeContext = nodeContext;
            m_compatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();
            m_incompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();

            foreach (KeyValuePair<string, SsmsMenu> pair in allMenuItems)
            {
                SsmsMenu menu = pair.Value;
                if (menu != null)
                {
                    // A menu fits when its root item's node type equals the node's type. As the
                    // one exception, a menu for UserDefinedFunction also fits a
                    // UserDefinedAggregate node, matching how both map to Function elsewhere.
                    if (menu.RootMenuItem.Value.NodeType != NodeContext.NodeType && !(menu.RootMenuItem.Value.NodeType == "UserDefinedFunction" && NodeContext.NodeType == "UserDefinedAggregate"))
                    {
                        IncompatibleMenus.Add(pair);
                    }
                    else
                    {
                        CompatibleMenus.Add(pair);
                    }
                }
            }
        }

        public SsmsNodeContext NodeContext { get { return m_nodeContext; } }
        /// <summary>
        /// The lists are returned directly, so callers can change their contents.
        /// </summary>
        public List<KeyValuePair<string, SsmsMenu>> CompatibleMenus { get { return m_compatibleMenus; } }
        public List<KeyValuePair<string, SsmsMenu>> IncompatibleMenus { get { return m_incompatibleMenus; } }
    }
    #endregion
}
