/*
 * Lets a caller wait, with a timeout, until queued wait handles have been waited on by a
 * background processor. AddWaitHandle resets m_mainEvent and queues the handle, and ProcessWork
 * blocks on each handle. AfterWakeupAction resets the event and raises StartProcessWaitEvent,
 * while BeforeSleepAction sets it and raises FinishProcessWaitEvent. WaitAll returns true if the
 * event is set within the timeout. Both event handlers are invoked directly, so they must be
 * assigned before any handle is added.
 */
using System;
using System.Threading;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal class WaitHandleHelper : IDisposable
    {
        #region Fields

        private EventHandler m_startProcessWaitEvent;
        private EventHandler m_finishProcessWaitEvent;
        private readonly BackgroundProcessorOnDelegate<WaitHandle> m_backgroundProcessor =
            new BackgroundProcessorOnDelegate<WaitHandle>();
        /// <summary>
        /// Starts signaled, so WaitAll returns true at once while no handle has been added.
        /// </summary>
        private readonly ManualResetEvent m_mainEvent =
            new ManualResetEvent(true);

        #endregion

        internal WaitHandleHelper()
        {
            m_backgroundProcessor.ProcessWorkHandler = new BackgroundProcessorOnDelegate<WaitHandle>.ProcessWorkDelegate(ProcessWork);
            m_backgroundProcessor.BeforeSleepActionHandler = new
                BackgroundProcessorOnDelegate<WaitHandle>.AfterWakeupActionDelegate(BeforeSleepAction);
            m_backgroundProcessor.AfterWakeupActionHandler = new
                BackgroundProcessorOnDelegate<WaitHandle>.AfterWakeupActionDelegate(AfterWakeupAction);
            m_backgroundProcessor.Initialize("WaitHandle thread");
        }
        #region Properties
        internal EventHandler StartProcessWaitEvent
        {
            get
            {
                return m_startProcessWaitEvent;
            }
            set
            {
                m_startProcessWaitEvent = value;
            }
        }
        internal EventHandler FinishProcessWaitEvent
        {
            get
            {
                return m_finishProcessWaitEvent;
            }
            set
            {
                m_finishProcessWaitEvent = value;
            }
        }
        #endregion

        #region Methods

        private static void ProcessWork(WaitHandle handle)
        {
            if (handle != null)
            {
                try
                {
                    handle.WaitOne();
                }
                catch (ObjectDisposedException exception)
                {
                    FormattingLogger.Instance.Error("Error on wait.");
                    FormattingLogger.Instance.Exception(exception);
                }
            }
        }
        private void BeforeSleepAction()
        {
            m_mainEvent.Set();
            m_finishProcessWaitEvent(this, null);
        }

        private void AfterWakeupAction()
        {
            m_mainEvent.Reset();
            m_startProcessWaitEvent(this, null);
        }

        internal void AddWaitHandle(WaitHandle waitHandle)
        {
            m_mainEvent.Reset();
            m_backgroundProcessor.AddTask(waitHandle);
        }

        internal bool WaitAll(TimeSpan timeSpan)
        {
            return m_mainEvent.WaitOne(timeSpan, false);
        }
        public void Dispose()
        {
            m_backgroundProcessor.Stop(0);
            m_backgroundProcessor.Dispose();
            // Setting the event before closing it releases any caller blocked in WaitAll.
            m_mainEvent.Set();
            m_mainEvent.Close();
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
