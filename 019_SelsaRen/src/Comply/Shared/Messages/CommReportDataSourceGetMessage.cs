/*
 * Serializable message holding two plain strings, keyed by user name. The constructor sets only
 * Username, and UserOptionsXml stays null until its setter runs.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportDataSourceGetMessage : CommMessageBase
    {
        public CommReportDataSourceGetMessage(string username)
        {
            Username = username;
        }

        public CommReportDataSourceGetMessage()
        {
        }

        public string Username { get; set; }

        public string UserOptionsXml { get; set; }
    }
}
