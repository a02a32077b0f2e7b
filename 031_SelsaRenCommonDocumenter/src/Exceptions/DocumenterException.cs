/*
 * Abstract root of the documenter's exceptions, so a single catch of this type also handles every
 * type derived from it.
 */
namespace SelsaRen.Common.Documenter.Exceptions
{
	using System;
	using System.Globalization;
	using System.Runtime.Serialization;

	[Serializable]
	public abstract class DocumenterException : Exception
	{
		protected DocumenterException()
		{
		}

		protected DocumenterException(string message)
			: base(message) 
		{
		}

		protected DocumenterException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		protected DocumenterException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}

		/// <summary>
		/// Formats message with parameters under the invariant culture; for example, "Object {0} in
		/// {1}" with "t" and "db" gives "Object t in db".
		/// </summary>
		internal DocumenterException(string message, Exception innerException, params object[] parameters)
			: base(string.Format(CultureInfo.InvariantCulture, message, parameters), innerException)
		{
		}
	}
}
