/*
 * Base exception for refactoring failures. Besides the standard constructors, two overloads build
 * the message with String.Format under the invariant culture before passing it on.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Formatting.Refactoring.Exceptions
{
    /// <summary>Refactoring exception.</summary>
    [Serializable]
    public class RefactoringException : Exception
    {
        public RefactoringException() {}

		public RefactoringException(string message) : base(message) {}


        /// <summary>
        /// Initializes a new instance of the <see cref="RefactoringException"/> class with serialized data.
        /// </summary>
        protected RefactoringException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		/// <summary>
		/// A call with only a string binds to the message constructor rather than this one, so
		/// braces in a plain message are never read as format items.
		/// </summary>
		public RefactoringException(string format, params object[] args)
            : this(String.Format(CultureInfo.InvariantCulture, format, args))  {}


		public RefactoringException(string message, Exception innerException)
            : base(message, innerException) { }


		public RefactoringException(string format, Exception innerException, params object[] args)
            : this(String.Format(CultureInfo.InvariantCulture, format, args), innerException) { }
    }
}
