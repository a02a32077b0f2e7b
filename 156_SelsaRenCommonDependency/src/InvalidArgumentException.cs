using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Exception for parsing methods to indicate invalid argument was passed
	/// </summary>
	[Serializable]
	public class InvalidArgumentException : BaseException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InvalidArgumentException()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidArgumentException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidArgumentException(string message, Exception innerException) : base(message, innerException)
		{
		}

		 /// <summary>
		/// Creates a new instance of the <see cref="InvalidArgumentException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="args">The args.</param>
		public InvalidArgumentException(string format, params object[] args)
			: base(format, null, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidArgumentException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="args">The args.</param>
		public InvalidArgumentException(string format, Exception innerException, params object[] args)
			: base(format, innerException, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidArgumentException"/> class
		/// </summary>
		/// <param name="message">The message.</param>
		public InvalidArgumentException(string message) : base(message, null)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidArgumentException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination</param>
		protected InvalidArgumentException(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
	}
}
