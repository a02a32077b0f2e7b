using System;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    /// <summary>
    /// One node (or failover server) of a clustered service being added.
    /// </summary>
    public class ServiceNodeModel
    {
        public Guid Id { get; set; }
        public string ServerName { get; set; }
        public string MachineName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public ClusterType ClusterType { get; set; }
        public Guid? ClusterParent { get; set; }
    }
}
