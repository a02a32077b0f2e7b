using System;
using System.Collections.Generic;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    /// <summary>
    /// An Object Explorer node selected: the add-in menus that apply to it and those that do not
    /// </summary>
    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, Dictionary<string, SsmsMenu> compatibleMenus, Dictionary<string, SsmsMenu> incompatibleMenus)
        {
            NodeContext = nodeContext;
            CompatibleMenus = compatibleMenus;
            IncompatibleMenus = incompatibleMenus;
        }

        public SsmsNodeContext NodeContext { get; private set; }
        public Dictionary<string, SsmsMenu> CompatibleMenus { get; private set; }
        public Dictionary<string, SsmsMenu> IncompatibleMenus { get; private set; }
    }
}
