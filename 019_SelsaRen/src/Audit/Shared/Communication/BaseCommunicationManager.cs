using System;
using System.Linq;
using System.Threading;

namespace SelsaRen.Audit.Shared.Communication
{
	public abstract class BaseCommunicationManager
	{
		/// <summary>
		/// Starts communication
		/// </summary>
		/// <returns>True, if no errors during initialization</returns>
		public abstract Boolean StartInternal();
		/// <summary>
		/// Stops and close the channel
		/// </summary>
		public abstract void StopInternal();
		/// <summary>
		/// When set, the message loop stops
		/// </summary>
		private readonly ManualResetEvent m_closeCommunicationEvent = new ManualResetEvent(false);
		/// <summary>
		/// Sometimes you need to temporarily stop communication so other managers (instance manager) can do its job without conflicts
		/// </summary>
		private int m_communicationStopTimeout = 0;

		/// <summary>
		/// Connection event, trigered when we open connection to server or vice versa
		/// </summary>
		public event Action<Boolean> OnConnection;
		/// <summary>
		/// Received from remote side and should be processed
		/// </summary>
		public abstract event EventHandler<SendMessageEventArgs> MessageReceived;

		/// <summary>
		/// Message loop on which base CommunicationManager will run
		/// </summary>
		private Thread m_messageLoopThread;
		/// <summary>
		/// Runs message loop. When cancled, communication will stop.
		/// </summary>
		private void RunMessageLoop()
		{
			var connected = StartInternal();
			var delay = 5000;

			OnConnection?.Invoke(connected);

			while (!m_closeCommunicationEvent.WaitOne(delay))
			{
				lock (m_closeCommunicationEvent)
				{
					if (m_communicationStopTimeout != 0)
						Thread.Sleep(m_communicationStopTimeout);
					m_communicationStopTimeout = 0;
					if (!Ping())
					{
						SelsaRen.Common.Logging.Logger.Warning("Failed to ping target, restarting the communication");

						connected = StartInternal();
						OnConnection?.Invoke(connected);

						continue;
					}
					OnConnection?.Invoke(true);
				}
			}
		}
		/// <summary>
		/// Starts communication loop
		/// </summary>
		public void Start()
		{
			if (m_messageLoopThread == null || (m_messageLoopThread.ThreadState & ThreadState.Stopped) != 0)
				m_messageLoopThread = new Thread(RunMessageLoop);

			if (m_messageLoopThread.ThreadState == ThreadState.Unstarted)
			{
				m_closeCommunicationEvent.Reset();
				m_messageLoopThread.Start();
			}
		}

		/// <summary>
		/// Stops communication loop
		/// </summary>
		public void Stop()
		{
			m_closeCommunicationEvent.Set();
			lock (m_closeCommunicationEvent)
			{
				StopInternal();
			}
		}

		/// <summary>
		/// Stops current communication loop for a given amount of time,
		/// init possible new one after timout,
		/// uninitiated instances will be rejected from sending again
		/// </summary>
		public void StopCommunicationFor(Int32 timeout)
		{
			m_communicationStopTimeout = timeout;
			StopInternal();
		}

		public const int MAX_BUFFER_SIZE = 1048576000;
		public const int PERIODICAL_RESET_MS = 180000;
		public const int SEND_MESSAGE_TIMEOUT = 30000;

		/// <summary>
		/// Blocks the caller thread until connection to service is established
		/// </summary>
		/// <param name="timeout">waiting timeout</param>
		public Boolean WaitForConnection(Int32 timeout = 10000)
		{
			var sw = new System.Diagnostics.Stopwatch();
			sw.Start();
			while (!Connected)
			{
				if (sw.ElapsedMilliseconds > timeout)
					return false;
				Thread.Sleep(500);
			}
			return true;
		}

		/// <summary>
		/// Returns true, if communication is completly initiated, fasle if communication is uninitialized
		/// </summary>
		public abstract Boolean Connected { get; }

		/// <summary>
		/// The port all clients are connected to
		/// </summary>
		public const Int32 DEFAULT_PORT = 64561;

		protected abstract Boolean Ping();
	}
}
