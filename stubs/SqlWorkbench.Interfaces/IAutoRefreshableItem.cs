// Stand-in for SSMS's Object Explorer node service that refreshes the node's children.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IAutoRefreshableItem
    {
        void AutoRefresh();
    }
}
