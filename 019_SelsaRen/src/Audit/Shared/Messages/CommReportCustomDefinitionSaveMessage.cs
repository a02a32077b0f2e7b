using System;
using SelsaRen.Audit.Shared.Reports;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Saves one custom report definition for a user, sent as an XML string, not as a typed object.
    /// </summary>
    [Serializable]
    public class CommReportCustomDefinitionSaveMessage : CommMessageBase
    {

        /// <summary>
        /// Initializes the <see cref="CommReportCustomDefinitionSaveMessage"/>
        /// </summary>
        /// <param name="username">Username of the user for which the custom definition is saved</param>
        /// <param name="customDefinitionXml">Serialized xml representation of the custom definition</param>
        public CommReportCustomDefinitionSaveMessage(string username, string customDefinitionXml)
        {
            // Neither argument is checked, so a null username or null XML goes through unchanged.
            Username = username;
            // The XML is stored as given; it is not parsed or checked here.
            CustomDefinitionXml = customDefinitionXml;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportCustomDefinitionSaveMessage"/>
        /// </summary>
        public CommReportCustomDefinitionSaveMessage()
        {            
        }

        /// <summary>
        /// Serialized xml representation of the custom definition
        /// </summary>
        public string CustomDefinitionXml { get; set; }

        /// <summary>
        /// Username of the user for which the custom definition is saved
        /// </summary>
        public string Username { get; set; }
    }
}
