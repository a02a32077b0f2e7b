/*
 * Communication identifier that pairs the supplied server name with the fixed Id
 * "InstanceManager", so every instance for one server carries the same Id.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
    [Serializable, Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class InstanceManagerCommunicationId : CommunicationId
    {
        public InstanceManagerCommunicationId(string serverName)
        {
            this.ServerName = serverName;
            this.Id = "InstanceManager";
        }
    }
}
