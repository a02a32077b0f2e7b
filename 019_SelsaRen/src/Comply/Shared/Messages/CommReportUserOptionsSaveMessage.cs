/*
 * Serializable message carrying a user name and an options string in XML. The two-argument
 * constructor sets both, and the parameterless one leaves both null for the setters.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportUserOptionsSaveMessage : CommMessageBase
    {
        public CommReportUserOptionsSaveMessage(string username, string userOptionsXml)
        {
            Username = username;
            UserOptionsXml = userOptionsXml;
        }

        public CommReportUserOptionsSaveMessage()
        {
        }

        public string Username { get; set; }

        public string UserOptionsXml { get; set; }
    }
}
