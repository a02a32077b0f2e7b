using System;

namespace SelsaRen.Enforce.SqlMetaData
{
	/// <summary>
	/// An error of the rule engine; Scope tells where it came from.
	/// </summary>
	public class EnforceException : Exception
	{
		public EnforceException(string message)
			: this(message, RunResultScope.Error)
		{
		}

		public EnforceException(string message, RunResultScope scope)
			: base(message)
		{
			Scope = scope;
		}

		public RunResultScope Scope { get; private set; }
	}

	/// <summary>
	/// Thrown when a rule's condition is not met.
	/// </summary>
	public class ViolationException : Exception
	{
		public ViolationException(string message)
			: base(message)
		{
		}
	}

	/// <summary>
	/// Thrown by a rule condition that does not apply to the object it runs against.
	/// </summary>
	public class IgnoreException : Exception
	{
		public IgnoreException()
			: base("Ignored")
		{
		}
	}
}
