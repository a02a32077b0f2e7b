// Stand-in for SSMS's Object Explorer service interface: connecting to a server, the selected nodes and finding a node by its context, as the add-ins ask the host.
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface IObjectExplorerService
    {
        void ConnectToServer(UIConnectionInfo connectionInfo);

        void NewConnection();

        void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes);

        INodeInformation FindNode(string context);
    }
}
