// Stand-in for SSMS's Object Explorer node-change event arguments: the nodes added, changed, refreshed or removed.
using System;
using System.Collections.Generic;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class NodesChangedEventArgs : EventArgs
    {
        public NodesChangedEventArgs(IList<INavigableItem> changedNodes)
        {
            ChangedNodes = changedNodes;
        }

        public IList<INavigableItem> ChangedNodes { get; private set; }
    }
}
