// Stand-in for SSMS's Object Explorer node information: the node's context path and connection (INodeContext), its name, its parent, its URN path, its named properties and its services.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INodeInformation : INodeContext, IServiceProvider
    {
        string Name { get; }

        INodeInformation Parent { get; }

        string UrnPath { get; }

        object this[string name] { get; }
    }
}
