namespace SelsaRen.Common.Formatting.Exceptions
{
	#region

	using System;
	using System.Globalization;
	using System.Runtime.Serialization;

	#endregion

	/// <summary>
	///     Exception class which is thrown when internal e.g. unexpected condition occurs.
	/// </summary>
	/// <seealso cref="System.Exception" />
	/// <seealso cref="System.Runtime.Serialization.ISerializable" />
	[Serializable]
	public class InternalException : Exception
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		public InternalException()
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public InternalException(string message) : base(message)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		/// <param name="info">The information.</param>
		/// <param name="context">The context.</param>
		protected InternalException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		/// <param name="innerException">The inner exception.</param>
		public InternalException(Exception innerException) : base(innerException.Message, innerException)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InternalException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="InternalException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">The arguments.</param>
		public InternalException(string message, params object[] args) : base(string.Format(CultureInfo.InvariantCulture, message, args))
		{
		}
	}
}
