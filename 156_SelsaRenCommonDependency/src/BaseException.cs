using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Base exception for <c>SelsaRen.Common.Dependency</c> namespace.
	/// </summary>
	[Serializable]
	public abstract class BaseException : Exception
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected BaseException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		protected BaseException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BaseException"/> class with a specified error message and inner exception.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="args">The arguments.</param>
		protected BaseException(string format, Exception innerException, params object[] args)
			: this(string.Format(CultureInfo.InvariantCulture, format, args), innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="BaseException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		protected BaseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
