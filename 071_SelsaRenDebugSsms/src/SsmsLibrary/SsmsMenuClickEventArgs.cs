using System;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    /// <summary>
    /// An add-in menu item clicked on an Object Explorer node
    /// </summary>
    public class SsmsMenuClickEventArgs : EventArgs
    {
        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext)
        {
            NodeContext = nodeContext;
        }

        public SsmsNodeContext NodeContext { get; private set; }
    }
}
