namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System;
    
    /// <summary>
    /// Provides SSMS node context and the clicked menu item
    /// </summary>
    public class SsmsMenuClickEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are readonly and set once in the constructor.
        /// </summary>
        public readonly SsmsNodeContext NodeContext;
        public readonly SsmsMenuItem MenuItem;

        /// <summary>
        /// Event containing node context and the clicked menu item
        /// </summary>
        /// <param name="nodeContext">Node context containing node id object</param>
        /// <param name="menuItem">Menu item belonging to selected menu item</param>
        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
        {
            NodeContext = nodeContext;
            MenuItem = menuItem;
        }
    }
}
