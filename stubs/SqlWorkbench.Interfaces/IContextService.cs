// Stand-in for SSMS's context service: the Object Explorer's navigation context.
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace Microsoft.SqlServer.Management
{
    public interface IContextService
    {
        INavigationContextProvider ObjectExplorerContext { get; }
    }
}
