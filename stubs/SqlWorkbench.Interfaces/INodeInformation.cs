// Stand-in for SSMS's Object Explorer node information: the node's name, context path, URN path, its connection and its services.
using System;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INodeInformation : IServiceProvider
    {
        string Name { get; }

        string Context { get; }

        string UrnPath { get; }

        SqlOlapConnectionInfoBase Connection { get; }
    }
}
