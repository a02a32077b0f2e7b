/*
 * Message naming one report definition id for deletion, set by the constructor or by the property.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommReportCustomDefinitionDeleteMessage : CommMessageBase
    {
        #region Constructors


        public CommReportCustomDefinitionDeleteMessage(Guid reportDefinitionId)
        {
            ReportDefinitionId = reportDefinitionId;
        }


        /// <summary>
        /// Leaves ReportDefinitionId at the Guid default until the property is set.
        /// </summary>
        public CommReportCustomDefinitionDeleteMessage()
            :base()
        {
            
        }

        #endregion

        #region Properties

        public Guid ReportDefinitionId { get; set; }

        #endregion

    }
}
