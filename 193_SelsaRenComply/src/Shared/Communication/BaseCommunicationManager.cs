/*
 * Runs a background loop that connects through subclass hooks and reconnects when the link drops.
 * The loop thread calls StartInternal once, then every five seconds checks Connected and calls
 * StartInternal again if it is false. Stop sets a shared event that ends the loop, and that event
 * object also serves as the lock, so a reconnect attempt and StopInternal never run together.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
    public abstract class BaseCommunicationManager
    {
        public const int MAX_BUFFER_SIZE = 1048576000;
        public const int DEFAULT_PORT = 64561;

        /// <summary>
        /// The send message timeout.
        /// </summary>
        public const int SEND_MESSAGE_TIMEOUT = 30000;
        

        private List<int> m_protocolPorts = new List<int>();
        private object m_sync = new object();
        private ManualResetEvent m_closeCommunicationEvent = new ManualResetEvent(false);

        protected BaseCommunicationManager()
        {
        }

        public void Start()
        {
            // If Stop was called but the old loop thread is still alive, wait for it to end so
            // that a second loop never runs beside it.
            if (m_messageLoopThread != null && m_messageLoopThread.IsAlive && m_closeCommunicationEvent.WaitOne(0))
            {
                m_messageLoopThread.Join();
            }

            if (m_messageLoopThread == null || !m_messageLoopThread.IsAlive)
            {
                m_messageLoopThread = new Thread(RunMessageLoop);
                m_closeCommunicationEvent.Reset();
                m_messageLoopThread.Start();
            }
        }

        public void Stop()
        {
            m_closeCommunicationEvent.Set();
            
            // The event is set before the lock is taken, so a reconnect already in progress
            // finishes first and the loop then exits instead of retrying after the close.
            lock (m_closeCommunicationEvent)
            {
                StopInternal();
            }
        }

        

        private Thread m_messageLoopThread;

        private void RunMessageLoop()
        {
            StartInternal();

            int timespanToSleep = 5000;
            while (!m_closeCommunicationEvent.WaitOne(timespanToSleep))
            {
                lock (m_closeCommunicationEvent)
                {
                    if (!Connected)
                    {
                        StartInternal();
                    }
                }
            }
        }

        public abstract event EventHandler<SendMessageEventArgs> MessageReceived;
        
        public abstract bool Connected { get; }

        public abstract void StopInternal();

        public abstract bool StartInternal();

        /// <summary>
        /// Waits "timeout" miliseconds for connection to server to be established
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool WaitForConnection(int timeout = 10000)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // Polls every 500 ms, so a false result can come up to about half a second after the
            // timeout; a zero timeout still returns true when already connected.
            while (!Connected)
            {
                if (watch.ElapsedMilliseconds > timeout)
                {
                    return false;
                }
                var sleepinterval = 500;
                Thread.Sleep(sleepinterval);

            }
            return true;

        }

    }
}
