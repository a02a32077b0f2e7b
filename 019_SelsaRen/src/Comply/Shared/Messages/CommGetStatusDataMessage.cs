/*
 * Serializable status snapshot holding an event count, details of the last event, the overall
 * system status, per-instance statuses and a flag for stale lookups. Everything is set through
 * setters. LastEventRecieved is nullable, so it can stay unset.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.SystemStatus;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    public class CommGetStatusDataMessage : CommMessageBase
    {
        public CommGetStatusDataMessage()
        {
        }

        public long NumberOfEvents { get; set; }
        public DateTimeOffset? LastEventRecieved { get; set; }
        public string LastEventTextData { get; set; }
        public OperationType LastEventOperationType { get; set; }
        public Status.SystemStatus SystemStatus { get; set; }
        public IEnumerable<InstanceStatus> Statuses { get; set; }
        public bool AreLookupsStale { get; set; }
    }
}
