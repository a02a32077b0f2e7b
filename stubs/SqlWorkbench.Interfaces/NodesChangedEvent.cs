// Stand-in for SSMS's Object Explorer node event holder: handlers subscribe to Event; the host raises it.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class NodesChangedEvent
    {
        public event NodesChangedEventHandler Event;

        public void Raise(object sender, NodesChangedEventArgs args)
        {
            var handler = Event;
            if (handler != null)
                handler(sender, args);
        }
    }
}
