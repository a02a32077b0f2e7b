using System;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// An Object Explorer node selected, with the menu items configured for it
    /// </summary>
    public class SsmsNodeSelectedEventArgs : EventArgs
    {
        public SsmsNodeSelectedEventArgs(SsmsNodeContext nodeContext, List<SsmsMenuItemDescription> menuItems)
        {
            NodeContext = nodeContext;
            MenuItems = menuItems;
        }

        public SsmsNodeContext NodeContext { get; private set; }
        public List<SsmsMenuItemDescription> MenuItems { get; private set; }
    }
}
