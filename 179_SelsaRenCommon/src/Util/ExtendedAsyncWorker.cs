/*
 * Runs WorkerMethod on a BackgroundWorker thread and passes its result to FinishMethod on
 * completion. BackgroundWorker raises the completion event on the synchronization context that was
 * current when Start ran.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Common.Util
{
    public class ExtendedAsyncWorker<T>
    {
        private BackgroundWorker m_backgroundWorker = new BackgroundWorker();

        public ExtendedAsyncWorker(Func<T> workerMethod, Action<T> finishMethod)
        {
            WorkerMethod = workerMethod;
            FinishMethod = finishMethod;
        }

        private Action<T> FinishMethod { get; set; }

        private Func<T> WorkerMethod { get; set; }

        public void Start()
        {
            m_backgroundWorker.DoWork += new DoWorkEventHandler(m_backgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_backgroundWorker_RunWorkerCompleted);

            m_backgroundWorker.RunWorkerAsync();
        }

        private void m_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = WorkerMethod.Invoke();
        }

        void m_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the worker throws, the exception is dropped and FinishMethod receives
            // default(T), such as null or 0.
            FinishMethod.Invoke(e.Error == null ? (T)e.Result : default(T));
        }
    }
}
