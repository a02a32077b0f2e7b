using System;

namespace SelsaRen.Common.Extensibility.Utils
{
	/// <summary>
	/// Current status type
	/// </summary>
	[Flags]
	internal enum StatusType
	{
		/// <summary>
		/// Connected to database instance
		/// </summary>
		Connected = 0x01,
		/// <summary>
		/// Quuery execution
		/// </summary>
		Executing = 0x02,
		/// <summary>
		/// Debugging query execution
		/// </summary>
		Debugging = 0x04,
		/// <summary>
		/// Connected succesfull
		/// </summary>
		Connection = 0x08,
		/// <summary>
		/// Establishing database connection
		/// </summary>
		Connecting = 0x10,
		/// <summary>
		/// Cancelling query execution
		/// </summary>
		Cancelling = 0x20,
		/// <summary>
		/// Query execution options with OleSql changed
		/// </summary>
		ExecutionOptionsWithOleSqlChanged = 0x40,
		/// <summary>
		/// Status changed
		/// </summary>
		DatabaseChanged = 0x80
	}
}
