/*
 * Internal documenter exception about package sources, exposing a parameterless, a
 * message-with-cause and a serialization constructor, each forwarding to the base.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	internal class SsisPackageSourceException : DocumenterException
	{
		public SsisPackageSourceException()
		{
		}

		protected SsisPackageSourceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public SsisPackageSourceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
