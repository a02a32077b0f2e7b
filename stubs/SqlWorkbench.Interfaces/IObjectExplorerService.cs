// Stand-in for SSMS's Object Explorer service interface: connecting to a server, as the add-ins ask the host.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IObjectExplorerService
    {
        void ConnectToServer(UIConnectionInfo connectionInfo);
    }
}
