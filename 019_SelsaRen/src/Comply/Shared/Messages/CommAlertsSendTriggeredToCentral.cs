/*
 * Serializable message carrying triggered alerts as one already serialized string. The
 * parameterless constructor leaves that string null until the setter fills it.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommAlertsSendTriggeredToCentral : CommMessageBase
    {
        public CommAlertsSendTriggeredToCentral()
        {
        }

        public CommAlertsSendTriggeredToCentral(string serializedTriggeredAlerts)
        {
            SerializedTriggeredAlerts = serializedTriggeredAlerts;
        }

        public string SerializedTriggeredAlerts { get; set; }
    }
}
