using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Exception for parsing methods to indicate construction is not implemented
	/// </summary>
	[Serializable]
	public class NotImplementedException : BaseException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public NotImplementedException()
		{
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotImplementedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public NotImplementedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotImplementedException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="args">The args.</param>
		public NotImplementedException(string format, Exception innerException, params object[] args)
			: base(format, innerException, args)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotImplementedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public NotImplementedException(string message)
			:
			base(message, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotImplementedException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="args">The args.</param>
		public NotImplementedException(string format, params object[] args)
			: base(format, null, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="NotImplementedException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination</param>
		protected NotImplementedException(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
	}
}
