using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Exception to indicate an invalid operation.
	/// </summary>
	[Serializable]
	public class InvalidOperationException : BaseException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public InvalidOperationException()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidOperationException"/> class
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public InvalidOperationException(string message, Exception innerException) : base(message, innerException)
		{
		}

		 /// <summary>
		/// Creates a new instance of the <see cref="InvalidOperationException"/> class
		/// </summary>
		/// <param name="format"></param>
		/// <param name="args"></param>
		public InvalidOperationException(string format, params object[] args)
			: base(format, null, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidOperationException"/> class
		/// </summary>
		/// <param name="format"></param>
		/// <param name="innerException"></param>
		/// <param name="args"></param>
		public InvalidOperationException(string format, Exception innerException, params object[] args)
			: base(format, innerException, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidOperationException"/> class
		/// </summary>
		/// <param name="message"></param>
		public InvalidOperationException(string message) : base(message, null)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="InvalidOperationException"/> class with serialized data.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected InvalidOperationException(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
		}
	}
}
