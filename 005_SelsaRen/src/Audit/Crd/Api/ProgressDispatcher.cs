using SelsaRen.Audit.Shared.Types.Entities;
using System;
using System.Threading;


namespace SelsaRen.Audit.Crd.Api
{
    /// <summary>
    /// Progress state shared between the checking code and the event sink; the counter can be
    /// bumped from several threads while the sink reads Processed.
    /// </summary>
    public class ProgressDispatcher
    {
        /// <summary>
        /// Kept as a plain field so Interlocked can update it by reference; a property cannot be
        /// passed by ref.
        /// </summary>
        long m_processed = 0;

        /// <summary>
        /// Raised when tampering activity is detected
        /// </summary>
        public event EventHandler<TamparedEntityEventArgs> TamperedEntityDetected;

        /// <summary>
        /// Occurs when processing is finished
        /// </summary>
        public event EventHandler ProcessingFinished;

        /// <summary>
        /// Set to true from the event sink to request processing abort
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Returns true if processing of all events has finished
        /// </summary>
        public bool Done { get; private set; }

        /// <summary>
        /// Number of processed events so far
        /// </summary>
        public long Processed { get { return m_processed; } }

        /// <summary>
        /// Total number of events to process. May be negative if total is unknown.
        /// </summary>
        public long TotalCount { get; internal set; }

        /// <summary>
        /// Increments the total number of processed entities. Thread safe.
        /// </summary>
        internal void IncrementProgress()
        {
            Interlocked.Increment(ref m_processed);
        }

        /// <summary>
        /// OnProcessingFinished event dispatcher
        /// </summary>
        internal void OnProcessingFinished()
        {
            // Done is set before the event fires, so a handler that reads Done sees true.
            Done = true;
            // Null check covers the case of no subscribers; the unsubscribe race is not guarded.
            if (ProcessingFinished != null)
                ProcessingFinished(this, EventArgs.Empty);
        }

        /// <summary>
        /// Signals a tamper event through TamperedEntityDetected event dispatcher
        /// </summary>
        /// <param name="entity"></param>
        internal void SignalTamperedEntity(TamperedEntity entity)
        {
            if (TamperedEntityDetected != null)
                TamperedEntityDetected(this, new TamparedEntityEventArgs(entity));
        }
    }
}
