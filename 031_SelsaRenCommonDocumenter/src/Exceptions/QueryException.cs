/*
 * Internal documenter exception for query failures, whose only public constructor formats the
 * message.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Runtime.Serialization;
	using System.Globalization;

	[Serializable]
	internal class QueryException : DocumenterException
	{
		public QueryException(string message, Exception innerException, params object[] parameters)
			: base(string.Format(CultureInfo.InvariantCulture, message, parameters), innerException)
		{
		}

		protected QueryException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
