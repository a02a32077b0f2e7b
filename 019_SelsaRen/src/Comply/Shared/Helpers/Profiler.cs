using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace SelsaRen.Comply.Shared.Helpers
{
	/// <summary>
	/// Purpose: Provides high performance tools for CPU scalability
	/// measurements and performance investigation.
	/// </summary>
	public class Profiler
	{
		private int m_currentLevel;

		public Stopwatch Stopwatch { get; private set; }
		public ProfilerResults Results { get; private set; }

		/// <summary>
		/// Use this when using profiler in multi-threaded scenario to separate
		/// results of every thread.
		/// </summary>
		public string CurrentSeriesKey { get; set; }

		public Profiler()
		{
			Stopwatch = new Stopwatch();
			Results = new ProfilerResults();
		}

		/// <summary>
		/// With the Conditional attribute, calls to these methods are removed unless DEBUG is
		/// defined at the call site.
		/// </summary>
		[Conditional("DEBUG")]
		public void StartProfiling(string seriesKey)
		{
			m_currentLevel = 0;

			// Restart zeroes the stopwatch and starts it again, whether or not it was running,
			// so every series begins at zero.
			Stopwatch.Restart();

			CurrentSeriesKey = seriesKey;
			// A repeated series key replaces the earlier marks for that key.
			Results.Results[CurrentSeriesKey] = new List<ProfilerMark>();
		}

		[Conditional("DEBUG")]
		public void StopProfiling(bool silent = false)
		{
			Stopwatch.Stop();

			// A positive level means some MarkStart calls have no matching MarkStop. The messages
			// left on the stack are listed in the exception.
			if (m_currentLevel > 0)
			{
				var resultsCsv = Results.LastMark.Select(m => m.Message).Distinct().ToArray();
				throw new Exception("Some profiler StartMark() calls weren't followed by a call to MarkStop(): " + string.Join(", ", resultsCsv));
			}
		}

		[Conditional("DEBUG")]
		public void MarkStart(string message)
		{
			var mark = new ProfilerMark
			{
				Message = message,
				ElapsedTicksStart = Stopwatch.ElapsedTicks,
				Level = m_currentLevel
			};

			Results.LastMark.Push(mark);
			// The mark is stored by reference, so MarkStop later fills in the stop ticks of this
			// same entry.
			Results.Results[CurrentSeriesKey].Add(mark);
			m_currentLevel++;
		}

		[Conditional("DEBUG")]
		public void MarkStop()
		{
			// Pop throws when MarkStop is called with no open mark.
			m_currentLevel--;
			var lastMark = Results.LastMark.Pop();

			// These are Stopwatch ticks, not TimeSpan ticks, so SecondsDelta is only exact when
			// the Stopwatch frequency is 10,000,000.
			lastMark.ElapsedTicksStop = Stopwatch.ElapsedTicks;
		}

		// helper to persist results so we could look at them later
		[Conditional("DEBUG")]
		public void Persist()
		{
			// The 12-hour "hh" format means morning and evening runs at the same clock time give
			// the same file name.
			Serialization.ToLocalFile(Results, "ProfilerResults" + DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss") + ".xml");
			Results.Results.Clear();
		}
	}

	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ProfilerMark
	{
		public int Level { get; set; }
		public string Message { get; set; }
		public long ElapsedTicksStart { get; set; }
		public long ElapsedTicksStop { get; set; }
		/// <summary>
		/// The empty setter lets XmlSerializer include this computed value in the output; incoming
		/// values are ignored.
		/// </summary>
		public long ElapsedTicksDelta
		{
			get => ElapsedTicksStop - ElapsedTicksStart;
			set
			{
			}
		}
		public double SecondsDelta
		{
			get { return TimeSpan.FromTicks(ElapsedTicksDelta).TotalSeconds; }
			set { }
		}
	}

	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class ProfilerResults
	{
		public SerializableDictionary<string, List<ProfilerMark>> Results { get; set; }

		/// <summary>
		/// The open-mark stack is not saved, because NonSerialized affects only binary
		/// serialization and XmlSerializer skips non-public fields.
		/// </summary>
		[NonSerialized]
		internal Stack<ProfilerMark> LastMark;

		public ProfilerResults()
		{
			Results = new SerializableDictionary<string, List<ProfilerMark>>();
			LastMark = new Stack<ProfilerMark>();
		}
	}
}
