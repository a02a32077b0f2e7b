/*
 * Documenter exception for connection failures; each constructor forwards to the base, including
 * the serialization one used when the exception is deserialized.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class ConnectionException : DocumenterException
	{
		public ConnectionException()
		{
		}

		public ConnectionException(string message)
			: base(message) 
		{
		}

		protected ConnectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ConnectionException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}
	}
}
