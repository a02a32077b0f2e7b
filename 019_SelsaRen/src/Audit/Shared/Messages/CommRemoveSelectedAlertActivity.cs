/*
 * Message carrying the report ids picked for removal.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommRemoveSelectedAlertActivity : CommMessageBase
    {
        #region Constructors

        public CommRemoveSelectedAlertActivity(IEnumerable<Guid> selectedReportIds)
        {
            SelectedReportIds = selectedReportIds;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Being get-only, this can be set only by the constructor. The sequence is stored as
        /// given, neither enumerated nor copied.
        /// </summary>
        public IEnumerable<Guid> SelectedReportIds { get; }

        #endregion
    }
}
