using System;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Metadata
{
	/// <summary>
	/// Orders objects by creation time first, then by a process-wide sequence number.
	/// </summary>
	internal class UniqueId : IComparable<UniqueId>
	{
		private readonly DateTime m_createdDateTime = DateTime.Now;
		/// <summary>
		/// Id comes from a static counter that is not synchronized, so instances created at the
		/// same moment on different threads may get the same id.
		/// </summary>
		private readonly long m_uniqueId = GenerateUniqueId();

		private static long s_lastIndex;

		/// <summary>
		/// Returns the unique identifier value.
		/// </summary>
		internal long Id
		{
			get
			{
				return m_uniqueId;
			}
		}

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether
		/// the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared.
		/// The return value has these meanings:
		/// Value
		/// Meaning
		/// Less than zero
		/// This instance precedes other in the sort order.
		/// Zero
		/// This instance occurs in the same position in the sort order as other.
		/// Greater than zero
		/// This instance follows other in the sort order.
		/// </returns>
		public int CompareTo(UniqueId other)
		{
			if (other == null) throw new ArgumentNullException("other");
			int result = m_createdDateTime.CompareTo(other.m_createdDateTime);
			if (result == 0)
			{
				result = m_uniqueId.CompareTo(other.m_uniqueId);
			}

			return result;
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}", Id);
		}

		private static long GenerateUniqueId()
		{
			// Once the counter reaches MaxValue it wraps to MinValue, so the next id is MinValue +
			// 1.
			if (s_lastIndex >= Int64.MaxValue)
			{
				s_lastIndex = Int64.MinValue;
			}
			return ++s_lastIndex;
		}
	}
}
