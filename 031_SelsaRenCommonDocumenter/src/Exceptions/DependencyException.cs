/*
 * Documenter exception for dependency problems, with the standard constructors plus an internal
 * one that builds the message from parameters.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class DependencyException : DocumenterException
	{
		public DependencyException()
		{
		}

		public DependencyException(string message)
			: base(message) 
		{
		}

		protected DependencyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public DependencyException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}

		/// <summary>
		/// The message is a composite format string, filled with parameters by the base class.
		/// </summary>
		internal DependencyException(string message, Exception innerException, params object[] parameters)
			: base(message, innerException, parameters)
		{
		}
	}
}
