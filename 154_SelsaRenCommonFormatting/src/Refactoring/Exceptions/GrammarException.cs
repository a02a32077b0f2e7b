/*
 * Defines an exception that can carry a GrammarError, derived from RefactoringException. The
 * constructors pass messages and inner exceptions through to the base. The format overloads build
 * the message with String.Format under the invariant culture. One constructor takes its message
 * from a GrammarError and keeps that object. GetObjectData writes the GrammarError under the key
 * "grammarError" and then adds the base exception data.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Exceptions
{
    [Serializable()]

    public class GrammarException : RefactoringException
    {

        public GrammarException()
        {
        }


        public GrammarException(String message)
            : base(message)
        {
        }


        /// <summary>
        /// Copies grammarError.Message into the exception message and stores the error object in
        /// GrammarError.
        /// </summary>
        public GrammarException(GrammarError grammarError)
            : base(grammarError.Message)
        {
            if (grammarError == null)
                throw new ArgumentNullException("grammarError");
            GrammarError = grammarError;
        }

        protected GrammarException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The invariant culture keeps the formatted message the same whatever the current thread
        /// culture is, so a value like 1.5 keeps its period as the decimal separator.
        /// </summary>
        public GrammarException(String format, params object[] args)
                : this(String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args))
        {
        }

        public GrammarException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        public GrammarException(String format, Exception innerException, params object[] args)
            : this(String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args), innerException)
        {
        }

        /// <summary>
        /// Only the GrammarError constructor sets this, so it stays null for every other
        /// constructor, the serialization one included.
        /// </summary>
        public GrammarError GrammarError { get; }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            // The key "grammarError" is the name under which this value sits next to the base
            // exception's own serialized fields.
            info.AddValue("grammarError", GrammarError);
            base.GetObjectData(info, context);
        }
    }
}
