/*
 * Communication identifier that stores a server name, first checked by
 * CodeContract.ArgumentNotNull, together with a fixed manager Id string.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Communication
{
    [Serializable, Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class ManagerCommunicatonId : CommunicationId
    {
        public ManagerCommunicatonId(string serverName)
        {
            CodeContract.ArgumentNotNull(serverName, "serverName");

            this.ServerName = serverName;
            this.Id = "SelsaRenManager";
        }
    }
}
