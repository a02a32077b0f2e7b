using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Marked serializable, with the protected (info, context) constructor, so the exception can be
    /// serialized and restored; dropping either breaks deserialization. The format overloads use
    /// the invariant culture, so 1.5 formats as "1.5" even under a culture that writes "1,5".
    /// string.Format throws FormatException when the format has more placeholders than args, and
    /// ArgumentNullException when format is null. A call with a message and one exception binds to
    /// (message, innerException), not a format overload, so braces in that message stay
    /// unformatted. The innerException-only constructor reads innerException.Message, so passing
    /// null throws NullReferenceException instead of creating this exception.
    /// </summary>
    [Serializable]
    public class InternalException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the exception class.
        /// </summary>
        public InternalException()
        { }

        /// <summary>
        /// Initializes a new instance of the exception class with a specified error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public InternalException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the exception class with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo object that holds the serialized object data.</param>
        /// <param name="context">The StreamingContext object that holds the serialized object data.</param>
        protected InternalException(
                    SerializationInfo info,
                    StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Initializes a new instance of the exception class
        /// with a formatted error message.
        /// </summary>
        /// <param name="format">The format of the message displayed to the user.</param>
        /// <param name="args">Arguments to the format string.</param>
        public InternalException(string format, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args))
        { }

        /// <summary>
        /// Initializes a new instance of the exception class with
        /// an exception that was the cause of this exception.
        /// </summary>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception.
        /// If the innerException parameter is not a null reference, the current exception
        /// is raised in a catch block that handles the inner exception.
        /// </param>
        public InternalException(Exception innerException)
            : base(innerException.Message, innerException)
        { }
        
        /// <summary>
        /// Initializes a new instance of the exception class with
        /// an error message specified and an exception that was the cause of this exception.
        /// </summary>
        /// <param name="message">
        /// An error message that indicates the reason this exception is thrown.
        /// </param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception.
        /// If the innerException parameter is not a null reference, the current exception
        /// is raised in a catch block that handles the inner exception.
        /// </param>
        public InternalException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the exception class
        /// with a formatted error message.
        /// </summary>
        /// <param name="format">The format of the message displayed to the user.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception.
        /// If the innerException parameter is not a null reference, the current exception
        /// is raised in a catch block that handles the inner exception.
        /// </param>
        /// <param name="args">Arguments to the format string.</param>
        public InternalException(
            string format,
            Exception innerException,
            params object[] args)
            : this(
                string.Format(CultureInfo.InvariantCulture, format, args),
                innerException)
        { }
    }
}
