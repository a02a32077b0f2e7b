/*
 * Message carrying an array of before/after audit events, set through the constructor or through
 * the Events property.
 */
using System;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommBeforeAfterPackageMessage : CommMessageBase
    {
        #region Constructors

        /// <summary>
        /// Leaves Events null.
        /// </summary>
        public CommBeforeAfterPackageMessage()
        {
        }

        /// <summary>
        /// Stores the caller's array reference without copying it, so later changes to the array
        /// show through.
        /// </summary>
        public CommBeforeAfterPackageMessage(BeforeAfterAuditEvent[] events)
        {
            Events = events;
        }

        #endregion

        #region Public Properties

        public BeforeAfterAuditEvent[] Events { get; set; }

        #endregion
    }
}
