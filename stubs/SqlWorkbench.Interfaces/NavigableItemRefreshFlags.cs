// Stand-in for SSMS's Object Explorer refresh kinds: discard every cached child.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public enum NavigableItemRefreshFlags
    {
        FlInvalidateAll
    }
}
