// Stand-in for SSMS's Object Explorer node information: the node's context path, its connection, its parent, its URN path, its named properties and its services.
using System;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INodeInformation : IServiceProvider
    {
        string Context { get; }

        SqlOlapConnectionInfoBase Connection { get; }

        INodeInformation Parent { get; }

        string UrnPath { get; }

        object this[string name] { get; }
    }
}
