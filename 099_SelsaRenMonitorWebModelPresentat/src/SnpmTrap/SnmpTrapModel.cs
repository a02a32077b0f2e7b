using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.SnpmTrap
{
    /// <summary>
    /// One SNMP trap receiver as the settings page shows and edits it.
    /// </summary>
    public class SnmpTrapModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Community { get; set; }
        public int Version { get; set; }
        public bool SnmpAlertAction { get; set; }
    }
}
