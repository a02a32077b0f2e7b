using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.ExtendedPropertyEditor.Classes {
    internal class EpeProgressinfo : IProgressInfo {
        private Thread m_worker;
        public bool IsStopped { get; private set; }
        public List<string> Steps { get; set; }

        /// <summary>
        /// Cancel working thread
        /// </summary>
        public void CancelWork() {
            if (m_worker != null) {
                // Abort raises ThreadAbortException inside the worker. IsStopped is set whether or
                // not the worker ever started.
                m_worker.Abort();
                IsStopped = true;
                // Joining a thread that was never started would throw, so that case is skipped.
                // Otherwise the wait is capped at 150 ms.
                if (m_worker.ThreadState != ThreadState.Unstarted)
                    m_worker.Join(150);
            }
        }

        /// <summary>
        /// Return List of steps to form user interface
        /// </summary>
        /// <returns></returns>
        public List<string> InitializeSteps() {
            return Steps;
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Create thread for working
        /// </summary>
        /// <returns></returns>
        public bool StartWork() {
            //Create thread for starting working
            m_worker = new Thread(OnStartWorkInternal) { Name = "ProcessThread" };
            m_worker.Start();
            // The caller blocks until the worker ends, polling every 500 ms, so the return can lag
            // completion by up to half a second.
            while (m_worker.IsAlive) {
                Thread.Sleep(500);
            }
            // Returns false only when the worker ended by abort.
            return !(m_worker.ThreadState == ThreadState.Aborted);
        }

        public event EventHandler StartWorkInternal;

        public virtual void OnStartWorkInternal() {
            // With no subscribers the worker ends at once and StartWork returns true.
            if (StartWorkInternal != null) {
                StartWorkInternal(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Change to next step
        /// </summary>
        /// <param name="maxSteps"> how many total steps want to display in stepProgress</param>
        public void StartStep(int maxSteps = 0) {
            // Without a ProgressUpdate the step change is silently ignored.
            if (ProgressUpdate != null)
                ProgressUpdate.StartStep(maxSteps);
        }
    }
}
