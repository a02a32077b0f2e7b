using System;
using System.Threading;

namespace SelsaRen.Complete.Helpers
{
	/// <summary>
	/// Timer class for working within thread.
	/// Inits with a static core interval.
	/// </summary>
	internal class ThreadTimer : IDisposable
	{
		#region Constants

		/// <summary>
		/// Each loop pass sleeps this many ms, and tick intervals are whole multiples of it, so 50
		/// ms is the finest resolution.
		/// </summary>
		private const int INTERVAL_CORE = 50;
		private const int MINIMAL_INTERVAL_COUNT = 1;
		private const ThreadPriority PRIORITY = ThreadPriority.Lowest;

		#endregion

		#region Members

		private bool m_needStop = false;
		private Thread m_thread = null;
		private ThreadTimerTick m_tick = null;
        private int m_intervalTimes = 0;

		#endregion

		#region Delegates

		internal delegate void ThreadTimerTick();

		#endregion

		#region Properties

		/// <summary>
		/// Event that occur every x times within a given interval
		/// </summary>
		public ThreadTimerTick Tick
		{
			get
			{
				return m_tick;
			}
			set
			{
				m_tick = value;
			}
		}

		/// <summary>
		/// Rounds a given interval to times that is divide by the timer's static interval 
		/// </summary>
		public int Interval
		{
			set
			{
				// Converts ms to a count of 50 ms passes, truncating. 1000 gives 20, 120 gives 2
				// (100 ms), and anything up to 50 gives 1. Set this before Start, because the loop
				// divides by the count.
				m_intervalTimes = (value <= INTERVAL_CORE) ? MINIMAL_INTERVAL_COUNT : value / INTERVAL_CORE;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Start the timer.
		/// </summary>
		internal void Start()
		{
			// Reset so that a flag left by an earlier Stop does not end the new loop at once.
			m_needStop = false;
			m_thread = new Thread(BackgroundProcess);
			m_thread.Priority = PRIORITY;
			m_thread.Start();
		}

		/// <summary>
		/// Stop the timer and try to close the thread safely with a given max wait time.
		/// </summary>
		/// <param name="maxWaitInterval">Max interval to wait for the thread to stop</param>
		internal void Stop(int maxWaitInterval)
		{
			if (m_thread != null)
			{
				// The loop reads this flag once per pass. Priority is raised below so the
				// lowest-priority thread gets scheduled and sees it.
				m_needStop = true;
				// try close safe
				m_thread.Priority = ThreadPriority.Normal;
				// Polls in 100 ms steps, so Stop(500) waits at most five polls before aborting.
				int waitTime = 0;
				while (m_thread.IsAlive)
				{
					Thread.Sleep(100);
					waitTime += 100;
					if (waitTime >= maxWaitInterval)
					{
						// force thread stop
						m_thread.Abort();
						CompleteLogger.Instance.Warning("Thread ThreadTimer was aborted");
						break;
					}
				}
				m_thread = null;
			}
		}

		/// <summary>
		/// Handles the thread background process
		/// </summary>
		private void BackgroundProcess()
		{
			int innerCounter = 0;
			
			while (!m_needStop)
			{
				innerCounter += 1;
				if (innerCounter % m_intervalTimes == 0)
				{
					if (m_tick != null)
					{
						try
						{
							// Runs on the timer thread, and its run time adds to the period.
							// Exceptions are logged so that one failing tick does not end the
							// loop.
							m_tick();
						}
                        catch (Exception exc)
                        {
                            CompleteLogger.Instance.Exception(exc);
                        }
					}
				}
				Thread.Sleep(INTERVAL_CORE);
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		///	Stops the timer, waiting up to 500 ms for the thread to end. 
		/// </summary>
		public void Dispose()
		{
			// Cleared first so that no tick fires while waiting for the thread to end.
			m_tick = null;
			this.Stop(500);
			m_thread = null;
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
