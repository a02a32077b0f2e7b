/*
 * Documenter exception for failures while loading scripting data, offering the usual message,
 * inner-exception and serialization constructors, each forwarding to the base.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class LoadScriptingException : DocumenterException
	{
		public LoadScriptingException()
		{
		}

		public LoadScriptingException(string message)
			: base(message) 
		{
		}

		protected LoadScriptingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public LoadScriptingException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}
	}
}
