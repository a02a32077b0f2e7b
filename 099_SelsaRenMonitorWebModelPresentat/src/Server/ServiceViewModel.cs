/*
 * Collects the settings for adding or editing a monitored service. These are its identity and
 * credentials, group, cluster and listener flags, default database, cloud type, timeouts and
 * encryption. It also holds the database choices, the authentication and cluster types, the node
 * lists and the result of an action.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class ServiceViewModel
    {
        public ServiceViewModel()
        {
            // Only ServiceNodes starts as an empty list; FailoverServers starts null.
            ServiceNodes = new List<ServiceNodeModel>();
        }

        public Guid Id { get; set; }
        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string GroupId { get; set; }
        public bool IsClustered { get; set; }
        public bool IsListener { get; set; }
        public string DefaultDatabase { get; set; }
        public ServerCloudType CloudType { get; set; }
        /// <summary>
        /// Both timeouts are plain integers, with no unit fixed in this class.
        /// </summary>
        public int ConnectionTimeout { get; set; }
        public int ExecutionTimeout { get; set; }
        public bool EncryptedConnection { get; set; }
        public string ClusterCaption { get; set; }
        public bool ShowAllDatabases { get; set; }
        public bool AddAllDatabases { get; set; }
        public Service.AuthenticationType AuthenticationType { get; set; }
        public ClusterType ClusterType { get; set; }
        public List<ServiceNodeModel> ServiceNodes { get; set; }
        public List<ServiceNodeModel> FailoverServers { get; set; }
        public HubActionResult ActionResult { get; set; }
    }
}
