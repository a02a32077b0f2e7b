using System.Diagnostics;
using System.Threading;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Base communication manager.
	/// </summary>
	public abstract class BaseCommunicationManager
	{
		/// <summary>
		/// Max buffer size
		/// </summary>
		public const int MAX_BUFFER_SIZE = 1048576000; // 1000 MB

		/// <summary>
		/// Number of miliseconds after which the subscribe service is reseted
		/// </summary>
		public const int PERIODICAL_RESET_MS = 180 * 1000;

		/// <summary>
		/// Default port for master instance manager
		/// </summary>
		public const int DEFAULT_PORT = 64561;

		/// <summary>
		/// Default send message timeout
		/// </summary>
		public const int SEND_MESSAGE_TIMEOUT = 1000*30; // 30 seconds

		private List<int> m_protocolPorts = new List<int>();
		private object m_sync = new object();
		private ManualResetEvent m_closeCommunicationEvent = new ManualResetEvent(false);
		private Thread m_messageLoopThread;

		/// Constructor in the base class which will be called from the derived classes
		protected BaseCommunicationManager()
		{
		}

		/// <summary>
		/// Message received event. Inntended for registering message consumers.
		/// </summary>
		public abstract event EventHandler<SendMessageEventArgs> MessageReceived;

		/// <summary>
		/// Gets if communication for the current object is open
		/// </summary>
		public abstract bool Connected { get; }

		/// <summary>
		/// Try to ping the target object
		/// </summary>
		/// <returns></returns>
		protected abstract bool Ping();

		/// <summary>
		/// Starts communication
		/// </summary>
		public void Start()
		{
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

		/// <summary>
		/// Starts communication and initializes from outside.
		/// </summary>
		/// <returns></returns>
		public abstract bool StartInternal();

		/// <summary>
		/// Stops communicatin and initializes from outside.
		/// </summary>
		public abstract void StopInternal();

		/// <summary>
		/// Stops communicatin
		/// </summary>
		public void Stop()
		{
            m_closeCommunicationEvent.Set();
			lock (m_closeCommunicationEvent)
			{
				StopInternal();
			}
		}

        #region Main Loop

	    private void RunMessageLoop()
        {
            StartInternal();
            const int reconnect_timeout = 5 * 1000;
            while (!m_closeCommunicationEvent.WaitOne(reconnect_timeout))
            {
				lock (m_closeCommunicationEvent)
				{
					if (!Ping())
					{
						LogHelper.Log("Failed to ping target, restarting the communication");
						StartInternal();
					}
				}
            }
        }

        #endregion

		/// <summary>
		/// Wait some specific time for communication is connected.
		/// </summary>
		/// <param name="timeout">Amount of miliseconds to wait for a connection. Default is 10 seconds</param>
		public bool WaitForConnection(int timeout = 1000*10)
		{
			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();
			while (!Connected)
			{
				if (stopWatch.ElapsedMilliseconds > timeout)
				{
					return false;
				}
				
				int sleepTime = 1000/2;
				Thread.Sleep(sleepTime);
			}
			return true;
		}

	}
}
