using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Status;
using SelsaRen.Audit.Shared.SystemStatus;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to retrieve the statuses for all the instances
    /// </summary>
    [Serializable]
    public class CommGetStatusDataMessage : CommMessageBase
    {
        /// <summary>
        /// <see cref="CommGetStatusDataMessage"/>
        /// </summary>
        public CommGetStatusDataMessage()
        {            
        }

        /// <summary>
        /// The list of statuses
        /// </summary>
        public IEnumerable<InstanceStatus> Statuses { get; set; }

        /// <summary>
        /// System status
        /// </summary>
        public Status.SystemStatus SystemStatus { get; set; }

        /// <summary>
        /// The size of SelsaRenAudit database
        /// </summary>
        public string DatabaseSize { get; set; }

        /// <summary>
        /// The time of the last event that auditing service recieved
        /// from SSC
        /// </summary>
        public DateTimeOffset? LastEventRecieved { get; set; }

        /// <summary>
        /// The text data of the last event that auditing service recieved
        /// from SSC
        /// </summary>
        public string LastEventTextData { get; set; }

        /// <summary>
        /// The operation type of the last event that auditing service recieved
        /// from SSC
        /// </summary>
        public OperationType LastEventOperationType { get; set; }

        /// <summary>
        /// Number of total events stored in auditing database
        /// </summary>
        public long NumberOfEvents { get; set; }

        /// <summary>
        /// States are lookups data storage is older (stale)
        /// in comparison to metadata
        /// </summary>
        public bool AreLookupsStale { get; set; }
    }
}
