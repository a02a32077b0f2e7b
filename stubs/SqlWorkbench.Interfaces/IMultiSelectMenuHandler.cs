// Stand-in for SSMS's marker of a menu handler that serves several selected Object Explorer nodes.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IMultiSelectMenuHandler
    {
    }
}
