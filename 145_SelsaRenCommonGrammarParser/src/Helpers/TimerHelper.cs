using System;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// Stopwatch on DateTime.Now ticks; call Start before the first read of ElapsedTime.
	/// </summary>
	public class TimerHelper
	{
		#region Constants and Fields

		/// <summary>
		/// Stored ticks.
		/// </summary>
		private long m_ticks;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the elapsed time in ms.
		/// </summary>
		/// <value>The time in milliseconds.</value>
		public long ElapsedTime
		{
			get
			{
				// Uses wall-clock time, so a clock change between reads shifts the result and can
				// make it negative.
				long elapsedTicks = DateTime.Now.Ticks - m_ticks;
				long milliseconds = elapsedTicks / TimeSpan.TicksPerMillisecond;

				// Reading the value restarts the count, so each read gives the time since the
				// previous read.
				Start();

				return milliseconds;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Starts this instance.
		/// </summary>
		public void Start()
		{
			m_ticks = DateTime.Now.Ticks;
		}

		#endregion
	}
}
