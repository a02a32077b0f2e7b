using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Formatting.Exceptions
{
	/// <summary>
	/// Exception that is thrown when a method calls another method in an inappropriate context.
	/// </summary>
	[Serializable]
	public class InternalException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class.
		/// </summary>
		public InternalException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InternalException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class with serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.
		/// </param>
		protected InternalException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public InternalException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public InternalException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalException"/> class with a specified error message and parameters.
		/// </summary>
		/// <param name="message">The error message that explains the reason.</param>
		/// <param name="args">
		/// Parameters that can be embedded in the <paramref name="message"/>.
		/// </param>
		public InternalException(string message, params object[] args)
			: base(string.Format(CultureInfo.InvariantCulture, message, args))
		{
		}
	}
}
