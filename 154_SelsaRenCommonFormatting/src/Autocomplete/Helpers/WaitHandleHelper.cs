/*
 * Lets a caller block until queued wait handles have been waited out. A background processor waits
 * on each handle in turn, and a manual-reset event shows whether work is pending. The event is
 * reset when a handle is queued or the processor wakes, and set again in BeforeSleepAction, so
 * WaitAll returns once the queue is drained.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal class WaitHandleHelper: IDisposable
    {  
        private readonly BackgroundProcessorOnDelegate<WaitHandle> m_backgroundProcessor = new BackgroundProcessorOnDelegate<WaitHandle>();
        /// <summary>
        /// Starts signaled, so WaitAll returns at once when nothing has been queued.
        /// </summary>
        private readonly ManualResetEvent m_mainEvent = new ManualResetEvent(true);

        internal WaitHandleHelper()
        {
            m_backgroundProcessor.ProcessWorkHandler = new BackgroundProcessorOnDelegate<WaitHandle>.ProcessWorkDelegate(ProcessWork);
            m_backgroundProcessor.BeforeSleepActionHandler = new BackgroundProcessorOnDelegate<WaitHandle>.AfterWakeupActionDelegate(BeforeSleepAction);
            m_backgroundProcessor.AfterWakeupActionHandler = new BackgroundProcessorOnDelegate<WaitHandle>.AfterWakeupActionDelegate(AfterWakeupAction);
            m_backgroundProcessor.Initialize("WaitHandle thread");
        }

        internal EventHandler FinishProcessWaitEvent
        {
            get;
            set;
        }

        internal EventHandler StartProcessWaitEvent
        {
            get; 
            set;
        }

        public void Dispose()
        {
            m_backgroundProcessor.Stop(0);
            m_backgroundProcessor.Dispose();
            // Setting the event before closing it releases any thread blocked in WaitAll.
            m_mainEvent.Set();
            m_mainEvent.Close();
            GC.SuppressFinalize(this); 
        }

        internal void AddWaitHandle(WaitHandle waitHandle)
        {
            // Reset happens before queuing, so a WaitAll that follows cannot succeed before the
            // processor has taken the handle.
            m_mainEvent.Reset();
            m_backgroundProcessor.AddTask(waitHandle);
        }

        internal bool WaitAll(TimeSpan timeSpan)
        {
            // Returns false when the timeout passes while work is still pending.
            return m_mainEvent.WaitOne(timeSpan, false);
        }

        private void AfterWakeupAction()
        {
            m_mainEvent.Reset();
            // Both handlers are invoked without a null check, so they must be assigned before the
            // processor runs these actions.
            StartProcessWaitEvent.Invoke(this, null);
        }

        private void BeforeSleepAction()
        {
            m_mainEvent.Set();
            FinishProcessWaitEvent.Invoke(this, null);
        }
        
        private static void ProcessWork(WaitHandle handle)
        {
            if (handle != null)
            {
                try
                {
                    handle.WaitOne();
                }
                catch (ObjectDisposedException ex)
                {
                    // A handle disposed before or during the wait is logged and skipped, so the
                    // worker keeps processing.
                    FormattingLogger.Instance.Error("Error on wait.");
                    FormattingLogger.Instance.Exception(ex);
                }
            }
        }
        
    }
}
