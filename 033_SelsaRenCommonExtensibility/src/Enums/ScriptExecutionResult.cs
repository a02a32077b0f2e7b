using System;

namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Result of a script execution
	/// </summary>
	[Flags]
	public enum ScriptExecutionResult : int
	{
		/// <summary>
		/// Execution succeeded
		/// </summary>
		Success = 1,
		/// <summary>
		/// Execution failed
		/// </summary>
		Failure = 2,
		/// <summary>
		/// Execution was cancelled
		/// </summary>
		Cancel = 4,
		/// <summary>
		/// Execution timed out
		/// </summary>
		Timeout = 8,
		/// <summary>
		/// Execution was halted
		/// </summary>
		Halted = 16,
		/// <summary>
		/// All results combined
		/// </summary>
		Mask = 31
	}
}
