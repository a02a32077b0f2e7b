/*
 * Sealed ApplicationException that wraps failures raised during a snapshot run. The two
 * inner-exception constructors take their message from resource strings, and the second formats
 * the database name into it. The other constructors accept a message supplied by the caller.
 */
using System;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// A wraparound for all exceptions happened during snapshot run
	/// </summary>
	internal sealed class SnapshotException : ApplicationException
	{
		public SnapshotException(Exception innerException)
			:base(Resources.CRITICALMETADATAERRORCOMPATIBILITY, innerException)
		{
		}

		/// <summary>
		/// The dbName fills the placeholder in the resource format string.
		/// </summary>
		public SnapshotException(Exception innerException,string dbName)
			: base(string.Format(Resources.CRITICALMETADATAERRORCOMPATIBILITY1, dbName), innerException)
		{
		}

		public SnapshotException(string message)
			:base(message)
		{
		}

		public SnapshotException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
