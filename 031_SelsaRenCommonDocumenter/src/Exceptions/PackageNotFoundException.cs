/*
 * Documenter exception raised when a package cannot be found, with the standard constructors.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class PackageNotFoundException : DocumenterException
	{
		public PackageNotFoundException()
		{
		}

		public PackageNotFoundException(string message)
			: base(message) 
		{
		}

		protected PackageNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public PackageNotFoundException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}

		/// <summary>
		/// Builds the message through the base class's invariant-culture formatting of message with
		/// parameters, and keeps innerException as the cause.
		/// </summary>
		internal PackageNotFoundException(string message, Exception innerException, params object[] parameters)
			: base(message, innerException, parameters)
		{
		}
	}
}
