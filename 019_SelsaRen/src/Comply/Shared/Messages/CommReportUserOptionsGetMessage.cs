/*
 * Serializable message keyed by user name. The constructor fills only Username, and the
 * UserOptionsXml string stays null until set.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportUserOptionsGetMessage : CommMessageBase
    {
        public CommReportUserOptionsGetMessage(string username)
        {
            Username = username;
        }

        public CommReportUserOptionsGetMessage()
        {
        }

        public string Username { get; set; }

        public string UserOptionsXml { get; set; }
    }
}
