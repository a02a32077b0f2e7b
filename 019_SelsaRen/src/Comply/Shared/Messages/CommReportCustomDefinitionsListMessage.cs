/*
 * Serializable message keyed by user name, with a second string holding custom report definitions
 * as XML. The constructor sets only Username, so the XML stays null until set.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportCustomDefinitionsListMessage : CommMessageBase
    {
        public CommReportCustomDefinitionsListMessage(string username)
        {
            Username = username;
        }

        public CommReportCustomDefinitionsListMessage()
        {
        }

        public string Username { get; set; }

        public string CustomReportDefinitionsXml { get; set; }
    }
}
