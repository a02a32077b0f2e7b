/*
 * Describes a monitored machine under a parent as a serializable data contract record, with its
 * name, IP address and login credentials. It exposes MachineName as Name.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorMachine : MonitorPoco<MonitorMachine>, IEnabled, IParent
    {
        [DataMember]
        public override System.Guid Id { get; set; }
        [DataMember]
        public System.Guid ParentId { get; set; }
        [DataMember]
        public string MachineName { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        /// <summary>
        /// IP is a plain string, and nothing here checks its format.
        /// </summary>
        [DataMember]
        public string IP { get; set; }
        [DataMember]
        [Updatable]
        public string Username { get; set; }
        [DataMember]
        [Updatable]
        public string Password { get; set; }
        /// <summary>
        /// Read-only alias with no DataMember attribute, so it is computed from MachineName and
        /// never serialized itself.
        /// </summary>
        public string Name
        {
            get
            {
                return MachineName;
            }
        }
        public MonitorMachine()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorMachines";
    }
}
