// Stand-in for SSMS's Object Explorer service interface: connecting to a server, the selected nodes, finding a node by its context and bringing a node into view, as the add-ins ask the host.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IObjectExplorerService
    {
        void ConnectToServer(UIConnectionInfo connectionInfo);

        void NewConnection();

        void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes);

        INodeInformation FindNode(string context);

        void SynchronizeTree(INodeInformation node);
    }
}
