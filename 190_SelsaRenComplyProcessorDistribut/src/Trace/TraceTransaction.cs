using System.Collections.Generic;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
	/// <summary>
	/// Class defining a transaction that is building up of trace events
	/// </summary>
	public class TraceTransaction
	{
		/// <summary>
		/// TraceEvents is never null after construction, so callers can add without checking.
		/// </summary>
		public TraceTransaction()
		{
			this.TraceEvents = new List<TraceEvent>();
		}

		public TraceTransaction(TraceEvent traceEvent)
			: this()
		{
			this.TraceEvents.Add(traceEvent);
		}

		public TraceTransaction(IEnumerable<TraceEvent> traceEvents)
			: this()
		{
			// Throws if traceEvents is null.
			this.TraceEvents.AddRange(traceEvents);
		}

		/// <summary>
		/// Gets trace event that is part of a current transaction
		/// </summary>
		public List<TraceEvent> TraceEvents { get; private set; }

		/// <summary>
		/// Gets or sets text data out of a latest trace event that is part of a 
		/// current transaction
		/// </summary>
		public string TextData { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether latest trace event that is 
		/// part of a current transaction is success
		/// </summary>
		public bool? Success { get; set; }

		/// <summary>
		/// Gets or sets the transaction id
		/// </summary>
		public long? TransactionId { get; set; }
	}
}
