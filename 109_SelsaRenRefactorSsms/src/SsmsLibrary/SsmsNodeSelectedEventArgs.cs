using System;
using System.Collections.Generic;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    /// <summary>
    /// EventArgs that are passed to subscribers of SsmsEvents.NodeSelected
    /// </summary>
    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        #region Private members

        private SsmsNodeContext m_NodeContext;
        private List<KeyValuePair<string, SsmsMenu>> m_CompatibleMenus;
        private List<KeyValuePair<string, SsmsMenu>> m_IncompatibleMenus;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of SsmsNodeSelectedEventArgs object
        /// </summary>
        /// <param name="nodeContext">SsmsContext object that represents current context</param>
        /// <param name="allMenuItems">Collection menus that can be displayed on currently selected node</param>
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, List<KeyValuePair<string, SsmsMenu>> allMenuItems)
        {
            this.m_NodeContext = nodeContext;

            this.m_CompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();
            this.m_IncompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();

            foreach (var menu in allMenuItems)
            {
                SsmsMenu itm = menu.Value;

                // Entries whose value is null are dropped from both lists.
                if (itm == null)
                    continue;

                KeyValuePair<string, SsmsMenuItem> root = itm.RootMenuItem;

                // A menu matches only on exact node type, and the comparison is case-sensitive and
                // ordinal.
                if (root.Value.NodeType != this.NodeContext.NodeType)
                {
                    // There is one exception: function menus are also offered on aggregate nodes.
                    if (itm.RootMenuItem.Value.NodeType == "UserDefinedFunction" && this.NodeContext.NodeType == "UserDefinedAggregate")
                    {
                        this.CompatibleMenus.Add(menu);
                        continue;
                    }

                    this.IncompatibleMenus.Add(menu);
                }
                else
                {
                    this.CompatibleMenus.Add(menu);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets context of selected SSMS node
        /// </summary>
        public SsmsNodeContext NodeContext
        {
            get { return this.m_NodeContext; }
        }

        /// <summary>
        /// Gets a list of menu items that are compatible with current node
        /// </summary>
        public List<KeyValuePair<string, SsmsMenu>> CompatibleMenus
        {
            get { return this.m_CompatibleMenus; }
        }

        /// <summary>
        /// Gets a list of menu items that are incompatible with current node
        /// </summary>
        public List<KeyValuePair<string, SsmsMenu>> IncompatibleMenus
        {
            get { return this.m_IncompatibleMenus; }
        }

        #endregion
    }
}
