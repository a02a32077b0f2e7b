/*
 * Base exception for refactoring errors. It offers the standard exception constructors plus two
 * that build the message with String.Format under the invariant culture. The protected constructor
 * rebuilds an instance from serialized data.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Exceptions
{
    [Serializable()]
    public class RefactoringException : Exception
    {
        public RefactoringException()
        {
        }


        public RefactoringException(String message)
            : base(message)
        {
        }

        protected RefactoringException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Formats first and then chains to the message constructor. For example, format "bad {0}"
        /// with arg 5 gives the message "bad 5".
        /// </summary>
        public RefactoringException(String format, params object[] args)
            : this(String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args))
        {
        }

        public RefactoringException(String message, Exception innerException)
            : base(message, innerException)
        {
        }


        /// <summary>
        /// Formats the message and then chains to the message-and-inner constructor, so
        /// innerException becomes InnerException.
        /// </summary>
        public RefactoringException(String format, Exception innerException, params object[] args)
            : this(String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args), innerException)
        {
        }
    }
}
