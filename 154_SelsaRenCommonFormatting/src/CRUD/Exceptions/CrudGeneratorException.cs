namespace SelsaRen.Common.Formatting.CRUD.Exceptions
{
	using System;

	/// <summary>
	///     Represents an CrudGeneratorException class.
	/// </summary>
	/// <seealso cref="System.Exception" />
	[Serializable]
	public sealed class CrudGeneratorException : Exception
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGeneratorException" /> class.
		/// </summary>
		public CrudGeneratorException()
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGeneratorException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public CrudGeneratorException(string message) : base(message)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGeneratorException" /> class.
		/// </summary>
		/// <param name="format">The message string format.</param>
		/// <param name="args">An object array that contains zero or more objects to format.</param>
		public CrudGeneratorException(string format, params object[] args) : this(string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args))
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGeneratorException" /> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">
		///     The exception that is the cause of the current exception, or a <see langword="null" /> reference if
		///     no inner exception is specified.
		/// </param>
		public CrudGeneratorException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="CrudGeneratorException" /> class.
		/// </summary>
		/// <param name="format">The message string format.</param>
		/// <param name="innerException">
		///     The exception that is the cause of the current exception, or a <see langword="null" /> reference if
		///     no inner exception is specified.
		/// </param>
		/// <param name="args">An object array that contains zero or more objects to format.</param>
		public CrudGeneratorException(string format, Exception innerException, params object[] args)
			: this(string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args), innerException)
		{
		}
	}
}
