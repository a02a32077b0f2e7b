namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System;
    using System.Collections.Generic;
	
	/// <summary>
    /// Provide id of SSMS node context and two lists of menus
    /// </summary>
    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        public readonly SsmsNodeContext NodeContext;
        public readonly List<KeyValuePair<string, SsmsMenu>> CompatibleMenus;
        public readonly List<KeyValuePair<string, SsmsMenu>> IncompatibleMenus;

        /// <summary>
        /// Event containing node context and list of compatible and incompatible menus
        /// </summary>
        /// <param name="nodeContext">Node context containing node id object</param>
        /// <param name="allMenuItems">List of all menu items</param>
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, List<KeyValuePair<string, SsmsMenu>> allMenuItems)
        {
            NodeContext = nodeContext;
			CompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();
            IncompatibleMenus = new List<KeyValuePair<string, SsmsMenu>>();

            foreach (KeyValuePair<string, SsmsMenu> menu in allMenuItems)
            {
                SsmsMenu CurrentMenu = menu.Value;

                // Null menus are placed in neither list.
                if (CurrentMenu != null)
                {
                    // Menus match on exact node type text; the one exception lets menus for
                    // user-defined functions also show on user-defined aggregates.
                    if ((CurrentMenu.RootMenuItem.Value.NodeType != NodeContext.NodeType) && 
                        !((CurrentMenu.RootMenuItem.Value.NodeType == "UserDefinedFunction") && (NodeContext.NodeType == "UserDefinedAggregate")))
                        IncompatibleMenus.Add(menu);
                    else
                        CompatibleMenus.Add(menu);
                }
            }
        }
    }
}
