// Stand-in for SSMS's Object Explorer "nodes changed" event arguments: the nodes added, changed, refreshed or removed.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class NodesChangedEventArgs : EventArgs
    {
        public NodesChangedEventArgs(IList<INodeInformation> changedNodes)
        {
            ChangedNodes = changedNodes;
        }

        public IList<INodeInformation> ChangedNodes { get; private set; }
    }

    public delegate void NodesChangedEventHandler(object sender, NodesChangedEventArgs args);
}
