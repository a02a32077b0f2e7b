// Stand-in for SSMS's Object Explorer node context: the node's context path and its connection.
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INodeContext
    {
        string Context { get; }

        SqlOlapConnectionInfoBase Connection { get; }
    }
}
