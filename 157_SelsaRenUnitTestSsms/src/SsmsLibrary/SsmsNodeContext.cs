using System;
using System.Linq;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms.ContextParser;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// An Object Explorer node read from its context path: server, database, schema (test class) and stored procedure (test)
    /// </summary>
    public class SsmsNodeContext : IMappedObject
    {
        public SsmsNodeContext(INodeInformation node)
        {
            ServiceProvider = node;
            ConnectionString = node.Connection == null ? null : node.Connection.ConnectionString;

            var segments = NodeContextParser.Parse(node.Context ?? string.Empty);
            foreach (var segment in segments)
            {
                switch (segment.NodeTypeName)
                {
                    case "Server":
                        Server = segment["Name"];
                        break;
                    case "Database":
                        Database = segment["Name"];
                        break;
                    case "Schema":
                        Schema = segment["Name"];
                        break;
                    case "StoredProcedure":
                        Schema = segment["Schema"];
                        break;
                }
            }

            if (string.IsNullOrEmpty(Server) && node.Connection != null)
                Server = node.Connection.ServerName;

            var last = segments.LastOrDefault();
            if (last == null)
                return;

            Name = last["Name"];
            switch (last.NodeTypeName)
            {
                case "Server":
                    NodeType = ObjectType.Server;
                    break;
                case "Database":
                    NodeType = ObjectType.SqlDatabase;
                    break;
                case "Schema":
                    NodeType = ObjectType.Schema;
                    break;
                case "StoredProcedure":
                    NodeType = ObjectType.StoredProcedure;
                    break;
            }
        }

        public IServiceProvider ServiceProvider { get; private set; }
        public ObjectType NodeType { get; private set; }
        public string ConnectionString { get; private set; }
        public string Server { get; private set; }
        public string Database { get; private set; }
        public string Schema { get; private set; }
        public string Name { get; private set; }
    }
}
