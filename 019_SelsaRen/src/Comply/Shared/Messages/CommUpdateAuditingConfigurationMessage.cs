/*
 * Serializable message sending UiData for one instance with a user name, plus a WarningMessage
 * string that neither constructor sets, so it stays null until assigned. The parameterless
 * constructor leaves every member at its default.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommUpdateAuditingConfigurationMessage : CommMessageBase
    {
        public CommUpdateAuditingConfigurationMessage()
        {

        }

        public CommUpdateAuditingConfigurationMessage(UiData data, InstanceId instanceId, string userName)
        {
            InstanceId = instanceId;
            Username = userName;
            Data = data;
        }

        public InstanceId InstanceId { get; set; }

        public UiData Data { get; set; }

        public string Username { get; set; }

        public string WarningMessage { get; set; }        
    }
}
