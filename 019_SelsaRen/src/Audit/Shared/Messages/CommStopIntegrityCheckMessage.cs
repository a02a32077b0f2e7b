using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to signal that integrity check should stop
    /// </summary>
    [Serializable]
    public class CommStopIntegrityCheckMessage : CommMessageBase
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommStopIntegrityCheckMessage"/> class.
        /// </summary>
        public CommStopIntegrityCheckMessage()
        {
            // Keep it
        }

        #endregion
    }
}
