/*
 * Provides one serializable exception base for the grammar parser and four concrete kinds that
 * share its constructor set. Each derived class forwards its plain, inner-exception,
 * format-plus-arguments and serialization constructors straight to the base, so message formatting
 * lives in one place. Format overloads use the invariant culture, so numbers in messages do not
 * change with the current thread culture. Parameterless constructors pass an empty message rather
 * than relying on the default Exception text.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SelsaRen.Common.GrammarParser.Exceptions
{
    /// <summary>
    /// Abstract, with every constructor protected, so it can only be raised through a subclass,
    /// while a single catch of it handles all four kinds below.
    /// </summary>
    [Serializable]
    public abstract class BaseException : Exception
    {
        protected BaseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the Serializable pattern; the Exception base restores
        /// message and inner exception from the info.
        /// </summary>
        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Formats with the invariant culture before chaining to the message constructor;
        /// placeholders that do not match args make string.Format throw FormatException before any
        /// exception object exists.
        /// </summary>
        protected BaseException(string format, params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args))
        {
        }

        protected BaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Same invariant formatting as above, then keeps the inner exception.
        /// </summary>
        protected BaseException(string format, Exception innerException,
            params object[] args)
            : this(string.Format(CultureInfo.InvariantCulture, format, args),
                innerException)
        {
        }
    }

    [Serializable]
    public class InvalidArgumentException : BaseException
    {
        public InvalidArgumentException()
            : base(string.Empty)
        {
        }

        public InvalidArgumentException(string message)
            : base(message)
        {
        }

        public InvalidArgumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// A call passing a string and an Exception binds to the inner-exception overload above,
        /// not to this params form, because the non-expanded overload is preferred.
        /// </summary>
        public InvalidArgumentException(string format, params object[] args)
            : base(format, args)
        {
        }

        public InvalidArgumentException(string format, Exception innerException,
            params object[] args)
            : base(format, innerException, args)
        {
        }

        /// <summary>
        /// Protected, like the base one, so only serialization and subclasses reach it.
        /// </summary>
        protected InvalidArgumentException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Shares its simple name with System.NotImplementedException but derives from BaseException,
    /// so a catch for one does not catch the other, and code importing both namespaces must qualify
    /// the name.
    /// </summary>
    [Serializable]
    public class NotImplementedException : BaseException
    {
        public NotImplementedException()
            : base(string.Empty)
        {
        }

        public NotImplementedException(string message)
            : base(message)
        {
        }

        public NotImplementedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NotImplementedException(string format, params object[] args)
            : base(format, args)
        {
        }

        public NotImplementedException(string format, Exception innerException,
            params object[] args)
            : base(format, innerException, args)
        {
        }

        protected NotImplementedException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Same name clash as above, here with System.NotSupportedException; the two are unrelated
    /// types.
    /// </summary>
    [Serializable]
    public class NotSupportedException : BaseException
    {
        public NotSupportedException()
            : base(string.Empty)
        {
        }

        public NotSupportedException(string message)
            : base(message)
        {
        }

        public NotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public NotSupportedException(string format, params object[] args)
            : base(format, args)
        {
        }

        public NotSupportedException(string format, Exception innerException,
            params object[] args)
            : base(format, innerException, args)
        {
        }

        protected NotSupportedException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Concrete error type for parse failures; a catch of BaseException also catches it.
    /// </summary>
    [Serializable]
    public class ParserException : BaseException
    {
        public ParserException()
            : base(string.Empty)
        {
        }

        public ParserException(string message)
            : base(message)
        {
        }

        public ParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ParserException(string format, params object[] args)
            : base(format, args)
        {
        }

        public ParserException(string format, Exception innerException,
            params object[] args)
            : base(format, innerException, args)
        {
        }

        protected ParserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
