using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Exception for parsing methods to indicate database parsing has failed.
	/// </summary>
	[Serializable]
	public class ParsingException : BaseException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ParsingException()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public ParsingException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="args">The arguments.</param>
		public ParsingException(string format, params object[] args)
			: base(format, null, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="args">The args.</param>
		public ParsingException(string format, Exception innerException, params object[] args)
			: base(format, innerException, args)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public ParsingException(string message) : base(message, null)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected ParsingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		/// <param name="script">The script.</param>
		public ParsingException(string message, Exception innerException, string script) : base(message, innerException)
		{
			// Script stays null for every constructor except the two that take it.
			this.Script = script;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ParsingException"/> class.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="script">The script.</param>
		public ParsingException(string format, string script)
			: base(format, null)
		{
			// The format string is passed on as the message with no arguments, so it is never
			// formatted here, and the script is kept for callers to inspect.
			this.Script = script;
		}

		/// <summary>
		/// Gets the script.
		/// </summary>
		/// <value>The script.</value>
		public string Script { get; }
	}
}
