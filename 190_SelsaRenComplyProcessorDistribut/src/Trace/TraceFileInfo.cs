namespace SelsaRen.Comply.Processor.Distributed.Trace
{
	/// <summary>
	/// Class defining a trace file information
	/// </summary>
	public class TraceFileInfo
	{
		/// <summary>
		/// Overload operator !=
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns>true if not equal, otherwise false</returns>
		public static bool operator !=(TraceFileInfo a, TraceFileInfo b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Overload operator ==
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns>true if equal, otherwise false</returns>
		public static bool operator ==(TraceFileInfo a, TraceFileInfo b)
		{
			// Covers two nulls and the same instance before any member is touched.
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}

			// The casts to object stop this check from calling the overloaded == again and
			// recursing.
			if (((object)a == null) ||
				((object)b == null))
			{
				return false;
			}

			return a.Equals(b);
		}

		/// <summary>
		/// Overload Equals method
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			TraceFileInfo a = obj as TraceFileInfo;

			// Comparing with a null operand returns false before Equals is reached, so no
			// recursion happens here.
			if (a == (TraceFileInfo)null)
				return false;

			// Two instances are equal when their file names match ignoring case; the other flags
			// and counts are not compared. A null FileName on this side makes the comparison
			// false, while a null FileName on the other side throws.
			return a.FileName.Equals(FileName, System.StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Overload GetHashCode method
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The hash ignores case like Equals, so names differing only in case hash alike. A null
			// FileName throws here.
			return System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.FileName);
		}

		/// <summary>
		/// Gets or sets the file name
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether distributed trace session is finished
		/// </summary>
		public bool IsFinishedTrace { get; set; }

		/// <summary>
		/// Gets or sets last sampled row count
		/// </summary>
		public int LastRowCount { get; set; }

		/// <summary>
		/// Gets or sets previous last row count
		/// </summary>
		public int OldLastRowCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether distributed trace file are in processing phase
		/// </summary>
		public bool Processing { get; set; }
	}
}
