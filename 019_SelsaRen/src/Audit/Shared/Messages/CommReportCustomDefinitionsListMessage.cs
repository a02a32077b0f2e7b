using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Request and reply for a user's custom report definitions; the list travels as one XML
    /// string, so it stays empty until the reply fills it in.
    /// </summary>
    [Serializable]
    public class CommReportCustomDefinitionsListMessage : CommMessageBase
    {

        /// <summary>
        /// Initializes the <see cref="CommReportCustomDefinitionsListMessage"/>
        /// </summary>
        /// <param name="username">The username for which the custom definitions list was requested</param>
        public CommReportCustomDefinitionsListMessage(string username)
        {
            // The username is taken as given: null or empty is not checked here.
            Username = username;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportCustomDefinitionsListMessage"/>
        /// </summary>
        public CommReportCustomDefinitionsListMessage()
        {            
        }

        /// <summary>
        /// Serialized xml representation of the custom definitions list
        /// </summary>
        public string CustomReportDefinitionsXml { get; set; }

        /// <summary>
        /// Username of the user for which the custom definitions list is stored
        /// </summary>
        public string Username { get; set; }
    }
}
