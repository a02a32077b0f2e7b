using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Request and reply for a user's report options; UserOptionsXml stays null on the request and
    /// the reply fills it in.
    /// </summary>
    [Serializable]
    public class CommReportUserOptionsGetMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes the <see cref="CommReportUserOptionsGetMessage"/>
        /// </summary>
        public CommReportUserOptionsGetMessage(string username)
        {
            // Only the username is set here; UserOptionsXml is left for the reply.
            Username = username;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportUserOptionsGetMessage"/>
        /// </summary>
        public CommReportUserOptionsGetMessage()
        {            
        }

        /// <summary>
        /// Username of the user for which the options are requested
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Serialized xml representation of user options
        /// </summary>
        public string UserOptionsXml { get; set; }
    }
}
