using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Threading;

namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Processed can be incremented from several threads, while Done, Cancel and the events are
    /// plain members.
    /// </summary>
    public class ProgressDispatcher
    {
        /// <summary>
        /// FireDataIntegrityFinished
        /// </summary>
        public event EventHandler ProcessingFinished;

        public event EventHandler<TamparedEntityEventArgs> TamperedEntityDetected;
        
        /// <summary>
        /// Tells us if process is finish
        /// </summary>
        public bool Done { get; private set; }

        /// <summary>
        /// Set to cancel processing (e.g. because of an error)
        /// </summary>
        public bool Cancel { get; set; }

        private long m_processed;
        /// <summary>
        /// Number of processed items. (slide on the progress bar)
        /// </summary>
        public long Processed { 
            get { return m_processed; } 
        }

        /// <summary>
        /// Number of items that are needed for processing.
        /// </summary>
        public long TotalCount {get; internal set;}

        internal void IncrementProgress()
        {
            // Interlocked keeps concurrent increments from being lost; reads through Processed are
            // not synchronized.
            Interlocked.Increment(ref m_processed);
        }

        internal void OnProcessingFinished()
        {
            // Done is set before subscribers run, so a handler already sees it as true.
            Done = true;
            if (ProcessingFinished != null)
                ProcessingFinished(this, EventArgs.Empty);
        }

        internal void SignalTamperedEntity(TamperedEntity entity)
        {
            // Without subscribers a detected tampered entity is dropped silently.
            if (TamperedEntityDetected != null)
                TamperedEntityDetected(this, new TamparedEntityEventArgs(entity));
        }
    }
}
