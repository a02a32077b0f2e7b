/*
 * Records the thread running DoWork so that Abort can interrupt it; OnDoWork catches the resulting
 * ThreadAbortException and reports the run as cancelled instead of failed.
 */
using System.ComponentModel;
using System.Threading;

namespace SelsaRen.Comply
{
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
            finally
            {
                workerThread = null;
            }
        }

        /// <summary>
        /// Does nothing when no DoWork handler is running, because OnDoWork clears the field once
        /// work ends.
        /// </summary>
        public void Abort()
        {
            if (workerThread != null)
            {
                workerThread.Abort();
                workerThread = null;
            }
        }
    }
}
