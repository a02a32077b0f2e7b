/*
 * Message naming an exported report id together with a user name.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommReportExportRemoveMessage : CommMessageBase
    {
        #region Constructors

        /// <summary>
        /// Stores both values without checking them, so a null username stays null.
        /// </summary>
        public CommReportExportRemoveMessage(Guid exportedReportId, string username)
        {
            ExportedReportId = exportedReportId;
            Username = username;
        }


        /// <summary>
        /// Leaves the id at the Guid default and Username null.
        /// </summary>
        public CommReportExportRemoveMessage()
            : base()
        {
            
        }

        #endregion

        #region Properties
    

        public Guid ExportedReportId { get; set; }

        public string Username { get; set; }
        #endregion

    }
}
