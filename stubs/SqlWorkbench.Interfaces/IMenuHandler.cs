// Stand-in for SSMS's Object Explorer node menu handler: the add-ins only pass it on to the node.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IMenuHandler
    {
    }
}
