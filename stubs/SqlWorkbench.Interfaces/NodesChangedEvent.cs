// Stand-in for SSMS's node-change event holder: subscribers attach to Event; the host raises it.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class NodesChangedEvent
    {
        public event EventHandler<NodesChangedEventArgs> Event;

        public void Raise(object sender, NodesChangedEventArgs args)
        {
            Event?.Invoke(sender, args);
        }
    }
}
