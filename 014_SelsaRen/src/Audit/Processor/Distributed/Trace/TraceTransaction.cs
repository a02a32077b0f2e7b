/*
 * Collects trace events that belong together under one transaction id, along with an optional
 * overall success flag.
 */
using System.Collections.Generic;

namespace SelsaRen.Audit.Processor.Distributed.Trace
{
    public class TraceTransaction
    {
        public TraceTransaction()
        {
            this.TraceEvents = new List<TraceEvent>();
        }

        public TraceTransaction(TraceEvent traceEvent)
            : this()
        {
            this.TraceEvents.Add(traceEvent);
        }

        /// <summary>
        /// Each constructor starts from the empty list created by the parameterless one, so
        /// TraceEvents is never null. This one appends the given events in order.
        /// </summary>
        public TraceTransaction(IEnumerable<TraceEvent> traceEvents)
            : this()
        {
            this.TraceEvents.AddRange(traceEvents);
        }

        public bool? Success { get; set; }
        public List<TraceEvent> TraceEvents { get; private set; }
        public long? TransactionId { get; set; }
    }
}
