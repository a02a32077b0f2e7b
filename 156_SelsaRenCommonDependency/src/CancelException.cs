using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Exception for parsing methods to interupt function because parsing cancel
	/// </summary>
	[Serializable]
	public class CancelException : BaseException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public CancelException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public CancelException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="CancelException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="args">The arguments.</param>
		public CancelException(string format, params object[] args)
			: base(format, null, args)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="args">The arguments.</param>
		public CancelException(string format, Exception innerException, params object[] args)
			: base(format, innerException, args)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public CancelException(string message): base(message, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CancelException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected CancelException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
