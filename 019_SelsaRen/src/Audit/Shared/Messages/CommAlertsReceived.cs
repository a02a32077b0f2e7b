/*
 * Message carrying a sequence of alert report entities, with a flag that marks the sequence as
 * partial.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommAlertsReceived : CommMessageBase
    {
        #region Constructors

        /// <summary>
        /// PartialList starts true and Alerts starts null, so a sender must set the flag to false
        /// explicitly.
        /// </summary>
        public CommAlertsReceived()
        {
            PartialList = true;
        }

        #endregion

        #region Properties

        public IEnumerable<AlertReportEntity> Alerts { get; set; }

        public bool PartialList { get; set; }

        #endregion
    }
}
