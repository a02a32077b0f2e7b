using System;
using SelsaRen.Audit.Shared.Reports;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Saves a user's report options as one XML string.
    /// </summary>
    [Serializable]
    public class CommReportUserOptionsSaveMessage : CommMessageBase
    {
        /// <summary>
        /// Both values are stored as given, with no null or empty checks.
        /// </summary>
        public CommReportUserOptionsSaveMessage(string username, string userOptionsXml)
        {
            // Username decides whose options are overwritten.
            Username = username;
            UserOptionsXml = userOptionsXml;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportUserOptionsSaveMessage"/>
        /// </summary>
        public CommReportUserOptionsSaveMessage()
        {            
        }

        /// <summary>
        /// The user for which the options are going to be saved
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Serialized xml representation of user options
        /// </summary>
        public string UserOptionsXml { get; set; }
    }
}
