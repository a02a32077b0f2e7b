// Stand-in for SSMS's Object Explorer service interface: connecting to a server, the selected nodes and bringing a node into view, as the add-ins ask the host.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IObjectExplorerService
    {
        void ConnectToServer(UIConnectionInfo connectionInfo);

        void GetSelectedNodes(out int count, out INodeInformation[] nodes);

        void SynchronizeTree(INodeInformation node);
    }
}
