/*
 * Serializable message carrying a user name and a custom report definition as XML text. The
 * two-argument constructor sets both, and the parameterless one leaves both null.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportCustomDefinitionSaveMessage : CommMessageBase
    {
        public CommReportCustomDefinitionSaveMessage(string username, string customDefinitionXml)
        {
            Username = username;
            CustomDefinitionXml = customDefinitionXml;
        }

        public CommReportCustomDefinitionSaveMessage()
        {
        }

        public string Username { get; set; }

        public string CustomDefinitionXml { get; set; }
    }
}
