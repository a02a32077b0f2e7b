/*
 * Base for handlers that recognise exceptions of type T and poll a recovery check on a timer. In
 * continual mode the timer runs from construction and keeps polling. Otherwise it starts on the
 * first handled exception and stops once CheckExceptionAsync reports true. Subclasses supply the
 * check, and the base version always reports false.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Defrag.Shared
{
    public abstract class ExceptionHandler<T> : IExceptionHandler, IDisposable
        where T : Exception
    {
        private readonly bool m_continual;

        private readonly Timer m_timer = new Timer();

        protected ExceptionHandler(double reconnectIntervalSec, bool continual)
        {
            m_continual = continual;

            // Seconds become timer milliseconds, so 5 gives 5000.
            m_timer.Interval = reconnectIntervalSec*1000;
            m_timer.Elapsed += TimerController;
            m_timer.Enabled = continual;
        }

        protected virtual bool IsHandledException(Exception ex)
        {
            return ex is T;
        }

        public virtual bool HandleException(Exception ex)
        {
            var result = IsHandledException(ex);

            // Only one-shot handlers start polling here, because continual ones are already
            // running.
            if (!m_timer.Enabled && !m_continual && result)
            {
                m_timer.Start();
            }

            return result;
        }

        public void Start()
        {
            if (!m_timer.Enabled)
            {
                m_timer.Start();
            }
        }

        /// <summary>
        /// Get or set the timer checking interval in seconds.
        /// </summary>
        public int Interval
        {
            // Reads back whole seconds, so a 2.5 s interval reads as 2.
            get => (int)(m_timer.Interval / 1000);

            set => m_timer.Interval = value * 1000;
        }

        public void Stop()
        {
            if (m_timer.Enabled)
            {
                m_timer.Stop();
            }
        }

        /// <summary>
        /// The timer does not await this handler, so a slow check may still be running when the
        /// next tick starts another.
        /// </summary>
        private async void TimerController(object source, ElapsedEventArgs e)
        {
            if (await CheckExceptionAsync() && !m_continual)
            {
                m_timer.Stop();
            }
        }

        protected virtual Task<bool> CheckExceptionAsync()
        {
            return Task.FromResult(false);
        }

        public void Dispose()
        {
            m_timer.Elapsed -= TimerController;
            m_timer.Dispose();
        }
    }
}
