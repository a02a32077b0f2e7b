using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Crd.Api
{
    public static class MonitorServerExtensions
    {
        /// <summary>
        /// Windows login with a user name entered: the server is reached under that account, not the service's.
        /// </summary>
        public static bool IsUsingDifferentAccount(this MonitorServer server)
        {
            return server.AuthenticationType == ServerAuthenticationType.NtAuth && !string.IsNullOrEmpty(server.Username);
        }

        public static string GetUser(this MonitorServer server)
        {
            var parts = (server.Username ?? string.Empty).Split('\\');
            return parts[parts.Length - 1];
        }

        public static string GetDomain(this MonitorServer server)
        {
            var parts = (server.Username ?? string.Empty).Split('\\');
            return parts.Length > 1 ? parts[0] : server.MachineName;
        }

        /// <summary>
        /// The machines a server runs on: the cluster nodes of a failover cluster, else its own machine.
        /// </summary>
        public static List<Guid> ParentMachines(this MonitorServer server)
        {
            var nodes = SharedHelpers.IsFailoverCluster(server.IsClustered) ? SharedHelpers.GetAllClusterNodesByServer(server.Id)?.ToList() : null;
            return nodes != null && nodes.Count > 0 ? nodes.Select(n => n.Id).ToList() : new List<Guid> { server.ParentId };
        }

        /// <summary>
        /// A local account written as ".\user" gets the server's machine name as its domain.
        /// </summary>
        public static void FixDomainForLocalServer(this MonitorServer server)
        {
            if (!string.IsNullOrEmpty(server.Username) && server.Username.StartsWith(".\\"))
            {
                var machine = string.IsNullOrEmpty(server.MachineName) || server.MachineName == "." ? Environment.MachineName : server.MachineName;
                server.Username = machine + server.Username.Substring(1);
            }
        }
    }
}
