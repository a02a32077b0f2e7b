using System;

namespace SelsaRen.Monitor.Shared.Classes
{

	/// <summary>
	/// Exception for a <see cref="Connection"/> that is null
	/// </summary>
	public class NullConnectionException : Exception
	{
		/// <summary>
		/// Creates a <see cref="NullConnectionException"/> without a message
		/// </summary>
		public NullConnectionException()
		{ }

		/// <summary>
		/// Ensures that the <see cref="NullConnectionException"/> has a message to go along with the exception
		/// </summary>
		/// <param name="message">Message that explains the <see cref="Exception"/></param>
		public NullConnectionException(string message)
			: base(message)
		{ }

		/// <param name="message">Message that explains the <see cref="Exception"/></param>
		/// <param name="inner">A sub exception that is within the scope of the exception</param>
		public NullConnectionException(string message, Exception inner)
			: base(message, inner)
		{ }
	}
}
