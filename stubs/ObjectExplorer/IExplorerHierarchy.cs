// Stand-in for SSMS's Object Explorer hierarchy of one connection: its root (server) node.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IExplorerHierarchy
    {
        HierarchyTreeNode Root { get; }
    }
}
