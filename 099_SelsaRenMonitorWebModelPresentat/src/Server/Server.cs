/*
 * Identifies a monitored server: its parent and group, its names, whether it is enabled, and the
 * authentication type with the user name and password it uses.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class Server
    {
        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public Guid GroupId { get; set; }
        public string Name { get; set; }
        public string MachineName { get; set; }
        public string ServerFullName { get; set; }
        public bool Enabled { get; set; }
        public ServerAuthenticationType AuthenticationType { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
