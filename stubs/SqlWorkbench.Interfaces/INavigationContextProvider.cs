// Stand-in for SSMS's Object Explorer navigation context: the node-change events it raises.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INavigationContextProvider
    {
        NodesChangedEvent ItemsAdded { get; }

        NodesChangedEvent ItemsChanged { get; }

        NodesChangedEvent ItemsRefreshed { get; }

        NodesChangedEvent ItemsRemoved { get; }
    }
}
