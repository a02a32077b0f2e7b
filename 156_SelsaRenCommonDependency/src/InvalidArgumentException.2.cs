using System;
using System.Security.Permissions;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Defines InvalidArgumentException class that is used for exceptions regarding wrong arguments
    /// </summary>
    [Serializable]
    public class InvalidArgumentException : BaseException
    {
        /// <summary>
        /// Constructs InvalidArgumentException
        /// </summary>
        public InvalidArgumentException()
        {
        }

        /// <summary>
        /// Constructs InvalidArgumentException from exception and string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        public InvalidArgumentException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructs InvalidArgumentException from string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public InvalidArgumentException(String format, params object[] args)
            : base(format, null, args)
        {
        }

        /// <summary>
        /// Constructs InvalidArgumentException from exception, string and string formatter
        /// </summary>
        /// <param name="format">String that describes exception</param>
        /// <param name="innerException">Reference to the exception that should be chained</param>
        /// <param name="args">Arguments that will be formatted into string</param>
        public InvalidArgumentException(String format, Exception innerException, params object[] args)
            : base(format, innerException, args)
        {
        }

        /// <summary>
        /// Constructs InvalidArgumentException from string
        /// </summary>
        /// <param name="message">String that describes exception</param>
        public InvalidArgumentException(String message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Constructs InvalidArgumentException from serialized information
        /// </summary>
        /// <param name="info">Serialized exception information</param>
        /// <param name="context">Streaming context</param>
        protected InvalidArgumentException(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
