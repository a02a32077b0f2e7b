using System;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// Provides helper methods to measure time intervals.
	/// </summary>
	/// <remarks>This class should be used only for debug purposes only.</remarks>
	public class TimerHelper
	{
		#region Fields

		/// <summary>
		/// Tick count recorded at the last Start or the last read of ElapsedTime.
		/// </summary>
		private long m_ticks;

		#endregion

		#region Properties

		/// <summary>
		/// Gets time elapsed since the timer started.
		/// </summary>
		public long ElapsedTime
		{
			get
			{
				// Uses wall-clock time, so a change to the system clock during the interval
				// distorts the result.
				long time = (DateTime.Now.Ticks - m_ticks) / TimeSpan.TicksPerMillisecond;
				// Reading the value restarts the timer, so each read measures the time since the
				// previous one.
				Start();
				return time;
			}
		}// ElapsedTime property

		#endregion

		#region Methods

		/// <summary>
		/// Starts the timer.
		/// </summary>
		public void Start()
		{
			m_ticks = DateTime.Now.Ticks;
		}// Start method

		#endregion
	}// TimerHelper
}// SelsaRen.Common.GrammarParser.Helpers
