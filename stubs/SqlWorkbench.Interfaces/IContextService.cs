// Stand-in for SSMS's context service: the Object Explorer's navigation context.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IContextService
    {
        INavigationContextProvider ObjectExplorerContext { get; }
    }
}
