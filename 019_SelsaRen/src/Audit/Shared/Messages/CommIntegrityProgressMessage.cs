using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to communicate progress of data integrity check
    /// </summary>
    [Serializable]
    [KnownType(typeof(TamperedEntity))]
    public class CommIntegrityProgressMessage : CommMessageBase
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommIntegrityProgressMessage"/> class.
        /// </summary>
        public CommIntegrityProgressMessage()
        {
            // Keep it
        }

        #endregion

        /// <summary>
        /// Tampered entities and tables may arrive in partial batches until Finished is true.
        /// </summary>
        public bool Finished { get; set; }
        public long ProcessedObjects { get; set; }
        public IEnumerable<TamperedEntity> TamperedEntities { get; set; }
        public IEnumerable<SelsaRen.Audit.Shared.Types.TamperedTable> TamperedTables { get; set; }
    }
}
